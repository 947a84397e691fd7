/*
 * Lets the user rearrange a fantasy lineup and save it. On each appearance the page hides the
 * checkmark, colours the header text, copies the user's team name into the first `playerLineup`
 * entry and binds that list to the collection view. Tapping a player either releases them from
 * FLEX and rebinds the list, or opens a `MoveChoicesPage` popup through Mopups with the player's
 * position and id. The checkmark saves through `CALMEDORHelpers.FillLineupRequestFromList` and
 * pops back. A code-built bench-row template binds each row's controls to the row item, and binds
 * its commands to the `EditLineupPageViewModel` found up the tree.
 */
using CALMEDOR.Communications;
using CALMEDOR.Utils;
using CALMEDOR.ViewModels;
using Microsoft.Extensions.DependencyInjection;
using Mopups.Pages;
using Mopups.Services;
using Mopups.Interfaces;
using static CALMEDOR.Globals;
using Microsoft.Maui.Platform;
using Syncfusion.Maui.ListView;

namespace CALMEDOR.Pages;

public partial class EditLineupPage : ContentPage
{
    
	public EditLineupPage()
	{
		InitializeComponent();
        // `GetRequiredService` throws if `EditLineupPageViewModel` is not registered. The
        // template's ancestor bindings search for this context, so their commands come from here.
        BindingContext = App.ServiceProvider.GetRequiredService<EditLineupPageViewModel>();
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        Checkmark.IsVisible = false;
        EditAndSubmitLineupText.TextColor = (Color)Application.Current.Resources["CALMEDORGold"];
        // Assumes `playerLineup` has at least one entry; if it is empty, indexing 0 throws before
        // the list is bound.
        playerLineup[0].FullTeamName = UserTeamInfo.FullTeamName;
        // The list is bound again on every appearance, after the first entry has been updated.
        EditAndSubmitLineupCollection.ItemsSource = playerLineup;
    }

    private void CheckmarkTapped(object sender, TappedEventArgs e)
    {
        // Save the lineup, or there will be nothing to see after this step.  Then go back to the previous page.
        CALMEDORHelpers.FillLineupRequestFromList();
        // The checkmark is hidden before leaving. `PopAsync` is not awaited, so the handler
        // returns before the page is gone.
        Checkmark.IsVisible = false;
        Navigation.PopAsync();
    }

    private void LineupSubmittedImage_Tapped(object sender, TappedEventArgs e)
    {
        // Both status images only hide the checkmark; neither navigates nor changes the lineup.
        Checkmark.IsVisible = false;
    }

    private void LineupNotSubmittedImage_Tapped(object sender, TappedEventArgs e)
    {
        Checkmark.IsVisible = false;
    }

    private async void LineupRulesImage_Tapped(object sender, TappedEventArgs e)
    {
        await Navigation.PushAsync(new LineupRulesPage());
    }

    private void EditMovePlayer_Tapping(object sender, TappedEventArgs e)
    {
        // With `as`, a parameter that is not a `RosteredPlayerViewModel` becomes null, and the
        // next line would then throw `NullReferenceException`.
        var playerToMove = e.Parameter as RosteredPlayerViewModel;
        // Are they coming out of a FLEX position?
        if (playerToMove.FreeAgentEndPointValue == CALMEDORConstants.FLEX)
        {
            // Players currently in FLEX are released directly, with no popup.
            CALMEDORHelpers.ReleasePlayerFromFlexPosition(playerToMove);
            // The above call changes the list structure, so...
            EditAndSubmitLineupCollection.ItemsSource = null;
            EditAndSubmitLineupCollection.ItemsSource = playerLineup;
        }
        else
        {
            // `PushAsync` is not awaited, so the tap handler returns while the popup is still
            // opening.
            var popup = new MoveChoicesPage(playerToMove.Position, playerToMove.Id);
            MopupService.Instance.PushAsync(popup);
        }
    }

    private void EditMoveFLEXPlayer_Tapping(object sender, TappedEventArgs e)
    {
        var playerToMove = e.Parameter as RosteredPlayerViewModel;
        // Unlike `EditMovePlayer_Tapping`, this handler always opens the popup, even for a player
        // in FLEX.
        var popup = new MoveChoicesPage(playerToMove.Position, playerToMove.Id);                
        MopupService.Instance.PushAsync(popup);
    }

