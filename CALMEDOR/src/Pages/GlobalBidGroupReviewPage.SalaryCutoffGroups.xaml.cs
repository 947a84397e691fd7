/*
 * Sets up the review page for proposed league type groups, exposes them to XAML binding, and
 * builds a lookup from pairs of salary codes to the cutoff entries in each range. The constructor
 * sorts the incoming groups, builds the cutoff map, takes the creator's display name from the
 * first group, and then raises change notifications so bindings pick up the new values. Helper
 * methods compare two player lists by membership, blink an error label on each timer tick, and
 * refresh one group's salary bounds in a fixed order. Failures are logged and usually shown as a
 * toast rather than thrown, so the page still opens when setup fails.
 */
using Android.Content.Res;
using Android.Views;
using Android.Widget;
using CommunityToolkit.Maui.Core.Extensions;
using CALMEDOR.Communications;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.PlatformConfiguration;
using static CALMEDOR.Globals.Colors;
using static CALMEDOR.Globals.ToastSnackbar;
using static CALMEDOR.Platforms.Android.PlatformSpecificCode;
using static CALMEDOR.Globals.Logging;
using static CALMEDOR.Globals.Helpers;

namespace CALMEDOR.Pages;

public partial class GlobalBidGroupReviewPage : ContentPage
{
#region XAML View Binding Properties

    /// <summary>
    /// Holds the groups passed in, sorted by the first letter of their name. It is a plain
    /// auto-property, so the constructor has to raise PropertyChanged itself after setting it.
    /// </summary>
    public List<CreateGlobalBidGroupVM_LeagueTypeGroup>
        ProposedCALMEDORLeagueTypeGroupsList { get; set; }

    /// <summary>
    /// Taken from the first sorted group. It stays null when the incoming list is empty, because
    /// FirstOrDefault returns null and the ?. stops there.
    /// </summary>
    public string CALMEDORGroupCreatorDisplayName { get; set; }
    
#endregion

#region Properties
    private TimeSpan TotalTimeEditing { get; set; }

    /// <summary>
    /// Keys are two-code lists such as { "Sx", "S9" } naming the ends of a range.
    /// List&lt;string&gt; compares by reference, so a lookup only succeeds with the same list
    /// instance that was added, not a new list with equal codes.
    /// </summary>
    private Dictionary<List<string>, List<ProposedLeagueSalaryCutoffGroup>> SalaryCutoffGroupMap { get; set; } 
    
#endregion

    //Main Constructor
    //Primary Page Constructor to Handle Passing Proposed Bid Groups 
    public GlobalBidGroupReviewPage( List<CreateGlobalBidGroupVM_LeagueTypeGroup> proposedCALMEDORLeagueTypeGroupsList)
    {
        // One try covers the whole constructor, so a failure at any step leaves the page built
        // with whatever was set so far and reports it through the log and a toast.
        try
        {
            // Must run before any access to XAML-named elements such as LblError, which are only
            // assigned here.
            InitializeComponent();

            // The page binds to itself. Bindings are evaluated at this point, while both view
            // properties are still null, which is why OnPropertyChanged is raised again at the
            // end.
            BindingContext = this;
            
            //Set Local List of Proposed Bid Groups (sent from prior page) 
            ProposedCALMEDORLeagueTypeGroupsList = proposedCALMEDORLeagueTypeGroupsList
                .OrderBy(d => d.CALMEDORLeagueTypeGroupName.Substring(0,1))
                .ToList();

            //Define Salary Cutoff Group Mapping
            BuildSalaryCutoffGroupMapping();

            //Set LeagueTypeGroup Title Text
            CALMEDORGroupCreatorDisplayName = ProposedCALMEDORLeagueTypeGroupsList.FirstOrDefault()?.CALMEDORGroupCreatorUserDisplayName;
            // Re-raises both notifications so bindings created when BindingContext was set read
            // the sorted list and the display name.
            OnPropertyChanged(nameof(ProposedCALMEDORLeagueTypeGroupsList));
            OnPropertyChanged(nameof(CALMEDORGroupCreatorDisplayName));
        }
        catch (Exception e)
        {
            //Send to Logging and/or UserToast
            PrintToLog($"Error when trying to initialize Global Bid Group Review Page. Error: {e.Message}", true,
                this.GetType().Name);
            
            // Shown after logging. The message asks the user to report the problem, and the
            // duration is one second longer than the ToOldestToastDurationInSeconds value.
            UserToast(
                $"An issue occurred when trying to display Global Bid Groups for review. Please let us know by using the 'Report Bug' Button on the settings page",
                namedColor: ErrorMessageColor, toastDurationInSeconds: ToOldestToastDurationInSeconds+1);
        }
    }

