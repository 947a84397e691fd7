/*
 * Drives the playoff-challenge lineup page. On appearing it loads the user's teams from the web
 * API and picks the one matching App.ltuid. It then loads the league details and the contest
 * configuration, whose starting slots are copied into Lineup for binding. League and team
 * navigation (previous/next with wraparound, selector popups) writes the chosen ids into the
 * static App fields and reruns that same load path, so App.leagueID, App.teamID and App.ltuid are
 * the shared state every API call reads. Player removal and lineup import reload only the roster
 * through refreshTeamRoster, which needs contestConfigurationVM to be loaded already.
 */
using MvvmHelpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Essentials;
using MvvmHelpers.Commands;
using CALMEDOR.Shared.Models;
using CALMEDOR.Services;
using CALMEDOR.Views;
using Rg.Plugins.Popup.Services;
using System.Collections.Specialized;

namespace CALMEDOR.ViewModels
{
  public class PlayoffChallengeSetLineupViewModel : ViewModelBase
  {
    /// <summary>
    /// Bound list of starting slots. Each load clears it and re-adds
    /// contestConfigurationVM.StartingLineupSlots, so it mirrors those slots rather than holding
    /// its own edits.
    /// </summary>
    public ObservableRangeCollection<StartingLineupSlot> Lineup { get; set; }

    /// <summary>
    /// Set by ShowPlayerCard before navigating away. The next Appearing consumes it, resets it to
    /// false and returns before any reload, so one trip to the player card keeps the current lineup
    /// on screen.
    /// </summary>
    public bool doNotRefresh = false;
    List<TeamSummaryItemForMobile> usersTeamsForNav;
    TeamSummaryItemForMobile viewingLeague;
    LeagueDetailsVMForMobile viewingLeagueDetails;
    LeagueDetailsVMForMobileTeamInfo viewingLeagueTeamDetails;

    /// <summary>
    /// Holds the roster lock state, the starting slots and whether other lineups exist for
    /// import/export. refreshTeamRoster writes into this instance, so
    /// updateViewForSelectedLeagueTeam must have set it first.
    /// </summary>
    PlayoffChallengeConfigurationVM contestConfigurationVM;
    bool playerPoolAvailable;

    public AsyncCommand PageAppearingCommand { get; }
    public AsyncCommand CloseCommand { get; }
    public AsyncCommand ShowPreviousLeagueCommand { get; }
    public AsyncCommand ShowNextLeagueCommand { get; }
    public AsyncCommand ShowLeaguesModalCommand { get; }
    public AsyncCommand ShowLiveScoringCommand { get; }
    public AsyncCommand ShowLeagueCommand { get; }
    public AsyncCommand ShowLeagueTeamsModalCommand { get; }
    public AsyncCommand<StartingLineupSlot> AddPlayerCommand { get; }
    public AsyncCommand<CALMEDORChallengeRosteredPlayerVM> DeletePlayerCommand { get; }
    public AsyncCommand<CALMEDORChallengeRosteredPlayerVM> PlayerCardCommand { get; }
    public AsyncCommand TerminatePlayerCommand { get; }
    public AsyncCommand DropPlayerCommand { get; }
    public AsyncCommand ImportLineupCommand { get; }
    public AsyncCommand ExportLineupCommand { get; }
    public AsyncCommand ExitLeagueCommand { get; }

    /// <summary>
    /// Read by updateViewForSelectedLeague and ExitLeague, which both return early when it is
    /// false.
    /// </summary>
    bool networkConnectionFound = true;
    bool allowExitLeague = false;

    public bool NetworkConnectionFound
    {
      get { return networkConnectionFound; }
      set
      {
        SetProperty(ref networkConnectionFound, value);
        // NetworkConnectionNotFound is computed from the same field, so its change is raised by
        // hand alongside.
        OnPropertyChanged("NetworkConnectionNotFound");
      }
    }

    public bool NetworkConnectionNotFound
    {
      get { return !networkConnectionFound; }
    }

