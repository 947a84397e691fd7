/*
 * Backs a popup where the user edits the ordered list of players to drop for a proposed league bid
 * group. Appearing loads the current list from the web service. The move, remove and add commands
 * change that list and then assign a fresh EditDropPlayersVM, so bound views and ValidDropPlayers
 * update and the up/down button visibility is recomputed. UpdateDropPlayers sends the valid
 * players' IDs, in list order, back to the service and sets PopupAction to "updated" only when the
 * server accepts them. ProposedBidGroupEditing must be set before Appearing runs, because its
 * team's league ID is read there.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using Mopups.Services;

namespace CALMEDOR.ViewModels
{
	public partial class GlobalBidGroupEditDropPlayersPopupViewModel :
							ObservableObject
	{
		#region Service Objects
		private readonly IFFPCWebService calmedorWebService;
		#endregion

		#region Properties
		[ObservableProperty]
		private ProposedLeagueBidGroup? proposedBidGroupEditing;

		[ObservableProperty]
		string popupAction = "cancelled";

		/// <summary>
		/// Change notice for ValidDropPlayers fires only when EditDropPlayersVM is assigned, not
		/// when its list changes in place, so every command finishes by assigning a new instance.
		/// </summary>
		[NotifyPropertyChangedFor(nameof(ValidDropPlayers))]
		[ObservableProperty]
		ProposedLeagueBidGroupEditDropPlayersVM? editDropPlayersVM = new ProposedLeagueBidGroupEditDropPlayersVM();

		/// <summary>
		/// Builds a new filtered list on each read and never returns null: an empty list comes back
		/// when there is no view model or no drop players.
		/// </summary>
		public List<ProposedLeagueBidGroup_DropPlayer>? ValidDropPlayers
		{
			get 
			{
				if (EditDropPlayersVM != null && EditDropPlayersVM.DropPlayers.Count > 0)
				{
					return EditDropPlayersVM.DropPlayers.FindAll(dp => dp.Valid);
				}
				else
				{
					return new List<ProposedLeagueBidGroup_DropPlayer>();
				}
			}
		}
		#endregion
		#region Constructors
		public GlobalBidGroupEditDropPlayersPopupViewModel(IFFPCWebService calmedorWebService)
		{
			this.calmedorWebService = calmedorWebService;
		}
		#endregion
		#region Commands
		[RelayCommand]
		async Task MovePlayerUp(ProposedLeagueBidGroup_DropPlayer? player)
		{
			if (player == null) { return; }

			// Players are matched by PlayerID, so the argument may be a different object from the
			// entry held in the list.
			if (EditDropPlayersVM.DropPlayers.Exists(p => p.PlayerID == player.PlayerID))
			{
				ProposedLeagueBidGroup_DropPlayer dropPlayer = EditDropPlayersVM.DropPlayers.Find(p => p.PlayerID == player.PlayerID);

				int currentIndex = EditDropPlayersVM.DropPlayers.IndexOf(dropPlayer);

				if (currentIndex > 0) //can't move if it's already the first item
				{
					int currentPriority = dropPlayer.Priority;

					// The Priority values and the list positions both swap with the one above. With
					// priorities 1,2,3 and the player at index 2, the player becomes 2 at index 1 and
					// the one above becomes 3 at index 2.
					EditDropPlayersVM.DropPlayers[currentIndex].Priority  = EditDropPlayersVM.DropPlayers[(currentIndex - 1)].Priority;
					EditDropPlayersVM.DropPlayers[(currentIndex - 1)].Priority  = (currentPriority);
					(EditDropPlayersVM.DropPlayers[currentIndex], EditDropPlayersVM.DropPlayers[(currentIndex - 1)]) = (EditDropPlayersVM.DropPlayers[(currentIndex - 1)], EditDropPlayersVM.DropPlayers[currentIndex]);
					
					// A deep copy gives the property a new instance, so the change is announced
					// even though the list was already edited in place on the old one.
					var tempEditDropPlayersVM = EditDropPlayersVM.DeepCopy();
					tempEditDropPlayersVM.SetUpDownDropButtonVisibility();
					EditDropPlayersVM = tempEditDropPlayersVM;
				}
			}
		}

		[RelayCommand]
		async Task  MovePlayerDown(ProposedLeagueBidGroup_DropPlayer? player)
		{
			if (player == null) { return; }

			if (EditDropPlayersVM.DropPlayers.Exists(p => p.PlayerID == player.PlayerID))
			{
				int maxIndex = EditDropPlayersVM.DropPlayers.Count - 1;


				ProposedLeagueBidGroup_DropPlayer selectedPlayer = EditDropPlayersVM.DropPlayers.Find(p => p.PlayerID == player.PlayerID);

				int currentIndex = EditDropPlayersVM.DropPlayers.IndexOf(selectedPlayer);

				// With three players maxIndex is 2, so the player at index 2 stays where it is.
				if (currentIndex != -1 && currentIndex < maxIndex) //can't move if it's already the last item
				{
					int currentPriority = selectedPlayer.Priority;

					EditDropPlayersVM.DropPlayers[currentIndex].Priority = EditDropPlayersVM.DropPlayers[(currentIndex + 1)].Priority;
					EditDropPlayersVM.DropPlayers[(currentIndex + 1)].Priority = (currentPriority);
					(EditDropPlayersVM.DropPlayers[currentIndex], EditDropPlayersVM.DropPlayers[(currentIndex + 1)]) = (EditDropPlayersVM.DropPlayers[(currentIndex + 1)], EditDropPlayersVM.DropPlayers[currentIndex]);

					var tempEditDropPlayersVM = EditDropPlayersVM.DeepCopy();
					tempEditDropPlayersVM.SetUpDownDropButtonVisibility();
					EditDropPlayersVM = tempEditDropPlayersVM;
				}
			}
		}

		[RelayCommand]
		async Task RemovePlayer(ProposedLeagueBidGroup_DropPlayer? player)
		{
			if (player == null) { return; }

			if (EditDropPlayersVM.DropPlayers.Exists(p => p.PlayerID == player.PlayerID))
			{
				var tempEditDropPlayersVM = EditDropPlayersVM.DeepCopy();
				// Priorities are not renumbered, so removing the player with priority 2 from 1,2,3
				// leaves 1,3.
				tempEditDropPlayersVM.DropPlayers.RemoveAll(p => p.PlayerID == player.PlayerID);
				tempEditDropPlayersVM.SetUpDownDropButtonVisibility();
				EditDropPlayersVM = tempEditDropPlayersVM;
			}
		}

		[RelayCommand]
		async Task AddDropPlayer(CreateGlobalBidGroupVM_RosteredPlayer? player)
		{
			if (player == null) { return; }

			// A player whose PlayerID is already listed is ignored, so the list holds no
			// duplicates.
			if (!EditDropPlayersVM.DropPlayers.Exists(p => p.PlayerID == player.PlayerID))
			{
				// The new player goes at the end: with two players listed it gets priority 3.
				int priority = EditDropPlayersVM.DropPlayers.Count + 1;

				ProposedLeagueBidGroup_DropPlayer dropPlayer = new ProposedLeagueBidGroup_DropPlayer(EditDropPlayersVM.LeagueID, player, priority);

				var tempEditDropPlayersVM = EditDropPlayersVM.DeepCopy();
				tempEditDropPlayersVM.DropPlayers.Add(dropPlayer);
				tempEditDropPlayersVM.SetUpDownDropButtonVisibility();
				EditDropPlayersVM = tempEditDropPlayersVM;
			}
		}

		[RelayCommand]
		async Task Appearing()
		{
			GlobalBidGroupInputModel vModel = new GlobalBidGroupInputModel(SiteSettings.SessionID, SiteSettings.CurrentGlobalBidGroup.GlobalBidGroupID);

			//leagueid
			vModel.LeagueID = ProposedBidGroupEditing.Team.LeagueID;

			// The loaded object replaces the default empty view model, and its button visibility
			// is set before it is assigned.
			var editDropPlayers = await calmedorWebService.GetProposedLeagueBidGroupEditDropPlayersVM(vModel);
			editDropPlayers.SetUpDownDropButtonVisibility();

			EditDropPlayersVM = editDropPlayers;

		}

		[RelayCommand]
		async Task Close()
		{
			PopupAction = "cancelled";
			await MopupService.Instance.PopAsync();
		}

		[RelayCommand]
		async Task UpdateDropPlayers()
		{
			string dropPlayerIDs = "";

			int count = 1;
			// This reads the inner view model's ValidDropPlayers, not this class's property. For
			// IDs 10, 20 and 30 the string is "10|20|30". The count check leaves no trailing pipe,
			// and an empty list sends "".
			foreach(ProposedLeagueBidGroup_DropPlayer dp in EditDropPlayersVM.ValidDropPlayers)
			{
				dropPlayerIDs += dp.PlayerID;

				if (count < EditDropPlayersVM.ValidDropPlayers.Count)
				{
					dropPlayerIDs += '|';
				}
				count++;
			}

			var vModel = new GlobalBidGroupInputModel(SiteSettings.SessionID, SiteSettings.CurrentGlobalBidGroup.GlobalBidGroupID);

			//leagueid
			vModel.LeagueID = EditDropPlayersVM.LeagueID;

			vModel.DropPlayerList = dropPlayerIDs;

			ResponseModel response = await calmedorWebService.SetDropPlayerAmmendmentsForProposedLeagueBidGroup(vModel);
			// On failure the server's message is shown and the popup stays open with the user's
			// edits intact.
			if (!response.Status)
			{
				await Application.Current.Windows[0].Page.DisplayAlert("Update Failed", response.Message, "OK");
				return;
			}

			// This is set only after the server accepts the save, so a failed save leaves
			// "cancelled".
			PopupAction = "updated";

			await MopupService.Instance.PopAsync();
		}

		[RelayCommand]
		async Task ShowPlayerCard(CreateGlobalBidGroupVM_RosteredPlayer? playerSelected)
		{
			if (playerSelected is null)
				return;

			// The league ID comes from SiteSettings, not from EditDropPlayersVM.
			string url = $"playercardpage?SourcePageID=1&LeagueID={SiteSettings.LeagueID}&PlayerID={playerSelected.PlayerID}";
			await Shell.Current.GoToAsync(url);
		}
		#endregion
	}
}
