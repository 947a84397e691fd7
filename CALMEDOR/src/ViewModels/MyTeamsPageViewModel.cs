/*
 * Drives the My Teams page: each time the page appears it checks a site outage flag, loads the
 * user's balance and the teams summary from the web service, applies the user's league filters
 * into FilteredTeamsCollection, and then runs a chain of checks that show alerts, popups and
 * warning panels. A five-second timer stored in SiteSettings._updateTeamStatusTimer polls team
 * draft and chat status and writes it onto the loaded teams until Disappearing clears
 * keepRunningTimerFunctions and disposes the timer. Most other members are relay commands that
 * write the chosen team or context into SiteSettings and then navigate with Shell routes or open
 * Mopups popups. MyTeamsVMObject must be loaded by RefreshUsersMyTeamsVM before the filter, check
 * and timer methods read it.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.Pages;
using CALMEDOR.Services;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Mopups.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;


namespace CALMEDOR.ViewModels;

[ObservableObject]
public partial class MyTeamsPageViewModel : BaseViewModel
{
    /// <summary>
    /// Web-service client passed in through the constructor and reused by every popup view model
    /// this class creates.
    /// </summary>
    private readonly IFFPCWebService calmedorWebService;
    /// <summary>
    /// Read by the timer callback on each tick. While it is true the tick polls team status; once
    /// Disappearing sets it false, later ticks only mark the timer as stopped.
    /// </summary>
    private bool keepRunningTimerFunctions = true;
    /// <summary>
    /// Guards setupTimerFunctions against creating a second timer; true means no polling timer is
    /// believed to be running.
    /// </summary>
    private bool timerFunctionsStopped = true;
    /// <summary>
    /// Stays true until the first AppearingAsync that gets past the push-notification check
    /// finishes, so carousel ads are fetched once rather than on every return to the page.
    /// </summary>
    private bool firstLoad = true;
    /// <summary>
    /// Set by RedirectFromCustomNotification and returned by CheckIfAppLaunchedFromPushNotification
    /// to report whether a custom notification navigated away.
    /// </summary>
    private bool customNotificationRedirected = false;

    /// <summary>
    /// The Toolkit source generator turns each annotated field into a public PascalCase property
    /// with change notification. RefreshingVM is true while the teams summary is loading.
    /// </summary>
    [ObservableProperty]
    bool refreshingVM = true;

    /// <summary>
    /// Holds the balance already formatted as currency text, not as a number.
    /// </summary>
    [ObservableProperty]
    string accountBalance = "0";

    /// <summary>
    /// Server-built summary of the user's teams, filters, withdrawals, incomplete purchases and
    /// popup flags. It is null until RefreshUsersMyTeamsVM completes.
    /// </summary>
    [ObservableProperty]
    MyTeamsVM myTeamsVMObject;

    /// <summary>
    /// Holds the teams left after GetFilteredTeams applies the filters. Its contents are replaced
    /// in one batch rather than item by item.
    /// </summary>
    [ObservableProperty]
    ObservableRangeCollection<MyTeamsTeam> filteredTeamsCollection = new ObservableRangeCollection<MyTeamsTeam>();

    [ObservableProperty]
    bool userHasAvailableCredits;

    [ObservableProperty]
    ObservableRangeCollection<MobileBannerAd> bannerAds = new ObservableRangeCollection<MobileBannerAd>();

    [ObservableProperty]
    bool displayCarousel = true;

    /// <summary>
    /// True only when two or more ads are loaded, so a single ad does not loop.
    /// </summary>
    [ObservableProperty]
    bool loopBannerCarousel = false;

    /// <summary>
    /// A height of 0 collapses the carousel or its position indicator. GetCarouselBannerAds and
    /// HideCarouselBanner set these values.
    /// </summary>
    [ObservableProperty]
    int carouselSectionHeight = 0;

    [ObservableProperty]
    int carouselPositionIndicatorHeight = 0;

    [ObservableProperty]
    bool showByeWeekPlayersWarning = false;

    [ObservableProperty]
    bool showPendingWithdrawalRequestsPanel = false;

    [ObservableProperty]
    bool showUserHasUnclaimedPrizesPanel = false;

    [ObservableProperty]
    bool showUserHasDynastyTeamsForRenewalPanel = false;

    [ObservableProperty]
    bool showIncompletePurchasesPanel = false;

    [ObservableProperty]
    bool showUserHasNonIRPlayersOnIRPanel = false;

    [ObservableProperty]
    string incompletePurchasesMessage = string.Empty;

    [ObservableProperty]
    string dynastyRenewalMessage = string.Empty;

    /// <summary>
    /// Each row height pairs with the matching Show...Panel flag. A value of 0 collapses the row,
    /// and a positive value sizes it.
    /// </summary>
    [ObservableProperty]
    int pendingWithdrawalRequestsPanelRowHeight = 0;

    [ObservableProperty]
    int userHasUnclaimedPrizesPanelRowHeight = 0;

    [ObservableProperty]
    int userHasDynastyTeamsForRenewalRowHeight = 0;

    [ObservableProperty]
    int incompletePurchasesRowHeight = 0;

    [ObservableProperty]
    int nonIRPlayersOnIRWarningRowHeight = 0;


    public MyTeamsPageViewModel(IFFPCWebService calmedorWebService)
    {
        this.calmedorWebService = calmedorWebService;
    }

    /// <summary>
    /// Runs each time the page appears. The outage check comes first so nothing else loads during
    /// an outage. RefreshUsersMyTeamsVM must finish before every later step, because they all read
    /// MyTeamsVMObject. Both timer flags are reset here, so setupTimerFunctions creates a fresh
    /// polling timer at the end.
    /// </summary>
    [RelayCommand]
    async Task AppearingAsync()
    {
        keepRunningTimerFunctions = true;
        timerFunctionsStopped = true;

        var systemOutageResponse = await calmedorWebService.GetSystemOutageStatus();

        if (systemOutageResponse.Status)
        {
            await Shell.Current.GoToAsync("siteoutagepage");
            return;
        }

        // This is done to make sure the UsersAcctBalance in SiteSettings gets updated.
        var userBalance = (ResponseModel)await calmedorWebService.GetUserAccountBalance(new AddFundsInputModel(SiteSettings.SessionID));
        decimal parsedBalance;

        // Data is parsed from its string form. The C0 format rounds to whole currency units, so a
        // Data of 1234.5 becomes "$1,235" under a US culture. Anything that does not parse shows
        // "$0".
        if (Decimal.TryParse(userBalance.Data.ToString(), out parsedBalance))
        {
            AccountBalance = parsedBalance.ToString("C0");
        }
        else
        {
            AccountBalance = "$0";
        }

        await RefreshUsersMyTeamsVM();

        // A launch notification that navigated away or selected a team ends the load here. That
        // skips filtering, the checks, the timer and the firstLoad reset, so the next appearance
        // is still treated as the first.
        if (await CheckIfAppLaunchedFromPushNotification()) { return; }

        // The checks run in sequence, so each awaited alert appears before the next check starts.
        // Apart from the admin-message, unclaimed-prize and dynasty calls, the panel checks only
        // read data already held in MyTeamsVMObject.
        GetFilteredTeams();
        await CheckForNewAppVersion();
        await CheckForAdminMessage();
        CheckForPendingWithdrawals();
        await CheckIfUserHasUnclaimedPrizes();
        await CheckIfUserHasDynastyTeamsForRenewal();
        CheckForIncompletePurchases();
        CheckForInvalidPlayersOnIR();
        await CheckForTargetedMobilePopup();

        // Banner ads are loaded only on the first completed appearance; later appearances keep the
        // carousel already built.
        if (firstLoad == true)
        {
            await GetCarouselBannerAds();
        }

        setupTimerFunctions();

        // LongAlert comes from a platform implementation registered with DependencyService.
        if (SiteSettings.ShowZoomAlert == true)
        {
            var msg = "It appears you are in zoom mode. This app is not optimized for zoom viewing and some screens may not display all content while zoomed.";
            DependencyService.Get<IMessage>().LongAlert(msg);
        }

        firstLoad = false;
    }

    /// <summary>
    /// Creates the polling timer only when timerFunctionsStopped says none is running.
    /// System.Threading.Timer fires at once (due time zero) and then every five seconds on a
    /// thread-pool thread, so UpdateTeamsStatus runs off the UI thread.
    /// </summary>
    void setupTimerFunctions()
    {
        try
        {
            if (timerFunctionsStopped)
            {
                SiteSettings._updateTeamStatusTimer = new Timer((s) =>
                {
                    if (keepRunningTimerFunctions)
                    {
                        UpdateTeamsStatus();
                    }

                    // Once stopped, a tick only records that state; the timer keeps firing until
                    // it is disposed.
                    if (keepRunningTimerFunctions == false)
                    {
                        timerFunctionsStopped = true;
                    }
                }, null, TimeSpan.Zero, TimeSpan.FromSeconds(5));

                // Marks the timer as running so that a repeated call does not start another one.
                timerFunctionsStopped = false;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Uses the same timer setup as setupTimerFunctions but without the timerFunctionsStopped
    /// guard, so it always assigns a new timer to SiteSettings._updateTeamStatusTimer. It does not
    /// reset keepRunningTimerFunctions, so its ticks poll only if that flag is still true.
    /// </summary>
    public async void restartTimerFunctions()
    {
        try
        {
            SiteSettings._updateTeamStatusTimer = new Timer((s) =>
            {
                if (keepRunningTimerFunctions)
                {
                    UpdateTeamsStatus();
                }

                if (keepRunningTimerFunctions == false)
                {
                    timerFunctionsStopped = true;
                }
            }, null, TimeSpan.Zero, TimeSpan.FromSeconds(5));

            timerFunctionsStopped = false;
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Stops polling in two ways. The flag makes any tick already queued skip UpdateTeamsStatus,
    /// and disposing the shared timer stops further ticks. Exceptions are swallowed so that leaving
    /// the page does not throw.
    /// </summary>
    [RelayCommand]
    void Disappearing()
    {
        try
        {
            keepRunningTimerFunctions = false;
            timerFunctionsStopped = true;

            if (SiteSettings._updateTeamStatusTimer != null)
            {
                SiteSettings._updateTeamStatusTimer.Dispose();
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Reloads the whole teams summary and sets RefreshingVM around the call so the page can show a
    /// busy state. The true argument is passed to GetMyTeamsVM as it stands.
    /// </summary>
    async Task RefreshUsersMyTeamsVM()
    {
        RefreshingVM = true;

        var myTeamsInputModel = new MyTeamsInputModel(SiteSettings.SessionID);
        MyTeamsVMObject = await calmedorWebService.GetMyTeamsVM(myTeamsInputModel, true);

        RefreshingVM = false;
    }

    /// <summary>
    /// Turns the server filter list into off-flags, then keeps each team that no active flag
    /// excludes, in its original order. A filter with FilterValue false switches its category off.
    /// For example, filter ID 3 with FilterValue false sets bestBallOff, and every team with
    /// BestBallCashLeague true is skipped. If an ID appears twice the later entry wins, and unknown
    /// IDs are ignored.
    /// </summary>
    void GetFilteredTeams()
    {
        var teamsList = new List<MyTeamsTeam>();

        bool nflOff = false;
        bool nhlOff = false;
        bool bestBallOff = false;
        bool dynastyOff = false;
        bool highStakesOff = false;
        bool terminatorOff = false;
        bool superBracketOff = false;
        bool draftCompleteOff = false;
        bool draftIncompleteOff = false;
        // Unlike the other flags, this one starts true, and filter 12 sets it to its FilterValue
        // directly. Teams with CompletedWeeklyChallengeLeague therefore stay hidden unless filter
        // 12 arrives with FilterValue false.
        bool weeklyChallengeOff = true;
        bool bestBallTournamentOff = false;
        bool sfBestBallTournamentOff = false;
        bool empireOff = false;
        bool classicOrVPCashOff = false;
        bool playoffChallengeOff = false;
        bool weeklyChallengesOff = false;
        bool playerOneOff = false;
        bool eliminatorOff = false;
        bool chopLeaguesOff = false;

        foreach (var f in MyTeamsVMObject.Filters)
        {
            switch (f.MyTeamsLeagueFilterID)
            {
                case 1:
                    nflOff = (f.FilterValue == false) ? true : false;
                    break;
                case 2:
                    nhlOff = (f.FilterValue == false) ? true : false;
                    break;
                case 3:
                    bestBallOff = (f.FilterValue == false) ? true : false;
                    break;
                case 5:
                    dynastyOff = (f.FilterValue == false) ? true : false;
                    break;
                case 6:
                    highStakesOff = (f.FilterValue == false) ? true : false;
                    break;
                case 7:
                    terminatorOff = (f.FilterValue == false) ? true : false;
                    break;
                case 8:
                    superBracketOff = (f.FilterValue == false) ? true : false;
                    break;
                case 9:
                    draftIncompleteOff = (f.FilterValue == false) ? true : false;
                    break;
                case 10:
                    draftCompleteOff = (f.FilterValue == false) ? true : false;
                    break;
                // ID 11 is matched but changes no flag.
                case 11:
                    break;
                case 12:
                    weeklyChallengeOff = (f.FilterValue == false) ? false : true;
                    break;
                case 13:
                    bestBallTournamentOff = (f.FilterValue == false) ? true : false;
                    break;
                case 14:
                    sfBestBallTournamentOff = (f.FilterValue == false) ? true : false;
                    break;
                case 15:
                    empireOff = (f.FilterValue == false) ? true : false;
                    break;
                case 16:
                    classicOrVPCashOff = (f.FilterValue == false) ? true : false;
                    break;
                case 17:
                    playoffChallengeOff = (f.FilterValue == false) ? true : false;
                    break;
                case 18:
                    weeklyChallengesOff = (f.FilterValue == false) ? true : false;
                    break;
                case 19:
                    playerOneOff = (f.FilterValue == false) ? true : false;
                    break;
                case 20:
                    eliminatorOff = (f.FilterValue == false) ? true : false;
                    break;
                case 21:
                    chopLeaguesOff = (f.FilterValue == false) ? true : false;
                    break;
            }
        }

        foreach (var t in MyTeamsVMObject.Teams)
        {
            if (nflOff == true && t.CALMEDORLeagueTypeID == 1) { continue; }
            if (nhlOff == true && t.CALMEDORLeagueTypeID == 2) { continue; }
            if (bestBallOff == true && t.BestBallCashLeague == true) { continue; }
            if (dynastyOff == true && t.DynastyLeagueForFilters == true) { continue; }
            if (highStakesOff == true && t.HighStakesLeague == true) { continue; }
            if (terminatorOff == true && t.TerminatorLeague == true) { continue; }
            if (superBracketOff == true && t.SuperBracketLeague == true) { continue; }
            // The two draft flags split teams by DraftComplete. If both are set, every team is
            // skipped by one of them.
            if (draftIncompleteOff == true && t.DraftComplete == false) { continue; }
            if (draftCompleteOff == true && t.DraftComplete == true) { continue; }
            if (weeklyChallengeOff == true && t.CompletedWeeklyChallengeLeague == true) { continue; }
            if (bestBallTournamentOff == true && t.BestBallTournamentLeague == true) { continue; }
            if (sfBestBallTournamentOff == true && t.SFBestBallTournamentLeague == true) { continue; }
            if (empireOff == true && t.EmpireLeague == true) { continue; }
            if (classicOrVPCashOff == true && t.ClassicOrVPCashLeague == true) { continue; }
            if (playoffChallengeOff == true && t.PlayoffChallengeLeague == true) { continue; }
            if (weeklyChallengesOff == true && t.WeeklyChallengeLeague == true) { continue; }
            if (playerOneOff == true && t.PlayerOneLeague == true) { continue; }
            // Eliminator teams are picked out by league type ID 36 rather than by a boolean flag.
            if (eliminatorOff == true && t.CALMEDORLeagueTypeID == 36) { continue; }
            if (chopLeaguesOff == true && t.ChopLeague == true) { continue; }

            teamsList.Add(t);
        }

        FilteredTeamsCollection.ReplaceRange(teamsList);
    }

    /// <summary>
    /// Stores the tapped team's identifiers in SiteSettings, then picks a route by priority: weekly
    /// challenge first, then playoff challenge, then draft state. PlayerOne leagues get their own
    /// set-lineup and draft-room pages. For example, a team with DraftComplete false and
    /// PlayerOneLeague true goes to draftroomplayeronepage with its LTUID in the query string. A
    /// null team does nothing.
    /// </summary>
    [RelayCommand]
    async Task TeamTapped(MyTeamsTeam team)
    {
        if (team == null) { return;}

        SiteSettings.LeagueID = team.LeagueID;
        SiteSettings.TeamID = team.UsersTeamID;
        SiteSettings.LTUID = team.LTUID;
        SiteSettings.ChopLeague = team.ChopLeague;

        if (team.WeeklyChallengeLeague)
        {
            await Shell.Current.GoToAsync("weeklychallengesetlineuppage");
        }
        else if (team.PlayoffChallengeLeague)
        {
            await Shell.Current.GoToAsync("playoffchallengesetlineuppage");
        }
        else if (team.DraftComplete)
        {
            if (team.PlayerOneLeague)
            {
                await Shell.Current.GoToAsync("setlineupplayeronepage");
            }
            else
            {
                await Shell.Current.GoToAsync("setlineuppage");
            }
        }
        else
        {
            if (team.PlayerOneLeague)
            {
                // LTUID is passed in the query string as well as being stored in SiteSettings.
                var navParams = "draftroomplayeronepage?LTUID=" + SiteSettings.LTUID;
                await Shell.Current.GoToAsync(navParams);
            }
            else
            {
                await Shell.Current.GoToAsync("draftentrypage");
            }
        }
    }

    /// <summary>
    /// Called from the timer thread as async void, so its own try/catch is the only thing that
    /// keeps a failure from escaping. Each status row is matched to a loaded team by LeagueID, and
    /// by TeamID against UsersTeamID. Rows with no match are skipped, and only the draft,
    /// auto-draft and chat fields are copied.
    /// </summary>
    async void UpdateTeamsStatus()
    {
        try
        {
            var myTeamsInputModel = new MyTeamsInputModel(SiteSettings.SessionID);
            var myTeamsStatuses = await calmedorWebService.GetTeamsStateSummaryVMForMobile(myTeamsInputModel);

            foreach (var tssi in myTeamsStatuses)
            {
                var myTmp = MyTeamsVMObject.Teams.FirstOrDefault(x => x.LeagueID == tssi.LeagueID && x.UsersTeamID == tssi.TeamID);
                if (myTmp != null)
                {
                    myTmp.PicksUntilTurn = tssi.PicksUntilTurn;
                    myTmp.DraftCurrState = tssi.CurrentDraftState;
                    myTmp.AutoDraftStatus = tssi.AutoDraftStatus;
                    myTmp.UnreadChatMessages = tssi.UnreadChatMessages;
                    myTmp.ShowUnreadChatMessagesAlert = tssi.ShowUnreadChatMessagesAlert;
                }
            }
        }
        catch (Exception)
        {
        }
    }

    [RelayCommand]
    async Task ShowUserProfile()
    {
        var navParams = "profilepage";
        await Shell.Current.GoToAsync(navParams);
    }

    /// <summary>
    /// Loads the credits summary, shows it in a popup and waits for the popup to close. A non-empty
    /// result is expected as two integers joined by an underscore. For example, "123_50" gives
    /// source transaction 123 and amount 50; a result without an underscore or with non-numeric
    /// parts throws. The whole result string is sent to GetCreditLaunchBehavior, whose action type
    /// decides whether to open the lobby or a lobby category.
    /// </summary>
    [RelayCommand]
    async void ShowUsersAvailableCredits()
    {
        var model = new AvailableCreditsInputModel(SiteSettings.SessionID);
        var availableCreditsVM = await calmedorWebService.GetAvailabeCreditsSummaryVM(model);

        var vm = new UsersAvailableCreditsPopupViewModel(calmedorWebService);
        vm.AvailableCreditsVM = availableCreditsVM;

        var modalPage = new UsersAvailableCreditsPopup(vm);
        await MopupService.Instance.PushAsync(modalPage, true);

        var result = await modalPage.PopupClosedTask;

        if (!string.IsNullOrEmpty(result))
        {
            var inputElements = result.Split('_');
            var sourceTransactionID = Convert.ToInt32(inputElements[0]);
            var amount = Convert.ToInt32(inputElements[1]);

            var launchBehavior = await calmedorWebService.GetCreditLaunchBehavior(new LaunchBehaviorInputModel(result));

            if (launchBehavior != null)
            {
                // Action names are compared case-insensitively through ToLower. Any other action
                // leaves the user on this page.
                switch (launchBehavior.AppLaunchActionType.ToLower())
                {
                    case "navigatetolobby":
                        await Shell.Current.GoToAsync("//LobbyPage");
                        break;
                    case "navigatetolobbycategory":
                        var val = $"lobbyleaguespage?CALMEDORLeagueTypeCategoryID={launchBehavior.AppLobbyCategoryID}";
                        await Shell.Current.GoToAsync(val);
                        break;
                }
            }
        }
    }

    [RelayCommand]
    async Task AddFunds()
    {
        await Shell.Current.GoToAsync("addfundspage");
    }

    /// <summary>
    /// Sizes the carousel by ad count. No ads collapses it. One ad shows a non-looping 100-unit
    /// section with no position indicator. Two or more ads loop, with a 100-unit section and a
    /// 20-unit indicator. Both sizes drop to 0 when the summary's DisplayCarousel is false. Errors
    /// leave the carousel as it was.
    /// </summary>
    async Task GetCarouselBannerAds()
    {
        try
        {
            var mobileBannerAdsInputModel = new MobileBannerAdsInputModel(1);
            var bannerAdsResult = await calmedorWebService.GetMobileBannerAdsForCarousel(mobileBannerAdsInputModel);
            // Reuses the result if it is already an array and otherwise copies it, so the count is
            // taken from an array.
            var bannerAdsEnumerable = bannerAdsResult as MobileBannerAd[] ?? bannerAdsResult.ToArray();
            var bannerCount = bannerAdsEnumerable.Count();

            if (bannerCount == 0)
            {
                LoopBannerCarousel = false;
                CarouselSectionHeight = 0;
                CarouselPositionIndicatorHeight = 0;

                return;
            }

            if (bannerCount == 1)
            {
                LoopBannerCarousel = false;

                CarouselSectionHeight = (MyTeamsVMObject.DisplayCarousel == true) ? 100 : 0;
                CarouselPositionIndicatorHeight = 0;

                BannerAds.Clear();
                BannerAds.AddRange(bannerAdsResult, System.Collections.Specialized.NotifyCollectionChangedAction.Add);

                return;
            }

            LoopBannerCarousel = true;
                        
            // Reads the backing field directly; it holds the same object as MyTeamsVMObject.
            CarouselSectionHeight = (myTeamsVMObject.DisplayCarousel == true) ? 100 : 0;
            CarouselPositionIndicatorHeight = (myTeamsVMObject.DisplayCarousel == true) ? 20 : 0;

            BannerAds.Clear();
            BannerAds.AddRange(bannerAdsResult, System.Collections.Specialized.NotifyCollectionChangedAction.Add);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// A playoff-challenge ad takes priority over ActionType: it stores join settings for its
    /// league in SiteSettings and opens the join page. Otherwise, ActionType 1 opens a lobby
    /// category, 2 navigates to a Shell route taken from ActionParameter1, and 3 opens
    /// ActionParameter1 in an in-app browser popup. Other values do nothing.
    /// </summary>
    [RelayCommand]
    async Task CarouselBannerItemAction(MobileBannerAd ad)
    {
        if (ad.OpenPlayoffChallengeJoinPage == true)
        {
            SiteSettings.CurrentPlayoffChallengeContestJoinSettings = new PlayoffChallengeContestJoinSettings(ad.PlayoffChallengeLeagueID);
            var navParams = "joinplayoffchallengecontestpage";
            await Shell.Current.GoToAsync(navParams);
        }
        else
        {
            switch (ad.ActionType)
            {
                case 1:
                    int categoryID = 0;
                    // A missing or non-numeric parameter leaves categoryID at 0, which falls back
                    // to the lobby list. For example, "7" opens category 7.
                    int.TryParse(ad.ActionParameter1, out categoryID);

                    if (categoryID == 0)
                    {
                        await Shell.Current.GoToAsync("//LobbyPage");
                    }
                    else
                    {
                        var navParams = $"lobbyleaguespage?CALMEDORLeagueTypeCategoryID={categoryID}";
                        await Shell.Current.GoToAsync(navParams);
                    }
                    break;
                case 2:
                    var URL = ad.ActionParameter1;
                    if (!string.IsNullOrEmpty(URL))
                    {
                        // The parameter is lower-cased before navigation, so its original casing
                        // does not carry into the route.
                        var url = URL.ToLower();
                        await Shell.Current.GoToAsync(url);
                    }
                    break;
                case 3:
                    var browserWrapperpopupViewModel = new BrowserWrapperPopupViewModel(calmedorWebService);
                    var modalPage = new BrowserWrapperPopup(browserWrapperpopupViewModel, "CALMEDOR", ad.ActionParameter1, 1);
                    await MopupService.Instance.PushAsync(modalPage, true);
                    // The command finishes only after the browser popup closes.
                    await modalPage.PopupClosedTask;
                    break;
            }
        }
    }

    /// <summary>
    /// Hides the carousel locally before telling the server, so it disappears even while the call
    /// is pending. Because DisplayCarousel has just been set false, both heights always resolve to
    /// 0 here.
    /// </summary>
    [RelayCommand]
    async Task HideCarouselBanner()
    {
        MyTeamsVMObject.DisplayCarousel = false;
        CarouselSectionHeight = (MyTeamsVMObject.DisplayCarousel == true) ? 100 : 0;
        CarouselPositionIndicatorHeight = (MyTeamsVMObject.DisplayCarousel == true) ? 30 : 0;

        var myTeamsInputModel = new MyTeamsInputModel(SiteSettings.SessionID);
        await calmedorWebService.HideCarousel(myTeamsInputModel);
    }

    /// <summary>
    /// Waits for the filters popup to close, then reloads the summary from the server and
    /// refilters. The list therefore reflects whatever filter values the server now holds; the
    /// popup's result is not read.
    /// </summary>
    [RelayCommand]
    async Task ShowMyTeamsFilters()
    {
        var viewModel = new MyTeamsFiltersPopupViewModel(calmedorWebService);

        var modalPage = new MyTeamsFiltersPopup(viewModel);
        await MopupService.Instance.PushAsync(modalPage, true);
        var result = await modalPage.PopupClosedTask;


        await RefreshUsersMyTeamsVM();
        GetFilteredTeams();
    }

    /// <summary>
    /// Compares the server's advertised app version with SiteSettings.AppVersion. Only when the
    /// server's version is higher does it show an awaited alert, whose wording depends on the
    /// platform.
    /// </summary>
    async Task CheckForNewAppVersion()
    {
        if (MyTeamsVMObject.MAUIAppVersion > SiteSettings.AppVersion)
        {
            var newVersionText = "A new version of the app, v" + MyTeamsVMObject.MAUIAppVersion.ToString() + ", is available for download at https://app-downloads.example/AndroidApp.aspx";

            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                newVersionText = "A new version of the app, v" + MyTeamsVMObject.MAUIAppVersion.ToString() + ", is available from the App Store.";
            }

            await Application.Current!.Windows[0].Page!.DisplayAlert("There is a new version of the CALMEDOR mobile app available.", newVersionText, "OK");
        }
    }

    /// <summary>
    /// Fetches site messages for the user with LeagueID 0 and shows only the first one, as HTML;
    /// other messages are not shown in this pass. The popup is pushed without awaiting its
    /// PopupClosedTask, so the message is marked viewed once it is shown rather than when the user
    /// closes it.
    /// </summary>
    async Task CheckForAdminMessage()
    {
        var adminMessageInputModel = new CommishAdminMessageInputModel()
        {
            SiteUserID = SiteSettings.SiteUserID,
            LeagueID = 0
        };

        var messages = await calmedorWebService.GetSiteMessagesForMobileVM(adminMessageInputModel);

        if (messages.Count() > 0)
        {
            var siteMessageToDisplay = messages.First();
            var jpHTMLMessagePopupViewModel = new HTMLMessagePopupViewModel(calmedorWebService)
            {
                PopupTitle = "Commissioner Message",
                MessageHTML = siteMessageToDisplay.MessageText
            };

            var jpHTMLMessagePopup = new HTMLMessagePopup(jpHTMLMessagePopupViewModel);
            await MopupService.Instance.PushAsync(jpHTMLMessagePopup, true);

            var markMessageAsViewedInputModel = new CommishAdminMessageInputModel()
            {
                SiteUserID = SiteSettings.SiteUserID,
                SiteMessageID = siteMessageToDisplay.SiteMessageID
            };
            await calmedorWebService.MarkSiteMessageAsViewedForUser(markMessageAsViewedInputModel);
        }
    }

    /// <summary>
    /// Shows one 56-unit row per pending withdrawal, so 3 withdrawals give a 168-unit panel. An
    /// empty list hides the panel.
    /// </summary>
    void CheckForPendingWithdrawals()
    {
        if (MyTeamsVMObject.UsersWithdrawals.Count == 0)
        {
            ShowPendingWithdrawalRequestsPanel = false;
            PendingWithdrawalRequestsPanelRowHeight = 0;
            return;
        }

        ShowPendingWithdrawalRequestsPanel = true;
        var newRowHeight = MyTeamsVMObject.UsersWithdrawals.Count * 56;
        PendingWithdrawalRequestsPanelRowHeight = newRowHeight;
        
    }

    /// <summary>
    /// The response Status alone decides both the panel's visibility and its 50-unit row height.
    /// </summary>
    async Task CheckIfUserHasUnclaimedPrizes()
    {
        var userHasUnclaimedPrizes = (ResponseModel)await calmedorWebService.CheckIfUserHasUnclaimedPrizes(new SessVarsInputModel(SiteSettings.SessionID));

        ShowUserHasUnclaimedPrizesPanel = userHasUnclaimedPrizes.Status;
        UserHasUnclaimedPrizesPanelRowHeight = (userHasUnclaimedPrizes.Status == true) ? 50 : 0;
    }

    /// <summary>
    /// The ResultCode is placed in the message text even when Status is false; in that case the row
    /// height of 0 collapses the row.
    /// </summary>
    async Task CheckIfUserHasDynastyTeamsForRenewal()
    {
        var userHasDynastyTeamsForRenewal = (ResponseModel)await calmedorWebService.GetDynastyTeamRenewalStatusVM(new DynastyRenewalsInputModel(SiteSettings.SessionID));

        ShowUserHasDynastyTeamsForRenewalPanel = userHasDynastyTeamsForRenewal.Status;
        DynastyRenewalMessage = "You can now secure your Dynasty league teams for " + userHasDynastyTeamsForRenewal.ResultCode.ToString() + ".";
        UserHasDynastyTeamsForRenewalRowHeight = (userHasDynastyTeamsForRenewal.Status == true) ? 50 : 0;
    }

    /// <summary>
    /// The panel is a fixed 70 units (50 plus 20) whatever the count. Only the message carries the
    /// number of purchases, wrapped in bold HTML tags.
    /// </summary>
    void CheckForIncompletePurchases()
    {
        if (MyTeamsVMObject.IncompletePurchases.Count == 0)
        {
            ShowIncompletePurchasesPanel = false;
            IncompletePurchasesRowHeight = 0;

            return;
        }

        ShowIncompletePurchasesPanel = true;

        var newRowHeight = 50 + 20;
        IncompletePurchasesRowHeight = newRowHeight;
        IncompletePurchasesMessage = "You have <b>" + MyTeamsVMObject.IncompletePurchases.Count.ToString() + "</b> purchases with a remaining balance to be paid.";
    }

    /// <summary>
    /// Mirrors the summary's NonEligiblePlayersOnIR flag into the panel and a 50-unit row.
    /// </summary>
    void CheckForInvalidPlayersOnIR()
    {
        ShowUserHasNonIRPlayersOnIRPanel = MyTeamsVMObject.NonEligiblePlayersOnIR;
        NonIRPlayersOnIRWarningRowHeight = (MyTeamsVMObject.NonEligiblePlayersOnIR == true) ? 50 : 0;
    }

    /// <summary>
    /// Fetches the withdrawal request by account transaction ID and shows its modal text in an
    /// alert.
    /// </summary>
    [RelayCommand]
    async Task ShowWithdrawalRequestStatusInfo(int accountTranID)
    {
        var withdrawalsRequestInputModel = new WithdrawalRequestInputModel(SiteSettings.SessionID, accountTranID);
        var withdrawalRequestInfo = await calmedorWebService.GetWithdrawalRequest(withdrawalsRequestInputModel);

        await Application.Current?.Windows[0]?.Page?.DisplayAlert("Withdrawal Request", withdrawalRequestInfo.WithdrawalModalText, "OK");
    }

    /// <summary>
    /// Shows the server's message under a success title or a failure title, depending on Status.
    /// </summary>
    [RelayCommand]
    async Task ResendWithdrawalRequestConfirmationEmail(int accountTranID)
    {
        var withdrawalsRequestInputModel = new WithdrawalRequestInputModel(SiteSettings.SessionID, accountTranID);
        var requestResult = await calmedorWebService.ResendWithdrawalRequestConfirmationEmail(withdrawalsRequestInputModel);

        if (requestResult.Status == true)
        {
            await Application.Current?.Windows[0]?.Page?.DisplayAlert("Withdrawal Request Sent", requestResult.Message, "OK");
        }
        else
        {
            await Application.Current?.Windows[0]?.Page?.DisplayAlert("Operation Failed", requestResult.Message, "OK");
        }
    }

    [RelayCommand]
    async Task ShowUsersUnclaimedPrizes()
    {
        await Shell.Current.GoToAsync("userawardprizeselectionpage");
    }

    [RelayCommand]
    async Task ShowUsersDynastyTeamsForRenewal()
    {
        await Shell.Current.GoToAsync("dynastyteamsrenewalpage");
    }

    [RelayCommand]
    async Task ShowUsersIncompletePurchases()
    {
        await Shell.Current.GoToAsync("incompletepurchasespage");
    }

    /// <summary>
    /// A LaunchNotificationID of 0 means the app was not opened from a notification, so the method
    /// returns false at once.
    /// </summary>
    async Task<bool> CheckIfAppLaunchedFromPushNotification()
    {
        // Determine if the user launched the app from a notification.
        if (SiteSettings.LaunchNotificationID != 0)
        {
            var mobileDeviceNotificationInputModel = new NotificationInputModel(SiteSettings.SessionID, SiteSettings.LaunchNotificationID);
            var launchNotification = await calmedorWebService.GetMobileNotification(mobileDeviceNotificationInputModel);
            // Cleared after the fetch returns and before the result is checked, so the same
            // notification, even a null one, is not handled again on the next appearance.
            SiteSettings.LaunchNotificationID = 0;

            if (launchNotification != null)
            {
                MyTeamsTeam myTmp;

                // Returning true tells AppearingAsync to stop its normal load. LeagueChat and
                // DraftRoom return true after only storing the team in SiteSettings. Custom
                // returns true only when a redirect happens. Any other category falls through to
                // false.
                switch (launchNotification.LaunchCategory)
                {
                    case NotificationTypeLaunchCategory.LeagueChat: // Chat
                        // Only the first loaded team in the notification's league is matched. If
                        // none is loaded, the method returns false and the normal page load
                        // continues.
                        myTmp = MyTeamsVMObject.Teams.FirstOrDefault(t => t.LeagueID == launchNotification.LeagueID);
                        if (myTmp == null) { return false; }

                        await GoToChatChannelFromNotification(launchNotification, myTmp);
                        return true;
                    case NotificationTypeLaunchCategory.DraftRoom: // Draft room door
                        myTmp = MyTeamsVMObject.Teams.FirstOrDefault(t => t.LeagueID == launchNotification.LeagueID);
                        if (myTmp == null) { return false; }

                        await GoToDraftRoomDoorFromNotification(myTmp);
                        return true;
                    // Trade navigates with an absolute route that places setlineuppage and then
                    // tradeslandingpage on the My Teams tab.
                    case NotificationTypeLaunchCategory.Trade: // Trade
                        myTmp = MyTeamsVMObject.Teams.FirstOrDefault(t => t.LeagueID == launchNotification.LeagueID);
                        if (myTmp == null) { return false; }

                        await GoToTradesLandingFromNotification(myTmp);
                        return true;
                    case NotificationTypeLaunchCategory.Custom:
                        await RedirectFromCustomNotification(launchNotification);
                        return customNotificationRedirected;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Only stores the team's identifiers in SiteSettings and performs no navigation, so the page
    /// stays on My Teams with that team selected.
    /// </summary>
    async Task GoToChatChannelFromNotification(MobileDeviceNotification notification, MyTeamsTeam team)
    {
        int teamID = 0;
        int.TryParse(notification.Param1, out teamID);

        SiteSettings.LTUID = team.LTUID;
        SiteSettings.LeagueID = team.LeagueID;
        SiteSettings.TeamID = team.UsersTeamID;
    }

    /// <summary>
    /// Like the chat case, this stores the team's identifiers in SiteSettings without navigating.
    /// </summary>
    async Task GoToDraftRoomDoorFromNotification(MyTeamsTeam team)
    {
        SiteSettings.LTUID = team.LTUID;
        SiteSettings.LeagueID = team.LeagueID;
        SiteSettings.TeamID = team.UsersTeamID;
    }

    async Task GoToTradesLandingFromNotification(MyTeamsTeam team)
    {
        SiteSettings.LTUID = team.LTUID;
        SiteSettings.LeagueID = team.LeagueID;
        SiteSettings.TeamID = team.UsersTeamID;

        var navParams = "//MyTeamsPage/setlineuppage/tradeslandingpage";
        await Shell.Current.GoToAsync(navParams);
    }

    /// <summary>
    /// Param4 equal to 1 turns the redirect on, and Param5 names a lobby category; non-numeric
    /// params parse as 0. For example, Param4 "1" with Param5 "" goes to the lobby list, while
    /// Param5 "4" opens category 4 only if GetLeagueCategories contains it. The flag is reset
    /// first, so a failed or skipped redirect reports false.
    /// </summary>
    async Task RedirectFromCustomNotification(MobileDeviceNotification notification)
    {
        try
        {
            customNotificationRedirected = false;
            int goToLobby = 0;
            int targetCALMEDORLeagueTypeCategoryID = 0;

            int.TryParse(notification.Param4, out goToLobby);
            int.TryParse(notification.Param5, out targetCALMEDORLeagueTypeCategoryID);

            if (goToLobby != 0 && goToLobby == 1)
            {
                // The option is enabled.

                if (targetCALMEDORLeagueTypeCategoryID == 0) // No redirection specified: Go to Lobby List
                {
                    await Shell.Current.GoToAsync("//LobbyPage");
                    customNotificationRedirected = true;
                }
                else
                {
                    // Search for redirection LeagueTypeCategory / CategoryTitle
                    var leagueCategories = await calmedorWebService.GetLeagueCategories();
                    var targetLeagueCategory = leagueCategories.FirstOrDefault(x => x.CALMEDORLeagueTypeCategoryID == targetCALMEDORLeagueTypeCategoryID);

                    if (targetLeagueCategory != null)
                    {
                        // Found redirection LeagueTypeCategory / CategoryTitle
                        var navLinkCategoryID = targetLeagueCategory.CALMEDORLeagueTypeCategoryID.ToString();
                        var navLinkCategoryTitle = targetLeagueCategory.Title;

                        var fullLinkNavigation = "lobbyleaguespage?CALMEDORLeagueTypeCategoryID=" + navLinkCategoryID;
                        await Shell.Current.GoToAsync(fullLinkNavigation);
                        customNotificationRedirected = true;
                    }
                }
            }
        }
        catch (Exception)
        {
            // Eat it - everything is in a TRY block that should cleanly fail.
        }
    }

    /// <summary>
    /// Pushes the targeted popup only when the summary asks for it, passing on the popup and
    /// campaign data from the summary. It does not wait for the popup to close.
    /// </summary>
    async Task CheckForTargetedMobilePopup()
    {
        if (MyTeamsVMObject.PresentTargetedMobilePopup)
        {
            var targetedMobilePopupViewModel = new TargetedMobilePopupViewModel(calmedorWebService)
            {
                MobilePopupToDisplay = MyTeamsVMObject.MobilePopupToDisplay,
                TargetedMobilePopupCampaignsForUser = MyTeamsVMObject.TargetedMobilePopupCampaignsForUser
            };

            var modalPage = new TargetedMobilePopup(targetedMobilePopupViewModel);

            await MopupService.Instance.PushAsync(modalPage, true);
        }
    }
}
