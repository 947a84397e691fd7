/*
 * Drives a lobby screen that lists the draft leagues of one category, picked by route query
 * values, and lets the user narrow that list with multi-select filter buttons. Each time the page
 * appears it resets every filter group to all values, loads the account balance and the category's
 * leagues, and then starts a ten-second timer. The timer re-reads the category and an open-spots
 * summary to update counts, drop full leagues and add new ones. Filter commands edit one group's
 * selection list, restyle that group's buttons and reload the leagues with all six lists. Leagues
 * are kept in a backing list, and loads and timer additions or removals copy that list into the
 * bound collection. Disappearing stops the timer, and the other commands show info alerts or a
 * prize popup, or navigate to funds, rules or join routes.
 */
using Syncfusion.Maui.ListView;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.Services;
using System.Collections.Generic;
using System;
using System.Threading;
using CommunityToolkit.Maui.Views;
using CALMEDOR.Pages;
using Mopups.Services;


namespace CALMEDOR.ViewModels;

[QueryProperty(nameof(CALMEDORLeagueTypeCategoryID), "CALMEDORLeagueTypeCategoryID")]
[QueryProperty(nameof(CategoryTitle), "CategoryTitle")]
[ObservableObject]
public partial class LobbyLeaguesPageViewModel : BaseViewModel
{
    /// <summary>
    /// Server client passed in by the constructor. Every balance, category and open-spots request
    /// goes through it, and it is also handed to the prize popup's view model.
    /// </summary>
    private readonly IFFPCWebService calmedorWebService;

    //(note: putting a "[ObservableProperty]" attribute on a field automatically generates a public property with notification)
    [ObservableProperty]
    string accountBalance;

    /// <summary>
    /// Set from the "CALMEDORLeagueTypeCategoryID" route query. It is read each time a request is
    /// built, so the value present when Appearing runs decides which category loads.
    /// </summary>
    public int CALMEDORLeagueTypeCategoryID { get; set; }
    /// <summary>
    /// Set from the "CategoryTitle" route query. As a plain property it raises no change notice, so
    /// Refresh copies it into the observable LeagueCategoryTitle for display.
    /// </summary>
    public string CategoryTitle { get; set; }
    [ObservableProperty]
    string leagueCategoryTitle;
    /// <summary>
    /// Copied from Category.ShowOpenTeamsCount on each Refresh.
    /// </summary>
    [ObservableProperty]
    bool showOpenTeamsCountSection;
    /// <summary>
    /// Last category loaded by Refresh. ShowHideFilters reads its FiltersMode and the timer
    /// overwrites its OpenTeamsCount. It stays null until the first Refresh completes.
    /// </summary>
    [ObservableProperty]
    CALMEDORLeagueTypeCategory category;
    /// <summary>
    /// Tells each timer tick whether to do its work. Disappearing clears it, and Appearing or
    /// restartTimerFunctions set it again.
    /// </summary>
    private bool keepRunningTimerFunctions = true;
    /// <summary>
    /// True while no timer is marked as running. setupTimerFunctions creates a timer only when this
    /// is true, so a second Appearing without a Disappearing in between starts no second timer.
    /// </summary>
    private bool timerFunctionsStopped = true;

    /// <summary>
    /// Collection the list view binds to. Its set of items changes only through ReplaceRange from
    /// draftLobbyLeagues, which swaps the whole content in one change.
    /// </summary>
    [ObservableProperty]
    ObservableRangeCollection<DraftLobbyLeague> lobbyLeagues = new ObservableRangeCollection<DraftLobbyLeague>();
    /// <summary>
    /// Backing list for LobbyLeagues. The timer removes full leagues and adds new ones here, and
    /// the screen is rebuilt from it.
    /// </summary>
    List<DraftLobbyLeague> draftLobbyLeagues = new List<DraftLobbyLeague>();

    /// <summary>
    /// Set true while Refresh or UpdateFilters loads, and reset on both their success and failure
    /// paths.
    /// </summary>
    [ObservableProperty]
    bool isBusy;

    /// <summary>
    /// UpdateFilters hides the list while it reloads and shows it again afterwards, whether or not
    /// the reload succeeded. Refresh also sets it true.
    /// </summary>
    [ObservableProperty]
    bool showLeaguesForSale = true;

    /// <summary>
    /// Made visible only during UpdateFilters. Refresh does not touch it.
    /// </summary>
    [ObservableProperty]
    bool busyGridIsVisible;

    /// <summary>
    /// Set in Refresh from Category.FiltersMode != 0.
    /// </summary>
    [ObservableProperty]
    bool showFiltersButton;

    /// <summary>
    /// Backing fields for the two filter panels. Both start hidden.
    /// </summary>
    private bool showSatellitesFiltersSection = false;
    private bool showDynastyFiltersSection = false;

    /// <summary>
    /// The setter also raises a change for FiltersSectionRowHeight. That value is computed from
    /// this flag and has no setter of its own to raise a notice.
    /// </summary>
    public bool ShowSatellitesFiltersSection
    {
        get => showSatellitesFiltersSection;
        set
        {
            SetProperty(ref showSatellitesFiltersSection, value);
            OnPropertyChanged(nameof(FiltersSectionRowHeight)); // Notify that the height changed
        }
    }

    public bool ShowDynastyFiltersSection
    {
        get => showDynastyFiltersSection;
        set
        {
             SetProperty(ref showDynastyFiltersSection, value);
            OnPropertyChanged(nameof(FiltersSectionRowHeight)); // Notify that the height changed
        }
    }

    /// <summary>
    /// Read-only and computed on every get from both panel flags, which is why both flag setters
    /// raise its change notice.
    /// </summary>
    public GridLength FiltersSectionRowHeight
    {
        get
        {
            // If both filter sections are hidden, the row height should be 0
            if (!ShowSatellitesFiltersSection && !ShowDynastyFiltersSection)
            {
                return new GridLength(0); // Use 0 for fixed minimal height
            }
            else
            {
                return GridLength.Auto;   // Use Auto to allow the grid cell to size itself naturally
            }
        }
    }

    /// <summary>
    /// Each Style property below is bound to one filter button and holds one of two app resources,
    /// the plain filter-button style or its Active variant. Only the Set...FilterButtonStyles
    /// methods assign them.
    /// </summary>
    [ObservableProperty]
    Style draftSpeedTypeSatelliteFilterAllStyle;