    public List<TeamSummaryItemForMobile> UsersTeamsForNav
    {
      get { return usersTeamsForNav; }
      set
      {
        SetProperty(ref usersTeamsForNav, value);
      }
    }

    public TeamSummaryItemForMobile ViewingLeague
    {
      get { return viewingLeague; }
      set
      {
        SetProperty(ref viewingLeague, value);
      }
    }

    public LeagueDetailsVMForMobile ViewingLeagueDetails
    {
      get { return viewingLeagueDetails; }
      set
      {
        SetProperty(ref viewingLeagueDetails, value);
      }
    }

    public LeagueDetailsVMForMobileTeamInfo ViewingLeagueTeamDetails
    {
      get { return viewingLeagueTeamDetails; }
      set
      {
        SetProperty(ref viewingLeagueTeamDetails, value);
      }
    }

    public PlayoffChallengeConfigurationVM ContestConfigurationVM
    {
      get { return contestConfigurationVM; }
      set
      {
        SetProperty(ref contestConfigurationVM, value);
      }
    }

    public bool PlayerPoolAvailable
    {
      get { return playerPoolAvailable; }
      set
      {
        SetProperty(ref playerPoolAvailable, value);
      }
    }

    public bool AllowExitLeague
    {
      get { return allowExitLeague; }
      set
      {
        SetProperty(ref allowExitLeague, value);
      }
    }

    public PlayoffChallengeSetLineupViewModel()
    {
      this.Title = "Set Lineup";

      this.Lineup = new ObservableRangeCollection<StartingLineupSlot>();

      // Each command wraps one of the private async methods below, and the view binds to the
      // command.
      this.PageAppearingCommand = new AsyncCommand(Appearing);
      this.ShowPreviousLeagueCommand = new AsyncCommand(ShowPreviousLeague);
      this.ShowNextLeagueCommand = new AsyncCommand(ShowNextLeague);
      this.ShowLeaguesModalCommand = new AsyncCommand(ShowLeaguesModal);
      this.ShowLiveScoringCommand = new AsyncCommand(ShowLiveScoring);
      this.ShowLeagueCommand = new AsyncCommand(ShowLeague);
      this.ShowLeagueTeamsModalCommand = new AsyncCommand(ShowLeagueTeamsModal);
      this.AddPlayerCommand = new AsyncCommand<StartingLineupSlot>(AddPlayer);
      this.DeletePlayerCommand = new AsyncCommand<CALMEDORChallengeRosteredPlayerVM>(DeletePlayer);
      this.PlayerCardCommand = new AsyncCommand<CALMEDORChallengeRosteredPlayerVM>(ShowPlayerCard);
      this.ImportLineupCommand = new AsyncCommand(ImportLineup);
      this.ExportLineupCommand = new AsyncCommand(ExportLineup);
      this.ExitLeagueCommand = new AsyncCommand(ExitLeague);
    }

    async Task Appearing()
    {
      try
      {
        // Takes a snapshot of connectivity on each appearance; later changes arrive through
        // Connectivity_ConnectivityChanged.
        this.networkConnectionFound = (Connectivity.NetworkAccess == NetworkAccess.Internet);
        // Removing the handler before adding it keeps exactly one subscription however many times
        // the page appears; removing a handler that is not attached does nothing.
        Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
        Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;

        // Runs after the connectivity setup, so even a skipped refresh still updates the network
        // flag and handler.
        if (this.doNotRefresh == true)
        {
          this.doNotRefresh = false;
          return;
        }

        // Coming back from the add-player page reloads only the roster, keeping the current team
        // list, league and configuration; the flag is cleared after that reload.
        if (App.returningAfterAddingPlayer == true)
        {
					await this.refreshTeamRoster();
					App.returningAfterAddingPlayer = false;
					return;
				}

        IsBusy = true;

        // Full load: fetch the navigation list of the user's teams, then resolve the selected
        // league and team from it.
        IEnumerable<TeamSummaryItemForMobile> usersTeamsNav = await CALMEDORWebAPIService.GetUsersTeamsForNav(new SessVarsInputModel(App.sessionID));
        this.UsersTeamsForNav = usersTeamsNav.ToList();

        await updateViewForSelectedLeague();
      }
      catch (Exception)
      {
        // On failure keeps any earlier list, or an empty one, so the navigation commands' Find
        // calls have a list to search.
        this.UsersTeamsForNav = this.UsersTeamsForNav ?? new List<TeamSummaryItemForMobile>();
      }
      finally
      {
        IsBusy = false;
      }
    }

