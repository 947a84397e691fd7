/*
 * Builds the list for one league type group, with the group name as its header and each bid group
 * row drawn by LoadProposedBidGroupTemplate.
 */
using Xamarin.Forms;

namespace CALMEDOR.Views {
	public partial class GlobalBidGroupReviewPage : ContentPage {
		private object LoadLeagueTypeGroupTemplate() {
			var listView = new ListView(ListViewCachingStrategy.RecycleElement);
			listView.SetBinding(ListView.ItemsSourceProperty, "UsersTeamsBidGroups", BindingMode.TwoWay);
			listView.SelectionMode = ListViewSelectionMode.None;
			listView.SeparatorVisibility = SeparatorVisibility.Default;
			listView.VerticalOptions = LayoutOptions.FillAndExpand;
			// Height comes from the bound context rather than the content.
			listView.SetBinding(VisualElement.HeightRequestProperty, "ReviewProposedBidGroupsListViewHeight");
			// Lets each bid group row size to its own content.
			listView.HasUnevenRows = true;

			var header = new Label {
				FontAttributes = FontAttributes.Bold,
				Padding = new Thickness(6, 10, 10, 10),
				VerticalOptions = LayoutOptions.Center,
			};
			header.SetBinding(Label.TextProperty, "CALMEDORLeagueTypeGroupName");
			listView.Header = header;

			// Passes the method itself, so the DataTemplate calls it whenever it needs a new row
			// view.
			listView.ItemTemplate = new DataTemplate(LoadProposedBidGroupTemplate);
			return listView;
		}
	}
}
