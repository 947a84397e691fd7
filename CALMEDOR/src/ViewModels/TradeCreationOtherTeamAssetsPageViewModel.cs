/*
 * Drives the trade step where the user picks an opposing team and marks which of that team's
 * players and draft picks they would receive. On a full appearance it loads the league details and
 * then rebuilds the offer from the serialized query value. If that offer already names another
 * team, it fetches that team's roster and picks and flags the ones already in the offer. Choosing
 * a different team starts a fresh offer for that pairing and reloads that team's assets. Toggle
 * commands add or remove assets, and Next passes the offer on in serialized form.
 */
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.Pages;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Storage;
using Mopups.Services;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using System.Threading.Tasks;
using System.Web;
using static System.Net.Mime.MediaTypeNames;

namespace CALMEDOR.ViewModels
{
	[QueryProperty(nameof(TradeOfferSerialized), "TradeOfferSerialized")]
	[INotifyPropertyChanged]
	public partial class TradeCreationOtherTeamAssetsPageViewModel : BaseViewModel
	{
		/// <summary>
		/// One-shot flag set by ShowPlayerCard so the next Appearing skips the reload and keeps the
		/// current selections; Appearing clears it the first time it honours it.
		/// </summary>
		public bool doNotRefresh = false;
		public string TradeOfferSerialized { get; set; }
		private readonly IFFPCWebService calmedorWebService;
		[ObservableProperty] private bool showSelectOtherTeamSection = false;
		[ObservableProperty] private bool showOtherTeamAssetsSection = false;
		[ObservableProperty] private LeagueDetailsVMForMobileTeamInfo otherTeamInTrade = null;
		[ObservableProperty] private TradeTeamViewModelForMobile otherTeamTradeInfoVM = null;
		[ObservableProperty] private TradeOfferViewModelForMobile currentTradeOffer = null;


		/// <summary>
		/// Filled on each full Appearing; team lookups in Refresh and SelectOtherTeamInTrade search
		/// its Teams list, so they depend on Appearing having loaded it first.
		/// </summary>
		private LeagueDetailsVMForMobile ViewingLeagueDetails = null;




		public TradeCreationOtherTeamAssetsPageViewModel(IFFPCWebService calmedorWebService)
		{
			this.calmedorWebService = calmedorWebService;
		}

		/// <summary>
		/// Not a generated observable, so code that sets OtherTeamInTrade raises the change
		/// notification for this name itself.
		/// </summary>
		public string OtherTeamInTradeName
		{
			get
			{
				if (OtherTeamInTrade == null)
					return "Select Opponent Team";
				return OtherTeamInTrade.TeamName;
			}
		}

		[RelayCommand]
		private async Task Appearing()
		{
			try
			{

				if (doNotRefresh)
				{
					doNotRefresh = false;
					return;
				}

				ViewingLeagueDetails = await calmedorWebService.GetLeagueDetailsVMForMobile(new LeagueDetailsInputModel(SiteSettings.SessionID, SiteSettings.LTUID));
				// Clears the previous selection before Refresh rebuilds everything from the
				// serialized offer.
				OtherTeamInTrade = null;
				OtherTeamTradeInfoVM = null;
				CurrentTradeOffer = null;
				await Refresh();

			}
			catch (Exception ex)
			{
				// Any failure while loading or refreshing, including the web calls, ends here with
				// an alert and a step back in navigation.
				await Shell.Current.DisplayAlert("Action Failed", "Unable to load the trade details.", "OK");
				await Shell.Current.GoToAsync("..");
			}
		}