    async Task updateViewForSelectedLeague()
    {
      // When offline, the previously shown league stays as it is.
      if (this.networkConnectionFound == false)
      {
        return;
      }

      // Find returns null when App.ltuid is not in the list, leaving ViewingLeague null.
      this.ViewingLeague = this.UsersTeamsForNav.Find(x => x.LTUID == App.ltuid);

      this.ViewingLeagueDetails = await CALMEDORWebAPIService.GetLeagueDetailsVMForMobile(new LeagueDetailsInputModel(App.sessionID, App.ltuid));

      // A league that is not a playoff challenge is sent to the regular lineup page by absolute
      // route, and nothing else is loaded.
      if (this.ViewingLeagueDetails.PlayoffChallengeLeague == false)
      {
        await Shell.Current.GoToAsync("//MyTeamsPage/SetLineupPage");
        return;
      }

      // Picks this user's team within the league by App.teamID; null if absent.
      this.ViewingLeagueTeamDetails = this.ViewingLeagueDetails.Teams.Find(x => x.TeamID == App.teamID);

      await this.updateViewForSelectedLeagueTeam();
    }

    async Task updateViewForSelectedLeagueTeam()
    {
      // Lineup is cleared before the request, so if any call fails the list stays empty. The
      // exception is swallowed and IsBusy is still reset below.
      IsBusy = true;

      try
      {
        // clear lineup
        this.Lineup.Clear();

        // get contest configuration
        this.contestConfigurationVM = await CALMEDORWebAPIService.GetPlayoffChallengeConfiguration(new ChallengeContestInputModel("FF_D1", App.sessionID, App.ltuid));
        // Runs before the slots are stamped and copied, so Lineup receives the slots as this
        // method leaves them.
        this.contestConfigurationVM.FillRosteredPlayersInStartingSlots();
        // Copies the contest-wide lock flag onto every slot, so each bound slot carries it on its
        // own.
        this.ContestConfigurationVM.StartingLineupSlots.ForEach(x =>
        {
          x.PCRostersLocked = this.ContestConfigurationVM.RostersLocked;
        });
        // AddRange in Add mode adds the whole batch through one collection-change notification.
        this.Lineup.AddRange(this.contestConfigurationVM.StartingLineupSlots, NotifyCollectionChangedAction.Add);

        // Example: a NumTeamsInPlayerPool of 0 gives false, and AddPlayer then shows its alert
        // instead of navigating.
        this.PlayerPoolAvailable = (this.contestConfigurationVM.NumTeamsInPlayerPool > 0);

        // Exit availability is a separate server call; its DisplayExitButton drives whether the
        // exit option is offered.
        var exitCheck = await CALMEDORWebAPIService.AllowUsersToExitPlayoffChallengeContest(new ExitLeagueInputModel(App.sessionID, App.ltuid));
        this.AllowExitLeague = exitCheck.DisplayExitButton;
      }
      catch (Exception)
      {
      }

      IsBusy = false;
    }

