/*
 * Builds, in code, the row template for free agents on the bid-group request page, as part of the
 * page class. The template factory creates a new ViewCell for each row: a two-row grid that holds
 * a headshot, a name-and-details block, points and ownership columns, an availability button, an
 * add button and a one-unit separator line. Styles and colours are fetched through LookupResource,
 * which checks the page's own resource dictionary before the application's. Row fields bind to the
 * row's free-agent item, while both button commands bind through the page's BindingContext, so one
 * page-level command serves every row.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FFImageLoading.Forms;

using CALMEDOR.ViewModels;
using CALMEDOR.Shared.Models;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GlobalBidGroupAddRequestedPlayersPage : ContentPage
    {
        /// <summary>
        /// Looks in the page's Resources first, then falls back to the application dictionary,
        /// whose indexer throws if the key is absent there too; callers cast the result, so a value
        /// of the wrong type fails at the cast.
        /// </summary>
        private object LookupResource(string key)
        {
            // Resources can be null when the page defines no dictionary, so it is checked before
            // TryGetValue.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }

        // Row layout for a free agent that can be requested for the bid group.
        private DataTemplate CreateRequestedPlayerTemplate()
        {
            // The lambda runs each time the list needs a new cell, so every row gets its own
            // controls and none are shared between rows.
            return new DataTemplate(() =>
            {
                // Row 0 (38 high) holds the content and row 1 (1 high) the separator. The fixed
                // column widths add up to 37+39+40+50+34 = 200, so in a 360-wide row the star
                // column for name and details gets the remaining 160.
                var rowGrid = new Grid
                {
                    VerticalOptions = LayoutOptions.Start,
                    RowSpacing = 0,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(0, 0, 0, 0),
                    RowDefinitions =
                    {
                        new RowDefinition { Height = 38 },
                        new RowDefinition { Height = 1 }
                    },
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = 37 },
                        new ColumnDefinition { Width = GridLength.Star },
                        new ColumnDefinition { Width = 39 },
                        new ColumnDefinition { Width = 40 },
                        new ColumnDefinition { Width = 50 },
                        new ColumnDefinition { Width = 34 }
                    }
                };

                // ErrorPlaceholder shows the bundled anonymous image when the headshot URL fails
                // to load.
                var headshot = new CachedImage
                {
                    Style = (Style)LookupResource("PlayerImage"),
                    BackgroundColor = Color.Transparent,
                    Aspect = Aspect.AspectFit,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.EndAndExpand,
                    ErrorPlaceholder = "anonymous.png"
                };
                Grid.SetRow(headshot, 0);
                Grid.SetColumn(headshot, 0);
                // A plain property path resolves against the cell's BindingContext, which is the
                // row item; nameof keeps the path checked against the view model at compile time.
                headshot.SetBinding(CachedImage.SourceProperty, nameof(CreateGlobalBidGroupVM_FreeAgent.HeadshotImageUrl));
                rowGrid.Children.Add(headshot);

                // The nested grid stacks a 20-high name line over an 18-high details line, and 20
                // + 18 = 38 matches the outer content row.
                var playerGrid = new Grid
                {
                    RowSpacing = 0,
                    ColumnSpacing = 0,
                    Margin = new Thickness(0, 0, 5, 0),
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = GridLength.Auto }
                    },
                    RowDefinitions =
                    {
                        new RowDefinition { Height = 20 },
                        new RowDefinition { Height = 18 }
                    }
                };
                Grid.SetRow(playerGrid, 0);
                Grid.SetColumn(playerGrid, 1);

                var nameLabel = new Label
                {
                    Style = (Style)LookupResource("PlayerCardLink"),
                    FontSize = 14
                };
                Grid.SetRow(nameLabel, 0);
                Grid.SetColumn(nameLabel, 0);
                Grid.SetColumnSpan(nameLabel, 4);
                nameLabel.SetBinding(Label.TextProperty, nameof(CreateGlobalBidGroupVM_FreeAgent.FullName));
                playerGrid.Children.Add(nameLabel);

                // Spacing is 0, so the only gaps between the details labels come from the 2-unit
                // left margins on the team and injury labels.
                var detailsStack = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 0,
                    Margin = new Thickness(0, 0, 0, 4)
                };
                Grid.SetRow(detailsStack, 1);
                Grid.SetColumn(detailsStack, 0);

                var positionLabel = new Label();
                positionLabel.SetBinding(Label.TextProperty, nameof(CreateGlobalBidGroupVM_FreeAgent.Position));
                // Style is bound per item, so the position text can take a different colour style
                // for each player; the bound value must be a Style object.
                positionLabel.SetBinding(VisualElement.StyleProperty, nameof(CreateGlobalBidGroupVM_FreeAgent.PositionColorStyle));
                detailsStack.Children.Add(positionLabel);

                var teamLabel = new Label
                {
                    Style = (Style)LookupResource("PlayerTeam"),
                    Margin = new Thickness(2, 0, 0, 0)
                };
                teamLabel.SetBinding(Label.TextProperty, nameof(CreateGlobalBidGroupVM_FreeAgent.NFLTeam));
                detailsStack.Children.Add(teamLabel);

                var injuryLabel = new Label
                {
                    TextColor = Color.Red,
                    FontSize = 12,
                    Margin = new Thickness(2, 0, 0, 0)
                };
                injuryLabel.SetBinding(Label.TextProperty, nameof(CreateGlobalBidGroupVM_FreeAgent.InjuryStatus));
                detailsStack.Children.Add(injuryLabel);

                // Static text that separates the team and injury details from the next opponent.
                var dividerLabel = new Label
                {
                    Text = " | ",
                    HorizontalOptions = LayoutOptions.Center,
                    HorizontalTextAlignment = TextAlignment.Center,
                    Style = (Style)LookupResource("PlayerTeam"),
                    Padding = new Thickness(0, 0, 0, 0)
                };
                detailsStack.Children.Add(dividerLabel);

                var opponentLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.Center,
                    HorizontalTextAlignment = TextAlignment.Center,
                    Style = (Style)LookupResource("PlayerTeam"),
                    Padding = new Thickness(0, 0, 0, 0)
                };
                opponentLabel.SetBinding(Label.TextProperty, nameof(CreateGlobalBidGroupVM_FreeAgent.NextOpponent));
                detailsStack.Children.Add(opponentLabel);

                playerGrid.Children.Add(detailsStack);
                rowGrid.Children.Add(playerGrid);

                // The points and ownership columns share the TableData style at size 12, so their
                // text lines up as table cells.
                var pointsLabel = new Label
                {
                    Style = (Style)LookupResource("TableData"),
                    FontSize = 12,
                    Margin = new Thickness(0, 2, 0, 0)
                };
                Grid.SetRow(pointsLabel, 0);
                Grid.SetColumn(pointsLabel, 2);
                pointsLabel.SetBinding(Label.TextProperty, nameof(CreateGlobalBidGroupVM_FreeAgent.ProjectedLeagueFantasyPoints));
                rowGrid.Children.Add(pointsLabel);

                var ownedLabel = new Label
                {
                    Style = (Style)LookupResource("TableData"),
                    FontSize = 12,
                    Margin = new Thickness(0, 2, 0, 0)
                };
                Grid.SetRow(ownedLabel, 0);
                Grid.SetColumn(ownedLabel, 3);
                ownedLabel.SetBinding(Label.TextProperty, nameof(CreateGlobalBidGroupVM_FreeAgent.PercentageOwned));
                rowGrid.Children.Add(ownedLabel);

                var availabilityButton = new Button
                {
                    Margin = new Thickness(0, 4, 0, 4),
                    Style = (Style)LookupResource("BlueOutlineButton")
                };
                Grid.SetRow(availabilityButton, 0);
                Grid.SetColumn(availabilityButton, 4);
                // With source set to the page, the path reads the command from the page's
                // BindingContext rather than from the row item. Only the item's PlayerID is passed
                // as the parameter, and the button text shows that item's
                // NumLeaguesAvailableInDetailed value.
                availabilityButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.ShowPlayerAvailabilityCommand", source: this));
                availabilityButton.SetBinding(Button.CommandParameterProperty, nameof(CreateGlobalBidGroupVM_FreeAgent.PlayerID));
                availabilityButton.SetBinding(Button.TextProperty, nameof(CreateGlobalBidGroupVM_FreeAgent.NumLeaguesAvailableInDetailed));
                rowGrid.Children.Add(availabilityButton);

                var addButton = new Button
                {
                    Text = "+",
                    FontAttributes = FontAttributes.Bold,
                    CornerRadius = 4,
                    Margin = new Thickness(0, 4, 0, 4),
                    BorderColor = (Color)LookupResource("Green2"),
                    FontSize = 22,
                    Style = (Style)LookupResource("SetLineupMoveButton")
                };
                Grid.SetRow(addButton, 0);
                Grid.SetColumn(addButton, 5);
                // Visibility follows each item's ShowAddButton, so the add button can be hidden
                // row by row.
                addButton.SetBinding(VisualElement.IsVisibleProperty, nameof(CreateGlobalBidGroupVM_FreeAgent.ShowAddButton));
                // As with the availability button, the command comes from the page's view model,
                // so one command handles every row.
                addButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.AddPlayerCommand", source: this));
                // The "." path passes the whole item object as the parameter, unlike the
                // availability button, which passes only the ID.
                addButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
                rowGrid.Children.Add(addButton);

                var separator = new Frame
                {
                    Style = (Style)LookupResource("TableRowSeparator")
                };
                // The separator fills the 1-high row and spans all six columns, drawing a
                // full-width line under each row.
                Grid.SetRow(separator, 1);
                Grid.SetColumn(separator, 0);
                Grid.SetColumnSpan(separator, 6);
                rowGrid.Children.Add(separator);

                // The grid is wrapped in a ViewCell because the template must produce a cell for
                // the list to display.
                return new ViewCell { View = rowGrid };
            });
        }
    }
}