		private async Task Refresh()
		{

			// Built from the query value each time, so the page shows whatever offer was
			// serialized into the navigation.
			TradeOfferViewModelForMobile tradeoffertemp = new TradeOfferViewModelForMobile(TradeOfferSerialized);
			tradeoffertemp.ViewingTeamID = SiteSettings.TeamID;
			CurrentTradeOffer = tradeoffertemp;

			// An OtherTeamID of 0 means no opponent has been chosen yet, so only the team selector
			// is shown.
			if (CurrentTradeOffer.OtherTeamID == 0)
			{
				ShowSelectOtherTeamSection = true;
				ShowOtherTeamAssetsSection = false;
			}
			else
			{
				// If no league team matches, OtherTeamInTrade is null and the next lookup throws,
				// which Appearing's catch handles.
				OtherTeamInTrade = ViewingLeagueDetails.Teams.Find(x => x.TeamID == CurrentTradeOffer.OtherTeamID);
				OnPropertyChanged("OtherTeamInTradeName");
				OtherTeamTradeInfoVM = await calmedorWebService.GetOtherTeamInfoForNewTrade(new NewTradeInputModel(SiteSettings.LeagueID, OtherTeamInTrade.TeamID, true));


				// Flags roster entries whose PlayerID is already in the offer; offer entries with
				// no match on this roster are skipped.
				foreach (var tp in CurrentTradeOffer.PlayersInTrade)
				{
					RosteredPlayerForTradeViewModel otherTeamPlayer = OtherTeamTradeInfoVM.OtherTeamRoster.Find(x => x.PlayerID == tp.PlayerID);
					if (otherTeamPlayer != null)
						otherTeamPlayer.AddedToTrade = true;
				}

				// Same matching for draft picks, keyed by SerializedIdentifier.
				foreach (var tdp in CurrentTradeOffer.DraftPicksInTrade)
				{
					DraftPickForTradeViewModel otherTeamDraftPick = OtherTeamTradeInfoVM.OtherTeamDraftPicks.Find(x => x.SerializedIdentifier == tdp.SerializedIdentifier);
					if (otherTeamDraftPick != null)
						otherTeamDraftPick.AddedToTrade = true;
				}

				ShowSelectOtherTeamSection = false;
				ShowOtherTeamAssetsSection = true;

			}
		}


		[RelayCommand]
		private async Task ShowLeagueTeamsModal()
		{
			// Set before the popup is built; this method never resets it.
			SiteSettings.HideUsersTeamInPopup = true;
			LeagueTeamSelectorPopupViewModel vm = new LeagueTeamSelectorPopupViewModel(calmedorWebService);
			LeagueTeamSelectorPopup modalPage = new LeagueTeamSelectorPopup(vm);
			await MopupService.Instance.PushAsync(modalPage);
			var result = await modalPage.PopupClosedTask;

			// Uses 0 when no team is chosen. Only a result that differs from the current team
			// triggers a change: with team 7 selected, a result of 7 does nothing.
			var initialTeamID = OtherTeamInTrade == null ? 0 : OtherTeamInTrade.TeamID;
			if (result != initialTeamID)
			{
				await SelectOtherTeamInTrade(result);
			}
		}

		[RelayCommand]
		private async Task SelectOtherTeamInTrade(int otherTeamID)
		{
			var newOtherTeamInTrade = ViewingLeagueDetails.Teams.Find(x => x.TeamID == otherTeamID);
			var initialOtherTeamInTrade = OtherTeamInTrade == null ? 0 : OtherTeamInTrade.TeamID;

			// Ignores IDs that are not in the league and re-selection of the current team, so an
			// existing offer is kept.
			if (newOtherTeamInTrade != null && otherTeamID != initialOtherTeamInTrade)
			{
				OtherTeamInTrade = ViewingLeagueDetails.Teams.Find(x => x.TeamID == otherTeamID);
				OnPropertyChanged("OtherTeamInTradeName");

				ShowSelectOtherTeamSection = false;
				ShowOtherTeamAssetsSection = true;

				await UpdateViewForSelectedOtherTeamInTrade();

			}
		}