    //Build the Mapping from Abbreviated Code Ranges (e.g. Sx,C!,P1,etc.) to the Salary Cutoff Values and display names
    private void BuildSalaryCutoffGroupMapping()
    {
        // If anything throws here, SalaryCutoffGroupMap may already be assigned and only partly
        // filled.
        try
        {
            // The full code table. Each entry has a numeric value that the ranges below filter on.
            // Values 12 to 14 are not used, and P9 and C3 both carry 23.
            var salaryCodes = new List<ProposedLeagueSalaryCutoffGroup>()
            {
                new() { Code = "Sx", NumericCutoffValue = 0, DisplayName = "100%" },
                new() { Code = "S1", NumericCutoffValue = 1, DisplayName = "98%" },
                new() { Code = "S2", NumericCutoffValue = 2, DisplayName = "96%" },
                new() { Code = "S3", NumericCutoffValue = 3, DisplayName = "94%" },
                new() { Code = "S4", NumericCutoffValue = 4, DisplayName = "92%" },
                new() { Code = "S5", NumericCutoffValue = 5, DisplayName = "90%" },
                new() { Code = "S6", NumericCutoffValue = 6, DisplayName = "88%" },
                new() { Code = "S7", NumericCutoffValue = 7, DisplayName = "86%" },
                new() { Code = "S8", NumericCutoffValue = 8, DisplayName = "84%" },
                new() { Code = "S9", NumericCutoffValue = 9, DisplayName = "82%" },
                
                new() { Code = "C1", NumericCutoffValue = 10, DisplayName = "80%" },
                new() { Code = "C2", NumericCutoffValue = 11, DisplayName = "78%" },
                
                new() { Code = "P1", NumericCutoffValue = 15, DisplayName = "70%" },
                new() { Code = "P2", NumericCutoffValue = 16, DisplayName = "68%" },
                new() { Code = "P3", NumericCutoffValue = 17, DisplayName = "66%" },
                new() { Code = "P4", NumericCutoffValue = 18, DisplayName = "64%" },
                new() { Code = "P5", NumericCutoffValue = 19, DisplayName = "62%" },
                new() { Code = "P6", NumericCutoffValue = 20, DisplayName = "60%" },
                new() { Code = "P7", NumericCutoffValue = 21, DisplayName = "58%" },
                new() { Code = "P8", NumericCutoffValue = 22, DisplayName = "56%" },
                new() { Code = "P9", NumericCutoffValue = 23, DisplayName = "54%" },
                
                new() { Code = "C3", NumericCutoffValue = 23, DisplayName = "52%" },
                new() { Code = "C4", NumericCutoffValue = 24, DisplayName = "50%" },
                new() { Code = "C5", NumericCutoffValue = 25, DisplayName = "48%" },
                new() { Code = "C6", NumericCutoffValue = 26, DisplayName = "46%" },
                new() { Code = "C7", NumericCutoffValue = 27, DisplayName = "45%" },
                new() { Code = "C8", NumericCutoffValue = 28, DisplayName = "44%" },
                new() { Code = "C9", NumericCutoffValue = 29, DisplayName = "43%" },
                new() { Code = "C10", NumericCutoffValue = 30, DisplayName = "42%" },
                new() { Code = "C11", NumericCutoffValue = 31, DisplayName = "41%" },
                new() { Code = "C12", NumericCutoffValue = 32, DisplayName = "40%" },
                new() { Code = "C13", NumericCutoffValue = 33, DisplayName = "39%" },
                new() { Code = "C14", NumericCutoffValue = 34, DisplayName = "38%" },
                new() { Code = "C15", NumericCutoffValue = 35, DisplayName = "37%" },
                new() { Code = "C16", NumericCutoffValue = 36, DisplayName = "36%" },
                new() { Code = "C17", NumericCutoffValue = 37, DisplayName = "35%" },
                new() { Code = "C18", NumericCutoffValue = 38, DisplayName = "34%" },
                new() { Code = "C19", NumericCutoffValue = 39, DisplayName = "33%" },
                new() { Code = "C20", NumericCutoffValue = 40, DisplayName = "32%" },
                new() { Code = "C21", NumericCutoffValue = 41, DisplayName = "31%" },
                new() { Code = "C22", NumericCutoffValue = 42, DisplayName = "30%" },
                new() { Code = "C23", NumericCutoffValue = 43, DisplayName = "29%" },
                new() { Code = "C24", NumericCutoffValue = 44, DisplayName = "28%" },
                new() { Code = "C25", NumericCutoffValue = 45, DisplayName = "27%" },
                new() { Code = "C26", NumericCutoffValue = 46, DisplayName = "26%" },
                new() { Code = "C27", NumericCutoffValue = 47, DisplayName = "25%" },
                new() { Code = "C28", NumericCutoffValue = 48, DisplayName = "24%" },
                new() { Code = "C29", NumericCutoffValue = 49, DisplayName = "23%" },
                new() { Code = "C30", NumericCutoffValue = 50, DisplayName = "22%" },
                new() { Code = "C31", NumericCutoffValue = 51, DisplayName = "21%" },
                new() { Code = "C32", NumericCutoffValue = 52, DisplayName = "20%" },
                new() { Code = "C33", NumericCutoffValue = 53, DisplayName = "19%" },
                new() { Code = "C34", NumericCutoffValue = 54, DisplayName = "18%" },
                new() { Code = "C35", NumericCutoffValue = 55, DisplayName = "17%" },
                new() { Code = "C36", NumericCutoffValue = 56, DisplayName = "16%" },
                new() { Code = "C37", NumericCutoffValue = 57, DisplayName = "15%" },
                new() { Code = "C38", NumericCutoffValue = 58, DisplayName = "14%" },
                new() { Code = "C39", NumericCutoffValue = 59, DisplayName = "13%" },
                new() { Code = "C40", NumericCutoffValue = 60, DisplayName = "12%" },
                new() { Code = "C41", NumericCutoffValue = 61, DisplayName = "11%" },
                new() { Code = "C42", NumericCutoffValue = 62, DisplayName = "10%" },
                new() { Code = "C43", NumericCutoffValue = 63, DisplayName = "9%" },
                new() { Code = "C44", NumericCutoffValue = 64, DisplayName = "8%" },
                new() { Code = "C45", NumericCutoffValue = 65, DisplayName = "7%" },
                new() { Code = "C46", NumericCutoffValue = 66, DisplayName = "6%" },
                new() { Code = "C47", NumericCutoffValue = 67, DisplayName = "5%" },
                new() { Code = "C48", NumericCutoffValue = 68, DisplayName = "4%" },
                new() { Code = "C49", NumericCutoffValue = 69, DisplayName = "3%" },
                new() { Code = "C50", NumericCutoffValue = 70, DisplayName = "2%" },
                new() { Code = "C51", NumericCutoffValue = 71, DisplayName = "1%" },
                new() { Code = "C!", NumericCutoffValue = 72, DisplayName = "Over 1%" }
            };

            // A new dictionary replaces any earlier map each time this runs. The five keys are
            // separate list instances, so Add never meets a duplicate key.
            SalaryCutoffGroupMap = new Dictionary<List<string>, List<ProposedLeagueSalaryCutoffGroup>>();
            
            //Build Top 2 ranges, Standard and Premium
            var standardCutoffGroupKey = new List<string>() { "Sx", "S9" };
            // The inclusive range 0 to 9 selects ten entries, Sx through S9, in table order.
            var standardSalaryCutoffKeys = salaryCodes.Where(d => 
                d.NumericCutoffValue >= 0 && d.NumericCutoffValue <= 9).ToList();
            SalaryCutoffGroupMap.Add(standardCutoffGroupKey, standardSalaryCutoffKeys);

            
            // The range 10 to 11 selects only C1 and C2.
            var premiumCutoffGroupKey = new List<string>() { "C1", "C2" };
            var premiumCutoffKeys = salaryCodes.Where(d => 
                d.NumericCutoffValue >= 10 && d.NumericCutoffValue <= 11).ToList();
            SalaryCutoffGroupMap.Add(premiumCutoffGroupKey, premiumCutoffKeys);
            
            //Then build select ranges Top 5% - 5.5%
            //  P1-P4
            var top5Thru55PercentGroupKey = new List<string>() { "P1", "P4" };
            // The range 15 to 18 selects the four entries P1 to P4.
            var top5Thru55PercentCutoffKeys = salaryCodes.Where(d => 
                d.NumericCutoffValue >= 15 && d.NumericCutoffValue <= 18).ToList();
            SalaryCutoffGroupMap.Add(top5Thru55PercentGroupKey, top5Thru55PercentCutoffKeys);
            
            
            //Build all auction values - these are defined
            //  P5 - P9/C3
            var mid5tho55And15PercentGroupKey = new List<string>() { "P5", "C3" };
            // Because P9 and C3 share the value 23, the range 19 to 23 selects six entries: P5
            // through P9, then C3. This matches the key's end code C3.
            var mid5tho55And15PercentCutoffKey = salaryCodes.Where(d => 
                d.NumericCutoffValue >= 19 && d.NumericCutoffValue <= 23).ToList();
            SalaryCutoffGroupMap.Add(mid5tho55And15PercentGroupKey, mid5tho55And15PercentCutoffKey);


            //C4 - C9 - 1% 
            var bottom15PercentGroupKey = new List<string>() { "C4", "C9" };
            // The range 24 to 29 selects C4 through C9. Entries valued 30 and above, from C10 to
            // C!, fall into no group in the map.
            var bottom15PercentCutoffKeys = salaryCodes.Where(d => 
                d.NumericCutoffValue >= 24 && d.NumericCutoffValue <= 29).ToList();
            SalaryCutoffGroupMap.Add(bottom15PercentGroupKey, bottom15PercentCutoffKeys);
        }
        catch (Exception e)
        {
            // Logs the formatted exception and then shows the default toast, with no custom text
            // or color.
            PrintToLog(String_Utils.FormatExceptionInformation(e));
            UserToast();
        }
    }