    // Style lookup in the page's resources first, then in the application's.
    private Style FindStyle(string key)
    {
        // The `||` short-circuits, so a page-level key wins over an application one. A resource
        // that is not a `Style` yields null, and a null style leaves the control with default
        // styling.
        if (Resources.TryGetValue(key, out var value) || Application.Current.Resources.TryGetValue(key, out value))
            return value as Style;
        return null;
    }

    // Row template for a bench player in the lineup list.
    private DataTemplate CreateBenchPlayerTemplate()
    {
        // The factory runs for each realized row and builds a fresh control tree each time, so
        // every `FindStyle` lookup is repeated per row.
        return new DataTemplate(() =>
        {
            // Row 0 (41 high) holds the content and row 1 (1 high) the separator. The fixed
            // columns take 41+47+84+56 = 228, so on a 360-wide row with zero spacing the star
            // column gets 132 for the player info.
            var rowGrid = new Grid
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Fill,
                RowDefinitions =
                {
                    new RowDefinition(new GridLength(41)),
                    new RowDefinition(new GridLength(1))
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition(new GridLength(41)),
                    new ColumnDefinition(new GridLength(47)),
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(new GridLength(84)),
                    new ColumnDefinition(new GridLength(56))
                }
            };

            // A fixed "BN" badge in column 0; no command is attached to it.
            var benchButton = new Button
            {
                Style = FindStyle("LineupMoveFLEXButton"),
                Text = "BN",
                Margin = new Thickness(1, 1, 1, 1)
            };
            Grid.SetRow(benchButton, 0);
            Grid.SetColumn(benchButton, 0);
            rowGrid.Children.Add(benchButton);

            // Falls back to `anonymous_player.png` when the `HeadshotImageUrl` image fails to
            // load.
            var headshot = new FFImageLoading.Maui.CachedImage
            {
                Style = FindStyle("PlayerImage"),
                BackgroundColor = Colors.Transparent,
                ErrorPlaceholder = ImageSource.FromFile("anonymous_player.png")
            };
            headshot.SetBinding(FFImageLoading.Maui.CachedImage.SourceProperty, "HeadshotImageUrl");
            Grid.SetRow(headshot, 0);
            Grid.SetColumn(headshot, 1);
            rowGrid.Children.Add(headshot);

            var playerInfoGrid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                Margin = new Thickness(0, 0, 5, 0),
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Auto)
                },
                RowDefinitions =
                {
                    new RowDefinition(new GridLength(20)),
                    new RowDefinition(new GridLength(16))
                }
            };
            // The info grid sits in the flexible star column. Its 20/16 row heights give a name
            // line above a position/team line.
            Grid.SetRow(playerInfoGrid, 0);
            Grid.SetColumn(playerInfoGrid, 2);

            // Name and injury status share the top row side by side, so the red status follows
            // directly after the name.
            var nameStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                HorizontalOptions = LayoutOptions.Fill
            };
            Grid.SetRow(nameStack, 0);
            Grid.SetColumnSpan(nameStack, 4);

            var nameLabel = new Label
            {
                Style = FindStyle("PlayerCardLink"),
                HorizontalOptions = LayoutOptions.Start
            };
            Grid.SetRow(nameLabel, 0);
            Grid.SetColumn(nameLabel, 0);
            Grid.SetColumnSpan(nameLabel, 4);
            nameLabel.SetBinding(Label.TextProperty, "FirstInitialAndLastName");
            var playerCardTap = new TapGestureRecognizer();
            // The command is looked up on the ancestor `EditLineupPageViewModel`, not on the row
            // item. The "." parameter passes the row item itself, so the view model knows which
            // player's card to show.
            playerCardTap.SetBinding(TapGestureRecognizer.CommandProperty,
                new Binding("ShowPlayerCardCommand",
                    source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(EditLineupPageViewModel))));
            playerCardTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            nameLabel.GestureRecognizers.Add(playerCardTap);
            nameStack.Children.Add(nameLabel);

            var injuryLabel = new Label
            {
                TextColor = Colors.Red,
                FontSize = 12,
                Margin = new Thickness(2, 3, 0, 0),
                HorizontalOptions = LayoutOptions.Start
            };
            injuryLabel.SetBinding(Label.TextProperty, "InjuryStatus");
            nameStack.Children.Add(injuryLabel);
            playerInfoGrid.Children.Add(nameStack);

            var positionLabel = new Label();
            Grid.SetRow(positionLabel, 1);
            Grid.SetColumn(positionLabel, 0);
            positionLabel.SetBinding(Label.TextProperty, "Position");
            // Both the text and the style come from the row item, so each position can carry its
            // own colour style.
            positionLabel.SetBinding(VisualElement.StyleProperty, "PositionColorStyle");
            playerInfoGrid.Children.Add(positionLabel);

            var teamLabel = new Label
            {
                Style = FindStyle("PlayerTeam"),
                Margin = new Thickness(4, 0, 0, 0)
            };
            Grid.SetRow(teamLabel, 1);
            Grid.SetColumn(teamLabel, 1);
            teamLabel.SetBinding(Label.TextProperty, "NFLTeam");
            playerInfoGrid.Children.Add(teamLabel);
            rowGrid.Children.Add(playerInfoGrid);

            // The next-game grid in column 3 uses the same 20/16 row heights as the info grid, so
            // the opponent and kickoff lines align with name and position.
            var nextGameGrid = new Grid
            {
                RowSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition(new GridLength(20)),
                    new RowDefinition(new GridLength(16))
                }
            };
            Grid.SetRow(nextGameGrid, 0);
            Grid.SetColumn(nextGameGrid, 3);

            var opponentLabel = new Label
            {
                Style = FindStyle("TableOpponent"),
                Margin = new Thickness(0, 1, 0, 0)
            };
            Grid.SetRow(opponentLabel, 0);
            opponentLabel.SetBinding(Label.TextProperty, "NextGameOpponent");
            nextGameGrid.Children.Add(opponentLabel);

            var kickoffLabel = new Label
            {
                Style = FindStyle("TableOppDate")
            };
            Grid.SetRow(kickoffLabel, 1);
            kickoffLabel.SetBinding(Label.TextProperty, "NextGameKickoff");
            nextGameGrid.Children.Add(kickoffLabel);
            rowGrid.Children.Add(nextGameGrid);

            // The move button and the padlock share column 4. `ShowMoveButton` and
            // `ShowLockedImage` on the item decide which one is visible.
            var moveButton = new Button
            {
                Style = FindStyle("SetLineupMoveButton")
            };
            Grid.SetRow(moveButton, 0);
            Grid.SetColumn(moveButton, 4);
            moveButton.SetBinding(Button.TextProperty, "MoveButtonLabel");
            moveButton.SetBinding(VisualElement.IsVisibleProperty, "ShowMoveButton");
            // As with the player card, `MovePlayerCommand` comes from the page's view model, with
            // the row item as its parameter.
            moveButton.SetBinding(Button.CommandProperty,
                new Binding("MovePlayerCommand",
                    source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(EditLineupPageViewModel))));
            moveButton.SetBinding(Button.CommandParameterProperty, ".");
            rowGrid.Children.Add(moveButton);

            var lockedImage = new Image
            {
                Margin = new Thickness(9, 9, 9, 9),
                Source = ImageSource.FromFile("padlock.png"),
                Background = Brush.Transparent
            };
            Grid.SetRow(lockedImage, 0);
            Grid.SetColumn(lockedImage, 4);
            lockedImage.SetBinding(VisualElement.IsVisibleProperty, "ShowLockedImage");
            rowGrid.Children.Add(lockedImage);

            // The separator fills the 1-high row 1 across all five columns, drawing one rule under
            // each player.
            var separator = new Border
            {
                Style = FindStyle("TableRowSeparator")
            };
            Grid.SetRow(separator, 1);
            Grid.SetColumn(separator, 0);
            Grid.SetColumnSpan(separator, 5);
            rowGrid.Children.Add(separator);

            // The outer grid is the template root handed back to the list view for this row.
            return rowGrid;
        });
    }
}
