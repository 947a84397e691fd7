/*
 * Carries the request values for global bid group calls: a session ID plus whichever identifiers,
 * filters, sorting, paging and bid fields a call needs. Each constructor sets the session ID and
 * its own subset, and every other property keeps its default of null, zero or false unless set
 * afterwards.
 */
namespace CALMEDOR.Shared.Models
{
	public class GlobalBidGroupInputModel
	{
		public string SessionID { get; set; }

		public int PrimaryPurposeCode { get; set; }

		public int GlobalBidGroupID { get; set; }

		public string GlobalBidGroupRef { get; set; }

		public string PositionFilter { get; set; }

		public string NFLTeamFilter { get; set; }

		public string SearchText { get; set; }

		public string SortOrderColumn { get; set; }

		public string SortDirection { get; set; }

		public int CurrentPageNumber { get; set; }

		public bool OrderByUsersSortOrder { get; set; }

		public bool HideProposedLeagueBidGroupsWithNoAvailableRequestedPlayers { get; set; }

		public int LeagueID { get; set; }

		public string PlayerID { get; set; }

		public int BidAmount { get; set; }

		/// <summary>
		/// No constructor sets this; the group constructor fills DropPlayers instead.
		/// </summary>
		public string DropPlayerList { get; set; }

		public bool ExcludeFromBidGroupCreation { get; set; }

		public string RequestedPlayers { get; set; }

		public string DropPlayers { get; set; }

		/// <summary>
		/// Leaves every property at its default, to be filled through the setters.
		/// </summary>
		public GlobalBidGroupInputModel()
		{
		}

		public GlobalBidGroupInputModel(string sessionID)
		{
			SessionID = sessionID;
		}

		public GlobalBidGroupInputModel(string sessionID, int globalBidGroupID)
		{
			SessionID = sessionID;
			GlobalBidGroupID = globalBidGroupID;
		}

		public GlobalBidGroupInputModel(string sessionID, string globalBidGroupRef)
		{
			SessionID = sessionID;
			GlobalBidGroupRef = globalBidGroupRef;
		}

		/// <summary>
		/// Sets the filter, sort and page values used for listing, and leaves the IDs at zero.
		/// </summary>
		public GlobalBidGroupInputModel(string sessionID,
										string positionFilter,
										string nflTeamFilter,
										string searchText,
										string sortOrderColumn,
										string sortDirection,
										int currentPageNumber)
		{
			SessionID = sessionID;
			PositionFilter = positionFilter;
			NFLTeamFilter = nflTeamFilter;
			SearchText = searchText;
			SortOrderColumn = sortOrderColumn;
			SortDirection = sortDirection;
			CurrentPageNumber = currentPageNumber;
		}

		/// <summary>
		/// Copies the group's ID and its serialized requested and drop player lists. A null group
		/// throws when its members are read.
		/// </summary>
		public GlobalBidGroupInputModel(string sessionID, GlobalBidGroup globalBidGroup)
		{
			SessionID = sessionID;
			GlobalBidGroupID = globalBidGroup.GlobalBidGroupID;
			RequestedPlayers = globalBidGroup.RequestedPlayersSerializedForSaving;
			DropPlayers = globalBidGroup.DropPlayersSerializedForSaving;
		}
	}
}
