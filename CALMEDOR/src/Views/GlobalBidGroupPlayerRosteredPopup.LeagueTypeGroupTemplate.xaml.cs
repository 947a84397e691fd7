/*
 * Builds in code the template for one league-type group in the popup: a bold header naming the
 * group above a nested list of the group's teams, each row drawn with the users-team template.
 */
using CALMEDOR.Services;
using CALMEDOR.ViewModels;
using Mopups.Pages;

namespace CALMEDOR.Pages
{
    public partial class GlobalBidGroupPlayerRosteredPopup : PopupPage
    {

        private DataTemplate CreateLeagueTypeGroupTemplate()
        {
            // The factory runs once per group item, so each group gets its own header label and
            // list.
            return new DataTemplate(() =>
            {
                var header = new Label
                {
                    FontAttributes = FontAttributes.Bold,
                    Padding = new Thickness(16, 10, 10, 10),
                    VerticalOptions = LayoutOptions.Center
                };
                header.SetBinding(Label.TextProperty, "CALMEDORLeagueTypeGroupName");

                var listView = new ListView(ListViewCachingStrategy.RecycleElement)
                {
                    SelectionMode = ListViewSelectionMode.None,
                    SeparatorVisibility = SeparatorVisibility.Default,
                    HasUnevenRows = true,
                    Header = header,
                    ItemTemplate = CreateUsersTeamTemplate()
                };
                // The list's items and height are taken from the group object in the binding
                // context.
                listView.SetBinding(ListView.ItemsSourceProperty, "UsersTeams", BindingMode.TwoWay);
                listView.SetBinding(VisualElement.HeightRequestProperty, "ListViewHeight");

                return listView;
            });
        }

    }
}