    //Check Current Player List vs Proposed Player List
    private async Task<bool?> CheckCurrentAndProposedPlayerListEquality(
        List<ProposedBidGroupPlayer> currentPlayerList, 
        List<ProposedBidGroupPlayer> proposedPlayerList)
    {
        // Any exception ends in a toast plus a log entry, and the method returns null.
        try
        {
            //Represents the Differences between current and proposed Player Lists
            List<ProposedBidGroupPlayer> differences;

            //If current player list has less or more than 5 players, continue to check
            if (currentPlayerList.Count is < 5 or > 5)
            {
                //if Any of (before Last Item Removed from current player List) 
                if (currentPlayerList.Any(d => proposedPlayerList.Contains(d)))
                {
                    // count tracks how many snapshot players have been visited. It is compared
                    // with the shrinking list length below.
                    var count = 0;
                    // Rebinds the parameter to a copy, so the RemoveAt below changes only this
                    // local list and not the caller's list.
                    currentPlayerList = currentPlayerList.ToList();
                    // Loops over a second snapshot, so removing from currentPlayerList does not
                    // break the enumeration. A removed player is still visited.
                    foreach (var currentPlayer in currentPlayerList.ToList())
                    {
                        //Check if each element at 0 indexes exists within proposed List
                        var temp = await proposedPlayerList.ToObservableCollection()
                            .ContainsAsync<ProposedBidGroupPlayer>(currentPlayer);
                        // Matching relies on ProposedBidGroupPlayer equality, as it does for
                        // Contains and IndexOf.
                        if (!temp)
                        {
                            // Recomputed on each miss as every current player whose IndexOf in the
                            // proposed list is -1. The result is kept only in this local.
                            differences =
                                currentPlayerList.Where(d => proposedPlayerList.IndexOf(d) == -1).ToList();
                        }
                        
                        // Example with 3 players: pass 1 gives count 1 against 3-1=2, so no
                        // removal. Pass 2 gives count 2 against 2, so the last player is removed
                        // and the list has 2. Pass 3 gives count 3 against 1, so no removal. With
                        // 1 player, nothing is removed.
                        count++;
                        
                        //Remove the last element then evaluate
                        if (currentPlayerList.Count - 1 == count)
                            currentPlayerList.RemoveAt(currentPlayerList.Count - 1);
                    }
                }
            }
            //Otherwise, stop checking and move to next player on list
            else
            {
                // A list of exactly five players skips all checks.
                return null;
            }
            
            return null;
        }
        catch (Exception e)
        {
            // The toast is shown first with only the error color set, and then the exception
            // message is logged.
            UserToast(namedColor: ErrorMessageColor);
            PrintToLog($"There was a problem checking if current player list is different than proposed player list list\n" +
                                       $"Error: {e.Message}", true, this.GetType().Name);
            return null;
        }
    }
    
