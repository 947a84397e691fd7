/*
 * Flattened row describing one player request within a fantasy team's bid group, along with its
 * league, week, processing outcome and optional drop player; FAABResultsDate collects these per
 * processing date. Apart from stored fields, the type only adds read-only properties that format
 * that data for display: descriptions, short name and label strings, a next-highest-bid line and
 * image URLs. The image URLs are built from folders held on SiteSettings. Several getters call
 * Trim or Substring on string fields, so those fields must be filled before the getters are read.
 */
using System;

namespace CALMEDOR.Communications
{
	public class BidGroupReportItem
	{
		public int LeagueID { get; set; }
		public string LeagueName { get; set; } = null!;
		public int CALMEDORLeagueTypeID { get; set; }
		public string CALMEDORLeagueType { get; set; } = null!;
		public int NFLWeek { get; set; }
		public int BidGroupID { get; set; }
		public DateTime BidGroupCreationDate { get; set; }
		public DateTime ArchiveDateTime { get; set; }
		public string ProcessingDay { get; set; } = null!;
		public bool BidGroupProcessed { get; set; }
		public int FantasyTeamID { get; set; }
		public string FantasyTeamName { get; set; } = null!;
		public string FantasyTeamLogo { get; set; } = null!;

		public string FantasyTeamLogoImageUrl
		{
			get
			{
				// Needs FantasyTeamLogo to be non-null, since Trim is called on it directly; the
				// trimmed name is appended straight to the team logos folder.
				return SiteSettings.TeamLogosFolder + this.FantasyTeamLogo.Trim();
			}
		}

		public string RequestedPlayerID { get; set; } = null!;
		public string RequestedPlayerFirstName { get; set; } = null!;
		public string RequestedPlayerLastName { get; set; } = null!;
		public string RequestedPlayerPositionLabel { get; set; } = null!;
		public string RequestedPlayerNFLTeamLabel { get; set; } = null!;
		public string RequestedPlayerSportsDataForeignKey { get; set; } = null!;
		public int BidAmount { get; set; }
		public bool PrimaryPlayer { get; set; }
		public int RequestedPlayerPriority { get; set; }
		public bool Won { get; set; }
		public bool RequestedPlayerCancelled { get; set; }
		public int RequestedPlayerCancelledReasonCode { get; set; }
		public int RequestedPlayerCancelledBidGroupID { get; set; }
		public int RequestedPlayerValidationFailureCode { get; set; }
		public string RequestedPlayerValidationFailureReason { get; set; } = null!;

		public string RequestedPlayerDescription
		{
			get
			{
				string description = string.Empty;

				// Exact, untrimmed comparison. A "DF" row shows only the team, so team "ABC" gives
				// "ABC DST"; otherwise first "X", last "Y", position "QB" and team "ABC" give "X Y
				// QB (ABC)".
				if (this.RequestedPlayerPositionLabel == "DF")
				{
					description = this.RequestedPlayerNFLTeamLabel + " DST";
				}
				else
				{
					description = this.RequestedPlayerFirstName + " " + this.RequestedPlayerLastName + " "
						+ this.RequestedPlayerPositionLabel + " (" + this.RequestedPlayerNFLTeamLabel + ")";
				}
				return description;
			}
		}

		public string DropPlayerID { get; set; } = null!;
		public string DropPlayer { get; set; } = null!;
		public string DroppedPlayerFirstName { get; set; } = null!;
		public string DroppedPlayerLastName { get; set; } = null!;
		public string DroppedPlayerPositionLabel { get; set; } = null!;
		public string DroppedPlayerNFLTeamLabel { get; set; } = null!;
		public string DroppedPlayerSportsDataForeignKey { get; set; } = null!;

		public string DroppedPlayerDescription
		{
			get
			{
				string description = string.Empty;

				// Null and empty both fall back to the fixed text; any other DropPlayer value is
				// shown as stored.
				if (String.IsNullOrEmpty(this.DropPlayer))
				{
					description = "No Drop Player";
				}
				else { description = this.DropPlayer; }
				return description;
			}
		}