    [ObservableProperty]
    Style draftSpeedTypeSatelliteFilterSlowStyle;

    [ObservableProperty]
    Style draftSpeedTypeSatelliteFilterFastStyle;

    [ObservableProperty]
    Style draftSpeedTypeSatelliteFilterSitAndGoStyle;

    [ObservableProperty]
    Style draftDaySatelliteFilterAllStyle;

    [ObservableProperty]
    Style draftDaySatelliteFilterTodayStyle;

    [ObservableProperty]
    Style draftDaySatelliteFilterNext7DaysStyle;

    [ObservableProperty]
    Style draftDaySatelliteFilterJulStyle;

    [ObservableProperty]
    Style draftDaySatelliteFilterAugStyle;

    [ObservableProperty]
    Style draftDaySatelliteFilterSepStyle;

    [ObservableProperty]
    Style leagueFormatSatelliteFilterAllStyle;

    [ObservableProperty]
    Style leagueFormatSatelliteFilterClassicStyle;

    [ObservableProperty]
    Style leagueFormatSatelliteFilterBestBallStyle;

    [ObservableProperty]
    Style leagueFormatSatelliteFilterBestBallSlimStyle;

    [ObservableProperty]
    Style leagueFormatSatelliteFilterVPStyle;

    [ObservableProperty]
    Style leagueFormatSatelliteFilterTRMStyle;

    [ObservableProperty]
    Style leagueFormatSatelliteFilterVarsityStyle;

    [ObservableProperty]
    Style entryFeeSatelliteFilterAllStyle;

    [ObservableProperty]
    Style entryFeeSatelliteFilter35Style;

    [ObservableProperty]
    Style entryFeeSatelliteFilter77Style;

    [ObservableProperty]
    Style entryFeeSatelliteFilter150Style;

    [ObservableProperty]
    Style entryFeeSatelliteFilter250Style;

    [ObservableProperty]
    Style entryFeeSatelliteFilter500Style;

    [ObservableProperty]
    Style draftTypeDynastyFilterAllStyle;

    [ObservableProperty]
    Style draftTypeDynastyFilterStandardStyle;

    [ObservableProperty]
    Style draftTypeDynastyFilterBestBallStyle;

    [ObservableProperty]
    Style draftTypeDynastyFilterSuperflexStyle;

    [ObservableProperty]
    Style draftTypeDynastyFilterSuperflexBBStyle;

    [ObservableProperty]
    Style draftTypeDynastyFilterRotovizStyle;

    [ObservableProperty]
    Style draftTypeDynastyFilterRotovizBBStyle;

    [ObservableProperty]
    Style draftTypeDynastyFilterEmpireStyle;

    [ObservableProperty]
    Style entryFeeDynastyFilterAllStyle;

    [ObservableProperty]
    Style entryFeeDynastyFilter77Style;

    [ObservableProperty]
    Style entryFeeDynastyFilter100Style;

    [ObservableProperty]
    Style entryFeeDynastyFilter250Style;

    [ObservableProperty]
    Style entryFeeDynastyFilter500Style;

    [ObservableProperty]
    Style entryFeeDynastyFilter750Style;

    [ObservableProperty]
    Style entryFeeDynastyFilter1250Style;

    [ObservableProperty]
    Style entryFeeDynastyFilter2500Style;

    /// <summary>
    /// Selected values of each filter group, one list per group, and all six are sent with every
    /// category request. A list that holds every value of its group, judged by its count, means
    /// that group's All button is on. After any filter command a list is never empty. Commands
    /// often change a list in place, which raises no property change, so the visible state comes
    /// from the Style properties.
    /// </summary>
    [ObservableProperty]
    List<string> draftSpeedTypeSatelliteFilterList = new List<string>();
    private List<string> tempDraftSpeedTypeSatelliteFilterList = new List<string>();

    [ObservableProperty]
    List<string> draftDaySatelliteFilterList = new List<string>();
    private List<string> tempDraftDaySatelliteFilterList = new List<string>();

    [ObservableProperty]
    List<string> leagueFormatSatelliteFilterList = new List<string>();
    private List<string> tempLeagueFormatSatelliteFilterList = new List<string>();

    [ObservableProperty]
    List<string> entryFeeSatelliteFilterList = new List<string>();
    private List<string> tempEntryFeeSatelliteFilterList = new List<string>();

    [ObservableProperty]
    List<string> draftTypeDynastyFilterList = new List<string>();
    private List<string> tempDraftTypeDynastyFilterList = new List<string>();

    [ObservableProperty]
    List<string> entryFeeDynastyFilterList = new List<string>();
    private List<string> tempEntryFeeDynastyFilterList = new List<string>();

    /// <summary>
    /// Stores the web service. No data loads until the Appearing command runs.
    /// </summary>
    public LobbyLeaguesPageViewModel(IFFPCWebService calmedorWebService)
    {
        this.calmedorWebService = calmedorWebService;
    }

