/*
 * Code-behind for a player search and drag page: it toggles a suggestions grid from the search
 * box, hides a status list on a downward swipe, fills a drag payload from the dragged player row,
 * and builds the user's team rows in code. Drag start reads the page's view model to refuse drags
 * while the pre-draft is paused. Otherwise it copies every field of the row's binding context into
 * e.Data.Properties under fixed string keys, so anything reading the payload must use those keys.
 * The team row template gets its separator style through FindStyle, which looks in page resources
 * first and then in application resources.
 */
using CALMEDOR.Service.Repositories;
using CALMEDOR.Shared.Models;
using CALMEDOR.ViewModels;
using MvvmHelpers;
using System;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GlobalBidGroupAddDropPlayersPage : ContentPage
    {
        public GlobalBidGroupAddDropPlayersPage()
        {
            InitializeComponent();
            this.Appearing += HandleAppearing;
        }

        private void HandleAppearing(object sender, EventArgs e)
        {
        }

        public void SearchPlayersEntry_Focused(object sender, FocusEventArgs e)
        {
            // Runs only when focus is gained. Losing focus leaves the grid hidden; it comes back
            // only when the search text is cleared.
            if (e.IsFocused)
            {
                this.suggestedGridView.IsVisible = false;
            }
        }

        public void SearchPlayersEntry_TextChanged(object sender, Syncfusion.XForms.AutoComplete.TextChangedEventArgs e)
        {
            // Only a null or empty value is acted on, so typing never hides the grid here. Hiding
            // is done on focus instead.
            if (string.IsNullOrEmpty(e.NewTextValue))
                this.suggestedGridView.IsVisible = true;
        }

        void SwipeGestureRecognizer_OnSwipedDown(Object sender, System.EventArgs e)
        {
            // The slide is not awaited, so the next line runs at once rather than after the 400 ms
            // animation.
            statusListView.TranslateTo(0, Screen.Height, 400);
            statusListView.IsVisible = false;
        }

        private void DragGestureRecognizer_DragStarting(object sender, DragStartingEventArgs e)
        {
            // The dragged element's binding context is the row item. The as cast gives null for
            // any other item type.
            var ti = ((BindableObject)sender).BindingContext as CreateGlobalBidGroupVM_TeamsToPick;
            GlobalBidGroupAddDropPlayersViewModel gbVM = BindingContext as GlobalBidGroupAddDropPlayersViewModel;
            var pausedDraft = gbVM.GlobalBid.PreDraftPaused;
            // Returning here leaves the payload empty rather than cancelling the drag.
            if (ti == null || pausedDraft)
            {
                return;
            }
            // Each value is stored under a camel-case key in the field's own type, so readers must
            // cast it back.
            e.Data.Properties["eligibleToPick"] = ti.IsEligibleToPick;
            e.Data.Properties["league"] = ti.League;
            e.Data.Properties["sleeperPlayerId"] = ti.SleeperPlayerId;

            e.Data.Properties["teamsTo_Pick_Pre_DraftId"] = ti.TeamsToPick_Pre_DraftId;
            e.Data.Properties["draftOrder"] = ti.DraftOrder;
            e.Data.Properties["position"] = ti.Position;
            e.Data.Properties["positionSort"] = ti.PositionSort;
            e.Data.Properties["nflTeam"] = ti.NFLTeam;
            e.Data.Properties["nflByeWeek"] = ti.NFLByeWeek;
            e.Data.Properties["firstName"] = ti.FirstName;
            e.Data.Properties["lastName"] = ti.LastName;
            e.Data.Properties["queueOrder"] = ti.QueueOrder;
        }

        private void DropGestureRecognizer_DragLeave(object sender, DragEventArgs e)
        {
            // Uses the sender itself if it is a View; otherwise, for an Element such as a gesture
            // recognizer, it uses that element's parent view.
            var dropLayout = sender as View ?? ((sender as Element)?.Parent as View);
            // Values are read by position, and ElementAtOrDefault gives null past the end. An
            // empty payload therefore prints seven blanks instead of throwing.
            Console.WriteLine(string.Format("{0} {1} {2} {3} {4} {5} {6}",
                e.Data.Properties.Values.ElementAtOrDefault(0),
                e.Data.Properties.Values.ElementAtOrDefault(1),
                e.Data.Properties.Values.ElementAtOrDefault(2),
                e.Data.Properties.Values.ElementAtOrDefault(3),
                e.Data.Properties.Values.ElementAtOrDefault(4),
                e.Data.Properties.Values.ElementAtOrDefault(5),
                e.Data.Properties.Values.ElementAtOrDefault(6)
                ));
            if (dropLayout == null) return;
        }

        // Row template for the user's teams: availability, league/team name and bidding balance.
        private DataTemplate CreateUsersTeamTemplate()
        {
            // The factory runs once per displayed row, so each row gets its own grid and controls
            // bound to its own item.
            return new DataTemplate(() =>
            {
                var grid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(0, 0, 10, 0)
                };
                grid.SetBinding(VisualElement.StyleProperty, nameof(CreateGlobalBidGroupVM_UsersTeam.LeaguePlayerAvailabilityContainerStyle));
                // Row 0 holds the 40-unit content and row 1 the 1-unit separator line.
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
                // Columns, in order: a 6-unit availability strip, a 20-unit image, the name
                // filling the remaining width, and a 60-unit balance.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(6) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60) });

                var availabilityFrame = new Frame
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    CornerRadius = 0,
                    Margin = new Thickness(0, 0, 0, -20)
                };
                availabilityFrame.SetBinding(VisualElement.StyleProperty, nameof(CreateGlobalBidGroupVM_UsersTeam.LeaguePlayerAvailabilityFrameStyle));
                Grid.SetRow(availabilityFrame, 0);
                Grid.SetColumn(availabilityFrame, 0);
                grid.Children.Add(availabilityFrame);

                var availabilityImage = new Image
                {
                    BackgroundColor = Color.Transparent,
                    VerticalOptions = LayoutOptions.Center
                };
                availabilityImage.SetBinding(Image.SourceProperty, nameof(CreateGlobalBidGroupVM_UsersTeam.LeaguePlayerAvailabilityImageSourceFilename));
                Grid.SetRow(availabilityImage, 0);
                Grid.SetColumn(availabilityImage, 1);
                grid.Children.Add(availabilityImage);

                var teamNameLabel = new Label
                {
                    VerticalOptions = LayoutOptions.Center
                };
                teamNameLabel.SetBinding(Label.TextProperty, nameof(CreateGlobalBidGroupVM_UsersTeam.LeagueAndTeamName));
                teamNameLabel.SetBinding(VisualElement.StyleProperty, nameof(CreateGlobalBidGroupVM_UsersTeam.LeaguePlayerAvailabilityLabelStyle));
                Grid.SetRow(teamNameLabel, 0);
                Grid.SetColumn(teamNameLabel, 2);
                grid.Children.Add(teamNameLabel);

                var balanceLabel = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.End,
                    HorizontalTextAlignment = TextAlignment.End
                };
                // C0 formats as currency with no decimals in the current culture. For example,
                // 125.4 shows as "$125" under en-US.
                balanceLabel.SetBinding(Label.TextProperty, nameof(CreateGlobalBidGroupVM_UsersTeam.FAABBalance), stringFormat: "{0:C0}");
                balanceLabel.SetBinding(VisualElement.StyleProperty, nameof(CreateGlobalBidGroupVM_UsersTeam.LeaguePlayerAvailabilityLabelStyle));
                Grid.SetRow(balanceLabel, 0);
                Grid.SetColumn(balanceLabel, 3);
                grid.Children.Add(balanceLabel);

                var separator = new Frame
                {
                    Style = FindStyle("TableRowSeparatorDarkest"),
                    HeightRequest = 1,
                    Margin = new Thickness(0, 0, -10, 0)
                };
                Grid.SetRow(separator, 1);
                // The separator spans all four columns so the line crosses the whole row.
                Grid.SetColumnSpan(separator, 4);
                grid.Children.Add(separator);

                // The grid is wrapped in a ViewCell because list-style views take cells as row
                // templates.
                return new ViewCell { View = grid };
            });
        }

        private Style FindStyle(string key)
        {
            // A page-level entry takes precedence over an application-level one with the same key.
            // An entry under the key that is not a Style also yields null.
            if (Resources != null && Resources.TryGetValue(key, out var pageValue))
                return pageValue as Style;
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var appValue))
                return appValue as Style;
            return null;
        }
    }
}
