/*
 * Receives navigation query parameters for a lineup page and forwards each one to a shared
 * SetLineupPageViewModel, which serves as the page's binding context. Each query property setter
 * passes its incoming string to a matching handler on that view model. The league-and-team
 * parameter is URL-decoded and resolved to a team summary before leagues are switched.
 */
using System.Web;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;
[XamlCompilation(XamlCompilationOptions.Compile)]
[QueryProperty(nameof(LeagueIdAndTeamId), "leagueIdAndTeamId")]
[QueryProperty(nameof(WeekNumber), "weekNumber")]
[QueryProperty(nameof(WeekDisplay), "weekDisplay")]
[QueryProperty(nameof(ScoreDisplay), "scoreDisplay")]
[QueryProperty(nameof(IsCurrentWeek), "isCurrentWeek")]
[QueryProperty(nameof(LineupStatus), "lineupStatus")]
[QueryProperty(nameof(ScoringTypeId), "scoringTypeId")]
public partial class SetLineupPage : ContentPage
{
    private const string send = @"send";
    private const string chat = @"chat";
    private const string remove = @"remove";
    private const string draftminus = @"draftminus";
    private const string lineupWarning = @"lineupWarning";
    private const string startersList = @"startersList";
    private const string benchList = @"benchList";
    private const string irList = @"irList";
    private bool isAnimatingLists = false;
    private const string leagueDetailsBoxOpened = @"leagueDetailsBoxOpened";
    private const string leagueDetailsBoxClosed = @"leagueDetailsBoxClosed";
    private const string teamDetailsBoxOpened = @"teamDetailsBoxOpened";
    private const string teamDetailsBoxClosed = @"teamDetailsBoxClosed";
    private const string teamDetailsBoxOpenedTrades = @"teamDetailsBoxOpenedTrades";
    private const string teamDetailsBoxOpenedBidGroups = @"teamDetailsBoxOpenedBidGroups";

    public SetLineupPage()
    {
        InitializeComponent();
        // Every query property below reads BindingContext and does nothing when it is not a
        // SetLineupPageViewModel, so this assignment must happen before parameters arrive.
        this.BindingContext = ViewModelHandler.SetLineupPageViewModel;
    }
    #region Query Properties
    /// <summary>
    /// The getter returns the view model's selected id. The setter URL-decodes the value, looks up
    /// the matching team summary with it, and hands that result to SwitchLeagues.
    /// </summary>
    private string LeagueIdAndTeamId { get => (this.BindingContext as SetLineupPageViewModel)?.selectedLeagueIdandTeamId; set => (this.BindingContext as SetLineupPageViewModel)?.SwitchLeagues((this.BindingContext as SetLineupPageViewModel)?.GetMobileLeagueTeamSummaryVMByLeagueAndTeamId($"{HttpUtility.UrlDecode(value)}")); }
    /// <summary>
    /// These parameters are write-only and pass their raw, undecoded string straight to a handler,
    /// leaving any parsing of numbers or flags to the view model.
    /// </summary>
    private string WeekNumber { set => (this.BindingContext as SetLineupPageViewModel)?.HandleWeekNumberChange(value); }
    private string WeekDisplay { set => (this.BindingContext as SetLineupPageViewModel)?.HandleWeekDisplayChange(value); }
    private string ScoreDisplay { set => (this.BindingContext as SetLineupPageViewModel)?.HandleScoreDisplayChange(value); }
    private string IsCurrentWeek { set => (this.BindingContext as SetLineupPageViewModel)?.HandleIsCurrentWeekChange(value); }
    private string LineupStatus { set => (this.BindingContext as SetLineupPageViewModel)?.HandleLineupStatusChange(value); }
    private string ScoringTypeId { set => (this.BindingContext as SetLineupPageViewModel)?.HandleScoringTypeIdChange(value); }
    #endregion Query Properties
}