		public int NextHighestBid { get; set; }

		public bool ShowNextHighestBid
		{
			get
			{
				// A bid of zero or less hides the next-highest-bid line.
				return this.NextHighestBid > 0;
			}
		}

		public string NextHighestBidInfo
		{
			get
			{
				// "F0" formats the integer with no decimals, so 25 becomes "Next highest bid:
				// $25".
				return "Next highest bid: $" + this.NextHighestBid.ToString("F0");
			}
		}

		public string RequestedPlayerNFLTeamAndPositionLabel
		{
			get
			{
				// Unlike the dropped-player version below, there is no null-conditional here, so
				// both requested labels must be non-null.
				return this.RequestedPlayerNFLTeamLabel.Trim() + " " + this.RequestedPlayerPositionLabel.Trim();
			}
		}

		public string RequestedFirstInitialAndLastName
		{
			get
			{
				// A null or empty first name yields the last name alone; otherwise first "Xavier"
				// and last "Y" give "X. Y".
				if (String.IsNullOrEmpty(this.RequestedPlayerFirstName))
				{
					return this.RequestedPlayerLastName;
				}
				else { return this.RequestedPlayerFirstName.Substring(0, 1) + ". " + this.RequestedPlayerLastName; }
			}
		}

		public string DroppedPlayerNFLTeamAndPositionLabel
		{
			get
			{
				// The null-conditional applies to both labels, so a null label is left out.
				return this.DroppedPlayerNFLTeamLabel?.Trim() + " " + this.DroppedPlayerPositionLabel?.Trim();
			}
		}

		public string DroppedFirstInitialAndLastName
		{
			get
			{
				// Same rule as the requested player, applied to the dropped player's names.
				if (String.IsNullOrEmpty(this.DroppedPlayerFirstName))
				{
					return this.DroppedPlayerLastName;
				}
				else { return this.DroppedPlayerFirstName.Substring(0, 1) + ". " + this.DroppedPlayerLastName; }
			}
		}

		public string RequestedPlayerHeadshotFileNameAndExtension { get; set; } = null!;

		public string RequestedPlayerHeadshotImageUrl
		{
			get
			{
				String playerHeadshotImageURL = SiteSettings.PlayerHeadshotsFolder;

				// "DF" rows use the team label plus ".png". Rows with no foreign key fall back to
				// the bare name "anonymous.png" with no folder prefix. All other rows use the
				// folder plus the trimmed key and ".jpg".
				if (this.RequestedPlayerPositionLabel == "DF")
				{
					playerHeadshotImageURL = playerHeadshotImageURL + this.RequestedPlayerNFLTeamLabel.Trim() + ".png";
				}
				else if (String.IsNullOrEmpty(this.RequestedPlayerSportsDataForeignKey))
				{
					playerHeadshotImageURL = "anonymous.png";
				}
				else { playerHeadshotImageURL = playerHeadshotImageURL + this.RequestedPlayerSportsDataForeignKey.Trim() + ".jpg"; }

				return playerHeadshotImageURL;
			}
		}

		public string DroppedPlayerHeadshotImageUrl
		{
			get
			{
				String playerHeadshotImageURL = SiteSettings.PlayerHeadshotsFolder;

				// Same three-way choice as RequestedPlayerHeadshotImageUrl, driven by the dropped
				// player's position, team and key.
				if (this.DroppedPlayerPositionLabel == "DF")
				{
					playerHeadshotImageURL = playerHeadshotImageURL + this.DroppedPlayerNFLTeamLabel.Trim() + ".png";
				}
				else if (String.IsNullOrEmpty(this.DroppedPlayerSportsDataForeignKey))
				{
					playerHeadshotImageURL = "anonymous.png";
				}
				else { playerHeadshotImageURL = playerHeadshotImageURL + this.DroppedPlayerSportsDataForeignKey.Trim() + ".jpg"; }

				return playerHeadshotImageURL;
			}
		}
	}
}
