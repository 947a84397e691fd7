/*
 * Builds one proposed-drop-player row in code: a two-column Grid whose labels bind by property
 * name to ProposedLeagueBidGroup_DropPlayer, so they show data only once the row's BindingContext
 * is such an item.
 */
using CALMEDOR.Shared.Models;
using Xamarin.Forms;

namespace CALMEDOR.Views
{
    public partial class GlobalBidGroupReviewPage : ContentPage
    {
        /// <summary>
        /// Row layout for a player proposed to be dropped: priority in a narrow column, name beside it.
        /// </summary>
        private sealed class DropPlayerDataTemplate
        {
            /// <summary>
            /// Each call returns a new Grid, so every row gets its own labels and bindings.
            /// </summary>
            public Grid LoadDataTemplate()
            {
                Grid grid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(10.0, 3.0, 10.0, 3.0)
                };
                // The priority column stays 20 units wide whatever its text, and the star column
                // gives the name all remaining width.
                grid.ColumnDefinitions.Add(new ColumnDefinition
                {
                    Width = new GridLength(20)
                });
                grid.ColumnDefinitions.Add(new ColumnDefinition
                {
                    Width = GridLength.Star
                });
                Label label = new Label();
                label.SetValue(Grid.ColumnProperty, 0);
                // nameof keeps binding paths in step with the model's property names.
                label.SetBinding(Label.TextProperty, nameof(ProposedLeagueBidGroup_DropPlayer.PriorityLabel));
                // Both labels bind Style to one property, so priority and name always share a
                // style.
                label.SetBinding(VisualElement.StyleProperty, nameof(ProposedLeagueBidGroup_DropPlayer.LeaguePlayerAvailabilityLabelStyle));
                label.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
                label.SetValue(Label.HorizontalTextAlignmentProperty, TextAlignment.Center);
                label.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
                grid.Children.Add(label);
                Label label2 = new Label();
                label2.SetValue(Grid.ColumnProperty, 1);
                label2.SetBinding(Label.TextProperty, nameof(ProposedLeagueBidGroup_DropPlayer.PlayerName));
                label2.SetBinding(VisualElement.StyleProperty, nameof(ProposedLeagueBidGroup_DropPlayer.LeaguePlayerAvailabilityLabelStyle));
                // Only vertical centering is set, so the name keeps default horizontal placement.
                label2.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
                grid.Children.Add(label2);
                return grid;
            }
        }
    }
}
