/*
 * Drives the review step of a global bid group: it takes the group from SiteSettings, saves its
 * requested and drop players through the web service, and fetches proposed per-league bid groups
 * arranged by league type. Reorder and remove commands build a deep copy of the group, re-sort it
 * and reassign CurrentGlobalBidGroup, which raises change notifications for the derived primary
 * and contingency properties. Per-league edits open Mopups popups, wait for them to close, and
 * then refetch only that league's proposed group. Exclude-flag changes are detected against
 * snapshots taken in Appearing, so Appearing must have run before Back.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.Pages;
using CALMEDOR.Services;
using Microsoft.Maui.Controls;
using Mopups.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CALMEDOR.ViewModels
{
	[ObservableObject]
    public partial class GlobalBidGroupReviewPageViewModel : BaseViewModel
    {
		private readonly IFFPCWebService calmedorWebService;

		/// <summary>
		/// True only while UpdateProposedLeagueBidGroups is running; the finally block clears it
		/// even when a web call throws.
		/// </summary>
		[ObservableProperty]
		bool isBusy;

		[ObservableProperty]
		bool biddingEnabled;

		[ObservableProperty]
		bool biddingDisabled;

		/// <summary>
		/// Set to "3" only when bidding is open; otherwise it keeps its previous value and
		/// BiddingDisabledMessage is filled instead.
		/// </summary>
		[ObservableProperty]
		string stepNumber = string.Empty;

		[ObservableProperty]
		string biddingDisabledMessage = string.Empty;

		[ObservableProperty]
		string createBidGroupsButtonLabel = string.Empty;

		[ObservableProperty]
		bool showAvailablePlayers;

		[ObservableProperty]
		bool showYourLeagues;

		/// <summary>
		/// Public; the next Appearing call consumes it, resets it to false and returns without
		/// reloading anything.
		/// </summary>
		public bool doNotRefresh = false;

		/// <summary>
		/// Assigning a new group raises change events for the four derived properties below.
		/// Changing the list inside the existing group does not, which is why the player commands
		/// reassign a copy.
		/// </summary>
		[NotifyPropertyChangedFor(nameof(PrimaryPlayer))]
		[NotifyPropertyChangedFor(nameof(ContingencyPlayers))]
		[NotifyPropertyChangedFor(nameof(PrimaryPlayerSet))]
		[NotifyPropertyChangedFor(nameof(ContingencyPlayersSet))]
		[ObservableProperty]
		GlobalBidGroup currentGlobalBidGroup;

		/// <summary>
		/// Takes the first requested player, so it depends on the list already being sorted by
		/// priority. Returns a new empty player rather than null when there is no group or the list
		/// is empty.
		/// </summary>
		public GlobalBidGroupRequestedPlayer PrimaryPlayer
		{
			get
			{
				if(CurrentGlobalBidGroup != null && CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Count > 0)
				{
					return CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers[0];
				}

				return new GlobalBidGroupRequestedPlayer();
			}
		}

		/// <summary>
		/// Everything after the first requested player. With 4 players, GetRange(1, 3) returns
		/// indices 1 to 3; with 0 or 1 players, an empty list.
		/// </summary>
		public List<GlobalBidGroupRequestedPlayer> ContingencyPlayers
		{
			get
			{
				if (CurrentGlobalBidGroup != null && CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Count > 1)
				{
					int contingentPlayersCount = CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Count - 1;
					return CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers.GetRange(1, contingentPlayersCount);
				}

				return new List<GlobalBidGroupRequestedPlayer>();
			}
		}

		/// <summary>
		/// True when at least one requested player exists; false when the group is null.
		/// </summary>
		public bool PrimaryPlayerSet
		{
			get
			{
				if(CurrentGlobalBidGroup != null)
				{
					return CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Count > 0;
				}

				return false;
			}
		}

		/// <summary>
		/// True when at least two requested players exist, meaning one primary and at least one
		/// contingency.
		/// </summary>
		public bool ContingencyPlayersSet
		{
			get
			{
				if (CurrentGlobalBidGroup != null)
				{
					return CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Count > 1;
				}

				return false;
			}
		}

		/// <summary>
		/// Replaced as a whole after each fetch rather than edited item by item.
		/// </summary>
		[ObservableProperty]
		public ObservableRangeCollection<CreateGlobalBidGroupVM_LeagueTypeGroup> proposedLeagueBidGroups = new ObservableRangeCollection<CreateGlobalBidGroupVM_LeagueTypeGroup>();

		/// <summary>
		/// pointer to original for determining if a league has been excluded or included for a bid group
		/// </summary>
		List<ProposedLeagueBidGroupOriginalValue> ProposedLeagueBidGroupOriginalValues;

		/// <summary>
		/// Sent to the server as OrderByUsersSortOrder when the proposed groups are fetched.
		/// </summary>
		private bool orderTeamsByUsersSortOrder;
		public bool OrderTeamsByUsersSortOrder
		{
			get
			{
				return orderTeamsByUsersSortOrder;
			}
			set
			{
				if (value != orderTeamsByUsersSortOrder)
				{
					orderTeamsByUsersSortOrder = value;

					// Fire-and-forget: the setter returns before the reload finishes, and the
					// reload reads the new value when it builds the request.
					Task.Run(async () =>
					{
						await UpdateProposedLeagueBidGroups();
					});
				}
			}
		}

		/// <summary>
		/// Sent to the server as a fetch option; changing it starts a reload in the same way as the
		/// sort toggle.
		/// </summary>
		private bool hideProposedLeagueBidGroupsWithNoAvailableRequestedPlayers;
		public bool HideProposedLeagueBidGroupsWithNoAvailableRequestedPlayers
		{
			get
			{
				return hideProposedLeagueBidGroupsWithNoAvailableRequestedPlayers;
			}
			set
			{
				if(value != hideProposedLeagueBidGroupsWithNoAvailableRequestedPlayers)
				{
					hideProposedLeagueBidGroupsWithNoAvailableRequestedPlayers = value;

					Task.Run(async () =>
					{
						await UpdateProposedLeagueBidGroups();
					});
				}
			}
		}

		/// <summary>
		/// Cleared in Appearing's finally block whether loading succeeded or failed.
		/// </summary>
		public bool loadingScreen = true;

		/// <summary>
		/// Filled in Appearing and used there only to read the system bidding state.
		/// </summary>
		CreateGlobalBidGroupVM createGlobalBidGroupVM;

		public GlobalBidGroupReviewPageViewModel(IFFPCWebService calmedorWebService)
		{
			this.calmedorWebService = calmedorWebService;
		}

		/// <summary>
		/// Loads the page: sorts and binds the group, reads the bidding state, saves the players
		/// and fetches the proposed league groups, then snapshots each league's exclude flag. Any
		/// exception shows an alert and navigates back one level.
		/// </summary>
		[RelayCommand]
		private async Task Appearing()
		{
			try
			{
				// this doNotRefresh code is because changes were made on review page for league exclude & requested player bid
				// amounts. The refresh was wiping out these changes when navigating back to this page.
				if (doNotRefresh)
				{
					doNotRefresh = false;

					return;
				}

				// Sorting before the assignment makes PrimaryPlayer the highest-priority player as
				// soon as the bindings refresh.
				SiteSettings.CurrentGlobalBidGroup.SortPlayersByPriority();
				CurrentGlobalBidGroup = SiteSettings.CurrentGlobalBidGroup;

				GlobalBidGroupInputModel globalBidGroupInputModel = new GlobalBidGroupInputModel(SiteSettings.SessionID, SiteSettings.CurrentGlobalBidGroup.GlobalBidGroupID);
				createGlobalBidGroupVM = await calmedorWebService.GetCreateGlobalBidGroupVM(globalBidGroupInputModel);

				// BiddingDisabled is always the inverse of BiddingOpen.
				if(createGlobalBidGroupVM.SystemBiddingState.BiddingOpen)
				{
					BiddingDisabled = false;
				}
				else
				{
					BiddingDisabled = true;
				}

				if (createGlobalBidGroupVM.SystemBiddingState.BiddingOpen)
				{
					StepNumber = "3";
				}
				else
				{
					BiddingDisabledMessage = createGlobalBidGroupVM.SystemBiddingState.StatusMessage;
				}

				// The label is "Submit" whether or not league bid groups were already created.
				CreateBidGroupsButtonLabel = CurrentGlobalBidGroup.LeagueBidGroupsCreated ? "Submit" : "Submit";

				// This also saves the current player lists before fetching, so the proposed groups
				// are requested after the save has completed.
				await UpdateProposedLeagueBidGroups();

				// The snapshot is taken only here. Reloads started by the sort or hide toggles
				// replace ProposedLeagueBidGroups without rebuilding it, so later comparisons
				// still use the values from page load.
				ProposedLeagueBidGroupOriginalValues = new List<ProposedLeagueBidGroupOriginalValue>();
				foreach(var leagueTypeGroup in ProposedLeagueBidGroups)
				{
					foreach(ProposedLeagueBidGroup pflbg in leagueTypeGroup.UsersTeamsBidGroups)
					{
						ProposedLeagueBidGroupOriginalValues.Add(new ProposedLeagueBidGroupOriginalValue(pflbg));
					}
				}
			}
			catch (Exception)
			{
				// Any failure while loading, including a web call, shows this alert and leaves the
				// page.
				await Shell.Current.DisplayAlert("Error", "Unable to load the proposed bid groups. Please try again.", "OK");
				await Shell.Current.GoToAsync("..");
			}
			finally
			{
				loadingScreen = false;
			}
		}

        [RelayCommand]
		private async Task ShowRequestedPlayerAvailability(string playerID)
		{
			// Looks the player up by PlayerID in the bound group; the popup receives the player
			// and its current bid amount as separate values.
			GlobalBidGroupRequestedPlayer targetPlayer = CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Find(p => p.PlayerID == playerID);
			
			GlobalBidGroupPlayerAvailabilityPopupViewModel viewModel = new GlobalBidGroupPlayerAvailabilityPopupViewModel(calmedorWebService);
			viewModel.TargetPlayer = targetPlayer;
			viewModel.TargetPlayerBidAmount = targetPlayer.BidAmount;

			var modalPage = new GlobalBidGroupPlayerAvailabilityPopup(viewModel);

			// The command stays running until the popup's close task completes.
			await MopupService.Instance.PushAsync(modalPage);

			// Wait until the page is closed:
			await modalPage.PopupClosedTask;
		}

		[RelayCommand]
		private async Task ShowDropPlayerAvailability(string playerID)
		{
			// Drop players are looked up in the group's drop list, not the requested list.
			GlobalBidGroupDropPlayer targetPlayer = CurrentGlobalBidGroup.GlobalBidGroupDropPlayers.Find(p => p.PlayerID == playerID);

			GlobalBidGroupPlayerRosteredPopupViewModel viewModel = new GlobalBidGroupPlayerRosteredPopupViewModel(calmedorWebService);
			viewModel.TargetPlayer = targetPlayer;

			var modalPage = new GlobalBidGroupPlayerRosteredPopup(viewModel);

			await MopupService.Instance.PushAsync(modalPage);

			// Wait until the page is closed:
			await modalPage.PopupClosedTask;
		}

		/// <summary>
		/// Saves the bound group's players first, then fetches the proposed groups with the current
		/// sort and hide options. The fetch uses the group ID from SiteSettings, while the save
		/// sends CurrentGlobalBidGroup.
		/// </summary>
		private async Task UpdateProposedLeagueBidGroups()
		{
			IsBusy = true;
			try
			{

			GlobalBidGroupInputModel globalBIdGroupInputModel = new GlobalBidGroupInputModel(SiteSettings.SessionID, CurrentGlobalBidGroup);
			await calmedorWebService.SaveGlobalBidGroupPlayers(globalBIdGroupInputModel);

			GlobalBidGroupInputModel getGlobalBidGroupInputModel = new GlobalBidGroupInputModel(SiteSettings.SessionID, SiteSettings.CurrentGlobalBidGroup.GlobalBidGroupID);
			getGlobalBidGroupInputModel.OrderByUsersSortOrder = OrderTeamsByUsersSortOrder;
			getGlobalBidGroupInputModel.HideProposedLeagueBidGroupsWithNoAvailableRequestedPlayers = HideProposedLeagueBidGroupsWithNoAvailableRequestedPlayers;

			IEnumerable<CreateGlobalBidGroupVM_LeagueTypeGroup> leagueTypeGroups = await calmedorWebService.GetProposedLeagueBidGroupsForGlobalBidGroupVM(getGlobalBidGroupInputModel);
			ProposedLeagueBidGroups = new ObservableRangeCollection<CreateGlobalBidGroupVM_LeagueTypeGroup>(leagueTypeGroups);
			}
			finally
			{
			// Exceptions are not caught here; they propagate to the caller after IsBusy is reset.
			IsBusy = false;
			}
		}

		/// <summary>
		/// if the league has been excluded then set the global bid group league exclusion
		/// </summary>
		private async Task SaveLeaguesWhereExludeStatusHasChanged()
		{
			// Compares each league's current exclude flag with its snapshot by LeagueID and sends
			// only the leagues that differ, one awaited call at a time. Leagues without a snapshot
			// are skipped. If a LeagueID appears more than once, Find matches the first snapshot.
			foreach (var leagueTypeGroup in ProposedLeagueBidGroups)
			{
				foreach(ProposedLeagueBidGroup proposedLeagueBidGroup in leagueTypeGroup.UsersTeamsBidGroups)
				{
					ProposedLeagueBidGroupOriginalValue pflbgov = ProposedLeagueBidGroupOriginalValues.Find(x => x.LeagueID == proposedLeagueBidGroup.Team.LeagueID);

					if(pflbgov != null && pflbgov.ExcludeFromBidGroupCreation != proposedLeagueBidGroup.ExcludeFromBidGroupCreation)
					{
						await ExcludeLeagueFromBidGroupCreation(proposedLeagueBidGroup);
					}
				}
			}
		}

		/// <summary>
		/// Sends the league's current flag, so the same call handles both excluding and
		/// re-including a league.
		/// </summary>
		private async Task ExcludeLeagueFromBidGroupCreation(ProposedLeagueBidGroup proposedLeagueBidGroup)
		{
			GlobalBidGroupInputModel globalBidGroupInputModel = new GlobalBidGroupInputModel(SiteSettings.SessionID, SiteSettings.CurrentGlobalBidGroup.GlobalBidGroupID);
			globalBidGroupInputModel.LeagueID = proposedLeagueBidGroup.Team.LeagueID;
			globalBidGroupInputModel.ExcludeFromBidGroupCreation = proposedLeagueBidGroup.ExcludeFromBidGroupCreation;

			await calmedorWebService.SetExcludeStateForProposedLeagueBidGroup(globalBidGroupInputModel);
		}

        [RelayCommand]
		private async Task PreviewCreateLeagueBidGroups()
		{
			var viewModel = new GlobalBidGroupConfirmCreateUpdatePopupViewModel(calmedorWebService);

			var modalPage = new GlobalBidGroupConfirmCreateUpdatePopup(viewModel);

			await MopupService.Instance.PushAsync(modalPage);

			string result = await modalPage.PopupClosedTask;

			// The popup result is lowercased before matching. Neither recognized value leads to
			// any further action in this method.
			switch (result.ToLower())
			{
				case ("bidgroupscreated"):
					break;

				case ("bidgroupsupdated"):
					break;
			}
		}

		[RelayCommand]
		private async Task MoveRequestedPlayerUp(GlobalBidGroupRequestedPlayer player)
		{
			if (player == null)
			{
				return;
			}

			if(CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Exists(p => p.PlayerID == player.PlayerID))
			{
				GlobalBidGroupRequestedPlayer targetPlayer = CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Find(p => p.PlayerID == player.PlayerID);

				int targetPlayerIndex = CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers.IndexOf(targetPlayer);

				// Index 0 is already first, so nothing happens there.
				if (targetPlayerIndex > 0)
				{
					int targetPlayerPriorityValue = targetPlayer.Priority;

					CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers[targetPlayerIndex].Priority = targetPlayerPriorityValue - 1;
					CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers[targetPlayerIndex-1].Priority = targetPlayerPriorityValue;

					// Reassigning a new instance is what makes PrimaryPlayer and
					// ContingencyPlayers re-evaluate in the view.
					GlobalBidGroup newGlobalBidGroup = CurrentGlobalBidGroup.DeepCopy();
					newGlobalBidGroup.SortPlayersByPriority();
					CurrentGlobalBidGroup = newGlobalBidGroup;
				}
			}
		}

		[RelayCommand]
		private async Task MoveRequestedPlayerDown(GlobalBidGroupRequestedPlayer player)
		{
			if (player == null)
			{
				return;
			}

			if (CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Exists(p => p.PlayerID == player.PlayerID))
			{
				int lastIndex = CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Count - 1;
				GlobalBidGroupRequestedPlayer targetPlayer = CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Find(p => p.PlayerID == player.PlayerID);

				int targetPlayerIndex = CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers.IndexOf(targetPlayer);

				// The last player cannot move down; -1 would mean the found player is not in the
				// list.
				if (targetPlayerIndex != -1 && targetPlayerIndex < lastIndex)
				{
					int targetPlayerPriorityValue = targetPlayer.Priority;

					CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers[targetPlayerIndex].Priority = targetPlayerPriorityValue + 1;
					CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers[targetPlayerIndex + 1].Priority = targetPlayerPriorityValue;

					GlobalBidGroup newGlobalBidGroup = CurrentGlobalBidGroup.DeepCopy();
					newGlobalBidGroup.SortPlayersByPriority();
					CurrentGlobalBidGroup = newGlobalBidGroup;
				}
			}
		}

		[RelayCommand]
		private async Task RemoveRequestedPlayer(GlobalBidGroupRequestedPlayer player)
		{
			if (player == null)
			{
				return;
			}

			if (CurrentGlobalBidGroup.GlobalBidGroupRequestedPlayers.Exists(p => p.PlayerID == player.PlayerID))
			{
				GlobalBidGroup newGlobalBidGroup = CurrentGlobalBidGroup.DeepCopy();
				newGlobalBidGroup.GlobalBidGroupRequestedPlayers.RemoveAll(p => p.PlayerID == player.PlayerID);
				newGlobalBidGroup.SortPlayersByPriority();
				CurrentGlobalBidGroup = newGlobalBidGroup;
			}
		}

		[RelayCommand]
		private async Task MoveDropPlayerUp(GlobalBidGroupDropPlayer player)
		{
			if (player == null)
			{
				return;
			}

			if (CurrentGlobalBidGroup.GlobalBidGroupDropPlayers.Exists(p => p.PlayerID == player.PlayerID))
			{
				GlobalBidGroupDropPlayer targetPlayer = CurrentGlobalBidGroup.GlobalBidGroupDropPlayers.Find(p => p.PlayerID == player.PlayerID);

				int targetPlayerIndex = CurrentGlobalBidGroup.GlobalBidGroupDropPlayers.IndexOf(targetPlayer);

				if (targetPlayerIndex > 0)
				{
					int targetPlayerPriorityValue = targetPlayer.Priority;

					CurrentGlobalBidGroup.GlobalBidGroupDropPlayers[targetPlayerIndex].Priority = targetPlayerPriorityValue - 1;
					CurrentGlobalBidGroup.GlobalBidGroupDropPlayers[targetPlayerIndex - 1].Priority = targetPlayerPriorityValue;

					GlobalBidGroup newGlobalBidGroup = CurrentGlobalBidGroup.DeepCopy();
					newGlobalBidGroup.SortPlayersByPriority();
					CurrentGlobalBidGroup = newGlobalBidGroup;
				}
			}
		}

		[RelayCommand]
		private async Task MoveDropPlayerDown(GlobalBidGroupDropPlayer player)
		{
			if (player == null)
			{
				return;
			}

			if (CurrentGlobalBidGroup.GlobalBidGroupDropPlayers.Exists(p => p.PlayerID == player.PlayerID))
			{
				int lastIndex = CurrentGlobalBidGroup.GlobalBidGroupDropPlayers.Count - 1;
				GlobalBidGroupDropPlayer targetPlayer = CurrentGlobalBidGroup.GlobalBidGroupDropPlayers.Find(p => p.PlayerID == player.PlayerID);

				int targetPlayerIndex = CurrentGlobalBidGroup.GlobalBidGroupDropPlayers.IndexOf(targetPlayer);

				if (targetPlayerIndex != -1 && targetPlayerIndex < lastIndex)
				{
					int targetPlayerPriorityValue = targetPlayer.Priority;

					CurrentGlobalBidGroup.GlobalBidGroupDropPlayers[targetPlayerIndex].Priority = targetPlayerPriorityValue + 1;
					CurrentGlobalBidGroup.GlobalBidGroupDropPlayers[targetPlayerIndex + 1].Priority = targetPlayerPriorityValue;

					GlobalBidGroup newGlobalBidGroup = CurrentGlobalBidGroup.DeepCopy();
					newGlobalBidGroup.SortPlayersByPriority();
					CurrentGlobalBidGroup = newGlobalBidGroup;
				}
			}
		}

		[RelayCommand]
		private async Task RemoveDropPlayer(GlobalBidGroupDropPlayer player)
		{
			if (player == null)
			{
				return;
			}

			if (CurrentGlobalBidGroup.GlobalBidGroupDropPlayers.Exists(p => p.PlayerID == player.PlayerID))
			{
				GlobalBidGroup newGlobalBidGroup = CurrentGlobalBidGroup.DeepCopy();
				newGlobalBidGroup.GlobalBidGroupDropPlayers.RemoveAll(p => p.PlayerID == player.PlayerID);
				newGlobalBidGroup.SortPlayersByPriority();
				CurrentGlobalBidGroup = newGlobalBidGroup;
			}
		}

		[RelayCommand]
		private async Task EditPlayerBidAmountForLeague(ProposedLeagueBidGroup_RequestedPlayer player)
		{
			int leagueFAABBalance = 0;

			foreach(CreateGlobalBidGroupVM_LeagueTypeGroup x in ProposedLeagueBidGroups.ToList())
			{
				foreach(ProposedLeagueBidGroup pflbg in x.UsersTeamsBidGroups)
				{
					if(pflbg.Team.LeagueID == player.LeagueID)
					{
						leagueFAABBalance = pflbg.Team.FAABBalance;

						break;
					}
				}

				if(leagueFAABBalance > 0)
				{
					break;
				}
			}
			
			GlobalBidGroupEditBidAmountPopupViewModel viewModel = new GlobalBidGroupEditBidAmountPopupViewModel(calmedorWebService);
			viewModel.PlayerEditing = player;
			viewModel.LeagueFAABBalance = leagueFAABBalance;

			var modalPage = new GlobalBidGroupEditBidAmountPopup(viewModel);

			await MopupService.Instance.PushAsync(modalPage);

			// Wait until the page is closed:
			int newRequestBid = await modalPage.PopupClosedTask;

			// Nothing is sent when the popup returns the unchanged amount. Otherwise the new bid
			// is saved and only that league's proposed group is refetched.
			if(newRequestBid != player.BidAmount)
			{
				GlobalBidGroupInputModel setRequestedPlayerBidAmountInputModel = new GlobalBidGroupInputModel(SiteSettings.SessionID, SiteSettings.CurrentGlobalBidGroup.GlobalBidGroupID);
				setRequestedPlayerBidAmountInputModel.LeagueID = player.LeagueID;
				setRequestedPlayerBidAmountInputModel.PlayerID = player.PlayerID;
				setRequestedPlayerBidAmountInputModel.BidAmount = newRequestBid;
				await calmedorWebService.SetRequestedPlayerBidAmountForProposedLeagueBidGroupAmmendment(setRequestedPlayerBidAmountInputModel);

				await UpdateProposedBidGroupForLeagueInGlobalBidGroupVM(player.LeagueID);
			}
		}

		[RelayCommand]
		private async Task EditDropPlayersForLeague(ProposedLeagueBidGroup proposedLeagueBidGroup)
		{
			GlobalBidGroupEditDropPlayersPopupViewModel viewModel = new GlobalBidGroupEditDropPlayersPopupViewModel(calmedorWebService);
			viewModel.ProposedBidGroupEditing = proposedLeagueBidGroup;

			var modalPage = new GlobalBidGroupEditDropPlayersPopup(viewModel);

			await MopupService.Instance.PushAsync(modalPage);

			// Wait until the page is closed:
			string popupResult = await modalPage.PopupClosedTask;

			// Only the "updated" result triggers a refetch; any other close result leaves the page
			// data unchanged.
			if(popupResult == "updated")
			{
				await UpdateProposedBidGroupForLeagueInGlobalBidGroupVM(proposedLeagueBidGroup.Team.LeagueID);
			}

		}

		/// <summary>
		/// Fetches one league's proposed group and swaps it in, by index, for the first entry with
		/// that LeagueID, searching the league-type groups in order.
		/// </summary>
		private async Task UpdateProposedBidGroupForLeagueInGlobalBidGroupVM(int leagueID)
		{
			GlobalBidGroupInputModel getProposedBidGroupForLeagueInputModel = new GlobalBidGroupInputModel(SiteSettings.SessionID, SiteSettings.CurrentGlobalBidGroup.GlobalBidGroupID);
			getProposedBidGroupForLeagueInputModel.LeagueID = leagueID;

			ProposedLeagueBidGroup proposedLeagueBidGroup = await calmedorWebService.GetProposedBidGroupForLeagueInGlobalBidGroupVM(getProposedBidGroupForLeagueInputModel);

			ProposedLeagueBidGroup targetProposedLeagueBidGroup = null;

			// Iterates over a copy of the outer collection, while the matching item is replaced in
			// the inner collection that both the copy and the original share.
			foreach (CreateGlobalBidGroupVM_LeagueTypeGroup typeGroup in ProposedLeagueBidGroups.ToList())
			{
				targetProposedLeagueBidGroup = typeGroup.UsersTeamsBidGroups.FirstOrDefault(x => x.Team.LeagueID == leagueID);

				if (targetProposedLeagueBidGroup != null)
				{
					int index = typeGroup.UsersTeamsBidGroups.IndexOf(targetProposedLeagueBidGroup);
					typeGroup.UsersTeamsBidGroups[index] = proposedLeagueBidGroup;
					break;
				}
			}

			// Replacing an item in an inner collection does not reassign ProposedLeagueBidGroups.
			// Emptying, then rebuilding the outer collection forces the view to rebind (a layout
			// keeps the views of items it already shows). This also happens when no league matched.
			var leagueTypeGroupCopy = ProposedLeagueBidGroups.ToList();
			ProposedLeagueBidGroups = new ObservableRangeCollection<CreateGlobalBidGroupVM_LeagueTypeGroup>();
			ProposedLeagueBidGroups = new ObservableRangeCollection<CreateGlobalBidGroupVM_LeagueTypeGroup>(leagueTypeGroupCopy);
		}

		[RelayCommand]
		private async Task RefreshProposedLeagueBidGroups()
		{
			await UpdateProposedLeagueBidGroups();
		}

        [RelayCommand]
		private async Task ReturnToBidGroupsLanding()
		{
			// An absolute Shell route that replaces the current navigation stack rather than
			// pushing onto it.
			string navigateToBidGroupsLanding = "//MyTeamsPage/setlineuppage/bidgroupslandingpage";
			await Shell.Current.GoToAsync(navigateToBidGroupsLanding);
		}

		[RelayCommand]
		private async Task GoToPreviousStep()
		{
			GlobalBidGroupInputModel globalBIdGroupInputModel = new GlobalBidGroupInputModel(SiteSettings.SessionID, CurrentGlobalBidGroup);
			await calmedorWebService.SaveGlobalBidGroupPlayers(globalBIdGroupInputModel);

			if (CurrentGlobalBidGroup.PrimaryPurposeCode == GlobalBidGroupPrimaryPurposeCode.DropPlayer)
			{
				SiteSettings.CurrentGlobalBidGroup = CurrentGlobalBidGroup;
				string goToGlobalBidGroupDropPlayers = "globalbidgroupadddropplayerspage";
				await Shell.Current.GoToAsync(goToGlobalBidGroupDropPlayers);
			}
			else
			{
				SiteSettings.CurrentGlobalBidGroup = CurrentGlobalBidGroup;
				string goToGlobalBidGroupRequestedPlayers = "globalbidgroupaddrequestedplayerspage";
				await Shell.Current.GoToAsync(goToGlobalBidGroupRequestedPlayers);
			}
		}

		/// <summary>
		/// Sends any exclude-flag changes before leaving. It relies on the snapshot that Appearing
		/// created.
		/// </summary>
		async Task Back()
		{
			await SaveLeaguesWhereExludeStatusHasChanged();

			await Shell.Current.GoToAsync("..");
		}
    }
}