    /// <summary>
    /// Lighter reload: only the roster and the lock state are fetched and merged into the existing
    /// configuration. Slot definitions, player-pool availability and the exit flag are kept.
    /// </summary>
    async Task refreshTeamRoster()
    {
      IsBusy = true;

      try
      {
        // clear lineup
        this.Lineup.Clear();

        // get team roster
        PlayoffChallengeTeamRosterVM rosterVM = await CALMEDORWebAPIService.GetPlayoffChallengeTeamRoster(new ChallengeContestInputModel("FF_D1", App.sessionID, App.ltuid));

        // Lock state is copied along with the roster, so the slots stamped below reflect the
        // latest server value.
        this.contestConfigurationVM.RostersLocked = rosterVM.RostersLocked;
        this.contestConfigurationVM.TeamRoster = rosterVM.TeamRoster;
        this.contestConfigurationVM.FillRosteredPlayersInStartingSlots();
        this.ContestConfigurationVM.StartingLineupSlots.ForEach(x =>
        {
          x.PCRostersLocked = this.ContestConfigurationVM.RostersLocked;
        });
        this.OnPropertyChanged("contestConfigurationVM.StartingLineupSlots");

        this.Lineup.AddRange(this.contestConfigurationVM.StartingLineupSlots, NotifyCollectionChangedAction.Add);
      }
      catch (Exception)
      {
      }

      IsBusy = false;
    }
    /// <summary>
    /// Moves one entry back with wraparound. Example with 3 teams: index 0 goes to 2 and index 2
    /// goes to 1. Nothing happens if App.ltuid is not in the list.
    /// </summary>
    async Task ShowPreviousLeague()
    {
      var currentLeague = this.UsersTeamsForNav.Find(x => x.LTUID == App.ltuid);
      if (currentLeague != null)
      {
        int leagueIndex = 0;
        int currentIndex = UsersTeamsForNav.IndexOf(currentLeague);
        if (currentIndex == 0)
        {
          leagueIndex = UsersTeamsForNav.Count - 1;
        }
        else
        {
          leagueIndex = currentIndex - 1;
        }

        // All three App ids are set before the reload, because updateViewForSelectedLeague and
        // every later API call read them.
        App.leagueID = UsersTeamsForNav[leagueIndex].LeagueID;
        App.teamID = UsersTeamsForNav[leagueIndex].UsersTeamID;
        App.ltuid = UsersTeamsForNav[leagueIndex].LTUID;

        await updateViewForSelectedLeague();
      }
    }

    async Task ShowNextLeague()
    {
      var currentLeague = this.UsersTeamsForNav.Find(x => x.LTUID == App.ltuid);
      if (currentLeague != null)
      {
        int leagueIndex = 0;
        int currentIndex = UsersTeamsForNav.IndexOf(currentLeague);
        // Moves one entry forward with wraparound. Example with 3 teams: index 2 goes to 0 and
        // index 1 goes to 2.
        if (currentIndex >= (UsersTeamsForNav.Count - 1))
        {
          leagueIndex = 0;
        }
        else
        {
          leagueIndex = currentIndex + 1;
        }

        App.leagueID = UsersTeamsForNav[leagueIndex].LeagueID;
        App.teamID = UsersTeamsForNav[leagueIndex].UsersTeamID;
        App.ltuid = UsersTeamsForNav[leagueIndex].LTUID;

        await updateViewForSelectedLeague();
      }
    }

    async Task ShowLeaguesModal()
    {
      var modalPage = new TeamSelectorPopup();
      await PopupNavigation.Instance.PushAsync(modalPage);

      // Awaits the LTUID chosen in the popup. An id not found in UsersTeamsForNav leaves the
      // selection and the view unchanged.
      var selectedLTUID = await modalPage.PopupClosedTask;
      var selectedTeam = UsersTeamsForNav.Find(x => x.LTUID == selectedLTUID);
      if (selectedTeam != null)
      {
        App.leagueID = selectedTeam.LeagueID;
        App.teamID = selectedTeam.UsersTeamID;
        App.ltuid = selectedTeam.LTUID;

        await updateViewForSelectedLeague();
      }
    }

