/*
 * Data models for playoff brackets, playoff leaderboards, a future draft picks board and admin
 * league search results, several of which turn raw fields into display values. PlayoffMatch and
 * FutureDraftPicksCell turn team IDs and numeric cell codes into Xamarin.Forms styles looked up by
 * key in Application.Current.Resources, so those getters rely on a running application holding
 * those keys. FFPCVPLeaderboardItemForMobile receives week points as strings and parses them to
 * decimals, with DisplayWeek choosing the week. FutureDraftPicksSeasonVM raises change
 * notifications so that a bound season tab restyles itself when CurrentlyViewing changes.
 */
using CALMEDOR.Shared.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Xamarin.Forms;





namespace CALMEDOR.Shared.Models
{
	public class LeaguePlayoffsViewModel
	{
		public List<PlayoffMatch> PlayoffsMatches { get; set; }
		public List<FFPCVPLeaderboardItemForMobile> ChampionshipBracketLeaderboard { get; set; }
		public List<FFPCVPLeaderboardItemForMobile> ConsolationBracketLeaderboard { get; set; }

		/// <summary>
		/// Starts every list empty rather than null, so an instance built in code can be filled or
		/// iterated at once.
		/// </summary>
		public LeaguePlayoffsViewModel()
		{
			PlayoffsMatches = new List<PlayoffMatch>();
			ChampionshipBracketLeaderboard = new List<FFPCVPLeaderboardItemForMobile>();
			ConsolationBracketLeaderboard = new List<FFPCVPLeaderboardItemForMobile>();
		}
	}

	public class PlayoffMatch
	{
		public int WeekNumber { get; set; }
		public int MatchNumber { get; set; }
		public int Team1TeamID { get; set; }
		public int Team2TeamID { get; set; }
		public int WinningTeamID { get; set; }
		public int LosingTeamID { get; set; }
		public string Team1TeamName { get; set; }
		public string Team2TeamName { get; set; }
		public string WinningTeamName { get; set; }
		public string LosingTeamName { get; set; }
		public decimal WinningTeamTotalPoints { get; set; }
		public decimal LosingTeamTotalPoints { get; set; }
		public int Team1Seeding { get; set; }
		public int Team2Seeding { get; set; }


		/// <summary>
		/// A WinningTeamID of 0 marks a match with no result yet, so points are shown only once a
		/// winner is set.
		/// </summary>
		public bool DisplayPoints => WinningTeamID != 0;

		/// <summary>
		/// Team 1 gets the winning total only when it is the winner. With teams 5 and 8 and
		/// WinningTeamID 8, this returns LosingTeamTotalPoints. With no winner (0), both teams read
		/// the losing total, which DisplayPoints hides.
		/// </summary>
		public decimal Team1Points
		{
			get
			{
				if (WinningTeamID != Team1TeamID)
				{
					return LosingTeamTotalPoints;
				}
				return WinningTeamTotalPoints;
			}
		}

		public decimal Team2Points
		{
			get
			{
				if (WinningTeamID != Team2TeamID)
				{
					return LosingTeamTotalPoints;
				}
				return WinningTeamTotalPoints;
			}
		}

		/// <summary>
		/// Chooses among three styles: neutral while WinningTeamID is 0, the winner style if team 1
		/// won, and the loser style otherwise.
		/// </summary>
		public Style Team1Style
		{
			get
			{
				if (WinningTeamID == 0)
				{
					return Application.Current.Resources["PlayoffTeamName"] as Style;
				}
				if (WinningTeamID == Team1TeamID)
				{
					return Application.Current.Resources["PlayoffTeamNameWinner"] as Style;
				}
				return Application.Current.Resources["PlayoffTeamNameLoser"] as Style;
			}
		}

		public Style Team2Style
		{
			get
			{
				if (WinningTeamID == 0)
				{
					return Application.Current.Resources["PlayoffTeamName"] as Style;
				}
				if (WinningTeamID == Team2TeamID)
				{
					return Application.Current.Resources["PlayoffTeamNameWinner"] as Style;
				}
				return Application.Current.Resources["PlayoffTeamNameLoser"] as Style;
			}
		}
	}

	public class FFPCVPLeaderboardItemForMobile
	{
		public int LeagueID { get; set; }
		public int TeamID { get; set; }
		public string TeamName { get; set; }
		public bool ExperiencedOwner { get; set; }
		public int DisplayWeek { get; set; }
		/// <summary>
		/// Maps the suffixed JSON names onto shorter property names, and the points arrive as
		/// strings rather than numbers.
		/// </summary>
		[JsonProperty("WK15Points_VPLeagueLeaderboard")]
		public string WK15Points { get; set; }
		[JsonProperty("WK16Points_VPLeagueLeaderboard")]
		public string WK16Points { get; set; }

		[JsonProperty("WK17Points_VPLeagueLeaderboard")]
		public string WK17Points { get; set; }

		[JsonProperty("WK16And17TotalPoints_VPLeagueLeaderboard")]
		public string WK16And17TotalPoints { get; set; }

		/// <summary>
		/// TryParse sets the result to 0 when the string is null or not a number in the current
		/// culture, so bad input reads as 0.
		/// </summary>
		public decimal WK15PointsDecimal
		{
			get
			{
				decimal result = 0.00M;
				decimal.TryParse(WK15Points, out result);
				return result;
			}
		}


