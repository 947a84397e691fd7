/*
 * Shows, in a popup, the user's teams grouped by league type, and marks each team by whether the
 * target drop player is locked from bidding in that league. Appearing loads the group-creation
 * data and the per-league rostered list, clears loadingPage, and then runs UpdateUsersTeams to
 * build UsersTeamsAndAvailabilityMap. The two toggle properties rerun the merge on a background
 * task. Unlike the bid-amount check in the availability popup, every unlocked team is styled
 * green.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

using CALMEDOR.ViewModels;
using CALMEDOR.Communications;
using CALMEDOR.Services;
using Mopups.Services;
using System;
using System.Linq;

namespace CALMEDOR.ViewModels;

public partial class GlobalBidGroupPlayerRosteredPopupViewModel : ObservableObject
{
	#region Fields

	readonly IFFPCWebService calmedorWebService;
	[ObservableProperty]
	GlobalBidGroupDropPlayer targetPlayer;
	bool orderTeamsByUsersSortOrder = false;
	bool showOnlyLeaguesWherePlayerIsRostered = false;
	CreateGlobalBidGroupVM createGlobalBidGroupVM;
	/// <summary>
	/// Per-league entries filled by Appearing; each team's league is looked up here by LeagueID to
	/// read PlayerLockedFromBidding.
	/// </summary>
	List<CreateGlobalBidGroupVM_UsersTeam> CurrentRosteredPlayerSearchLeagueAndTeamsList;
	/// <summary>
	/// While true, UpdateUsersTeams returns at once, so toggling the options before Appearing has
	/// loaded data rebuilds nothing.
	/// </summary>
	public bool loadingPage = true;
	#endregion

	#region Constructors

	public GlobalBidGroupPlayerRosteredPopupViewModel(IFFPCWebService calmedorWebService)
	{
		this.calmedorWebService = calmedorWebService;
	}

	#endregion

	#region Public Accessors
	public bool OrderTeamsByUsersSortOrder
	{
		get => orderTeamsByUsersSortOrder;
		set
		{
			if (value != orderTeamsByUsersSortOrder)
			{
				orderTeamsByUsersSortOrder = value;
				// Rebuilds the grouped list on a thread-pool task without waiting; assigning the
				// current value does nothing.
				Task.Run(async () => { await UpdateUsersTeams(); });
			}
		}
	}

	public bool ShowOnlyLeaguesWherePlayerIsRostered
	{
		get => showOnlyLeaguesWherePlayerIsRostered;
		set
		{
			if (value != showOnlyLeaguesWherePlayerIsRostered)
			{
				showOnlyLeaguesWherePlayerIsRostered = value;
				Task.Run(async () => { await UpdateUsersTeams(); });
			}
		}
	}
	#endregion

	#region Commands

	[RelayCommand]
	async Task Appearing()
	{
		// Any exception from the server calls or the merge is caught and ignored, leaving fields
		// already assigned and the previous map in place.
		try
		{
			GlobalBidGroupInputModel inputModel = new(SiteSettings.SessionID, SiteSettings.CurrentGlobalBidGroup.GlobalBidGroupID);
			createGlobalBidGroupVM = await calmedorWebService.GetCreateGlobalBidGroupVM(inputModel);

			GlobalBidGroupInputModel im = new();
			im.SessionID = SiteSettings.SessionID;
			im.PlayerID = TargetPlayer.PlayerID;
			var clublist = await calmedorWebService.GetLeaguesPlayerRosteredInForGlobalBidGroupCreation(im);
			CurrentRosteredPlayerSearchLeagueAndTeamsList = clublist.ToList();
			// Must come before the merge below, or the guard in UpdateUsersTeams would skip it.
			loadingPage = false;
			await UpdateUsersTeams();
		}
		catch (Exception)
		{
		}
	}

	private async Task UpdateUsersTeams()
	{
		// Prevents a merge before both lists have been loaded.
		if (loadingPage) return;

		List<Communications.CreateGlobalBidGroupVM_LeagueTypeGroup> ut = new();
		foreach (Communications.CreateGlobalBidGroupVM_LeagueTypeGroup leagueTypeGroup in createGlobalBidGroupVM.GetUsersTeamsByLeagueTypeGroup(OrderTeamsByUsersSortOrder))
		{
			List<CreateGlobalBidGroupVM_UsersTeam> inner = new();
			foreach (var usersTeam in leagueTypeGroup.UsersTeams)
			{
				// If the player is locked from bidding in this league, the team is hidden when the
				// filter is on and otherwise shown with the unavailable styles.
				if (CurrentRosteredPlayerSearchLeagueAndTeamsList.Find(ut => ut.LeagueID == usersTeam.LeagueID).PlayerLockedFromBidding)
				{
					if (ShowOnlyLeaguesWherePlayerIsRostered)
					{
						continue;
					}
					else
					{
						usersTeam.LeaguePlayerAvailabilityContainerStyle = (Style)Application.Current.Resources["GlobalBidUnavailableContainer"];
						usersTeam.LeaguePlayerAvailabilityFrameStyle = (Style)Application.Current.Resources["GlobalBidUnavailable"];
						usersTeam.LeaguePlayerAvailabilityLabelStyle = (Style)Application.Current.Resources["GlobalBidLabelUnavailable"];
						usersTeam.LeaguePlayerAvailabilityImageSourceFilename = "icon_global_unavailable.png";
					}
				}
				else
				{
					// No FAAB comparison is made here, so each team the player is not locked from
					// gets the green styles.
					usersTeam.LeaguePlayerAvailabilityContainerStyle = (Style)Application.Current.Resources["GlobalBidAvailableContainer"];
					usersTeam.LeaguePlayerAvailabilityFrameStyle = (Style)Application.Current.Resources["GlobalBidAvailableGreen"];
					usersTeam.LeaguePlayerAvailabilityLabelStyle = (Style)Application.Current.Resources["GlobalBidLabelAvailableGreen"];
					usersTeam.LeaguePlayerAvailabilityImageSourceFilename = "icon_global_available_green.png";
				}

				inner.Add(usersTeam);
			}

			// Groups left with no teams after filtering are omitted.
			if (inner.Count > 0)
            {
				CreateGlobalBidGroupVM_LeagueTypeGroup g = new CreateGlobalBidGroupVM_LeagueTypeGroup(leagueTypeGroup);
				g.UsersTeams.AddRange(inner);
				ut.Add(g);
            }
		}
		// The collection is replaced as a whole, so the view gets one property change.
		UsersTeamsAndAvailabilityMap = new ObservableRangeCollection<CreateGlobalBidGroupVM_LeagueTypeGroup>(ut);
	}

	/// <summary>
	/// Close the popup.
	/// </summary>
    [RelayCommand]
	async Task Close()
	{
		await MopupService.Instance.PopAsync(true);
	}

	/// <summary>
	/// Show the Player Card for the selected player in the popup.
	/// </summary>
	[RelayCommand]
	async Task ShowPlayerCard(GlobalBidGroupDropPlayer playerSelected)
	{
		if (playerSelected is null) return;

		// The LeagueID comes from SiteSettings, not from a team shown in the list.
		string route = $"playercardpage?SourcePageID=1&LeagueID={SiteSettings.LeagueID}&PlayerID={playerSelected.PlayerID}";
		await Shell.Current.GoToAsync(route);
	}

	[ObservableProperty]
	private ObservableRangeCollection<CreateGlobalBidGroupVM_LeagueTypeGroup> usersTeamsAndAvailabilityMap = new();

	#endregion
}