    async Task ShowLeagueTeamsModal()
    {
      var modalPage = new LeagueTeamSelectorPopup();
      await PopupNavigation.Instance.PushAsync(modalPage);

      var selectedTeamID = await modalPage.PopupClosedTask;
      var selectedLeagueTeam = this.ViewingLeagueDetails.Teams.Find(x => x.TeamID == selectedTeamID);

      // Reloads only when a different team in the same league is picked. The reload reads
      // App.ltuid, which this method does not change.
      if ((selectedLeagueTeam != null) && (selectedLeagueTeam.TeamID != this.ViewingLeagueTeamDetails.TeamID))
      {
        this.ViewingLeagueTeamDetails = this.ViewingLeagueDetails.Teams.Find(x => x.TeamID == selectedLeagueTeam.TeamID);
        this.updateViewForSelectedLeagueTeam();
      }
    }

    async Task ShowLiveScoring()
    {
      var uri = "ScoreboardPage";
      await Shell.Current.GoToAsync(uri);
    }

    async Task ShowLeague()
    {
      var uri = "LeagueMenuPage";
      await Shell.Current.GoToAsync(uri);
    }

    async Task AddPlayer(StartingLineupSlot startingLineupSlot)
    {
      // Adding is blocked until the player pool has teams; otherwise the slot's
      // PositionCategoryCode is passed as a Shell query parameter.
      if (startingLineupSlot == null) { return; }

      if (this.PlayerPoolAvailable == false)
      {
        await Application.Current.MainPage.DisplayAlert("Add Player", "The player pool will be populated once playoff teams are finalized at the end of week 18.", "OK");
        return;
      }

      var uri = "PlayoffChallengeAddPlayerPage?PositionCategoryCode=" + startingLineupSlot.PositionCategoryCode;
      await Shell.Current.GoToAsync(uri);
    }

    async Task DeletePlayer(CALMEDORChallengeRosteredPlayerVM playerSelected)
    {
      if (playerSelected == null) { return; }

      // The removal is done on the server. On ResultCode 1 the roster is reloaded; otherwise the
      // server message is shown through the IMessage dependency service.
      var response = await CALMEDORWebAPIService.RemovePlayerFromPlayoffChallengeRoster(new ChallengeContestInputModel("FF_D1", App.sessionID, App.ltuid, playerSelected.PlayerID));
      if (response.ResultCode == 1)
      {
        await refreshTeamRoster();

      }
      else
      {
        DependencyService.Get<IMessage>().LongAlert(response.Message);
      }
    }

    async Task ShowPlayerCard(CALMEDORChallengeRosteredPlayerVM playerSelected)
    {
      if (playerSelected == null) { return; }

      // Set before navigating, so the Appearing that follows the return from the player card skips
      // the reload.
      this.doNotRefresh = true;

      // Example with leagueID 7 and PlayerID 42:
      // PlayerCardPage?SourcePageID=1&LeagueID=7&PlayerID=42, since nameof yields the bare page
      // and property names.
      string uri = $"{nameof(PlayerCardPage)}?{nameof(PlayerCardViewModel.SourcePageID)}=1&{nameof(PlayerCardViewModel.LeagueID)}={App.leagueID}&{nameof(PlayerCardViewModel.PlayerID)}={playerSelected.PlayerID}";
      await Shell.Current.GoToAsync(uri);
    }

    async Task ImportLineup()
    {
      // Guards run in order: configuration loaded, rosters unlocked, other lineups exist. Only
      // then is the popup shown with this team as the import destination.
      if (this.contestConfigurationVM == null) { return; }
      if (this.contestConfigurationVM.RostersLocked == true)
      {
        await Application.Current.MainPage.DisplayAlert("Roster Import", "Rosters are locked.", "OK");
        return;
      }

      if (this.contestConfigurationVM.OtherTeamsForRosterImportExport == false)
      {
        await Application.Current.MainPage.DisplayAlert("Roster Import", "No other Playoff Challenge Lineups found for user.", "OK");
        return;
      }

      var modalPage = new ImportLineupPopup();
      var viewModel = new ImportLineupPopupViewModel();
      viewModel.ContestType = "pc";
      viewModel.DestinationLTUIDForImport = App.ltuid;
      modalPage.BindingContext = viewModel;
      await PopupNavigation.Instance.PushAsync(modalPage);

      var importResponse = await modalPage.PopupClosedTask;
      // A true result from the popup means the roster may have changed, so it is reloaded.
      if (importResponse == true)
      {
        await refreshTeamRoster();

      }
    }

