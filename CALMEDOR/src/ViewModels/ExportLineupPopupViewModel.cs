/*
 * Lets the user copy one team's lineup to other teams they own, from a popup. The contest type and
 * source team arrive as navigation query values, and Appearing loads the user's teams into Teams,
 * which the view binds to. ExportLineup gathers the teams whose AddedToExportList is set and asks
 * for confirmation. It then sends their LTUIDs to the matching export endpoint, sets
 * LineupExported on success, and closes the top popup.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.Services;
using Mopups.Pages;
using Mopups.Services;

namespace CALMEDOR.ViewModels;

[QueryProperty(nameof(ContestType), nameof(ContestType))]
[QueryProperty(nameof(SourceLTUIDForExport), nameof(SourceLTUIDForExport))]
[ObservableObject]
public partial class ExportLineupPopupViewModel : BaseViewModel
{
  private readonly IFFPCWebService calmedorWebService;
  [ObservableProperty]
  private bool isBusy;
  [ObservableProperty]
  private bool lineupExported;
  public string ContestType = string.Empty;
  public string SourceLTUIDForExport = string.Empty;

  [ObservableProperty]
  private ObservableRangeCollection<Team> teams = new ObservableRangeCollection<Team>();
  public ExportLineupPopupViewModel(IFFPCWebService calmedorWebService) : base()
  {
    this.calmedorWebService = calmedorWebService;

  }

  [RelayCommand]
  async Task Appearing()
  {
    await Refresh();
  }

  [RelayCommand]
  async Task Close()
  {
    await MopupService.Instance.PopAsync();
  }

  async Task Refresh()
  {
    IEnumerable<Team> teams = new List<Team>();
    // Lowercased first, so "PC" or "pc" picks the playoff list; "wc", an empty string or any other
    // value falls through to the weekly list.
    switch(ContestType.ToLower())
    {
      case "pc":
        teams = await calmedorWebService.GetPlayoffChallengeTeamsForUser(new ChallengeContestInputModel(SiteSettings.SessionID, SiteSettings.LTUID));
        break;
      case "wc":
        teams = await calmedorWebService.GetWeeklyChallengeTeamsForUser(new ChallengeContestInputModel(SiteSettings.SessionID, SiteSettings.LTUID));
        break;
      default:
        teams = await calmedorWebService.GetWeeklyChallengeTeamsForUser(new ChallengeContestInputModel(SiteSettings.SessionID, SiteSettings.LTUID));
        break;
    }

    List<Team> tempTeamsList = teams.ToList();

    //Remove the current team from the list. A user cannot export to the team from which the lineup is being exported
    tempTeamsList.RemoveAll(t => t.LTUID == SiteSettings.LTUID);
    // ReplaceRange swaps the bound collection's contents in one step, leaving only teams other
    // than the current one.
    Teams.ReplaceRange(tempTeamsList);

  }

  [RelayCommand]
  async Task ExportLineup()
  {
    //get the checked teams in a list
    List<Team> exportList = Teams.ToList().FindAll(t => t.AddedToExportList == true);
    if (exportList.Count == 0)
    {
      await Microsoft.Maui.Controls.Application.Current.Windows[0].Page.DisplayAlert("Roster Export Failed", "Select at least one team to export the lineup to", "OK");
      return;
    }

    bool answer = false;

    var alertMessage = "Are you sure you want to export the roster for this team to the " + exportList.Count + " selected teams?";
    // The prompt is shown on the topmost popup when one exists so that it appears above this
    // popup; otherwise it is shown on the Shell page.
    var alertPopup = MopupService.Instance.PopupStack.LastOrDefault();
    if(alertPopup != null)
    {
      answer = await alertPopup.DisplayAlert("Export Lineup?", alertMessage, "Yes", "Cancel");
    }
    else
    {
      answer = await Shell.Current.DisplayAlert("Export Lineup?", alertMessage, "Yes", "Cancel");
    }


    if (answer == false)
    {
      return;
    }

    //concatenate all numbers with ":" string separator
    string destinationLTUIDList = "";
    int count = 0;
    // The counter keeps the separator off the last entry: teams with LTUIDs 12 and 40 give
    // "12:40".
    foreach (Team team in exportList)
    {
      count++;
      destinationLTUIDList += team.LTUID;
      if (count < exportList.Count)
      {
        destinationLTUIDList += ":";
      }
    }

    // Session and current LTUID identify the caller; the navigated SourceLTUIDForExport names the
    // team whose roster is copied.
    ChallengeContestInputModel tempInput = new ChallengeContestInputModel(SiteSettings.SessionID, SiteSettings.LTUID);
    tempInput.SourceLTUIDForExport = SourceLTUIDForExport;
    tempInput.DestinationLTUIDListForExport = destinationLTUIDList;

    ResponseModel response = new ResponseModel();
    switch(ContestType.ToLower())
    {
      case "pc":
        response = await calmedorWebService.ExportPlayoffChallengeRoster(tempInput);
        break;
      case "wc":
        response = await calmedorWebService.ExportRoster(tempInput);
        break;
      default:
        response = await calmedorWebService.ExportRoster(tempInput);
        break;
    }

    // The popup stack is read again after the awaited export rather than reusing the earlier
    // value.
    alertPopup = MopupService.Instance.PopupStack.LastOrDefault();
    if(response.Status)
    {
      await (alertPopup ?? (Page)Shell.Current).DisplayAlert("Success", "Export Roster Completed.", "OK");
      LineupExported = true;
      // The pop is skipped when no popup was found.
      if(alertPopup != null)
        await MopupService.Instance.PopAsync();
    }
    else
    {
      // The server's Message is shown on the Shell page, even while a popup is open.
      await Shell.Current.DisplayAlert("Roster Export Failed", response.Message, "OK");

    }
  }

}