		[RelayCommand]
		private async Task UpdateViewForSelectedOtherTeamInTrade()
		{
			// A new offer for the pair replaces the old one, dropping any assets chosen for the
			// previous opponent.
			CurrentTradeOffer = new TradeOfferViewModelForMobile(SiteSettings.TeamID, OtherTeamInTrade.TeamID);
			CurrentTradeOffer.ViewingTeamID = SiteSettings.TeamID;
			OtherTeamTradeInfoVM = await calmedorWebService.GetOtherTeamInfoForNewTrade(new NewTradeInputModel(SiteSettings.LeagueID, OtherTeamInTrade.TeamID, true));
		}

		[RelayCommand]
		private async Task AddPlayerToTradeOffer(RosteredPlayerForTradeViewModel? player)
		{
			if (player == null)
				return;

			// The flag is set on the roster's own instance with this PlayerID, so the list
			// reflects the change even if another object was passed.
			var playerOnRoster = OtherTeamTradeInfoVM.OtherTeamRoster.Find(rp => rp.PlayerID == player.PlayerID);

			if (playerOnRoster == null)
				return;

			 // Presence in PlayersReceivedByUsersTeam sets the direction. If present, the flag is
			 // cleared and every matching entry removed. If absent, the player is flagged and
			 // added.
			 if (CurrentTradeOffer.PlayersReceivedByUsersTeam.Exists(p => p.PlayerID == player.PlayerID))
			{
				playerOnRoster.AddedToTrade = false;
				CurrentTradeOffer.PlayersReceivedByUsersTeam.RemoveAll(x => x.PlayerID == playerOnRoster.PlayerID);
			}
			else
			{
				playerOnRoster.AddedToTrade = true;
				CurrentTradeOffer.PlayersReceivedByUsersTeam.Add(player);
			}
		}



		[RelayCommand]
		private async Task AddDraftPickToTradeOffer(DraftPickForTradeViewModel? draftPick)
		{
			if (draftPick == null)
				return;

			var draftPickInTeamAssets = OtherTeamTradeInfoVM.OtherTeamDraftPicks.Find(dp => dp.SerializedIdentifier == draftPick.SerializedIdentifier);

			if (draftPickInTeamAssets == null)
				return;

			// Same toggle as for players, keyed by SerializedIdentifier.
			if (CurrentTradeOffer.DraftPicksReceivedByUsersTeam.Exists(p => p.SerializedIdentifier == draftPick.SerializedIdentifier))
			{
				draftPickInTeamAssets.AddedToTrade = false;
				CurrentTradeOffer.DraftPicksReceivedByUsersTeam.RemoveAll(x => x.SerializedIdentifier == draftPickInTeamAssets.SerializedIdentifier);
			}
			else
			{
				draftPickInTeamAssets.AddedToTrade = true;
				CurrentTradeOffer.DraftPicksReceivedByUsersTeam.Add(draftPick);
			}
		}





		[RelayCommand]
		private async Task Back()
		{
			await Shell.Current.GoToAsync("..");
		}

		[RelayCommand]
		private async Task Next()
		{
			if (AllowTransitionToMyAssetsPage())
			{
				// The offer travels as its serialized text, appended to the query string as is.
				string url = "tradecreatiomyassetspage?TradeOfferSerialized=" + CurrentTradeOffer.TradeOfferSerialized;
				await Shell.Current.GoToAsync(url);
			}
		}

		private bool AllowTransitionToMyAssetsPage()
		{

			// Always returns true, so Next navigates on every call.
			return true;
		}



		[RelayCommand]
		private async Task ShowPlayerCard(RosteredPlayerForTradeViewModel playerSelected)
		{
			if (playerSelected == null)
				return;

			// Set before leaving so that coming back from the player card skips the reload in
			// Appearing.
			doNotRefresh = true;
			string url = $"playercardpage?SourcePageID=1&LeagueID={SiteSettings.LeagueID}&PlayerID={playerSelected.PlayerID}";
			await Shell.Current.GoToAsync(url);
		}
	}

}
