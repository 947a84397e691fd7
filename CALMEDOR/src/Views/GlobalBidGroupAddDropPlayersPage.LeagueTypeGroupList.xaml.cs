/*
 * Builds in code the list for one league-type group. The list's rows come from the group's
 * UsersTeams, its height from ListViewHeight and its bold header from the group name. Each row is
 * made by CreateUsersTeamView.
 */
using CALMEDOR.Shared.Models;
using CALMEDOR.Uno.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class GlobalBidGroupAddDropPlayersPage : ContentPage
	{
		// Content of the league-type group template: a list of the user's teams headed by the group name.
		private View CreateLeagueTypeGroupListView()
		{
			// RecycleElement reuses row cells while scrolling, so each row view must take all its
			// state from bindings.
			var listView = new ListView(ListViewCachingStrategy.RecycleElement);
			listView.SetBinding(ListView.ItemsSourceProperty, nameof(CreateGlobalBidGroupVM_LeagueTypeGroup.UsersTeams), BindingMode.TwoWay);
			listView.SelectionMode = ListViewSelectionMode.None;
			listView.SeparatorVisibility = SeparatorVisibility.Default;
			// The height comes from the view model instead of being measured, and rows may differ
			// in height.
			listView.SetBinding(VisualElement.HeightRequestProperty, nameof(CreateGlobalBidGroupVM_LeagueTypeGroup.ListViewHeight));
			listView.HasUnevenRows = true;

			var headerLabel = new Label
			{
				FontAttributes = FontAttributes.Bold,
				Padding = new Thickness(16, 10, 10, 10),
				VerticalOptions = LayoutOptions.Center
			};
			headerLabel.SetBinding(Label.TextProperty, nameof(CreateGlobalBidGroupVM_LeagueTypeGroup.CALMEDORLeagueTypeGroupName));
			listView.Header = headerLabel;

			// Builds each row with CreateUsersTeamView.
			listView.ItemTemplate = new DataTemplate(CreateUsersTeamView);
			return listView;
		}
	}
}