		/// <summary>
		/// Picks the single-week string that matches DisplayWeek. For example, DisplayWeek 16 with
		/// WK16Points "23.5" gives 23.5. Any week other than 15, 16 or 17 gives 0.
		/// </summary>
		public decimal WeekPointsDecimal
		{
			get
			{
				decimal result = 0.00M;
				switch (DisplayWeek)
				{
					case 15:
						decimal.TryParse(WK15Points, out result);
						break;
					case 16:
						decimal.TryParse(WK16Points, out result);
						break;
					case 17:
						decimal.TryParse(WK17Points, out result);
						break;
				}
				return result;
			}
		}

		/// <summary>
		/// Week 15 uses its own points as the total, while weeks 16 and 17 both read the combined
		/// 16-and-17 string. Other weeks give 0.
		/// </summary>
		public decimal TotalPointsDecimal
		{
			get
			{
				decimal result = 0.00M;
				switch (DisplayWeek)
				{
					case 15:
						decimal.TryParse(WK15Points, out result);
						break;
					case 16:
						decimal.TryParse(WK16And17TotalPoints, out result);
						break;
					case 17:
						decimal.TryParse(WK16And17TotalPoints, out result);
						break;
				}
				return result;
			}
		}

	}

	public class CALMEDORLeaderboardItem
	{
		public int TeamID { get; set; }
		public string TeamName { get; set; }
	}

	public class FutureDraftPicksVM
	{
		public List<FutureDraftPicksSeasonVM> DraftSeasons { get; set; }

	}





	/// <summary>
	/// One season tab of the draft picks board. NavButtonStyle and NavUnderlineVisible have no
	/// setters and are computed from CurrentlyViewing, so its setter must announce them too, or
	/// bound views keep the old look.
	/// </summary>
	public class FutureDraftPicksSeasonVM : INotifyPropertyChanged
	{
		public int NFLSeason { get; set; }
		public int DraftRounds { get; set; }
		public bool DraftOrderSet { get; set; }
		public List<FutureDraftPicksCell> PickCells { get; set; }
		bool currentlyViewing;
		public bool CurrentlyViewing
		{
			get => currentlyViewing;
			set
			{
				// Skipping unchanged values avoids raising three notifications for no change.
				if (value != currentlyViewing)
				{
					currentlyViewing = value;
					NotifyPropertyChanged();
					NotifyPropertyChanged(nameof(NavButtonStyle));
					NotifyPropertyChanged(nameof(NavUnderlineVisible));
				}
			}
		}

		public Style NavButtonStyle
		{
			get
			{
				if (CurrentlyViewing)
				{
					return (Style)Xamarin.Forms.Application.Current.Resources["LeagueMenuActive"];
				}
				return (Style)Xamarin.Forms.Application.Current.Resources["LeagueMenuInactive"];
			}
		}

		public bool NavUnderlineVisible => CurrentlyViewing;

		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// With no argument, CallerMemberName fills in the caller's name, so the first call in the
		/// setter announces "CurrentlyViewing".
		/// </summary>
		private void NotifyPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}


	}





	public class FutureDraftPicksCell
	{
		public int CellType { get; set; }
		/// <summary>
		/// Codes 1 to 4 select pending, RB, WR and TE frames, and any other value, 0 included,
		/// falls to the QB frame.
		/// </summary>
		public Style CellStyle
		{
			get
			{
				switch (CellType)
				{
					case 1:
						return Xamarin.Forms.Application.Current.Resources["DraftBoardPendingFrame"] as Style;
					case 2:
						return Xamarin.Forms.Application.Current.Resources["DraftBoardRBFrame"] as Style;
					case 3:
						return Xamarin.Forms.Application.Current.Resources["DraftBoardWRFrame"] as Style;
					case 4:
						return Xamarin.Forms.Application.Current.Resources["DraftBoardTEFrame"] as Style;
					default:
						return Xamarin.Forms.Application.Current.Resources["DraftBoardQBFrame"] as Style;
				}
			}
		}

		public string RoundLabel { get; set; }
		public string TeamName { get; set; }
		public List<DraftPickInfo> PickDetail { get; set; }
		public string DraftOrderStatusLabel { get; set; }

		/// <summary>
		/// Each flag compares CellType with one value, so at most one is true, and a code outside 1
		/// to 4 sets none of them.
		/// </summary>
		public bool TeamsListColumnHeaderCell => CellType == 1;

		public bool RoundColumnHeaderCell => CellType == 2;

		public bool TeamRowHeaderCell => CellType == 3;

		public bool PickInformationCell => CellType == 4;

	}

	public class DraftPickInfo
	{
		public string Description { get; set; }
	}

	public class AdminSearchLeague
	{
		public string DbID { get; set; }
		public int LeagueID { get; set; }
		public int CALMEDORLeagueTypeID { get; set; }
		public string CALMEDORLeagueTypeDescription { get; set; }
		public string LeagueName { get; set; }
		public int EntryFee { get; set; }
		public DateTime DraftStartDateTime { get; set; }
		public string LeagueTimeZone { get; set; }
		public bool SlowDraft { get; set; }
		public int DraftPickTimeLimitSS { get; set; }
		public string DraftingMethod { get; set; }
	}


}
