/*
 * Builds, in code, the card that shows one team in the page's team list, with every value bound to
 * properties of the card's BindingContext. FindResource looks up styles and colors by key, first
 * in the page's resources and then in the application's. CreateTeamCard lays out a grid of three
 * rows and three columns. The top row holds the league image, the league and team names, and a
 * status area on the right. The two lower rows hold a divider and a strip of alerts, and their
 * heights come from bindings. The status area stacks four panels in one cell, and each is shown by
 * a trigger from VisibleWhenState only while MyTeamsState matches that panel's number.
 */
using FFImageLoading.Maui;
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;
using System.ComponentModel.DataAnnotations;

namespace CALMEDOR.Pages;

public partial class MyTeamsPage : ContentPage
{
    /// <summary>
    /// The page's own dictionary is searched first, so a key defined there shadows one with the
    /// same name in the application. If neither dictionary has the key, this returns null. Callers
    /// pass the result straight to SetValue or SetAppTheme without checking it.
    /// </summary>
    private object FindResource(string key)
    {
        // The null check on Resources lets the lookup fall through to the application level
        // instead of throwing.
        if (Resources != null && Resources.TryGetValue(key, out var value))
            return value;
        // When no current application exists, this level is skipped and the method ends with null.
        if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
            return value;
        return null;
    }

