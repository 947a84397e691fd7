/*
 * Builds one lineup action row in code: a two-row grid whose top row holds a slot button, player
 * headshot, name and injury line, position and team line, next-game opponent and kickoff, an
 * open-slot label and an action button, with a thin separator below. Plain-path bindings resolve
 * against the row's own binding context. The name tap and the action button instead reach commands
 * on the page's EditLineupMovePlayerPageViewModel through an ancestor binding source. Styles are
 * fetched by key through FindStyle.
 */
using FFImageLoading.Maui;
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class EditLineupMovePlayerPage : ContentPage
{
    /// <summary>
    /// Each call returns a new, unattached view tree with no data set. Every plain path binding
    /// takes its value from whatever binding context the row later receives.
    /// </summary>
    private View CreateLineupActionTemplate()
    {
        // This source walks up the visual tree to the first ancestor whose BindingContext is an
        // EditLineupMovePlayerPageViewModel. Commands bound through it therefore come from the
        // page view model, not the row item. It only resolves after the row is placed under such
        // an ancestor.
        var pageContext = new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(EditLineupMovePlayerPageViewModel));

        // Fixed columns take 41+47+84+60 = 232 units, and the star column for player details gets
        // the rest. For example, a 375-wide row leaves 143 for details, ignoring any column
        // spacing. The 1-unit second row holds the separator.
        var rowGrid = new Grid
        {
            VerticalOptions = LayoutOptions.Start,
            HorizontalOptions = LayoutOptions.Fill,
            RowDefinitions =
            {
                new RowDefinition { Height = new GridLength(41) },
                new RowDefinition { Height = new GridLength(1) }
            },
            ColumnDefinitions =
            {
                new ColumnDefinition { Width = new GridLength(41) },
                new ColumnDefinition { Width = new GridLength(47) },
                new ColumnDefinition { Width = GridLength.Star },
                new ColumnDefinition { Width = new GridLength(84) },
                new ColumnDefinition { Width = new GridLength(60) }
            }
        };

        // Slot style and label come from the row's target slot; the button has no command.
        var slotButton = new Button
        {
            Margin = new Thickness(1)
        };
        slotButton.SetBinding(VisualElement.StyleProperty, "TargetStartingSlot.StartingSlotButtonStyle");
        slotButton.SetBinding(Button.TextProperty, "TargetStartingSlot.SlotLabelFormatted");
        Grid.SetRow(slotButton, 0);
        Grid.SetColumn(slotButton, 0);
        rowGrid.Children.Add(slotButton);

        var headshot = new CachedImage();
        Grid.SetRow(headshot, 0);
        Grid.SetColumn(headshot, 1);
        // The headshot, the details grid and the schedule grid all share the ShowPlayerDetails
        // flag, so they appear and disappear together.
        headshot.SetBinding(VisualElement.IsVisibleProperty, "ShowPlayerDetails");
        headshot.SetBinding(CachedImage.SourceProperty, "TargetPlayer.HeadshotImageUrl");
        headshot.Style = FindStyle("PlayerImage");
        headshot.BackgroundColor = Colors.Transparent;
        // This image is shown in place of the headshot when the bound URL fails to load.
        headshot.ErrorPlaceholder = ImageSource.FromFile("anonymous_player.png");
        rowGrid.Children.Add(headshot);

        var detailsGrid = new Grid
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
                new RowDefinition { Height = new GridLength(20) },
                new RowDefinition { Height = new GridLength(16) }
            }
        };
        Grid.SetRow(detailsGrid, 0);
        Grid.SetColumn(detailsGrid, 2);
        detailsGrid.SetBinding(VisualElement.IsVisibleProperty, "ShowPlayerDetails");

        var nameLine = new StackLayout
        {
            Orientation = StackOrientation.Horizontal,
            Spacing = 0,
            HorizontalOptions = LayoutOptions.Fill
        };
        Grid.SetRow(nameLine, 0);
        Grid.SetColumnSpan(nameLine, 4);

        var nameLabel = new Label();
        Grid.SetRow(nameLabel, 0);
        Grid.SetColumn(nameLabel, 0);
        Grid.SetColumnSpan(nameLabel, 4);
        nameLabel.SetBinding(Label.TextProperty, "TargetPlayer.FirstInitialAndLastName");
        nameLabel.Style = FindStyle("PlayerCardLink");
        nameLabel.HorizontalOptions = LayoutOptions.Start;

        var nameTap = new TapGestureRecognizer();
        // The command lives on the page view model, but its parameter is the row's TargetPlayer.
        // The page command therefore receives the player object rather than the whole row.
        nameTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ShowPlayerCardCommand", source: pageContext));
        nameTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, "TargetPlayer");
        nameLabel.GestureRecognizers.Add(nameTap);
        nameLine.Children.Add(nameLabel);

        var injuryLabel = new Label
        {
            TextColor = Colors.Red,
            FontSize = 12,
            Margin = new Thickness(2, 3, 0, 0),
            HorizontalOptions = LayoutOptions.Start
        };
        injuryLabel.SetBinding(Label.TextProperty, "TargetPlayer.InjuryStatus");
        nameLine.Children.Add(injuryLabel);

        detailsGrid.Children.Add(nameLine);

        var positionLine = new StackLayout
        {
            Orientation = StackOrientation.Horizontal,
            HorizontalOptions = LayoutOptions.Fill,
            Spacing = 0
        };
        Grid.SetRow(positionLine, 1);
        Grid.SetColumnSpan(positionLine, 2);

        var positionLabel = new Label
        {
            Margin = new Thickness(4, 0, 0, 0)
        };
        positionLabel.SetBinding(Label.TextProperty, "TargetPlayer.Position");
        positionLabel.SetBinding(VisualElement.StyleProperty, "TargetPlayer.PositionColorStyle");
        positionLine.Children.Add(positionLabel);

        var teamLabel = new Label();
        teamLabel.SetBinding(Label.TextProperty, "TargetPlayer.NFLTeam");
        teamLabel.Style = FindStyle("PlayerTeam");
        positionLine.Children.Add(teamLabel);

        detailsGrid.Children.Add(positionLine);
        rowGrid.Children.Add(detailsGrid);

        var scheduleGrid = new Grid
        {
            RowSpacing = 0,
            RowDefinitions =
            {
                new RowDefinition { Height = new GridLength(20) },
                new RowDefinition { Height = new GridLength(16) }
            }
        };
        Grid.SetRow(scheduleGrid, 0);
        Grid.SetColumn(scheduleGrid, 3);
        scheduleGrid.SetBinding(VisualElement.IsVisibleProperty, "ShowPlayerDetails");

        var opponentLabel = new Label();
        Grid.SetRow(opponentLabel, 0);
        opponentLabel.SetBinding(Label.TextProperty, "TargetPlayer.NextGameOpponent");
        opponentLabel.Style = FindStyle("TableOpponent");
        opponentLabel.Margin = new Thickness(0, 1, 0, 0);
        scheduleGrid.Children.Add(opponentLabel);

        var kickoffLabel = new Label();
        Grid.SetRow(kickoffLabel, 1);
        kickoffLabel.SetBinding(Label.TextProperty, "TargetPlayer.NextGameKickoff");
        kickoffLabel.Style = FindStyle("TableOppDate");
        scheduleGrid.Children.Add(kickoffLabel);

        rowGrid.Children.Add(scheduleGrid);

        // This label spans columns 1–3, the same cells used by the headshot, details and schedule.
        // Its visibility comes from ShowOpenSlotDetails rather than ShowPlayerDetails, so the two
        // flags decide which of the overlapping contents is visible.
        var openSlotLabel = new Label();
        Grid.SetRow(openSlotLabel, 0);
        Grid.SetColumn(openSlotLabel, 1);
        Grid.SetColumnSpan(openSlotLabel, 3);
        openSlotLabel.SetBinding(VisualElement.IsVisibleProperty, "ShowOpenSlotDetails");
        openSlotLabel.SetBinding(Label.TextProperty, "MoveToOpenSlotLabel");
        openSlotLabel.Style = FindStyle("TableHeader");
        openSlotLabel.HorizontalOptions = LayoutOptions.Start;
        openSlotLabel.Padding = new Thickness(5, 0, 0, 0);
        rowGrid.Children.Add(openSlotLabel);

        var actionButton = new Button();
        Grid.SetRow(actionButton, 0);
        Grid.SetColumn(actionButton, 4);
        actionButton.SetBinding(Button.TextProperty, "ActionButtonLabel");
        actionButton.Style = FindStyle("SetLineupMoveButton");
        actionButton.SetBinding(Button.CommandProperty, new Binding("ExecuteLineupActionCommand", source: pageContext));
        // The "." path passes the row's entire binding context to ExecuteLineupActionCommand. This
        // differs from the name tap, which passes only TargetPlayer.
        actionButton.SetBinding(Button.CommandParameterProperty, ".");
        rowGrid.Children.Add(actionButton);

        var separator = new Border();
        Grid.SetRow(separator, 1);
        Grid.SetColumn(separator, 0);
        // Spanning all five columns of the 1-unit bottom row draws the separator across the full
        // row width.
        Grid.SetColumnSpan(separator, 5);
        separator.Style = FindStyle("TableRowSeparator");
        rowGrid.Children.Add(separator);

        return rowGrid;
    }

    /// <summary>
    /// Looks up a style in the page's resources first, then in the application's. When the key is
    /// found on the page but holds something other than a Style, the result is null and the
    /// application resources are not checked. A missing key also returns null, which leaves the
    /// element with no explicit style.
    /// </summary>
    private Style FindStyle(string key)
    {
        if (Resources.TryGetValue(key, out var resource))
            return resource as Style;
        // When Application.Current is null, only the page lookup has been tried before null is
        // returned.
        if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out resource))
            return resource as Style;
        return null;
    }
}
