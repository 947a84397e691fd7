/*
 * Shows, in a popup, the user's teams grouped by league type, and marks each team by whether the
 * target player can be bid on in its league and whether the team's FAAB balance covers the bid
 * amount. Appearing first loads the group-creation data and the per-league free-agent list from
 * the web service. It then runs UpdateUsersTeams, which merges the two into
 * UsersTeamsAndAvailabilityMap. The two toggle properties and Refresh rerun that merge, so
 * TargetPlayer and SiteSettings.CurrentGlobalBidGroup must be set before the popup appears.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

using CALMEDOR.ViewModels;
using CALMEDOR.Communications;
using CALMEDOR.Services;
using Mopups.Services;
using System.Linq;

namespace CALMEDOR.ViewModels;

public partial class GlobalBidGroupPlayerAvailabilityPopupViewModel : ObservableObject
{
    #region Fields

    readonly IFFPCWebService calmedorWebService;
    [ObservableProperty]
    GlobalBidGroupRequestedPlayer targetPlayer;
	[ObservableProperty]
	int targetPlayerBidAmount = 1;
	bool orderTeamsByUsersSortOrder = false;
	bool showOnlyLeaguesWherePlayerIsAvailable = false;
	CreateGlobalBidGroupVM createGlobalBidGroupVM;
	/// <summary>
	/// Per-league entries filled by Appearing; UpdateUsersTeams looks each team's league up here by
	/// LeagueID to read PlayerLockedFromBidding.
	/// </summary>
	List<CreateGlobalBidGroupVM_UsersTeam> CurrentFreeAgentSearchLeagueAndTeamsList;
	/// <summary>
	/// Appearing sets this to false after its first merge of the lists.
	/// </summary>
	public bool loadingPage = true;
	#endregion

	#region Constructors

	public GlobalBidGroupPlayerAvailabilityPopupViewModel(IFFPCWebService calmedorWebService)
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
				// The grouped list is rebuilt on a thread-pool task and the setter returns without
				// waiting; assigning the current value does nothing.
				Task.Run(async () => { await UpdateUsersTeams(); });
			}
		}
	}

	public bool ShowOnlyLeaguesWherePlayerIsAvailable
	{
		get => showOnlyLeaguesWherePlayerIsAvailable;
		set
		{
			if (value != showOnlyLeaguesWherePlayerIsAvailable)
			{
				showOnlyLeaguesWherePlayerIsAvailable = value;
				Task.Run(async () => { await UpdateUsersTeams(); });
			}
		}
	}
	#endregion

	#region Commands

	[RelayCommand]
    async Task Appearing()
    {
		// Any exception from the server calls or the merge is caught and ignored, so fields
		// already assigned keep their new values and the map stays as it was.
		try
		{
			// Loads the group-creation data for the current global bid group; UpdateUsersTeams
			// groups and orders teams from it.
			GlobalBidGroupInputModel inputModel = new(SiteSettings.SessionID, SiteSettings.CurrentGlobalBidGroup.GlobalBidGroupID);
			createGlobalBidGroupVM = await calmedorWebService.GetCreateGlobalBidGroupVM(inputModel);

			GlobalBidGroupInputModel im = new();
			im.SessionID = SiteSettings.SessionID;
			im.PlayerID = TargetPlayer.PlayerID;
			var clublist = await calmedorWebService.GetLeaguesPlayerFreeAgentInForGlobalBidGroupCreation(im);
			CurrentFreeAgentSearchLeagueAndTeamsList = clublist.ToList();
			await UpdateUsersTeams();

			loadingPage = false;

			await UpdateUsersTeams();
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Asks the server again for the user's teams and where the player is a free agent, as the
	/// popup does when it appears.
	/// </summary>
	[RelayCommand]
	async Task Refresh()
	{
		await Appearing();
		// The refresh indicator is cleared only after the full reload has finished.
		IsRefreshing = false;
	}

	[ObservableProperty]
	bool isRefreshing;

	/// <summary>
	/// Walks every team in every league-type group, sets its availability styles and icon, and
	/// drops teams or whole groups according to the filter.
	/// </summary>
	private async Task UpdateUsersTeams()
	{
		List<Communications.CreateGlobalBidGroupVM_LeagueTypeGroup> ut = new();
		foreach (Communications.CreateGlobalBidGroupVM_LeagueTypeGroup leagueTypeGroup in createGlobalBidGroupVM.GetUsersTeamsByLeagueTypeGroup(OrderTeamsByUsersSortOrder))
		{
			List<CreateGlobalBidGroupVM_UsersTeam> inner = new();
			foreach (var usersTeam in leagueTypeGroup.UsersTeams)
			{
				// If the player is locked from bidding in this league, the team is hidden when the
				// filter is on and otherwise shown with the unavailable styles.
				if (CurrentFreeAgentSearchLeagueAndTeamsList.Find(ut => ut.LeagueID == usersTeam.LeagueID).PlayerLockedFromBidding)
				{
					if (ShowOnlyLeaguesWherePlayerIsAvailable)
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
					usersTeam.LeaguePlayerAvailabilityContainerStyle = (Style)Application.Current.Resources["GlobalBidAvailableContainer"];

					// An equal balance counts as enough: with a bid of 1, a balance of 5 or 1
					// gives green and a balance of 0 gives red.
					if (usersTeam.FAABBalance >= TargetPlayerBidAmount)
					{
						usersTeam.LeaguePlayerAvailabilityFrameStyle = (Style)Application.Current.Resources["GlobalBidAvailableGreen"];
						usersTeam.LeaguePlayerAvailabilityLabelStyle = (Style)Application.Current.Resources["GlobalBidLabelAvailableGreen"];
						usersTeam.LeaguePlayerAvailabilityImageSourceFilename = "icon_global_available_green.png";
					}
					else
					{
						usersTeam.LeaguePlayerAvailabilityFrameStyle = (Style)Application.Current.Resources["GlobalBidAvailableRed"];
						usersTeam.LeaguePlayerAvailabilityLabelStyle = (Style)Application.Current.Resources["GlobalBidLabelAvailableRed"];
						usersTeam.LeaguePlayerAvailabilityImageSourceFilename = "icon_global_available_red.png";
					}
				}

				inner.Add(usersTeam);
			}

			// A group whose teams were all filtered out is left out of the result entirely.
			if (inner.Count > 0)
            {
				CreateGlobalBidGroupVM_LeagueTypeGroup g = new CreateGlobalBidGroupVM_LeagueTypeGroup(leagueTypeGroup);
				g.UsersTeams.AddRange(inner);
				ut.Add(g);
            }
		}
		// The whole collection is replaced rather than edited, so the bound view receives a single
		// property change.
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
	async Task ShowPlayerCard(GlobalBidGroupRequestedPlayer playerSelected)
	{
		if (playerSelected is null) return;

		// The route takes its LeagueID from SiteSettings, not from any team listed in the popup.
		string route = $"playercardpage?SourcePageID=1&LeagueID={SiteSettings.LeagueID}&PlayerID={playerSelected.PlayerID}";
		await Shell.Current.GoToAsync(route);
	}

	[ObservableProperty]
	private ObservableRangeCollection<CreateGlobalBidGroupVM_LeagueTypeGroup> usersTeamsAndAvailabilityMap = new();

	#endregion
}
