/*
 * Shows a league category's lobby. On appearing, it loads the user's account balance and the
 * category's leagues from the web service. It then starts a ten-second timer that polls open-spot
 * counts and patches the local league list. Shell query parameters supply the category ID and
 * title before Refresh runs. draftLobbyLeagues is the working list, and the bound LobbyLeagues
 * collection is rebuilt from it only when leagues are added or removed. The poll reads Category,
 * so it depends on Refresh having run first; Disappearing stops the timer, and two flags stop a
 * repeated Appearing from starting a second timer.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.Services;
using Newtonsoft.Json;

namespace CALMEDOR.ViewModels;

[QueryProperty(nameof(CALMEDORLeagueTypeCategoryID), nameof(CALMEDORLeagueTypeCategoryID))]
[QueryProperty(nameof(CategoryTitle), nameof(CategoryTitle))]
[ObservableObject]
public partial class TestPageViewModel : BaseViewModel
{
    [ObservableProperty]
    string accountBalance;

    [ObservableProperty]
    string leagueCategoryTitle;

    [ObservableProperty]    
    bool showOpenTeamsCountSection;

    [ObservableProperty]
    CALMEDORLeagueTypeCategory category;

    /// <summary>
    /// Filled by Shell navigation from the query parameter of the same name; both Refresh and the
    /// poll send it to the service.
    /// </summary>
    public int CALMEDORLeagueTypeCategoryID { get; set; }
    public string CategoryTitle { get; set; }
    /// <summary>
    /// Read by the timer callback on each tick; once false, the callback stops queuing refreshes
    /// and marks the timer as stopped.
    /// </summary>
    private bool keepRunningTimerFunctions = true;
    private readonly IFFPCWebService calmedorWebService;

    [ObservableProperty]
    bool isBusy;

    private Timer _refreshOpenSpotsTimer;
    /// <summary>
    /// Guards setupTimerFunctions so a new timer is created only after the previous one was
    /// stopped.
    /// </summary>
    private bool timerFunctionsStopped = true;


    /// <summary>
    /// Holds the List instance taken from Category.Leagues in Refresh, so adds and removes in the
    /// poll also change that category's list.
    /// </summary>
    List<DraftLobbyLeague> draftLobbyLeagues = new List<DraftLobbyLeague>();

    [ObservableProperty]
    ObservableRangeCollection<DraftLobbyLeague> lobbyLeagues = new ObservableRangeCollection<DraftLobbyLeague>();

    public TestPageViewModel(IFFPCWebService calmedorWebService)
    {
        this.calmedorWebService = calmedorWebService;
    }
    [RelayCommand]
    async Task Appearing()
    {
        try
        {
            // Shown until the balance request returns.
            AccountBalance = "$0.00";
            await Refresh();
            keepRunningTimerFunctions = true;
            
        }
        catch (Exception ex)
        {
        }
        finally
        {
            IsBusy = false;
            // In finally so polling starts even when Refresh throws.
            setupTimerFunctions();
        }
    }

    async Task Refresh()
    {
        IsBusy = true;

        AddFundsInputModel balModel = new AddFundsInputModel(SiteSettings.SessionID); // use standard input model for just sessionid
        
        ResponseModel rm = await calmedorWebService.GetUserAccountBalance(new AddFundsInputModel(SiteSettings.SessionID));
        decimal accountBal;
        // A Data value that parses, such as 12.5, is shown as currency in the current culture, for
        // example "$12.50" under en-US; anything unparsable falls back to "$0".
        if (decimal.TryParse(rm.Data.ToString(), out accountBal))
        {
            AccountBalance = accountBal.ToString("C2");
        }
        else
        {
            AccountBalance = "$0";
        }
        
        LeagueCategoryTitle = CategoryTitle;

        // Refresh passes true as the third argument; the poll passes false.
        LeagueTypeCategoryInputModel model = new LeagueTypeCategoryInputModel(SiteSettings.SessionID, CALMEDORLeagueTypeCategoryID, true);

        CALMEDORLeagueTypeCategory category = await calmedorWebService.GetLeagueTypeCategoryVM(model);
        
        Category = category;
        ShowOpenTeamsCountSection = Category.ShowOpenTeamsCount;
        draftLobbyLeagues = Category.Leagues;
        // Replaces the whole bound collection in one call.
        LobbyLeagues.ReplaceRange(draftLobbyLeagues);
        IsBusy = false;
    }

    async Task RefreshOpenSpotsCounters()
    {
        try
        {
            LeagueTypeCategoryInputModel model = new LeagueTypeCategoryInputModel(SiteSettings.SessionID, CALMEDORLeagueTypeCategoryID, false);
            CALMEDORLeagueTypeCategory categoryVM = await calmedorWebService.GetLeagueTypeCategoryVM(model);
            // Only the count is copied onto the existing Category, so Refresh must have set
            // Category before the first tick.
            Category.OpenTeamsCount = categoryVM.OpenTeamsCount;
            IEnumerable<LeagueOpenSpots> leagueOpenSpots = await calmedorWebService.GetOpenSpotsSummaryForUpcomingLeagues();

            bool refreshRequired = false;
            // Reconciles each league in the summary. An unknown league that appears in the fresh
            // category data is added. A known league with zero unowned teams is removed.
            // Otherwise, a changed count is written onto the local object in place.
            foreach (LeagueOpenSpots los in leagueOpenSpots)
            {
                Console.WriteLine(los.LeagueID);
                //get local object
                DraftLobbyLeague localLeague = draftLobbyLeagues.Find(x => x.LeagueID == los.LeagueID);
                DraftLobbyLeague newLeague = categoryVM.Leagues.Find(x => x.LeagueID == los.LeagueID);
                if(localLeague == null)
                {
                    if(newLeague != null)
                    {
                        draftLobbyLeagues.Add(newLeague);
                        refreshRequired = true;
                    }
                }
                else
                {
                    // For example, a local league whose summary reports 0 unowned teams is dropped
                    // from the list; one reporting 3 instead of 5 keeps its place and gets the new
                    // count.
                    if (los.NumberOfUnownedTeams == 0)
                    {
                        draftLobbyLeagues.Remove(localLeague);
                        refreshRequired = true;
                    }
                    else
                    {
                        if (los.NumberOfUnownedTeams != localLeague.NumberOfUnownedTeams)
                        {
                            localLeague.NumberOfUnownedTeams = los.NumberOfUnownedTeams;
                        }
                    }

                    if (newLeague != null)
                    {
                        // Draft timing is copied whenever the fresh data contains the league, even
                        // if it was just removed from the working list.
                        localLeague.DraftStartDateTime = newLeague.DraftStartDateTime;
                        localLeague.DraftStartsWhenFull = newLeague.DraftStartsWhenFull;
                    }
                }
            }

            // Only added or removed leagues trigger a rebuild; in-place count and timing edits do
            // not replace the bound collection.
            if(refreshRequired)
            {
                LobbyLeagues.ReplaceRange(draftLobbyLeagues);
            }

        }
        catch(Exception ex)
        {

        }
       
    }

    [RelayCommand]
    async Task AddFunds()
    {
        string url = "addfundspage";
        await Shell.Current.GoToAsync(url);
    }

    [RelayCommand]
    async Task ShowCommishInfoModal(DraftLobbyLeague league)
    {
        string title = "Commish-Managed Draft Room";
        string message = "This draft features a CALMEDOR commissioner who may be contacted to ensure a fair and smooth experience for all participants.";
         
        // Commish-less leagues get a different title and a warning message.
        if(league.CommishLessDraftRoom)
        {
            title = "Commish-Less Draft Room";           
            message = "This league does not have a live commissioner observing the draft room. After registering, please ensure you are on time to the draft and keep players in your draft queue in case you have connections issues. This draft will not be stopped or paused and draft picks will not be reversed.";
        }

        // The alert is shown on the page of the application's first window.
        await Microsoft.Maui.Controls.Application.Current.Windows[0].Page.DisplayAlert(title, message, "Ok");
    }

    [RelayCommand]
    async Task ShowSlimRostersInfoModal(DraftLobbyLeague league)
    {
        string title = "Slim Roster";
        string message = "'SLIM' format leagues have only 20 roster spots (excluding Dynasty leagues) and are limited to positional players. Kickers and team defenses are excluded from the player pool.";
        await Microsoft.Maui.Controls.Application.Current.Windows[0].Page.DisplayAlert(title, message, "Ok");
    }

    [RelayCommand]
    async Task ShowLeagueRules(DraftLobbyLeague league)
    {
        string baseurl = league.RulesPageUrl;
        // RulesPageUrl is appended unencoded as the TargetUrl query value.
        string url = "leaguecategoryinfopage?TargetUrl=" + baseurl;
        await Shell.Current.GoToAsync(url);
    }

    [RelayCommand]
    async Task ShowLeaguePrizeInfo(DraftLobbyLeague league)
    {
    }

    [RelayCommand]
    async Task JoinLeague(DraftLobbyLeague league)
    {
        string leagueid = league.LeagueID.ToString();
        // The join page receives the league by its ID in the query string.
        string url = "joinleaguepage?LeagueID=" + leagueid;

        await Shell.Current.GoToAsync(url);
    }

    [RelayCommand]
    async Task ShowDraftRoundsInfoModal(DraftLobbyLeague league)
    {
        string title = "Draft Rounds";
        string message = "This league has " + league.DraftRounds + " draft rounds.";
        await Microsoft.Maui.Controls.Application.Current.Windows[0].Page.DisplayAlert(title, message, "Ok");
    }
    [RelayCommand]
    async Task ShowRosterSizeInfoModal(DraftLobbyLeague league)
    {
        string positions = "1-QB, 2-RB, 2-WR, 1-TE, 4-Flex, 1-K, 1-D (Flex can be RB, WR or TE)";

        // Slim rosters drop the kicker and defense slots from the listed positions.
        if(league.SlimRoster)
        {
            positions = "1-QB, 2-RB, 2-WR, 1-TE, 4-Flex (Flex can be RB, WR or TE)";
        }

        // For example, a RosterSize of 15 gives the title "15 Roster Spots".
        string title = league.RosterSize + " Roster Spots";
        string message = positions;
        await Microsoft.Maui.Controls.Application.Current.Windows[0].Page.DisplayAlert(title, message, "Ok");
    }

    [RelayCommand]
    async Task Back()
    {
        // ".." pops one level off the Shell navigation stack.
        await Shell.Current.GoToAsync("..");
    }

    void setupTimerFunctions()
    {
        try
        {
            // The timer fires immediately and then every ten seconds. Each tick posts
            // RefreshOpenSpotsCounters to the main thread while the run flag is set, so the poll
            // touches bound properties on the UI thread.
            if (timerFunctionsStopped)
            {
                //zero delay for immediate start
                _refreshOpenSpotsTimer = new Timer(
                          callback:       (s) => { if (keepRunningTimerFunctions) {Microsoft.Maui.ApplicationModel.MainThread.BeginInvokeOnMainThread(() => RefreshOpenSpotsCounters());} if (!keepRunningTimerFunctions) { timerFunctionsStopped = true; } },
                          state:          null,
                          dueTime:        TimeSpan.Zero,                           //Immediately
                          period:         TimeSpan.FromSeconds(10)                  //every ten seconds
                );

                timerFunctionsStopped = false;
            }

        }
        catch (Exception ex)
        {

        }

    }

    [RelayCommand]
    async Task Disappearing()
    {
        // The flag is cleared first so a tick that is already running queues no further refresh.
        // The timer is disposed, and the stopped flag is reset so the next Appearing builds a new
        // timer.
        keepRunningTimerFunctions = false;
        _refreshOpenSpotsTimer?.Dispose();
        timerFunctionsStopped = true;
    }
}
