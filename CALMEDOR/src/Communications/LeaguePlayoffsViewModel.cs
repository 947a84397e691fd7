/*
 * Holds a league's playoff matches and its championship and consolation leaderboards, and the
 * constructor creates all three lists empty. Each match derives its display values from
 * WinningTeamID: whether points show, each side's points, and a style for each team name looked up
 * in the running app's resources.
 */
using Microsoft.Maui.Controls;

namespace CALMEDOR.Communications
{
	public class LeaguePlayoffsViewModel
	{
		public List<PlayoffMatch> PlayoffsMatches { get; set; }
		public List<FFPCVPLeaderboardItemForMobile> ChampionshipBracketLeaderboard { get; set; }
		public List<FFPCVPLeaderboardItemForMobile> ConsolationBracketLeaderboard { get; set; }
		public LeaguePlayoffsViewModel()
		{
			this.PlayoffsMatches = new List<PlayoffMatch>();
			this.ChampionshipBracketLeaderboard = new List<FFPCVPLeaderboardItemForMobile>();
			this.ConsolationBracketLeaderboard = new List<FFPCVPLeaderboardItemForMobile>();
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

		//Calculated properties for the UI
		public bool DisplayPoints
		{
			get
			{
				// A WinningTeamID of 0 marks an undecided match, so points stay hidden until a
				// winner is set.
				if (this.WinningTeamID != 0)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}
		public decimal Team1Points
		{
			get
			{
				// Any team that is not the winner gets the losing total; e.g. with WinningTeamID 0
				// and Team1TeamID 7, Team1Points returns LosingTeamTotalPoints.
				if (this.WinningTeamID != this.Team1TeamID)
				{
					return this.LosingTeamTotalPoints;
				}
				else
				{
					return this.WinningTeamTotalPoints;
				}
			}
		}
		public decimal Team2Points
		{
			get
			{
				// Mirrors Team1Points for the second team, comparing against Team2TeamID.
				if (this.WinningTeamID != this.Team2TeamID)
				{
					return this.LosingTeamTotalPoints;
				}
				else
				{
					return this.WinningTeamTotalPoints;
				}
			}
		}
		public Style Team1Style
		{
			get
			{
				// Undecided matches get the neutral style before the winner check runs, so no team
				// is styled as the loser while WinningTeamID is 0.
				if (this.WinningTeamID == 0)
				{
					return Application.Current.Resources["PlayoffTeamName"] as Style;
				}
				else if (this.WinningTeamID == this.Team1TeamID)
				{
					return Application.Current.Resources["PlayoffTeamNameWinner"] as Style;
				}
				else
				{
					return Application.Current.Resources["PlayoffTeamNameLoser"] as Style;
				}
			}
		}
		public Style Team2Style
		{
			get
			{
				if (this.WinningTeamID == 0)
				{
					return Application.Current.Resources["PlayoffTeamName"] as Style;
				}
				else if (this.WinningTeamID == this.Team2TeamID)
				{
					return Application.Current.Resources["PlayoffTeamNameWinner"] as Style;
				}
				else
				{
					return Application.Current.Resources["PlayoffTeamNameLoser"] as Style;
				}
			}
		}
	}
}