    /// <summary>
    /// Each tick flips LblError between visible and hidden, so the label blinks at the timer's
    /// interval.
    /// </summary>
    private void TmrFlashError_OnTick(object? sender, EventArgs e)
    {
        // Guards against ticks that arrive while the label is not set.
        if (LblError != null)
        {
            if (LblError.IsVisible == false)
                LblError.IsVisible = true;
            else
                LblError.IsVisible = false;
        }
    }

    /// <summary>
    /// Awaits three steps in order on one group: the ceiling call first, then the min/max setup,
    /// then a refreshed copy of UsersTeamsBidGroups assigned back to the same property.
    /// </summary>
    private async Task RefreshCurrentBidGroupsSalaryCeilings(CreateGlobalBidGroupVM_LeagueTypeGroup currentCALMEDORLeagueTypeGroup)
    {
        try
        {
            // Awaited before the min/max setup so that step runs only after this one completes.
            var temp = await currentCALMEDORLeagueTypeGroup.ProProposedBidGroupsToceiling();
            await currentCALMEDORLeagueTypeGroup.SetUpProposedBidGroupsSalaryMinsMaxes();
            // The property is replaced with the collection that RefreshObservableCollection
            // returns, not updated in place.
            currentCALMEDORLeagueTypeGroup.UsersTeamsBidGroups =
                await currentCALMEDORLeagueTypeGroup.UsersTeamsBidGroups.RefreshObservableCollection();
        }
        catch (Exception ex)
        {
            // Failures here are only logged, with no toast, so the user sees no message when a
            // refresh fails.
            PrintToLog($"There was a problem while trying to refresh current bid group salary ceiling. " +
                       $"Error: {ex.Message}", true, GetType().Name);
        }
    }
}
