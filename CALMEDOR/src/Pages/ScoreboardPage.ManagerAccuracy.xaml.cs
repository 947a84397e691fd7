/*
 * When the page is navigated to, two summaries are rebuilt from the Standings query parameter. The
 * first is per-player score totals, sorted highest first, which become the page's binding context.
 * The second is one ManagerAccuracy entry per distinct manager, built from the shared Firebase
 * result list. Both calculations clear their collections before refilling them, so repeated visits
 * don't pile up entries.
 */
using CALMEDOR.Models;
using CALMEDOR.Services;
using System.Collections.ObjectModel;
using System.Linq;

namespace CALMEDOR.Pages;

[QueryProperty(nameof(StandingsList), "Standings")]
public partial class ScoreboardPage : ContentPage
{
    public ObservableCollection<StandingsObjClass> StandingsList { get; set; }
    /// <summary>
    /// Expression-bodied, so each access reads the current static FirebaseQueryService.fBResults
    /// rather than a snapshot taken at construction.
    /// </summary>
    public List<FBResult> resultsList => FirebaseQueryService.fBResults;
    // Dictionary to hold the calculated scores: Key = Player Name, Value = Score
    public Dictionary<string, double> PlayerPoints { get; set; }
    public ObservableCollection<string> PlayerNames { get; set; }
    public ObservableCollection<PlayerTotal> PlayerTotals { get; set; } = new();
    public List<ManagerAccuracy> ManagerAccuracyList { get; set; } = new();
    private void CalculateManagerAccuracy()
    {
        ManagerAccuracyList.Clear();

        if (StandingsList == null)
            return;

        // Distinct keeps each manager once, so a manager appearing in several standings rows gets
        // a single accuracy entry.
        var managers = StandingsList
            .Select(s => s.managerName)
            .Distinct();

        foreach (var manager in managers)
        {
            ManagerAccuracyList.Add(
                new ManagerAccuracy(manager, resultsList)
            );
        }
    }
    public ScoreboardPage()
    {
        InitializeComponent();
        PlayerPoints = new Dictionary<string, double>();
        PlayerNames = new ObservableCollection<string>();
        // Hide the back button as it's not needed for top level pages
        NavigationPage.SetHasBackButton(this, false);
    }
    private void CalculateTotalPoints()
    {
        PlayerPoints.Clear();
        PlayerNames.Clear();
        // On null or empty standings, PlayerPoints and PlayerNames end up cleared while
        // PlayerTotals and BindingContext keep whatever an earlier visit set.
        if (StandingsList == null || StandingsList.Count == 0)
            return;
        foreach (StandingsObjClass standing in StandingsList)
        {
            // The Contains check keeps names unique and in order of first appearance.
            if (!PlayerNames.Contains(standing.managerName))
            {
                PlayerNames.Add(standing.managerName);
            }
        }
        foreach (StandingsObjClass standing in StandingsList)
        {
            // Safety check: ensure result is not null
            if (standing.result == null) continue;

            foreach (PlayerResult playerResult in standing.result)
            {
                // Entries lacking a name or score are skipped rather than counted as zero. For
                // example, scores 3 and 4.5 for the same player in two standings sum to 7.5.
                if (playerResult.playerName != null && playerResult.score.HasValue)
                {
                    double score = playerResult.score.Value;

                    // If the player is already in the dictionary, add to their total (+=)
                    // Otherwise, create a new entry
                    if (PlayerPoints.ContainsKey(playerResult.playerName))
                    {
                        PlayerPoints[playerResult.playerName] += score;
                    }
                    else
                    {
                        PlayerPoints[playerResult.playerName] = score;
                    }
                }
            }
        }
        // A new collection replaces the old one, so the binding context must be reassigned for the
        // view to see it.
        PlayerTotals = new ObservableCollection<PlayerTotal>(PlayerPoints.Select(kv => new PlayerTotal(kv.Key, kv.Value)).OrderByDescending(pt => pt.TotalScore));
        BindingContext = PlayerTotals; // Manually trigger re-evaluation of bindings
    }
    protected override void OnNavigatedTo(NavigationEventArgs args)
    {
        base.OnNavigatedTo(args);
        CalculateTotalPoints();
        CalculateManagerAccuracy();
    }
}