    async Task ExportLineup()
    {
      // Uses the same guards as import, with this team as the export source.
      if (this.contestConfigurationVM == null) { return; }
      if (this.contestConfigurationVM.RostersLocked == true)
      {
        await Application.Current.MainPage.DisplayAlert("Roster Export", "Rosters are locked.", "OK");
        return;
      }

      if (this.contestConfigurationVM.OtherTeamsForRosterImportExport == false)
      {
        await Application.Current.MainPage.DisplayAlert("Roster Export", "No other Playoff Challenge Lineups found for user.", "OK");
        return;
      }

      var modalPage = new ExportLineupPopup();
      var viewModel = new ExportLineupPopupViewModel();
      viewModel.ContestType = "pc";
      viewModel.SourceLTUIDForExport = App.ltuid;
      modalPage.BindingContext = viewModel;
      await PopupNavigation.Instance.PushAsync(modalPage);

      // The result is awaited only so the command completes when the popup closes; this team's
      // roster is not reloaded.
      var exportResponse = await modalPage.PopupClosedTask;
    }

    async Task ExitLeague()
    {
      if (this.networkConnectionFound == false) { return; }

      string titleExitConfirm = "Exit League";
      bool userConfirmsExit = false;

      // Asks the server again rather than relying on AllowExitLeague. Its ExitStatusMessage is
      // shown either as an Exit/Cancel choice or as a plain notice. In the notice case
      // userConfirmsExit stays false, so nothing further happens.
      var exitConfirmVM = await CALMEDORWebAPIService.AllowUsersToExitPlayoffChallengeContest(new ExitLeagueInputModel(App.sessionID, App.ltuid));
      if (exitConfirmVM.DisplayExitButton == true)
      {
        userConfirmsExit = await Application.Current.MainPage.DisplayAlert(titleExitConfirm, exitConfirmVM.ExitStatusMessage, "Exit", "Cancel");
      } else
      {
        await Application.Current.MainPage.DisplayAlert(titleExitConfirm, exitConfirmVM.ExitStatusMessage, "Cancel");
      }

      if (userConfirmsExit == true)
      {
        bool showAlert = false;

        var exitLeagueResponse = await CALMEDORWebAPIService.ExitPlayoffChallengeContest(new ExitLeagueInputModel(App.sessionID, App.ltuid));
        if (exitLeagueResponse.ResultCode > 0) // > 0 = no errors
        {
          if (exitLeagueResponse.ResultCode == 1) // 1 = success
          {
            // exited league OK - navigate back to Dashboard
            string uri = "//MyTeamsPage";
            await Shell.Current.GoToAsync(uri);
          }
          else
          {
            showAlert = true; // exited league error
          }
        }
        else
        {
          // A ResultCode of 0 or below also shows the server's message.
          showAlert = true;
        }

        if (showAlert == true)
        {
          await Application.Current.MainPage.DisplayAlert("Exit Unsuccessful", exitLeagueResponse.Message, "OK");
        }
      }
    }


    async Task Close()
    {
      // Pops one level off the Shell navigation stack.
      await Shell.Current.GoToAsync("..");
    }

    private void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
    {
      // Only full Internet access counts as connected; any other NetworkAccess value, such as
      // Local, ConstrainedInternet, None or Unknown, sets the flag to false.
      if (e.NetworkAccess == NetworkAccess.Internet)
      {
        networkConnectionFound = true;
      }
      else
      {
        networkConnectionFound = false;
      }
    }

  }
}
