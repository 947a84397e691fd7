/*
 * Models a user's global bid group: an ordered list of players to request, each with a
 * whole-dollar bid, and an ordered list of players to drop, plus the records a create-bid-group
 * screen loads (the user's teams, free agents and rostered players). Players move between lists
 * and screens through DeepCopy, which gives a group whose lists and player objects are separate
 * from the original. SortPlayersByPriority reorders both lists by Priority, renumbers them 1..n
 * and sets the up/down flags. Call it after any priority change and before reading the two
 * serialized properties, because those write Priority values exactly as they stand. Validate
 * checks only the requested list and treats its first entry as the primary player.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace CALMEDOR.Communications
{
	public class GlobalBidGroup
	{
		public int GlobalBidGroupID { get; set; }
		public string GlobalBidGroupRef { get; set; }
		public int SiteUserID { get; set; }
		public int NFLWeek { get; set; }
		public int PrimaryPurposeCode { get; set; }
		public bool LeagueBidGroupsCreated { get; set; }

		public List<GlobalBidGroupRequestedPlayer> GlobalBidGroupRequestedPlayers { get; set; }
		public List<GlobalBidGroupDropPlayer> GlobalBidGroupDropPlayers { get; set; }

		/// <summary>
		/// Both lists start empty because the methods below iterate, sort and index them without a
		/// null check; a caller that assigns null to either list makes those methods throw.
		/// </summary>
		public GlobalBidGroup()
		{
			GlobalBidGroupRequestedPlayers = new List<GlobalBidGroupRequestedPlayer>();
			GlobalBidGroupDropPlayers = new List<GlobalBidGroupDropPlayer>();
		}

		/// <summary>
		/// Gives a copy that can be edited without touching this group. Scalar fields are cloned
		/// first, then each list is rebuilt from per-player copies.
		/// </summary>
		public GlobalBidGroup DeepCopy()
		{
			// The clone still shares both list references with this group until they are replaced
			// below.
			GlobalBidGroup copiedBidGroup = (GlobalBidGroup)MemberwiseClone();


			List<GlobalBidGroupRequestedPlayer> copiedList = new List<GlobalBidGroupRequestedPlayer>();
			List<GlobalBidGroupDropPlayer> copiedDropList = new List<GlobalBidGroupDropPlayer>();
			foreach (GlobalBidGroupRequestedPlayer plr in GlobalBidGroupRequestedPlayers)
			{
				GlobalBidGroupRequestedPlayer copiedPlayer = plr.Copy();
				copiedList.Add(copiedPlayer);
			}
			foreach (GlobalBidGroupDropPlayer plr in GlobalBidGroupDropPlayers)
			{
				GlobalBidGroupDropPlayer copiedPlayer = plr.Copy();
				copiedDropList.Add(copiedPlayer);
			}
			// Swapping in the new lists is what detaches the copy; without it, adding, removing or
			// reordering players in the copy would change the original.
			copiedBidGroup.GlobalBidGroupRequestedPlayers = copiedList;
			copiedBidGroup.GlobalBidGroupDropPlayers = copiedDropList;

			return copiedBidGroup;
		}

		/// <summary>
		/// Sorts each list ascending by Priority, then rewrites priorities as 1..n in the new
		/// order, which closes gaps and removes duplicates. For example, priorities 5, 2, 2 sort to
		/// 2, 2, 5 and become 1, 2, 3. List.Sort is not stable, so two players with equal priority
		/// may end up in either order.
		/// </summary>
		public void SortPlayersByPriority()
		{
			GlobalBidGroupRequestedPlayers.Sort(
		delegate (GlobalBidGroupRequestedPlayer x, GlobalBidGroupRequestedPlayer y)
		{
			return x.Priority.CompareTo(y.Priority);
		}
		);
			// Renumbering runs after the sort, so Priority always matches the list position
			// counted from 1.
			int newNum = 1;
			foreach (GlobalBidGroupRequestedPlayer plr in GlobalBidGroupRequestedPlayers)
			{
				plr.Priority = newNum;
				newNum++;
			}


			GlobalBidGroupDropPlayers.Sort(
		delegate (GlobalBidGroupDropPlayer x, GlobalBidGroupDropPlayer y)
		{
			return x.Priority.CompareTo(y.Priority);
		}
		);
			int newDropNum = 1;
			foreach (GlobalBidGroupDropPlayer plr in GlobalBidGroupDropPlayers)
			{
				plr.Priority = newDropNum;
				newDropNum++;
			}


			// The flags mark which rows can move. With three players they come out as (up false,
			// down true), (true, true), (true, false). A single player gets both flags false.
			int numPlayers = 1;
			foreach (GlobalBidGroupRequestedPlayer plr in GlobalBidGroupRequestedPlayers)
			{
				plr.ShowUpButton = numPlayers > 1;
				plr.ShowDownButton = numPlayers < GlobalBidGroupRequestedPlayers.Count;
				numPlayers++;
			}


			int numDropPlayers = 1;
			foreach (GlobalBidGroupDropPlayer plr in GlobalBidGroupDropPlayers)
			{
				plr.ShowUpButton = numDropPlayers > 1;
				plr.ShowDownButton = numDropPlayers < GlobalBidGroupDropPlayers.Count;
				numDropPlayers++;
			}
		}

		/// <summary>
		/// Joins "priority_bid_playerID" entries with ";" in list order, with no trailing
		/// separator. For example, two players with priorities 1 and 2, bids 10 and 5, and IDs P1
		/// and P2 give "1_10_P1;2_5_P2". An empty list gives an empty string. Priority is written
		/// as stored, not as the list index.
		/// </summary>
		public string RequestedPlayersSerializedForSaving
		{
			get
			{
				int num = 1;
				string serializedValue = string.Empty;
				foreach (GlobalBidGroupRequestedPlayer plr in GlobalBidGroupRequestedPlayers)
				{
					serializedValue = serializedValue + plr.Priority.ToString() + "_" + plr.BidAmount.ToString() + "_" + plr.PlayerID;
					// The separator is left off only after the last entry, where num equals Count.
					if (num != GlobalBidGroupRequestedPlayers.Count)
					{
						serializedValue += ";";
					}
					num++;
				}
				return serializedValue;
			}
		}

		/// <summary>
		/// Uses the same layout as the requested list without the bid, so it writes
		/// "priority_playerID" entries such as "1_P3;2_P4". An empty list again gives an empty
		/// string.
		/// </summary>
		public string DropPlayersSerializedForSaving
		{
			get
			{
				int num = 1;
				string serializedValue = string.Empty;
				foreach (GlobalBidGroupDropPlayer plr in GlobalBidGroupDropPlayers)
				{
					serializedValue = serializedValue + plr.Priority.ToString() + "_" + plr.PlayerID;
					if (num != GlobalBidGroupDropPlayers.Count)
					{
						serializedValue += ";";
					}
					num++;
				}
				return serializedValue;
			}
		}

		/// <summary>
		/// Returns the first failure found. The group fails if the requested list is empty, if any
		/// bid is below 0 or above 1000, or if any later player bids more than the first player.
		/// Equal bids pass, so 50, 50, 40 is valid, while 50, 50, 60 fails on the third player. The
		/// drop list is not checked.
		/// </summary>
		public ValidateGlobalBidGroupResult Validate()
		{
			if (GlobalBidGroupRequestedPlayers.Count == 0)
			{
				return new ValidateGlobalBidGroupResult(false, "You must add a primary player to the global bid group.");
			}
			int playerCount = 1;
			// The primary is whatever sits at index 0; the PrimaryPlayer flag is never read.
			GlobalBidGroupRequestedPlayer primaryPlr = GlobalBidGroupRequestedPlayers[0];
			foreach (GlobalBidGroupRequestedPlayer plr in GlobalBidGroupRequestedPlayers)
			{
				// For each player the range check runs before the primary comparison. A
				// contingency bid of 1500 therefore reports the range message, not the primary
				// message.
				if (plr.BidAmount < 0 || plr.BidAmount > 1000)
				{
					return new ValidateGlobalBidGroupResult(false, "You must enter a bid amount between $1 and $1000 for each requested player in the global bid group. Whole dollar values only.");
				}
				// playerCount > 1 skips the primary itself, so it is never compared with its own
				// bid.
				if (playerCount > 1 && plr.BidAmount > primaryPlr.BidAmount)
				{
					return new ValidateGlobalBidGroupResult(false, "The primary player must have the highest bid amount in your bid group equal or above all contingency players.");
				}
				playerCount++;
			}
			return new ValidateGlobalBidGroupResult(true, "Valid");
		}
	}

	/// <summary>
	/// Carries the outcome of Validate: IsValid plus the message to show to the user.
	/// </summary>
	public class ValidateGlobalBidGroupResult
	{
		public bool IsValid { get; set; }
		public string Message { get; set; }

		/// <summary>
		/// Leaves IsValid false and Message null.
		/// </summary>
		public ValidateGlobalBidGroupResult()
		{

		}

		public ValidateGlobalBidGroupResult(bool isValid, string message)
		{
			IsValid = isValid;
			Message = message;
		}
	}

	/// <summary>
	/// Represents one requested player row. Its display strings all go empty when PlayerID is null
	/// or empty, so a row with no player shows no name, position, bullet or availability text.
	/// </summary>
	public class GlobalBidGroupRequestedPlayer
	{
		public int GlobalBidGroupID { get; set; }
		public string PlayerID { get; set; }
		public bool PrimaryPlayer { get; set; }
		public int Priority { get; set; }
		public int BidAmount { get; set; }
		public string FirstName { get; set; }
		public string LastName { get; set; }
		public string PositionCode { get; set; }
		public string NFLTeam { get; set; }
		public int NumLeaguesAvailableIn { get; set; }
		public string PlayerName { get; set; }

		/// <summary>
		/// "N0" adds the current culture's group separators and no decimals, so 1000 gives "1,000 "
		/// under en-US. Note the trailing space.
		/// </summary>
		public string BidAmountFormattedString => $"{BidAmount.ToString("N0")} ";

		/// <summary>
		/// The trailing space lets this string sit directly before the position text.
		/// </summary>
		public string PlayerNameFormattedString
		{
			get
			{
				if (string.IsNullOrEmpty(PlayerID))
				{
					return string.Empty;
				}
				return FirstName + " " + LastName + " ";
			}
		}

		public string PositionFormattedString
		{
			get
			{
				if (string.IsNullOrEmpty(PlayerID))
				{
					return string.Empty;
				}
				return "(" + PositionCode + ") ";
			}
		}

		public string NFLTeamFormattedString => NFLTeam;

		public string AvailabilityLinkBullet
		{
			get
			{
				if (string.IsNullOrEmpty(PlayerID))
				{
					return string.Empty;
				}
				return "•";
			}
		}

		public string AvailabilityLinkString
		{
			get
			{
				if (string.IsNullOrEmpty(PlayerID))
				{
					return string.Empty;
				}
				return " Availability";
			}
		}

		public bool PlayingBeforeSecondFAABLocks { get; set; }
		public string GameDay { get; set; }

		public string SportsDataForeignKey { get; set; }
		/// <summary>
		/// A team defense (position "DF") uses the team code as a .png file name in the headshot
		/// folder, and this case needs a non-null NFLTeam. Other players use their
		/// SportsDataForeignKey as a .jpg. A player with no key gets "anonymous.png", which has no
		/// folder prefix.
		/// </summary>
		public string HeadshotImageUrl
		{
			get
			{
				string folder = SiteSettings.PlayerHeadshotsFolder;
				if (PositionCode == "DF")
				{
					return folder + NFLTeam.Trim() + ".png";
				}
				if (string.IsNullOrEmpty(SportsDataForeignKey))
				{
					return "anonymous.png";
				}
				return folder + SportsDataForeignKey.Trim() + ".jpg";
			}
		}

		public bool ShowUpButton { get; set; }
		public bool ShowDownButton { get; set; }


		public GlobalBidGroupRequestedPlayer()
		{

		}
		/// <summary>
		/// Builds a row from a free agent with BidAmount set to 1. PlayerName is "Last, First",
		/// except for a team defense, where it is the team code alone.
		/// </summary>
		public GlobalBidGroupRequestedPlayer(CreateGlobalBidGroupVM_FreeAgent fa, bool primaryPlayer, int priority)
		{
			PlayerID = fa.PlayerID;
			FirstName = fa.FirstName;
			LastName = fa.LastName;
			PositionCode = fa.Position;
			NFLTeam = fa.NFLTeam;
			PrimaryPlayer = primaryPlayer;
			Priority = priority;
			BidAmount = 1;
			string plrName = fa.LastName + ", " + fa.FirstName;
			if (fa.Position == "DF")
			{
				plrName = fa.NFLTeam;
			}
			PlayerName = plrName;
			NumLeaguesAvailableIn = fa.NumLeaguesAvailableIn;
			SportsDataForeignKey = fa.SportsDataForeignKey;
		}

		/// <summary>
		/// A memberwise clone is enough here because every field is a value type or an immutable
		/// string.
		/// </summary>
		public GlobalBidGroupRequestedPlayer Copy()
		{
			return (GlobalBidGroupRequestedPlayer)MemberwiseClone();
		}

	}

	/// <summary>
	/// Represents one drop-list row, shaped like a requested player but with no bid. Its
	/// availability text reads " Rostered".
	/// </summary>
	public class GlobalBidGroupDropPlayer
	{
		public int GlobalBidGroupID { get; set; }
		public string PlayerID { get; set; }
		public int Priority { get; set; }
		public string FirstName { get; set; }
		public string LastName { get; set; }
		public string PositionCode { get; set; }
		public string NFLTeam { get; set; }
		public int NumLeaguesOnUsersTeamRoster { get; set; }
		public string PlayerName { get; set; }
		public string SportsDataForeignKey { get; set; }
		public string HeadshotImageUrl
		{
			get
			{
				var folder = SiteSettings.PlayerHeadshotsFolder;
				if (PositionCode == "DF")
				{
					return folder + NFLTeam.Trim() + ".png";
				}
				if (string.IsNullOrEmpty(SportsDataForeignKey))
				{
					return "anonymous.png";
				}
				return folder + SportsDataForeignKey.Trim() + ".jpg";
			}
		}

		public string PlayerNameFormattedString
		{
			get
			{
				if (string.IsNullOrEmpty(PlayerID))
				{
					return string.Empty;
				}
				return FirstName + " " + LastName + " ";
			}
		}

		public string PositionFormattedString
		{
			get
			{
				if (string.IsNullOrEmpty(PlayerID))
				{
					return string.Empty;
				}
				return "(" + PositionCode + ") ";
			}
		}

		public string NFLTeamFormattedString => NFLTeam;

		public string AvailabilityLinkBullet
		{
			get
			{
				if (string.IsNullOrEmpty(PlayerID))
				{
					return string.Empty;
				}
				return "•";
			}
		}

		public string AvailabilityLinkString
		{
			get
			{
				if (string.IsNullOrEmpty(PlayerID))
				{
					return string.Empty;
				}
				return " Rostered";
			}
		}

		public bool ShowUpButton { get; set; }
		public bool ShowDownButton { get; set; }

		public GlobalBidGroupDropPlayer()
		{

		}
		/// <summary>
		/// Builds a row from a rostered player, using the same name rule as the requested-player
		/// constructor: team code for "DF", otherwise "Last, First".
		/// </summary>
		public GlobalBidGroupDropPlayer(CreateGlobalBidGroupVM_RosteredPlayer rp, int priority)
		{
			PlayerID = rp.PlayerID;
			FirstName = rp.FirstName;
			LastName = rp.LastName;
			PositionCode = rp.Position;
			NFLTeam = rp.NFLTeam;
			Priority = priority;
			string plrName = rp.LastName + ", " + rp.FirstName;
			if (rp.Position == "DF")
			{
				plrName = rp.NFLTeam;
			}
			PlayerName = plrName;
			NumLeaguesOnUsersTeamRoster = rp.NumLeaguesOnUsersTeamRoster;
			SportsDataForeignKey = rp.SportsDataForeignKey;
		}

		/// <summary>
		/// A memberwise clone is again enough, since the fields are values or strings.
		/// </summary>
		public GlobalBidGroupDropPlayer Copy()
		{
			return (GlobalBidGroupDropPlayer)MemberwiseClone();
		}
	}

	/// <summary>
	/// Holds the two values 1 and 2 as named constants.
	/// </summary>
	public class GlobalBidGroupPrimaryPurposeCode
	{
		public const int AddPlayer = 1;
		public const int DropPlayer = 2;
	}



	/// <summary>
	/// Holds the data the create-bid-group screen loads: the current week and day, the bidding
	/// state, the group being edited, and three lists that the constructor starts empty.
	/// </summary>
	public class CreateGlobalBidGroupVM
	{
		public int CurrentNFLWeek { get; set; }
		public int CurrentDayOfWeek { get; set; }
		public SystemBiddingState SystemBiddingState { get; set; }
		public GlobalBidGroup CurrentGlobalBidGroup { get; set; }

		public List<CreateGlobalBidGroupVM_UsersTeam> UsersTeams { get; set; }
		public List<CreateGlobalBidGroupVM_FreeAgent> FreeAgents { get; set; }
		public List<CreateGlobalBidGroupVM_RosteredPlayer> RosteredPlayers { get; set; }

		/// <summary>
		/// Groups the user's teams for display. With true, the result is one group with ID 0 named
		/// "ALL", holding every team ordered by UsersSortOrder and then LeagueID. With false, the
		/// result has one group per distinct league type group ID, in order of first appearance,
		/// with teams kept in source order. For example, teams in groups 3, 1, 3 give [3: first,
		/// third] and [1: second]. With no teams, true gives one empty "ALL" group and false gives
		/// an empty list.
		/// </summary>
		public List<CreateGlobalBidGroupVM_LeagueTypeGroup> GetUsersTeamsByLeagueTypeGroup(bool orderByUsersSortOrder)
		{
			List<CreateGlobalBidGroupVM_LeagueTypeGroup> userTeamGroups = new List<CreateGlobalBidGroupVM_LeagueTypeGroup>();
			if (orderByUsersSortOrder)
			{
				CreateGlobalBidGroupVM_LeagueTypeGroup userTeamGroup = new CreateGlobalBidGroupVM_LeagueTypeGroup(0, "ALL");
				// OrderBy and ThenBy are stable, so teams that tie on both keys keep their source
				// order.
				foreach (CreateGlobalBidGroupVM_UsersTeam team in UsersTeams.OrderBy(x => x.UsersSortOrder).ThenBy(y => y.LeagueID))
				{
					userTeamGroup.UsersTeams.Add(team);
				}
				userTeamGroups.Add(userTeamGroup);
			}
			else
			{
				foreach (CreateGlobalBidGroupVM_UsersTeam team in UsersTeams)
				{
					// Find is a linear search, so grouping costs teams times groups. The group
					// name is taken from the first team seen with each ID.
					CreateGlobalBidGroupVM_LeagueTypeGroup userTeamGroup = userTeamGroups.Find(x => x.CALMEDORLeagueTypeGroupID == team.CALMEDORLeagueTypeGroupID);
					if (userTeamGroup == null)
					{
						userTeamGroup = new CreateGlobalBidGroupVM_LeagueTypeGroup(team.CALMEDORLeagueTypeGroupID, team.CALMEDORLeagueTypeGroupName);
						userTeamGroups.Add(userTeamGroup);
					}
					userTeamGroup.UsersTeams.Add(team);
				}
			}
			return userTeamGroups;
		}

		public CreateGlobalBidGroupVM()
		{
			UsersTeams = new List<CreateGlobalBidGroupVM_UsersTeam>();
			FreeAgents = new List<CreateGlobalBidGroupVM_FreeAgent>();
			RosteredPlayers = new List<CreateGlobalBidGroupVM_RosteredPlayer>();
		}
	}

	/// <summary>
	/// Holds one page of free agents, with a total record count and a page number alongside the
	/// list, which starts empty.
	/// </summary>
	public class FilteredFreeAgentsForCreateGlobalBidGroupVM
	{
		public int TotalFreeAgentsRecordCount { get; set; }
		public int PageNumber { get; set; }
		public List<CreateGlobalBidGroupVM_FreeAgent> FreeAgents { get; set; }

		public FilteredFreeAgentsForCreateGlobalBidGroupVM()
		{
			FreeAgents = new List<CreateGlobalBidGroupVM_FreeAgent>();
		}
	}

	/// <summary>
	/// Holds the same page shape for rostered players.
	/// </summary>
	public class FilteredRosteredPlayersForCreateGlobalBidGroupVM
	{
		public int TotalRosteredPlayersRecordCount { get; set; }
		public int PageNumber { get; set; }
		public List<CreateGlobalBidGroupVM_RosteredPlayer> RosteredPlayers { get; set; }

		public FilteredRosteredPlayersForCreateGlobalBidGroupVM()
		{
			RosteredPlayers = new List<CreateGlobalBidGroupVM_RosteredPlayer>();
		}
	}

	/// <summary>
	/// Represents one of the user's league teams. It mixes team details with per-player bidding
	/// state for that league (target bid, free-agent and rostered flags, drop and lock details) and
	/// the proposed league bid groups, which start as an empty list.
	/// </summary>
	public class CreateGlobalBidGroupVM_UsersTeam
	{
		public int LeagueID { get; set; }
		public int CALMEDORLeagueTypeID { get; set; }
		public string CALMEDORLeagueTypeName { get; set; }
		public int CALMEDORLeagueTypeGroupID { get; set; }
		public string CALMEDORLeagueTypeGroupName { get; set; }
		public string LeagueName { get; set; }
		public int TeamID { get; set; }
		public string TeamName { get; set; }
		public int NumInjuredReserves { get; set; }
		public int PlayoffsSeeding { get; set; }
		public int FAABBalance { get; set; }
		public bool DynastyLeague { get; set; }
		public bool OpenRosterSpot { get; set; }
		public int UsersSortOrder { get; set; }

		/// <summary>
		/// Formats as "League (Team)" from the two names.
		/// </summary>
		public string LeagueAndTeamName => $"{LeagueName} ({TeamName})";

		public bool BiddingDisabledForTeam { get; set; }
		public string LeaguePlayerAvailabilityStyle { get; set; }
		public Style LeaguePlayerAvailabilityContainerStyle { get; set; }
		public Style LeaguePlayerAvailabilityFrameStyle { get; set; }
		public Style LeaguePlayerAvailabilityLabelStyle { get; set; }
		public string LeaguePlayerAvailabilityImageSourceFilename { get; set; }
		public int BiddingDisabledForTeamReasonCode { get; set; }
		public string BiddingDisabledForTeamDescription { get; set; }

		/// <summary>
		/// True exactly when bidding is not disabled for the team.
		/// </summary>
		public bool ShowProposedBidGroups => !BiddingDisabledForTeam;

		public int TargetBidAmount { get; set; }
		public string PlayerID { get; set; }
		public string PositionCode { get; set; }
		public bool FreeAgentInLeague { get; set; }
		public bool RosteredByUserInLeague { get; set; }
		public int LastDroppedNFLWeek { get; set; }
		public bool DroppedThisWeek { get; set; }
		public bool DroppedDuringFirstBidGroupProcessing { get; set; }
		public bool PlayerLockedFromBidding { get; set; }
		public int PlayerLockedReasonCode { get; set; }
		public string PlayerLockedReason { get; set; }

		public List<ProposedLeagueBidGroup> ProposedLeagueBidGroups { get; set; }

		public CreateGlobalBidGroupVM_UsersTeam()
		{
			ProposedLeagueBidGroups = new List<ProposedLeagueBidGroup>();
		}
	}

}
