/*
 * Shows a popup that copies the roster of another team into a destination team. When the popup
 * appears, Refresh loads teams from the web service for the contest type and leaves out the
 * current team. ImportLineup asks the user to confirm and then calls the import endpoint for that
 * contest type. It reports the result, and on success it sets LineupImported and closes the popup.
 * ContestType and DestinationLTUIDForImport come from navigation query values and should be set
 * before either command runs.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.Services;
using Microsoft.Maui.Controls;
using Mopups.Pages;
using Mopups.Services;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CALMEDOR.ViewModels
{
    [QueryProperty(nameof(ContestType), nameof(ContestType))]
    [QueryProperty(nameof(DestinationLTUIDForImport), nameof(DestinationLTUIDForImport))]
    [ObservableObject]
    public partial class ImportLineupPopupViewModel : BaseViewModel
    {
        private readonly IFFPCWebService calmedorWebService;

        [ObservableProperty]
        private bool isBusy;

        [ObservableProperty]
        private bool lineupImported;

        /// <summary>
        /// ContestType is lower-cased before matching. "pc" selects the Playoff Challenge calls,
        /// and "wc" or any other value, including the empty default, selects the weekly calls.
        /// </summary>
        public string ContestType = string.Empty;
        public string DestinationLTUIDForImport = string.Empty;

        [ObservableProperty]
        private ObservableRangeCollection<Team> teams = new ObservableRangeCollection<Team>();

        public ImportLineupPopupViewModel(IFFPCWebService calmedorWebService)
        {
            this.calmedorWebService = calmedorWebService;
        }

        [RelayCommand]
        private async Task Appearing()
        {
            await Refresh();
        }

        private async Task Refresh()
        {
            IEnumerable<Team> results = new List<Team>();

            switch (ContestType.ToLower())
            {
                case "pc":
                    results = await calmedorWebService.GetPlayoffChallengeTeamsForUser(
                        new ChallengeContestInputModel(SiteSettings.SessionID, SiteSettings.LTUID));
                    break;
                case "wc":
                    results = await calmedorWebService.GetWeeklyChallengeTeamsForUser(
                        new ChallengeContestInputModel(SiteSettings.SessionID, SiteSettings.LTUID));
                    break;
                default:
                    results = await calmedorWebService.GetWeeklyChallengeTeamsForUser(
                        new ChallengeContestInputModel(SiteSettings.SessionID, SiteSettings.LTUID));
                    break;
            }

            var otherTeams = results.ToList();
            // Removes the team whose LTUID equals the current SiteSettings.LTUID, so a team is
            // never offered as its own import source.
            otherTeams.RemoveAll(t => t.LTUID == SiteSettings.LTUID);
            // Replaces the whole list, so appearing again refreshes the teams instead of adding
            // duplicates.
            Teams.ReplaceRange(otherTeams);
        }

        [RelayCommand]
        private async Task ImportLineup(Team team)
        {
            bool answer = false;
            var alertMsg = $"Are you sure you want to clear your existing roster and import your roster from this league?";
            // Shows the prompt on the topmost popup when one is open, and on the Shell page
            // otherwise.
            var popup = MopupService.Instance.PopupStack.LastOrDefault();
            if (popup != null)
            {
                answer = await popup.DisplayAlert("Import Lineup?", alertMsg, "Yes", "Cancel");
            }
            else
            {
                answer = await Shell.Current.DisplayAlert("Import Lineup?", alertMsg, "Yes", "Cancel");
            }

            if (!answer)
                return;

            var importRosterModel = new ChallengeContestInputModel(SiteSettings.SessionID, SiteSettings.LTUID);
            importRosterModel.SourceLTUIDForImport = team.LTUID;
            // The source is the chosen team, but the destination comes from the query value, not
            // from SiteSettings.LTUID.
            importRosterModel.DestinationLTUIDForImport = DestinationLTUIDForImport;

            var response = new ResponseModel();
            switch (ContestType.ToLower())
            {
                case "pc":
                    response = await calmedorWebService.ImportPlayoffChallengeRoster(importRosterModel);
                    break;
                case "wc":
                    response = await calmedorWebService.ImportRoster(importRosterModel);
                    break;
                default:
                    response = await calmedorWebService.ImportRoster(importRosterModel);
                    break;
            }

            // Reads the popup stack again because it may have changed during the awaited import
            // call.
            popup = MopupService.Instance.PopupStack.LastOrDefault();
            if (response.Status)
            {
                await (popup ?? (Page)Shell.Current).DisplayAlert("Success", "Import Roster Completed.", "OK");
                // Set before popping, so observers see success even after the popup closes.
                LineupImported = true;
                if (popup != null)
                    await MopupService.Instance.PopAsync();
            }
            else
            {
                // The failure alert always uses the Shell page, and the popup stays open so the
                // user can try another team.
                await Shell.Current.DisplayAlert("Roster Import Failed", response.Message, "OK");
            }
        }

        [RelayCommand]
        private async Task Close()
        {
            // Pops whatever popup is currently on top of the Mopups stack.
            await MopupService.Instance.PopAsync();
        }
    }
}
