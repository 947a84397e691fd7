/*
 * Sets up the league menu each time the page appears. It loads the league details and picks theme
 * colors, taken from the league's PlayerOne theme or from app resources. It then shows or hides
 * the menu rows and checks for unread chat. The remaining commands are one-line Shell navigations,
 * and only the draft room route carries the LTUID.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;

namespace CALMEDOR.ViewModels;

/// <summary>
/// The league menu of the viewing team's league (SiteSettings.LTUID): which rows the league
/// offers, and where each row and header button goes.
/// </summary>
[ObservableObject]
public partial class LeagueMenuPageViewModel : BaseViewModel
{
    readonly IFFPCWebService calmedorWebService;

    [ObservableProperty]
    Color themeColor2;
    [ObservableProperty]
    Color themeColor4;
    [ObservableProperty]
    Brush dynamicGradientBrush;

    [ObservableProperty]
    bool showChatMenu;
    /// <summary>
    /// The chat column starts with zero width and widens only after Appearing succeeds.
    /// </summary>
    [ObservableProperty]
    GridLength chatColumnWidth = new GridLength(0);
    [ObservableProperty]
    bool showUnreadChatMessagesAlert;

    [ObservableProperty]
    bool showDraftRoomMenu;
    [ObservableProperty]
    bool showStandingsMenu;
    [ObservableProperty]
    bool showLeaderboardMenu;
    [ObservableProperty]
    bool showTransactionsMenu;
    [ObservableProperty]
    bool showFAABReportMenu;

    public LeagueMenuPageViewModel(IFFPCWebService calmedorWebService)
    {
        this.calmedorWebService = calmedorWebService;
    }

    [RelayCommand]
    async Task Appearing()
    {
        try
        {
            // Any exception in this block is swallowed. Properties already set keep their values,
            // and later steps such as the unread check are skipped.
            LeagueDetailsVMForMobile leagueDetails = await calmedorWebService.GetLeagueDetailsVMForMobile(new LeagueDetailsInputModel(SiteSettings.SessionID, SiteSettings.LTUID));

            // A PlayerOne league uses its own theme. Color.FromArgb parses the theme's hex color
            // strings.
            if (leagueDetails.PlayerOneLeague)
            {
                PlayerOneTheme theme = await calmedorWebService.GetPlayerOneThemeForLeague(new PlayerOneInputModel() { SessionID = SiteSettings.SessionID, LeagueID = SiteSettings.LeagueID });
                ThemeColor2 = Color.FromArgb(theme.Color2);
                ThemeColor4 = Color.FromArgb(theme.Color4);
                // The gradient runs from ThemeColor4 at the top to the theme's Color1 at the
                // bottom.
                UpdateGradientColors(ThemeColor4, Color.FromArgb(theme.Color1));
            }
            else
            {
                // These keys must exist in Application.Current.Resources and hold Color values, or
                // the cast fails and the catch ends the method.
                ThemeColor2 = (Color)Application.Current.Resources["Blue6"];
                ThemeColor4 = (Color)Application.Current.Resources["Blue3"];
                UpdateGradientColors(ThemeColor4, (Color)Application.Current.Resources["Blue4"]);
            }

            // Chat, standings, leaderboard and transactions are always shown. Only the draft room
            // and FAAB rows depend on league settings.
            ShowChatMenu = true;
            ChatColumnWidth = GridLength.Star;
            ShowDraftRoomMenu = leagueDetails.AllowAccessToDraftRoom;
            ShowStandingsMenu = true;
            ShowLeaderboardMenu = true;
            ShowTransactionsMenu = true;
            ShowFAABReportMenu = leagueDetails.AllowFAAB;

            ResponseModel unreadMessageStatus = await calmedorWebService.CheckForUnreadLeagueChatMessage(new ChatInputModel(SiteSettings.SessionID, SiteSettings.LTUID));
            // The alert is updated only when the check succeeds. Data is then converted to a bool,
            // so it must hold a value that Convert.ToBoolean accepts.
            if (unreadMessageStatus.Status)
            {
                ShowUnreadChatMessagesAlert = Convert.ToBoolean(unreadMessageStatus.Data);
            }
        }
        catch (Exception)
        {
        }
    }

    [RelayCommand]
    Task Disappearing() => Task.CompletedTask;

    [RelayCommand]
    async Task ShowSetLineup() => await Shell.Current.GoToAsync(RouteNames.SetLineupPage);

    [RelayCommand]
    async Task ShowLiveScoringSummary() => await Shell.Current.GoToAsync(RouteNames.ScoreboardPage);

    [RelayCommand]
    async Task ShowLeagueChat() => await Shell.Current.GoToAsync(RouteNames.LeagueChatPage);

    /// <summary>
    /// Only this route passes the LTUID, which the draft room page reads as a query property.
    /// </summary>
    [RelayCommand]
    async Task ShowDraftRoom() => await Shell.Current.GoToAsync($"{RouteNames.DraftRoomPage}?LTUID={SiteSettings.LTUID}");

    [RelayCommand]
    async Task ShowStandings() => await Shell.Current.GoToAsync(RouteNames.StandingsPage);

    [RelayCommand]
    async Task ShowLeaderboard() => await Shell.Current.GoToAsync(RouteNames.LeaderboardPage);

    [RelayCommand]
    async Task ShowTransactions() => await Shell.Current.GoToAsync(RouteNames.TransactionsPage);

    [RelayCommand]
    async Task ShowFAABReport() => await Shell.Current.GoToAsync(RouteNames.BidGroupsReportPage);

    void UpdateGradientColors(Color startColor, Color endColor)
    {
        // StartPoint (0,0) and EndPoint (0,1) make a vertical gradient, with startColor at the top
        // and endColor at the bottom.
        DynamicGradientBrush = new LinearGradientBrush
        {
            StartPoint = new Point(0, 0),
            EndPoint = new Point(0, 1),
            GradientStops = new GradientStopCollection
            {
                new GradientStop { Color = startColor, Offset = 0.0f },
                new GradientStop { Color = endColor, Offset = 1.0f }
            }
        };
    }
}
