/*
 * Builds the row layout for free-agent search results and refreshes the page's result list when
 * linked data reports new results. LinkedData_SearchResults takes the current result items from
 * LinkedData and assigns them to FAABFreeAgentSearchResults. CreateFreeAgentItemTemplate returns a
 * DataTemplate whose controls bind to FAABFreeAgent properties, so each row displays whichever
 * item the list sets as that row's binding context.
 */
using CALMEDOR.Shared.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BidGroupsAddPlayerPage : ContentPage
    {
        private void LinkedData_SearchResults(object sender, System.EventArgs e)
        {
            // Replaces the page's result collection with whatever LinkedData holds at the time the
            // event fires; sender and event args are not read.
            FAABFreeAgentSearchResults = LinkedData.BidGroupFAABFreeAgentsSearchResults_Items;
            
        }
        private void ViewCell_Tapped(object sender, System.EventArgs e)
        {
        }

        private DataTemplate CreateFreeAgentItemTemplate()
        {
            // The factory lambda runs for each cell the list creates, so every row gets its own
            // controls, and the property-name bindings resolve against that row's FAABFreeAgent.
            return new DataTemplate(() =>
            {
                var headshot = new Image { WidthRequest = 40, HeightRequest = 40 };
                headshot.SetBinding(Image.SourceProperty, nameof(FAABFreeAgent.HeadshotImageUrl));

                var fullName = new Label { FontAttributes = FontAttributes.Bold };
                fullName.SetBinding(Label.TextProperty, nameof(FAABFreeAgent.FullName));
                var nameTap = new TapGestureRecognizer();
                // Binding to "." passes the whole FAABFreeAgent of the row as the parameter, not a
                // single property.
                nameTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                fullName.GestureRecognizers.Add(nameTap);

                var position = new Label();
                position.SetBinding(Label.TextProperty, nameof(FAABFreeAgent.Position));
                // The style also comes from the item, so the position label's look can differ per
                // player.
                position.SetBinding(Label.StyleProperty, nameof(FAABFreeAgent.PositionColorStyle));

                var nflTeam = new Label();
                nflTeam.SetBinding(Label.TextProperty, nameof(FAABFreeAgent.NFLTeam));

                var injuryStatus = new Label();
                injuryStatus.SetBinding(Label.TextProperty, nameof(FAABFreeAgent.InjuryStatus));

                var nextGameOpponent = new Label();
                nextGameOpponent.SetBinding(Label.TextProperty, nameof(FAABFreeAgent.NextGameOpponent));

                var avgFantasyPoints = new Label();
                avgFantasyPoints.SetBinding(Label.TextProperty, nameof(FAABFreeAgent.AvgFantasyPoints));

                var percentageOwned = new Label();
                percentageOwned.SetBinding(Label.TextProperty, nameof(FAABFreeAgent.PercentageOwned));

                var projectedFantasyPoints = new Label();
                projectedFantasyPoints.SetBinding(Label.TextProperty, nameof(FAABFreeAgent.ProjectedFantasyPoints));

                var addButton = new Button { Text = "Add" };
                // The Add button and the locked-reason label are shown by two separate item flags,
                // so which of them appear depends on both values.
                addButton.SetBinding(VisualElement.IsVisibleProperty, nameof(FAABFreeAgent.ShowAddButton));
                addButton.SetBinding(Button.CommandParameterProperty, ".");

                var lockedReason = new Label();
                lockedReason.SetBinding(Label.TextProperty, nameof(FAABFreeAgent.LockedReason));
                lockedReason.SetBinding(VisualElement.IsVisibleProperty, nameof(FAABFreeAgent.ShowLockedReason));

                var details = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Children = { position, nflTeam, injuryStatus, nextGameOpponent }
                };

                var stats = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Children = { avgFantasyPoints, percentageOwned, projectedFantasyPoints }
                };

                var info = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Children = { fullName, details, stats }
                };

                var actions = new StackLayout
                {
                    VerticalOptions = LayoutOptions.Center,
                    Children = { addButton, lockedReason }
                };

                // The headshot sits at the left and the info column fills the remaining width
                // through FillAndExpand, which leaves the vertically centred actions at the right
                // edge.
                var row = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Padding = new Thickness(8),
                    Children = { headshot, info, actions }
                };

                // The row is wrapped in a ViewCell because a list item template must produce a
                // Cell rather than a plain view.
                return new ViewCell { View = row };
            });
        }

    }
}