    /// <summary>
    /// Restyles the draft-speed buttons from DraftSpeedTypeSatelliteFilterList. Every button first
    /// gets the plain style; then either All alone is made active, when the list holds three
    /// values, or the button of each listed value is. For example, ["Fast"] lights only Fast, while
    /// ["Slow","Fast","SitAndGo"] lights only All and none of the three value buttons.
    /// </summary>
    void SetDraftSpeedTypeSatelliteFilterButtonStyles()
    {
        DraftSpeedTypeSatelliteFilterAllStyle = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButton"];
        DraftSpeedTypeSatelliteFilterSlowStyle = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButton"];
        DraftSpeedTypeSatelliteFilterFastStyle = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButton"];
        DraftSpeedTypeSatelliteFilterSitAndGoStyle = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButton"];

        // Three is the number of known speed values, so a full list is shown as All rather than as
        // every single button lit.
        if (DraftSpeedTypeSatelliteFilterList.Count == 3)
        {
            DraftSpeedTypeSatelliteFilterAllStyle = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButtonActive"];
        }
        else
        {
            foreach (var item in DraftSpeedTypeSatelliteFilterList)
            {
                switch (item)
                {
                    case "Slow":
                        DraftSpeedTypeSatelliteFilterSlowStyle = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButtonActive"];
                        break;
                    case "Fast":
                        DraftSpeedTypeSatelliteFilterFastStyle = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButtonActive"];
                        break;
                    case "SitAndGo":
                        DraftSpeedTypeSatelliteFilterSitAndGoStyle = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButtonActive"];
                        break;
                    // A value with no button of its own changes no style.
                    default:
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Uses the same reset-then-activate scheme for the draft-day group, which is full at five
    /// values. For example, ["Today","Aug"] lights Today and Aug; adding Next7Days, Jul and Sep
    /// makes five values, and then only All is lit.
    /// </summary>
    void SetDraftDaySatelliteFilterButtonStyles()
    {
        DraftDaySatelliteFilterAllStyle = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButton"];
        DraftDaySatelliteFilterTodayStyle = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButton"];
        DraftDaySatelliteFilterNext7DaysStyle = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButton"];
        DraftDaySatelliteFilterJulStyle = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButton"];
        DraftDaySatelliteFilterAugStyle = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButton"];
        DraftDaySatelliteFilterSepStyle = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButton"];


        if (DraftDaySatelliteFilterList.Count == 5)
        {
            DraftDaySatelliteFilterAllStyle = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButtonActive"];
        }
        else
        {
            foreach (var item in DraftDaySatelliteFilterList)
            {
                switch (item)
                {
                    case "Today":
                        DraftDaySatelliteFilterTodayStyle = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButtonActive"];
                        break;
                    case "Next7Days":
                        DraftDaySatelliteFilterNext7DaysStyle = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButtonActive"];
                        break;
                    case "Jul":
                        DraftDaySatelliteFilterJulStyle = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButtonActive"];
                        break;
                    case "Aug":
                        DraftDaySatelliteFilterAugStyle = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButtonActive"];
                        break;
                    case "Sep":
                        DraftDaySatelliteFilterSepStyle = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButtonActive"];
                        break;
                    default:
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Same scheme for the league-format group, which is full at six values.
    /// </summary>
    void SetLeagueFormatSatelliteFilterButtonStyles()
    {
        LeagueFormatSatelliteFilterAllStyle = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButton"];
        LeagueFormatSatelliteFilterClassicStyle = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButton"];
        LeagueFormatSatelliteFilterBestBallStyle = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButton"];
        LeagueFormatSatelliteFilterBestBallSlimStyle = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButton"];
        LeagueFormatSatelliteFilterVPStyle = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButton"];
        LeagueFormatSatelliteFilterTRMStyle = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButton"];
        LeagueFormatSatelliteFilterVarsityStyle = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButton"];

        if (LeagueFormatSatelliteFilterList.Count == 6)
        {
            LeagueFormatSatelliteFilterAllStyle = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButtonActive"];
        }
        else
        {
            foreach (var item in LeagueFormatSatelliteFilterList)
            {
                switch (item)
                {
                    case "Classic":
                        LeagueFormatSatelliteFilterClassicStyle = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButtonActive"];
                        break;
                    case "BestBall":
                        LeagueFormatSatelliteFilterBestBallStyle = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButtonActive"];
                        break;
                    case "BestBallSlim":
                        LeagueFormatSatelliteFilterBestBallSlimStyle = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButtonActive"];
                        break;
                    case "VP":
                        LeagueFormatSatelliteFilterVPStyle = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButtonActive"];
                        break;
                    case "TRM":
                        LeagueFormatSatelliteFilterTRMStyle = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButtonActive"];
                        break;
                    case "Varsity":
                        LeagueFormatSatelliteFilterVarsityStyle = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButtonActive"];
                        break;
                    default:
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Same scheme for the satellite entry-fee group, which is full at five values. Values are
    /// matched as exact strings such as "150".
    /// </summary>
    void SetEntryFeeSatelliteFilterButtonStyles()
    {
        EntryFeeSatelliteFilterAllStyle = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButton"];
        EntryFeeSatelliteFilter35Style = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButton"];
        EntryFeeSatelliteFilter77Style = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButton"];
        EntryFeeSatelliteFilter150Style = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButton"];
        EntryFeeSatelliteFilter250Style = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButton"];
        EntryFeeSatelliteFilter500Style = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButton"];

        if (EntryFeeSatelliteFilterList.Count == 5)
        {
            EntryFeeSatelliteFilterAllStyle = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButtonActive"];
        }
        else
        {
            foreach (var item in EntryFeeSatelliteFilterList)
            {
                switch (item)
                {
                    case "35":
                        EntryFeeSatelliteFilter35Style = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButtonActive"];
                        break;
                    case "77":
                        EntryFeeSatelliteFilter77Style = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButtonActive"];
                        break;
                    case "150":
                        EntryFeeSatelliteFilter150Style = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButtonActive"];
                        break;
                    case "250":
                        EntryFeeSatelliteFilter250Style = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButtonActive"];
                        break;
                    case "500":
                        EntryFeeSatelliteFilter500Style = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButtonActive"];
                        break;
                    default:
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Same scheme for the dynasty draft-type group: seven values and eight buttons, counting All.
    /// The two BB-named properties match the values "SuperflexBestBall" and "RotovizBestBall".
    /// </summary>
    void SetDraftTypeDynastyFilterButtonStyles()
    {
        DraftTypeDynastyFilterAllStyle = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButton"];
        DraftTypeDynastyFilterStandardStyle = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButton"];
        DraftTypeDynastyFilterBestBallStyle = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButton"];
        DraftTypeDynastyFilterSuperflexStyle = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButton"];
        DraftTypeDynastyFilterSuperflexBBStyle = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButton"];
        DraftTypeDynastyFilterRotovizStyle = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButton"];
        DraftTypeDynastyFilterRotovizBBStyle = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButton"];
        DraftTypeDynastyFilterEmpireStyle = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButton"];

        if (DraftTypeDynastyFilterList.Count == 7)
        {
            DraftTypeDynastyFilterAllStyle = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButtonActive"];
        }
        else
        {
            foreach (var item in DraftTypeDynastyFilterList)
            {
                switch (item)
                {
                    case "Standard":
                        DraftTypeDynastyFilterStandardStyle = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButtonActive"];
                        break;
                    case "BestBall":
                        DraftTypeDynastyFilterBestBallStyle = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButtonActive"];
                        break;
                    case "Superflex":
                        DraftTypeDynastyFilterSuperflexStyle = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButtonActive"];
                        break;
                    case "SuperflexBestBall":
                        DraftTypeDynastyFilterSuperflexBBStyle = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButtonActive"];
                        break;
                    case "Rotoviz":
                        DraftTypeDynastyFilterRotovizStyle = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButtonActive"];
                        break;
                    case "RotovizBestBall":
                        DraftTypeDynastyFilterRotovizBBStyle = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButtonActive"];
                        break;
                    case "Empire":
                        DraftTypeDynastyFilterEmpireStyle = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButtonActive"];
                        break;
                    default:
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Same scheme for the dynasty entry-fee group, whose seven values run from "77" to "2500".
    /// </summary>
    void SetEntryFeeDynastyFilterButtonStyles()
    {
        EntryFeeDynastyFilterAllStyle = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButton"];
        EntryFeeDynastyFilter77Style = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButton"];
        EntryFeeDynastyFilter100Style = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButton"];
        EntryFeeDynastyFilter250Style = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButton"];
        EntryFeeDynastyFilter500Style = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButton"];
        EntryFeeDynastyFilter750Style = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButton"];
        EntryFeeDynastyFilter1250Style = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButton"];
        EntryFeeDynastyFilter2500Style = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButton"];

        if (EntryFeeDynastyFilterList.Count == 7)
        {
            EntryFeeDynastyFilterAllStyle = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButtonActive"];
        }
        else
        {
            foreach (var item in EntryFeeDynastyFilterList)
            {
                switch (item)
                {
                    case "77":
                        EntryFeeDynastyFilter77Style = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButtonActive"];
                        break;
                    case "100":
                        EntryFeeDynastyFilter100Style = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButtonActive"];
                        break;
                    case "250":
                        EntryFeeDynastyFilter250Style = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButtonActive"];
                        break;
                    case "500":
                        EntryFeeDynastyFilter500Style = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButtonActive"];
                        break;
                    case "750":
                        EntryFeeDynastyFilter750Style = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButtonActive"];
                        break;
                    case "1250":
                        EntryFeeDynastyFilter1250Style = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButtonActive"];
                        break;
                    case "2500":
                        EntryFeeDynastyFilter2500Style = (Style)Application.Current!.Resources["LobbyDraftTypeFilterButtonActive"];
                        break;
                    default:
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Toggles one draft-speed value, or All, then restyles the group and reloads the leagues. From
    /// the full list, tapping a value narrows it to just that value, and tapping All changes
    /// nothing. From a partial list, All restores the full list, and a value is added if absent or
    /// removed if present. Example: full → tap Fast → ["Fast"] → tap Slow → ["Fast","Slow"] → tap
    /// SitAndGo → three values, shown as All.
    /// </summary>
    [RelayCommand]
    async Task SetDraftSpeedTypeSatelliteFilter(string draftSpeedTypeSatelliteFilter)
    {
        // With all three selected, the first tap on a value means "only this one" rather than
        // "remove this one".
        if (DraftSpeedTypeSatelliteFilterList.Count == 3)
        {
            // Tapping All while everything is already selected leaves the list as it is, but
            // UpdateFilters still reloads.
            if (draftSpeedTypeSatelliteFilter != "All")
            {
                DraftSpeedTypeSatelliteFilterList.Clear();
                DraftSpeedTypeSatelliteFilterList.Add(draftSpeedTypeSatelliteFilter);
            }
        }
        else if (draftSpeedTypeSatelliteFilter == "All")
        {
            DraftSpeedTypeSatelliteFilterList.Clear();
            // Assigning a new list goes through the generated setter and raises a change, unlike
            // the in-place Clear, Add and Remove above.
            DraftSpeedTypeSatelliteFilterList = new List<string> { "Slow", "Fast", "SitAndGo" };
        }
        else
        {
            if (DraftSpeedTypeSatelliteFilterList.Contains(draftSpeedTypeSatelliteFilter))
            {
                DraftSpeedTypeSatelliteFilterList.Remove(draftSpeedTypeSatelliteFilter);
            }
            else
            {
                DraftSpeedTypeSatelliteFilterList.Add(draftSpeedTypeSatelliteFilter);
            }
        }

        // An empty list falls back to all values. For example, ["Fast"] followed by a tap on Fast
        // gives [], which becomes all three values.
        if (DraftSpeedTypeSatelliteFilterList.Count == 0)
        {
            DraftSpeedTypeSatelliteFilterList = new List<string> { "Slow", "Fast", "SitAndGo" };
        }

        // Styles are set before the await, so the buttons show the tap while the server request
        // runs.
        SetDraftSpeedTypeSatelliteFilterButtonStyles();

        await UpdateFilters();
    }

    /// <summary>
    /// Same toggle rules as SetDraftSpeedTypeSatelliteFilter, for the draft-day group, which is
    /// full at five values.
    /// </summary>
    [RelayCommand]
    async Task SetDraftDaySatelliteFilter(string draftDaySatelliteFilter)
    {
        if (DraftDaySatelliteFilterList.Count == 5)
        {
            if (draftDaySatelliteFilter != "All")
            {
                DraftDaySatelliteFilterList.Clear();
                DraftDaySatelliteFilterList.Add(draftDaySatelliteFilter);
            }
        }
        else if (draftDaySatelliteFilter == "All")
        {
            DraftDaySatelliteFilterList.Clear();
            DraftDaySatelliteFilterList = new List<string> { "Today", "Next7Days", "Jul", "Aug", "Sep" };
        }
        else
        {
            if (DraftDaySatelliteFilterList.Contains(draftDaySatelliteFilter))
            {
                DraftDaySatelliteFilterList.Remove(draftDaySatelliteFilter);
            }
            else
            {
                DraftDaySatelliteFilterList.Add(draftDaySatelliteFilter);
            }
        }

        if (DraftDaySatelliteFilterList.Count == 0)
        {
            DraftDaySatelliteFilterList = new List<string> { "Today", "Next7Days", "Jul", "Aug", "Sep" };
        }

        SetDraftDaySatelliteFilterButtonStyles();

        await UpdateFilters();
    }

    /// <summary>
    /// Same toggle rules for the league-format group, which is full at six values.
    /// </summary>
    [RelayCommand]
    async Task SetLeagueFormatSatelliteFilter(string leagueFormatSatelliteFilter)
    {
        if (LeagueFormatSatelliteFilterList.Count == 6)
        {
            if (leagueFormatSatelliteFilter != "All")
            {
                LeagueFormatSatelliteFilterList.Clear();
                LeagueFormatSatelliteFilterList.Add(leagueFormatSatelliteFilter);
            }
        }
        else if (leagueFormatSatelliteFilter == "All")
        {
            LeagueFormatSatelliteFilterList.Clear();
            LeagueFormatSatelliteFilterList = new List<string> { "Classic", "BestBall", "BestBallSlim", "VP", "TRM", "Varsity" };
        }
        else
        {
            if (LeagueFormatSatelliteFilterList.Contains(leagueFormatSatelliteFilter))
            {
                LeagueFormatSatelliteFilterList.Remove(leagueFormatSatelliteFilter);
            }
            else
            {
                LeagueFormatSatelliteFilterList.Add(leagueFormatSatelliteFilter);
            }
        }

        if (LeagueFormatSatelliteFilterList.Count == 0)
        {
            LeagueFormatSatelliteFilterList = new List<string> { "Classic", "BestBall", "BestBallSlim", "VP", "TRM", "Varsity" };
        }

        SetLeagueFormatSatelliteFilterButtonStyles();

        await UpdateFilters();
    }

    /// <summary>
    /// Same toggle rules for the satellite entry-fee group, which is full at five values.
    /// </summary>
    [RelayCommand]
    async Task SetEntryFeeSatelliteFilter(string entryFeeSatelliteFilter)
    {
        if (EntryFeeSatelliteFilterList.Count == 5)
        {
            if(entryFeeSatelliteFilter != "All")
            {
                EntryFeeSatelliteFilterList.Clear();
                EntryFeeSatelliteFilterList.Add(entryFeeSatelliteFilter);
            }
        }
        else if (entryFeeSatelliteFilter == "All")
        {
            EntryFeeSatelliteFilterList.Clear();
            EntryFeeSatelliteFilterList = new List<string> { "35", "77", "150", "250", "500" };
        }
        else
        {
            if (EntryFeeSatelliteFilterList.Contains(entryFeeSatelliteFilter))
            {
                EntryFeeSatelliteFilterList.Remove(entryFeeSatelliteFilter);
            }
            else
            {
                EntryFeeSatelliteFilterList.Add(entryFeeSatelliteFilter);
            }
        }

        if (EntryFeeSatelliteFilterList.Count == 0)
        {
            EntryFeeSatelliteFilterList = new List<string> { "35", "77", "150", "250", "500" };
        }

        SetEntryFeeSatelliteFilterButtonStyles();

        await UpdateFilters();
    }

    /// <summary>
    /// Same toggle rules for the dynasty draft-type group, which is full at seven values.
    /// </summary>
    [RelayCommand]
    async Task SetDraftTypeDynastyFilter(string draftTypeDynastyFilter)
    {
        if (DraftTypeDynastyFilterList.Count == 7)
        {
            if (draftTypeDynastyFilter != "All")
            {
                DraftTypeDynastyFilterList.Clear();
                DraftTypeDynastyFilterList.Add(draftTypeDynastyFilter);
            }
        }
        else if (draftTypeDynastyFilter == "All")
        {
            DraftTypeDynastyFilterList.Clear();
            DraftTypeDynastyFilterList = new List<string> { "Standard", "BestBall", "Superflex", "SuperflexBestBall", "Rotoviz", "RotovizBestBall", "Empire" };
        }
        else
        {
            if (DraftTypeDynastyFilterList.Contains(draftTypeDynastyFilter))
            {
                DraftTypeDynastyFilterList.Remove(draftTypeDynastyFilter);
            }
            else
            {
                DraftTypeDynastyFilterList.Add(draftTypeDynastyFilter);
            }
        }

        if (DraftTypeDynastyFilterList.Count == 0)
        {
            DraftTypeDynastyFilterList = new List<string> { "Standard", "BestBall", "Superflex", "SuperflexBestBall", "Rotoviz", "RotovizBestBall", "Empire" };
        }

        SetDraftTypeDynastyFilterButtonStyles();

        await UpdateFilters();
    }

    /// <summary>
    /// Same toggle rules for the dynasty entry-fee group, full at seven values. For example: full →
    /// tap "250" → ["250"] → tap "250" again → empty → all seven values.
    /// </summary>
    [RelayCommand]
    async Task SetEntryFeeDynastyFilter(string entryFeeDynastyFilter)
    {
        if (EntryFeeDynastyFilterList.Count == 7)
        {
            if (entryFeeDynastyFilter != "All")
            {
                EntryFeeDynastyFilterList.Clear();
                EntryFeeDynastyFilterList.Add(entryFeeDynastyFilter);
            }
        }
        else if (entryFeeDynastyFilter == "All")
        {
            EntryFeeDynastyFilterList.Clear();
            EntryFeeDynastyFilterList = new List<string> { "77", "100", "250", "500", "750", "1250", "2500" };
        }
        else
        {
            if (EntryFeeDynastyFilterList.Contains(entryFeeDynastyFilter))
            {
                EntryFeeDynastyFilterList.Remove(entryFeeDynastyFilter);
            }
            else
            {
                EntryFeeDynastyFilterList.Add(entryFeeDynastyFilter);
            }
        }

        if (EntryFeeDynastyFilterList.Count == 0)
        {
            EntryFeeDynastyFilterList = new List<string> { "77", "100", "250", "500", "750", "1250", "2500" };
        }

        SetEntryFeeDynastyFilterButtonStyles();

        await UpdateFilters();
    }

    /// <summary>
    /// Toggles the filter panel that matches the category's FiltersMode: 1 for the satellite panel
    /// and 2 for the dynasty panel. Any other mode toggles nothing. Category is set only once
    /// Refresh completes.
    /// </summary>
    [RelayCommand]
    async Task ShowHideFilters()
    {
        if (Category.FiltersMode == 1)
        {
            ShowSatellitesFiltersSection = !ShowSatellitesFiltersSection;
        }
        else if (Category.FiltersMode == 2)
        {
            ShowDynastyFiltersSection = !ShowDynastyFiltersSection;
        }
    }

    /// <summary>
    /// Reloads the leagues with all six current filter lists. It hides the list, shows the busy
    /// grid, fetches the category, and replaces both the backing list and the bound collection with
    /// the category's Leagues. Only Leagues is taken from the reply; Category, its OpenTeamsCount
    /// and the balance stay as they were.
    /// </summary>
    private async Task UpdateFilters()
    {
        try
        {
            BusyGridIsVisible = true;
            ShowLeaguesForSale = false;
            IsBusy = true;

            // Passes true, true for the two flag arguments, where Refresh passes true, false and
            // the timer passes false, true.
            LeagueTypeCategoryInputModel leagueTypeCategoryInputModel = new LeagueTypeCategoryInputModel(SiteSettings.SessionID, CALMEDORLeagueTypeCategoryID, true, true, DraftSpeedTypeSatelliteFilterList, DraftDaySatelliteFilterList, LeagueFormatSatelliteFilterList, EntryFeeSatelliteFilterList, DraftTypeDynastyFilterList, EntryFeeDynastyFilterList);
            // Reassigning the backing list here means the timer's later additions and removals
            // work on this filtered result.
            draftLobbyLeagues = (await calmedorWebService.GetLeagueTypeCategoryVM(leagueTypeCategoryInputModel)).Leagues;
            LobbyLeagues.ReplaceRange(draftLobbyLeagues);
            BusyGridIsVisible = false;
            IsBusy = false;
            ShowLeaguesForSale = true;
        }
        catch (Exception e)
        {
            // On failure the previous leagues stay on screen, and only the visibility and busy
            // flags are restored.
            BusyGridIsVisible = false;
            IsBusy = false;
            ShowLeaguesForSale = true;
           
        }
    }

    /// <summary>
    /// Runs each time the page appears. It resets every filter group to all values and its buttons
    /// to All, loads the balance and leagues through Refresh, and then starts the open-spots timer.
    /// Filters chosen on an earlier visit are not kept.
    /// </summary>
    [RelayCommand]
    async Task Appearing()
    {
        try
        {
            // Placeholder shown until Refresh formats the fetched balance.
            AccountBalance = "$0.00";
            DraftSpeedTypeSatelliteFilterList = new List<string> { "Slow", "Fast", "SitAndGo" };
            DraftDaySatelliteFilterList = new List<string> { "Today", "Next7Days", "Jul", "Aug", "Sep" };
            LeagueFormatSatelliteFilterList = new List<string> { "Classic", "BestBall", "BestBallSlim", "VP", "TRM", "Varsity" };
            EntryFeeSatelliteFilterList = new List<string> { "35", "77", "150", "250", "500" };
            DraftTypeDynastyFilterList = new List<string> { "Standard", "BestBall", "Superflex", "SuperflexBestBall", "Rotoviz", "RotovizBestBall", "Empire" };
            EntryFeeDynastyFilterList = new List<string> { "77", "100", "250", "500", "750", "1250", "2500" };
            tempDraftTypeDynastyFilterList = DraftTypeDynastyFilterList;
            tempEntryFeeDynastyFilterList = EntryFeeDynastyFilterList;

            // Called after the lists are set, because each method reads its list's count. With
            // full lists, every group shows All as active.
            SetDraftSpeedTypeSatelliteFilterButtonStyles();
            SetDraftDaySatelliteFilterButtonStyles();
            SetLeagueFormatSatelliteFilterButtonStyles();
            SetEntryFeeSatelliteFilterButtonStyles();
            SetDraftTypeDynastyFilterButtonStyles();
            SetEntryFeeDynastyFilterButtonStyles();

            // Refresh builds its request from the freshly reset lists, so the first load asks for
            // every filter value.
            await Refresh();

            // Set after Refresh returns or fails. Until then a tick may skip its work and mark the
            // timer stopped.
            keepRunningTimerFunctions = true;
        }
        catch (Exception e)
        {
            // A failed Refresh is swallowed here. IsBusy is reset because Refresh sets it true and
            // clears it only at its end.
            IsBusy = false;
            keepRunningTimerFunctions = true;
            
        }
        finally
        {
            // Runs whether Refresh succeeded or threw, so the counters keep updating even after a
            // failed first load. It creates no timer while one is marked as running.
            setupTimerFunctions();
        }
    }

    /// <summary>
    /// Loads the balance and then the category with the current filters, in that order. It has no
    /// try/catch, so a failure in either call reaches the caller and leaves IsBusy true; Appearing
    /// and the prize popup handler both reset it.
    /// </summary>
    private async Task Refresh()
    {
        IsBusy = true;

        AddFundsInputModel addFundsInputModel = new AddFundsInputModel(SiteSettings.SessionID);
        // The reply's Data is turned into text and parsed, so any Data whose text is a number
        // works.
        ResponseModel response = await calmedorWebService.GetUserAccountBalance(new AddFundsInputModel(SiteSettings.SessionID));
        decimal parsedAmount = 0;
        // Formatted with "C0", which is currency with no decimals in the current culture. For
        // example, 123.45 shows as "$123" under a US culture.
        if (decimal.TryParse(response.Data.ToString(), out parsedAmount))
        {
            // Success! parsedAmount now holds the numeric value.
            // Example: input "123.45" -> parsedAmount = 123.45
            AccountBalance = parsedAmount.ToString("C0");
        }
        else
        {
            // Handle cases where the string isn't a valid number (e.g., "N/A", "10.50 units")
            AccountBalance = "$0";
        }

        LeagueCategoryTitle = CategoryTitle;

        LeagueTypeCategoryInputModel leagueTypeCategoryInputModel = new LeagueTypeCategoryInputModel(SiteSettings.SessionID, CALMEDORLeagueTypeCategoryID, true, false, DraftSpeedTypeSatelliteFilterList, DraftDaySatelliteFilterList, LeagueFormatSatelliteFilterList, EntryFeeSatelliteFilterList, DraftTypeDynastyFilterList, EntryFeeDynastyFilterList);
        CALMEDORLeagueTypeCategory leagueTypeCategory = await calmedorWebService.GetLeagueTypeCategoryVM(leagueTypeCategoryInputModel);
        // Kept for ShowHideFilters and for the timer, which updates its OpenTeamsCount.
        Category = leagueTypeCategory;
        // Any nonzero FiltersMode shows the button, but ShowHideFilters acts only on modes 1 and
        // 2.
        ShowFiltersButton = Category.FiltersMode != 0;
        ShowOpenTeamsCountSection = Category.ShowOpenTeamsCount;
        // The backing list becomes the category's Leagues list itself. The timer later adds to and
        // removes from it before copying it into LobbyLeagues.
        draftLobbyLeagues = Category.Leagues;
        LobbyLeagues.ReplaceRange(draftLobbyLeagues);
        ShowLeaguesForSale = true;
        
        IsBusy = false;

        
    }

    /// <summary>
    /// Timer work, run every ten seconds from a thread-pool callback. It re-reads the category with
    /// the current filters and the open-spots summary, then matches each summary entry to leagues
    /// by LeagueID. An on-screen league with no unowned teams is removed, and one whose count
    /// changed gets the new count. A league found in the fresh category gets its draft start
    /// fields. An entry not on screen is added if the fresh category has it and it has open teams.
    /// On-screen leagues missing from the summary stay unchanged. Any exception silently ends this
    /// tick.
    /// </summary>
    private async Task RefreshOpenSpotsCounters()
    {
        try
        {
            LeagueTypeCategoryInputModel inputModel = new LeagueTypeCategoryInputModel(SiteSettings.SessionID, CALMEDORLeagueTypeCategoryID, false, true, DraftSpeedTypeSatelliteFilterList, DraftDaySatelliteFilterList, LeagueFormatSatelliteFilterList, EntryFeeSatelliteFilterList, DraftTypeDynastyFilterList, EntryFeeDynastyFilterList);
            // The category is fetched again, with the filters shown, for its OpenTeamsCount, for
            // each league's latest draft start data and for leagues added since the list was built.
            CALMEDORLeagueTypeCategory categoryVM = await calmedorWebService.GetLeagueTypeCategoryVM(inputModel);
            // Only the total count is copied onto the existing Category; its other fields keep the
            // values from Refresh.
            Category.OpenTeamsCount = categoryVM.OpenTeamsCount;

            var leagueOpenSpots = await calmedorWebService.GetOpenSpotsSummaryForUpcomingLeagues();

            // Set when the backing list gains or loses a league, so LobbyLeagues is rebuilt once
            // after the loop rather than once per league.
            bool refreshData = false;

            foreach (LeagueOpenSpots los in leagueOpenSpots)
            {
                Console.WriteLine(los.LeagueID);

                // The league is looked up both on screen and in the fresh category, and either
                // lookup may find nothing.
                DraftLobbyLeague? draftLobbyLeague = LobbyLeagues.FirstOrDefault(x => x.LeagueID == los.LeagueID);
                DraftLobbyLeague? leagueInMostRecentList = categoryVM.Leagues.Find(x => x.LeagueID == los.LeagueID);
                // A league not on screen that has open teams and is present in the latest
                // category data is new: it is added to the backing list and the list is marked
                // for a rebuild.
                if (draftLobbyLeague == null)
                {
                    // A summary league missing from the fresh category is not added, and neither
                    // is one with zero unowned teams.
                    if (leagueInMostRecentList != null && los.NumberOfUnownedTeams != 0)
                    {
                        draftLobbyLeagues.Add(leagueInMostRecentList);
                        refreshData = true;
                    }
                    continue;
                };


                // Example: the summary says league 12 has 0 unowned teams while it is on screen,
                // so it is removed from the backing list and the list is rebuilt after the loop.
                if (los.NumberOfUnownedTeams == 0)
                {
                    draftLobbyLeagues.Remove(draftLobbyLeague);
                    refreshData = true; // Set to true to update the list
                }
                else if (los.NumberOfUnownedTeams != draftLobbyLeague.NumberOfUnownedTeams)
                {
                    // Use MainThread for safety since timer callbacks run on a background thread
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        // Example: league 15 shows 4 open teams and the summary says 3, so only
                        // its count changes, on the main thread, with no rebuild.
                        draftLobbyLeague.NumberOfUnownedTeams = los.NumberOfUnownedTeams;
                    });
                }


                // Draft start fields are refreshed from the fresh category even when the open
                // count is unchanged.
                if (leagueInMostRecentList != null)
                {
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        draftLobbyLeague.DraftStartDateTime = leagueInMostRecentList.DraftStartDateTime;
                        draftLobbyLeague.DraftStartsWhenFull = leagueInMostRecentList.DraftStartsWhenFull;
                    });
                }
            }

            // One ReplaceRange on the main thread shows all the additions and removals from this
            // tick.
            if (refreshData)
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    LobbyLeagues.ReplaceRange(draftLobbyLeagues);
                });
            }
        }
        catch (Exception ex)
        {

        }

    }

    /// <summary>
    /// Goes to the add-funds route. The balance on this page is re-read only by Refresh.
    /// </summary>
    [RelayCommand]
    async Task AddFunds()
    {
        string uriString = "addfundspage";
        await Shell.Current.GoToAsync(uriString);
    }
    
    /// <summary>
    /// Shows the commissioner-managed title and text by default, and switches both when the
    /// league's CommishLessDraftRoom is true. The alert is shown on the first window's page.
    /// </summary>
    [RelayCommand]
    async Task ShowCommishInfoModal(DraftLobbyLeague league)
    {
        string infotitle = "Commish-Managed Draft Room";
        string infotext = "This draft features a CALMEDOR commissioner who may be contacted to ensure a fair and smooth experience for all participants.";
        if (league.CommishLessDraftRoom)
        {
            infotitle = "Commish-Less Draft Room";
            infotext = "This league does not have a live commissioner observing the draft room. After registering, please ensure you are on time to the draft and keep players in your draft queue in case you have connections issues. This draft will not be stopped or paused and draft picks will not be reversed.";
        }
        await Microsoft.Maui.Controls.Application.Current.Windows[0].Page.DisplayAlert(infotitle, infotext, "Ok");
    }

    /// <summary>
    /// Shows the same slim-roster explanation whatever league is passed.
    /// </summary>
    [RelayCommand]
    async Task ShowSlimRostersInfoModal(DraftLobbyLeague league)
    {
        string infotitle = "Slim Roster";
        string infotext = "'SLIM' format leagues have only 20 roster spots (excluding Dynasty leagues) and are limited to positional players. Kickers and team defenses are excluded from the player pool.";

        await Microsoft.Maui.Controls.Application.Current.Windows[0].Page.DisplayAlert(infotitle, infotext, "Ok");
    }

    /// <summary>
    /// Opens the rules page route with the league's RulesPageUrl as its TargetUrl query value.
    /// </summary>
    [RelayCommand]
    async Task ShowLeagueRules(DraftLobbyLeague league)
    {
        string linkToRulesPage = league.RulesPageUrl;
        string uriString = $"leaguecategoryinfopage?TargetUrl={linkToRulesPage}";
        await Shell.Current.GoToAsync(uriString);
    }

    /// <summary>
    /// Opens the prize popup for one league. When the popup disappears, Refresh reloads the balance
    /// and the leagues with the current filters, and a failure there only resets IsBusy.
    /// </summary>
    [RelayCommand]
    async Task ShowLeaguePrizeInfo(DraftLobbyLeague league)
    {

        // The popup gets its own view model, which shares this web service and has the chosen
        // league set on it.
        var popup = new PrizeInfoPopup(new PrizeInfoPopupViewModel(calmedorWebService) { LobbyLeague = league });

        popup.Disappearing += async (s, e) =>
        {
            try
            {
                await Refresh();
            }
            catch (Exception)
            {
                IsBusy = false;
            }
        };
        await MopupService.Instance.PushAsync(popup);

    }

    /// <summary>
    /// Navigates to the join route with the league's ID in the query, for example
    /// "joinleaguepage?LeagueID=42".
    /// </summary>
    [RelayCommand]
    async Task JoinLeague(DraftLobbyLeague league)
    {
        string uriString = "joinleaguepage?LeagueID=" + league.LeagueID;
        await Shell.Current.GoToAsync(uriString);
    }

    /// <summary>
    /// Example: DraftRounds 18 gives "This league has 18 draft rounds."
    /// </summary>
    [RelayCommand]
    async Task ShowDraftRoundsInfoModal(DraftLobbyLeague league)
    {
        string infotitle = "Draft Rounds";
        string infotext = "This league has " + league.DraftRounds.ToString() + " draft rounds.";
        await Microsoft.Maui.Controls.Application.Current.Windows[0].Page.DisplayAlert(infotitle, infotext, "Ok");
    }

    /// <summary>
    /// The title shows RosterSize, for example "20 Roster Spots" for 20. The positions text drops
    /// the K and D spots when SlimRoster is true.
    /// </summary>
    [RelayCommand]
    async Task ShowRosterSizeInfoModal(DraftLobbyLeague league)
    {
        string rosterpositions = "1-QB, 2-RB, 2-WR, 1-TE, 4-Flex, 1-K, 1-D (Flex can be RB, WR or TE)";
        if (league.SlimRoster)
        {
            rosterpositions = "1-QB, 2-RB, 2-WR, 1-TE, 4-Flex (Flex can be RB, WR or TE)";
        }
        string infotitle = league.RosterSize.ToString() + " Roster Spots";
        string infotext = rosterpositions;
        await Microsoft.Maui.Controls.Application.Current.Windows[0].Page.DisplayAlert(infotitle, infotext, "Ok");
    }

    /// <summary>
    /// ".." goes back one level in the Shell navigation stack.
    /// </summary>
    [RelayCommand]
    async Task Back()
    {
        await Shell.Current.GoToAsync("..");
    }

    /// <summary>
    /// Starts the open-spots timer unless one is marked as running. The System.Threading.Timer
    /// fires at once, because its due time is zero, and then every 10 seconds on a pool thread. It
    /// is stored in SiteSettings so Disappearing can dispose it. Each tick runs
    /// RefreshOpenSpotsCounters while keepRunningTimerFunctions is true, and marks the timer
    /// stopped when it is false. The timer itself keeps firing until it is disposed.
    /// </summary>
    private void setupTimerFunctions()
    {
        try
        {
            if (timerFunctionsStopped)
            {
                SiteSettings._refreshLeagueLobbyOpenSpotsTimer = new Timer((s) =>
                {
                    if (keepRunningTimerFunctions)
                    {
                        RefreshOpenSpotsCounters();
                    }
                    if (!keepRunningTimerFunctions)
                    {
                        timerFunctionsStopped = true;
                    }
                }, null, TimeSpan.Zero, TimeSpan.FromSeconds(10));
                timerFunctionsStopped = false;
            }
        }
        catch (Exception e)
        {
            
        }
    }

    /// <summary>
    /// Public entry that sets keepRunningTimerFunctions and creates a timer with the same tick
    /// logic as setupTimerFunctions. It does not check timerFunctionsStopped, so every call stores
    /// a new timer in SiteSettings.
    /// </summary>
    public async void restartTimerFunctions()
    {
        try
        {
            keepRunningTimerFunctions = true;
            SiteSettings._refreshLeagueLobbyOpenSpotsTimer = new Timer((s) =>
            {
                if (keepRunningTimerFunctions)
                {
                    RefreshOpenSpotsCounters();
                }
                if (!keepRunningTimerFunctions)
                {
                    timerFunctionsStopped = true;
                }
            }, null, TimeSpan.Zero, TimeSpan.FromSeconds(10));
            timerFunctionsStopped = false;
        }
        catch (Exception e)
        {
            
        }
    }

    /// <summary>
    /// Stops the timer when the page goes away. Clearing keepRunningTimerFunctions first makes any
    /// tick that starts before the dispose skip its work. Marking the timer stopped lets the next
    /// Appearing create a fresh one, and disposing ends further ticks. A refresh that is already
    /// running is not cancelled.
    /// </summary>
    [RelayCommand]
    Task Disappearing()
    {
        try
        {
            keepRunningTimerFunctions = false;
            timerFunctionsStopped = true;
            if (SiteSettings._refreshLeagueLobbyOpenSpotsTimer != null)
            {
                SiteSettings._refreshLeagueLobbyOpenSpotsTimer.Dispose();
            }
        }
        catch (Exception e)
        {
            
        }
        // Returns a completed task, since nothing here is awaited.
        return Task.CompletedTask;
    }
}