    /// <summary>
    /// Makes a new DataTrigger on each call. It compares the bound MyTeamsState with the given
    /// string and sets IsVisible to true while they are equal. When the value stops matching, the
    /// trigger's setter is withdrawn and IsVisible returns to the false set on the stack itself.
    /// The trigger's target type is VerticalStackLayout, so it fits only the four status stacks.
    /// </summary>
    private static DataTrigger VisibleWhenState(string state)
    {
        var trigger = new DataTrigger(typeof(VerticalStackLayout))
        {
            Binding = new Binding("MyTeamsState"),
            Value = state
        };
        trigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = true });
        return trigger;
    }

    /// <summary>
    /// Builds a fresh Border and its whole child tree on each call. Every binding uses a plain path
    /// with no source, so it resolves against whatever BindingContext the card receives. The only
    /// exception is the tap command, which looks up the page's view model.
    /// </summary>
    private View CreateTeamCard()
    {
        var card = new Border();
        // The card's style comes from a resource key. The margin, padding and stroke set as local
        // values below take precedence over anything that style sets for the same properties.
        card.SetValue(VisualElement.StyleProperty, FindResource("CardRoundedMyTeams"));
        card.Margin = new Thickness(0, 0, 0, 8);
        card.Padding = new Thickness(0, 3, 0, 3);
        card.Stroke = Brush.Transparent;

        var grid = new Grid
        {
            VerticalOptions = LayoutOptions.Fill,
            HorizontalOptions = LayoutOptions.Fill
        };
        // Row 0 takes the remaining height. Rows 1 and 2 read their heights from the item, so the
        // view model can shrink the divider and alerts rows, for example to 0 when there are no
        // alerts.
        grid.RowDefinitions.Add(new RowDefinition(GridLength.Star));
        var dividingLineRow = new RowDefinition();
        dividingLineRow.SetBinding(RowDefinition.HeightProperty, "AlertsSectionDivingLineRowHeight");
        grid.RowDefinitions.Add(dividingLineRow);
        var alertsRow = new RowDefinition();
        alertsRow.SetBinding(RowDefinition.HeightProperty, "AlertsSectionRowHeight");
        grid.RowDefinitions.Add(alertsRow);
        // Column 0 is a fixed 50 units for the league image. Column 1 stretches for the names.
        // Column 2 is Auto, so it is as wide as whichever status panel is visible, and takes no
        // width when none is.
        grid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(50)));
        grid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
        grid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Auto));

        var tap = new TapGestureRecognizer();
        // The card's own context is the team item, which does not hold the command.
        // FindAncestorBindingContext therefore walks up to the first ancestor whose BindingContext
        // is a MyTeamsPageViewModel. The "." path then passes the tapped item itself as the
        // command parameter.
        tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("TeamTappedCommand",
            source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(MyTeamsPageViewModel))));
        tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
        grid.GestureRecognizers.Add(tap);

        // Shows the anonymous player image in place of the bound source when that source fails to
        // load.
        var leagueTypeImage = new CachedImage
        {
            HeightRequest = 45,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center,
            ErrorPlaceholder = ImageSource.FromFile("anonymous_player.png")
        };
        leagueTypeImage.SetBinding(CachedImage.SourceProperty, "TeamLeagueTypeImageSource");
        grid.Add(leagueTypeImage, 0, 0);

        // The unread marker is a 10×10 icon aligned to the start and top of the same cell as the
        // league image.
        var unreadChatImage = new Image
        {
            Source = ImageSource.FromFile("icon_notification2.png"),
            HorizontalOptions = LayoutOptions.Start,
            VerticalOptions = LayoutOptions.Start,
            Margin = new Thickness(0),
            WidthRequest = 10,
            HeightRequest = 10
        };
        unreadChatImage.SetBinding(VisualElement.IsVisibleProperty, "ShowUnreadChatMessagesAlert");
        // It is added after the league image, so it draws on top of that image's top-left corner.
        grid.Add(unreadChatImage, 0, 0);

        // League and team name
        var namesStack = new VerticalStackLayout
        {
            Spacing = 0,
            VerticalOptions = LayoutOptions.Center,
            Margin = new Thickness(0, 2, 0, 0)
        };

        var leagueRow = new HorizontalStackLayout();
        var earlyRampageImage = new Image
        {
            Source = ImageSource.FromFile("earlyrampageicon2.png"),
            HeightRequest = 15,
            WidthRequest = 15,
            HorizontalOptions = LayoutOptions.Start,
            VerticalOptions = LayoutOptions.Start
        };
        // The small icon before the league name appears only when this boolean on the item is
        // true.
        earlyRampageImage.SetBinding(VisualElement.IsVisibleProperty, "BigGorillaEarlyRampageLeague");
        leagueRow.Children.Add(earlyRampageImage);

        var leagueNameLabel = new Label();
        leagueNameLabel.SetBinding(Label.TextProperty, "LeagueName");
        leagueNameLabel.SetValue(VisualElement.StyleProperty, FindResource("Gray0Label"));
        leagueNameLabel.FontSize = 13;
        leagueNameLabel.LineBreakMode = LineBreakMode.TailTruncation;
        // A fixed width of 230 together with tail truncation cuts off long league names instead of
        // letting them push the row wider.
        leagueNameLabel.WidthRequest = 230;
        leagueNameLabel.Margin = new Thickness(0, 0, 0, -1);
        leagueRow.Children.Add(leagueNameLabel);
        namesStack.Children.Add(leagueRow);

        var teamRow = new HorizontalStackLayout
        {
            Spacing = 3,
            HeightRequest = 24,
            HorizontalOptions = LayoutOptions.Fill,
            Padding = new Thickness(0),
            Margin = new Thickness(0)
        };

        var rosterCountGrid = new Grid
        {
            Padding = new Thickness(0),
            Margin = new Thickness(0, 2, 0, 0)
        };
        // The whole roster-count badge, with its circle and number, is hidden unless
        // ShowTeamRosterCount is true.
        rosterCountGrid.SetBinding(VisualElement.IsVisibleProperty, "ShowTeamRosterCount");
        // A single 22×22 cell, together with the ellipse stroke shape below, makes the badge a
        // circle of fixed size.
        rosterCountGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(22)));
        rosterCountGrid.RowDefinitions.Add(new RowDefinition(new GridLength(22)));

        var rosterCountBorder = new Border();
        rosterCountBorder.SetValue(VisualElement.StyleProperty, FindResource("PlayerImageBorderFrame"));
        rosterCountBorder.HorizontalOptions = LayoutOptions.Fill;
        rosterCountBorder.VerticalOptions = LayoutOptions.Fill;
        rosterCountBorder.StrokeShape = new Microsoft.Maui.Controls.Shapes.Ellipse();
        rosterCountBorder.Margin = new Thickness(0);

        var rosterCountLabel = new Label
        {
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Center,
            FontSize = 11,
            HorizontalTextAlignment = TextAlignment.Center,
            Margin = new Thickness(0)
        };
        rosterCountLabel.SetBinding(Label.TextProperty, "TeamRosterCountLabel");
        // Both the count text and its color come from the item, so the view model decides how a
        // count is highlighted.
        rosterCountLabel.SetBinding(Label.TextColorProperty, "RosterCountColor");
        rosterCountBorder.Content = rosterCountLabel;
        rosterCountGrid.Children.Add(rosterCountBorder);
        teamRow.Children.Add(rosterCountGrid);

        var teamNameLabel = new Label
        {
            FontSize = 16,
            FontAttributes = FontAttributes.Bold,
            LineBreakMode = LineBreakMode.TailTruncation,
            WidthRequest = 180,
            VerticalOptions = LayoutOptions.Center,
            Margin = new Thickness(0, 1, 0, 0)
        };
        teamNameLabel.SetBinding(Label.TextProperty, "TeamName");
        teamRow.Children.Add(teamNameLabel);
        namesStack.Children.Add(teamRow);
        grid.Add(namesStack, 1, 0);

        // State 1: draft info
        var draftInfoStack = new VerticalStackLayout
        {
            IsVisible = false,
            Spacing = 4,
            Margin = new Thickness(0, 0, 10, 0),
            Padding = new Thickness(0),
            HorizontalOptions = LayoutOptions.End,
            VerticalOptions = LayoutOptions.Center
        };
        // All four status stacks share cell (2, 0) and start hidden. Only the one whose number
        // equals MyTeamsState becomes visible. If the state is not "1" to "4", the cell stays
        // empty.
        draftInfoStack.Triggers.Add(VisibleWhenState("1"));
        var draftStatusLabel = new Label
        {
            FontSize = 12,
            Margin = new Thickness(0),
            HorizontalTextAlignment = TextAlignment.End
        };
        draftStatusLabel.SetBinding(Label.TextProperty, "DraftStatus");
        draftInfoStack.Children.Add(draftStatusLabel);
        var draftStartLabel = new Label
        {
            FontSize = 12,
            FontAttributes = FontAttributes.Bold,
            Margin = new Thickness(0),
            HorizontalTextAlignment = TextAlignment.End
        };
        draftStartLabel.SetBinding(Label.TextProperty, "TeamStateDraftStartInfo");
        draftInfoStack.Children.Add(draftStartLabel);
        grid.Add(draftInfoStack, 2, 0);

        // State 2: draft open
        var draftOpenStack = new VerticalStackLayout
        {
            IsVisible = false,
            Spacing = 4,
            Margin = new Thickness(0, 0, 10, 0),
            Padding = new Thickness(0),
            HorizontalOptions = LayoutOptions.End,
            VerticalOptions = LayoutOptions.Center
        };
        draftOpenStack.Triggers.Add(VisibleWhenState("2"));
        // The text "Draft is Open" is fixed. Only the message about how many picks away the team
        // is comes from the item.
        var draftOpenLabel = new Label { Text = "Draft is Open" };
        draftOpenLabel.SetValue(Label.TextColorProperty, FindResource("Green1"));
        draftOpenLabel.FontSize = 12;
        draftOpenLabel.Margin = new Thickness(0);
        draftOpenLabel.HorizontalTextAlignment = TextAlignment.End;
        draftOpenStack.Children.Add(draftOpenLabel);
        var picksAwayLabel = new Label();
        // This binds FormattedText rather than Text, so the view model can supply a formatted
        // string with several spans.
        picksAwayLabel.SetBinding(Label.FormattedTextProperty, "NumberOfPicksAwayMessage");
        picksAwayLabel.SetValue(Label.TextColorProperty, FindResource("Green1"));
        picksAwayLabel.FontSize = 12;
        picksAwayLabel.Margin = new Thickness(0);
        picksAwayLabel.HorizontalTextAlignment = TextAlignment.End;
        draftOpenStack.Children.Add(picksAwayLabel);
        grid.Add(draftOpenStack, 2, 0);

        // State 3: score
        var scoreStack = new VerticalStackLayout
        {
            IsVisible = false,
            Spacing = 4,
            Margin = new Thickness(0, 0, 10, 0),
            Padding = new Thickness(0),
            HorizontalOptions = LayoutOptions.End,
            VerticalOptions = LayoutOptions.Center
        };
        scoreStack.Triggers.Add(VisibleWhenState("3"));
        var scoreLabel = new Label
        {
            FontSize = 16,
            FontAttributes = FontAttributes.Bold,
            Margin = new Thickness(0),
            HorizontalTextAlignment = TextAlignment.End
        };
        scoreLabel.SetBinding(Label.TextProperty, "ScoreToDisplay");
        // The score's color is bound next to its text, letting the item choose the color for each
        // score.
        scoreLabel.SetBinding(Label.TextColorProperty, "ScoreColor");
        scoreStack.Children.Add(scoreLabel);
        grid.Add(scoreStack, 2, 0);

        // State 4: record or standings
        var recordStack = new VerticalStackLayout
        {
            IsVisible = false,
            Spacing = 2,
            Margin = new Thickness(0, 0, 10, 0),
            Padding = new Thickness(0),
            HorizontalOptions = LayoutOptions.End,
            VerticalOptions = LayoutOptions.Center
        };
        recordStack.Triggers.Add(VisibleWhenState("4"));
        var recordCaptionLabel = new Label
        {
            FontSize = 12,
            Margin = new Thickness(0),
            HorizontalTextAlignment = TextAlignment.End
        };
        // The caption and the value are both bound, so this one panel shows either a record or a
        // standings place, depending on what the item provides.
        recordCaptionLabel.SetBinding(Label.TextProperty, "RecordOrStandingsPlaceToDisplayLabel");
        recordStack.Children.Add(recordCaptionLabel);
        var recordLabel = new Label
        {
            FontSize = 16,
            FontAttributes = FontAttributes.Bold,
            Margin = new Thickness(0),
            HorizontalTextAlignment = TextAlignment.End
        };
        recordLabel.SetBinding(Label.TextProperty, "RecordOrStandingsPlaceToDisplay");
        recordStack.Children.Add(recordLabel);
        grid.Add(recordStack, 2, 0);

        // Divider above the alerts
        var divider = new Border();
        // The divider spans all three columns of row 1 and has no content. What shows is its
        // background, with 3 units of margin above and below. Its height is governed by the row's
        // bound height.
        Grid.SetColumnSpan(divider, 3);
        divider.SetBinding(VisualElement.IsVisibleProperty, "ShowAlertsSection");
        divider.Margin = new Thickness(0, 3, 0, 3);
        // SetAppTheme picks the light resource or the dark resource according to the current app
        // theme.
        divider.SetAppTheme(VisualElement.BackgroundColorProperty, FindResource("SystemGrayLight"), FindResource("SystemGrayDark"));
        grid.Add(divider, 0, 1);

        // Alerts
        var alertsRowStack = new HorizontalStackLayout
        {
            Margin = new Thickness(2, 4, 10, 4)
        };
        // The alerts strip also spans all three columns, but in row 2. It and the divider share
        // the ShowAlertsSection binding, so they appear and hide together.
        Grid.SetColumnSpan(alertsRowStack, 3);
        alertsRowStack.SetBinding(VisualElement.IsVisibleProperty, "ShowAlertsSection");
        alertsRowStack.VerticalOptions = LayoutOptions.Center;
        alertsRowStack.Padding = new Thickness(10, 0, 10, 0);
        alertsRowStack.HorizontalOptions = LayoutOptions.Fill;

        var byeWeekAlert = new HorizontalStackLayout
        {
            Spacing = 2,
            HorizontalOptions = LayoutOptions.Start
        };
        // Each alert has its own visibility binding. Hidden alerts take no space in the horizontal
        // stack, so the visible ones close up toward the left.
        byeWeekAlert.SetBinding(VisualElement.IsVisibleProperty, "ShowStartersOnByeWeekAlert");
        byeWeekAlert.Margin = new Thickness(0, 0, 20, 0);
        byeWeekAlert.Children.Add(new Image
        {
            Source = ImageSource.FromFile("alert.png"),
            HeightRequest = 20,
            VerticalOptions = LayoutOptions.Center
        });
        var byeWeekLabel = new Label { Text = "BYE WEEK" };
        byeWeekLabel.SetValue(VisualElement.StyleProperty, FindResource("RedLabel"));
        byeWeekLabel.FontSize = 12;
        byeWeekLabel.VerticalOptions = LayoutOptions.Center;
        byeWeekLabel.LineBreakMode = LineBreakMode.WordWrap;
        byeWeekAlert.Children.Add(byeWeekLabel);
        alertsRowStack.Children.Add(byeWeekAlert);

        var injuredAlert = new HorizontalStackLayout
        {
            Spacing = 2,
            HorizontalOptions = LayoutOptions.Start
        };
        injuredAlert.SetBinding(VisualElement.IsVisibleProperty, "ShowStartersUnlikelyToPlayAlert");
        injuredAlert.Margin = new Thickness(0, 0, 10, 0);
        injuredAlert.Children.Add(new Image
        {
            Source = ImageSource.FromFile("alert.png"),
            HeightRequest = 20,
            VerticalOptions = LayoutOptions.Center
        });
        var injuredLabel = new Label { Text = "INJURED STARTER" };
        injuredLabel.SetValue(VisualElement.StyleProperty, FindResource("RedLabel"));
        injuredLabel.FontSize = 12;
        injuredLabel.VerticalOptions = LayoutOptions.Center;
        injuredLabel.LineBreakMode = LineBreakMode.WordWrap;
        injuredAlert.Children.Add(injuredLabel);
        alertsRowStack.Children.Add(injuredAlert);

        var tradesReceivedAlert = new HorizontalStackLayout
        {
            Spacing = 2,
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Start
        };
        tradesReceivedAlert.SetBinding(VisualElement.IsVisibleProperty, "ShowTradesOfferedToTeamAlert");
        // The trades alerts use a wider right margin of 40, compared with 20 and 10 on the
        // bye-week and injury alerts.
        tradesReceivedAlert.Margin = new Thickness(0, 0, 40, 0);
        // This grid stacks the white count label on top of the trades icon in a single cell. The
        // label's margin of 12 on the left and 8 at the bottom moves the number up and right over
        // the icon.
        var tradesReceivedGrid = new Grid();
        tradesReceivedGrid.Children.Add(new Image
        {
            Source = ImageSource.FromFile("trades.png"),
            HeightRequest = 26,
            VerticalOptions = LayoutOptions.Center
        });
        var tradesReceivedCount = new Label();
        tradesReceivedCount.SetBinding(Label.TextProperty, "TradeOffersReceived");
        tradesReceivedCount.TextColor = new Color(1f, 1f, 1f, 1f);
        tradesReceivedCount.FontAttributes = FontAttributes.Bold;
        tradesReceivedCount.FontSize = 10;
        tradesReceivedCount.VerticalOptions = LayoutOptions.Center;
        tradesReceivedCount.Margin = new Thickness(12, 0, 0, 8);
        tradesReceivedGrid.Children.Add(tradesReceivedCount);
        tradesReceivedAlert.Children.Add(tradesReceivedGrid);
        var tradesReceivedLabel = new Label { Text = "TRADES REC'D" };
        tradesReceivedLabel.SetValue(VisualElement.StyleProperty, FindResource("BlueLabel"));
        tradesReceivedLabel.FontSize = 12;
        tradesReceivedLabel.VerticalOptions = LayoutOptions.Center;
        tradesReceivedAlert.Children.Add(tradesReceivedLabel);
        alertsRowStack.Children.Add(tradesReceivedAlert);

        var tradesSentAlert = new HorizontalStackLayout
        {
            Spacing = 2,
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Start
        };
        tradesSentAlert.SetBinding(VisualElement.IsVisibleProperty, "ShowTradesOffersSentByTeamAlert");
        tradesSentAlert.Margin = new Thickness(0, 0, 40, 0);
        var tradesSentGrid = new Grid();
        tradesSentGrid.Children.Add(new Image
        {
            Source = ImageSource.FromFile("tradesent.png"),
            HeightRequest = 26,
            VerticalOptions = LayoutOptions.Center
        });
        var tradesSentCount = new Label();
        tradesSentCount.SetBinding(Label.TextProperty, "TradeOffersSentByTeam");
        tradesSentCount.FontAttributes = FontAttributes.Bold;
        tradesSentCount.TextColor = new Color(1f, 1f, 1f, 1f);
        tradesSentCount.FontSize = 10;
        tradesSentCount.VerticalOptions = LayoutOptions.Center;
        // The sent count uses a left margin of 8 instead of the 12 used for the received count,
        // placing it differently over its own icon.
        tradesSentCount.Margin = new Thickness(8, 0, 0, 8);
        tradesSentGrid.Children.Add(tradesSentCount);
        tradesSentAlert.Children.Add(tradesSentGrid);
        var tradesSentLabel = new Label { Text = "TRADES SENT" };
        tradesSentLabel.SetValue(VisualElement.StyleProperty, FindResource("BlueLabel"));
        tradesSentLabel.FontSize = 12;
        tradesSentLabel.VerticalOptions = LayoutOptions.Center;
        tradesSentAlert.Children.Add(tradesSentLabel);
        alertsRowStack.Children.Add(tradesSentAlert);

        var overRosterAlert = new HorizontalStackLayout
        {
            Spacing = 2,
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Start
        };
        overRosterAlert.SetBinding(VisualElement.IsVisibleProperty, "ShowTeamOverRosterCountAlert");
        overRosterAlert.Margin = new Thickness(0, 0, 40, 0);
        overRosterAlert.Children.Add(new Image
        {
            Source = ImageSource.FromFile("alert.png"),
            HeightRequest = 20,
            VerticalOptions = LayoutOptions.Center
        });
        var overRosterLabel = new Label { Text = "OVER-ROSTER" };
        overRosterLabel.SetValue(VisualElement.StyleProperty, FindResource("BlueLabel"));
        overRosterLabel.FontSize = 12;
        overRosterLabel.VerticalOptions = LayoutOptions.Center;
        overRosterLabel.LineBreakMode = LineBreakMode.WordWrap;
        overRosterAlert.Children.Add(overRosterLabel);
        alertsRowStack.Children.Add(overRosterAlert);

        var autoDraftAlert = new HorizontalStackLayout
        {
            Spacing = 2,
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Start
        };
        autoDraftAlert.SetBinding(VisualElement.IsVisibleProperty, "ShowTeamOnAutoDraftAlert");
        autoDraftAlert.Margin = new Thickness(0, 0, 40, 0);
        var autoDraftImage = new Image();
        // Both the icon and the text of the auto-draft alert are bound, so the view model chooses
        // which image and wording to show.
        autoDraftImage.SetBinding(Image.SourceProperty, "AutoDraftAlertImageSource");
        autoDraftImage.HeightRequest = 20;
        autoDraftImage.VerticalOptions = LayoutOptions.Center;
        autoDraftAlert.Children.Add(autoDraftImage);
        var autoDraftLabel = new Label();
        autoDraftLabel.SetBinding(Label.TextProperty, "AutoDraftAlertLabel");
        autoDraftLabel.SetValue(VisualElement.StyleProperty, FindResource("BlueLabel"));
        autoDraftLabel.FontSize = 12;
        autoDraftLabel.VerticalOptions = LayoutOptions.Center;
        autoDraftLabel.LineBreakMode = LineBreakMode.WordWrap;
        autoDraftAlert.Children.Add(autoDraftLabel);
        alertsRowStack.Children.Add(autoDraftAlert);

        // The strip is placed in column 0 of row 2 and spreads across the grid through its column
        // span of 3.
        grid.Add(alertsRowStack, 0, 2);

        // The finished grid becomes the border's content, and the border is returned as the card's
        // root view.
        card.Content = grid;
        return card;
    }
}
