/*
 * Holds one player's scoreboard row for a team and derives display strings and colours from it.
 * Locked switches the row between game-state and pre-game display: it chooses the status label and
 * the background and text colours. The colour getters also read the running app's theme and
 * resource dictionary. The score strings are built from the home and visitor fields and are blank
 * for a bye.
 */
namespace CALMEDOR.Communications
{
	public class ScoreboardPlayerViewModel
	{
		#region regular properties
		public int TeamID { get; set; }
		public string TeamName { get; set; }
		public string PlayerID { get; set; }
		public string LastName { get; set; }
		public string FirstName { get; set; }
		public string Position { get; set; }
		public string NFLTeam { get; set; }
		public int RosterStatus { get; set; }
		public string NextGameOpponent { get; set; }
		public string NextGameKickoff { get; set; }
		public decimal ProjectedFantasyPoints { get; set; }
		public decimal FantasyPoints { get; set; }
		public string StatsText { get; set; }
		public string GameHomeTeam { get; set; }
		public string GameVisitorTeam { get; set; }
		public int GameHomeTeamScore { get; set; }
		public int GameVisitorScore { get; set; }
		public string GameStatus { get; set; }
		public string GameStatusLabel
		{
			get
			{
				// Once the row is Locked, the live GameStatus is shown; before that, the scheduled
				// GameDay string is shown instead.
				if (this.Locked)
				{
					return this.GameStatus;
				}
				else
				{
					return this.GameDay;
				}
			}
		}
		public string GameDay { get; set; }
		public bool Locked { get; set; }
		public bool InPossession { get; set; }
		public string SportsDataForeignKey { get; set; }
		public string FirstInitialAndLastName { get; set; }
		#endregion regular properties
		#region calculated properties
		public string HeadshotImageUrl
		{
			get
			{
				var headshotImageUrl = SiteSettings.PlayerHeadshotsFolder;
				// The "DF" check runs before the key check, so a DF row uses the team image even
				// with an empty SportsDataForeignKey; other rows with no key get the fallback
				// image.
				if (this.Position == "DF")
				{
					headshotImageUrl = headshotImageUrl + this.NFLTeam.Trim() + ".png";
				}
				else if (string.IsNullOrEmpty(SportsDataForeignKey))
				{
					headshotImageUrl = "anonymous_player.png";
				}
				else
				{
					headshotImageUrl = headshotImageUrl + this.SportsDataForeignKey.Trim() + ".jpg";
				}
				return headshotImageUrl;
			}
		}
		/// <summary>
		/// Appends one space to NFLTeam; a null team yields just " ".
		/// </summary>
		public string NFLTeamFormattedStringTrailingSpace
		{
			get
			{
				string retVal = this.NFLTeam + " ";
				return retVal;
			}
		}
		/// <summary>
		/// Puts one space in front of NFLTeam.
		/// </summary>
		public string NFLTeamFormattedStringLeadingSpace
		{
			get
			{
				string retVal = " " + this.NFLTeam;
				return retVal;
			}
		}
		public string MatchScoreAndStateFormattedString
		{
			get
			{
				// The visitor field is compared with "bye" in lower case, and a bye returns an
				// empty string. Otherwise the result looks like "AAA 21  BBB 14 Final", with two
				// spaces between the two sides.
				if (this.GameVisitorTeam.ToLower() == "bye")
				{
					return string.Empty;
				}
				else
				{
					return this.GameHomeTeam + " " + GameHomeTeamScore.ToString() + "  " + GameVisitorTeam + " " + GameVisitorScore.ToString() + " " + GameStatus;
				}
			}
		}
		public Microsoft.Maui.Graphics.Color GameStatusColor
		{
			get
			{
				// Unlocked rows get a transparent background. Locked rows pick the completed
				// colour or the in-game colour depending on whether GameStatus reads "final" in
				// any case. The Dark variant is used when the app's requested theme is dark.
				if (this.Locked)
				{
					if (this.GameStatus.ToLower() == "final")
					{
						if (Microsoft.Maui.Controls.Application.Current.RequestedTheme == Microsoft.Maui.ApplicationModel.AppTheme.Dark)
						{
							return (Microsoft.Maui.Graphics.Color)Microsoft.Maui.Controls.Application.Current.Resources["ScoreboardCompletedPlayerDark"];
						}
						else
						{
							return (Microsoft.Maui.Graphics.Color)Microsoft.Maui.Controls.Application.Current.Resources["ScoreboardCompletedPlayer"];
						}
					}
					else
					{
						if (Microsoft.Maui.Controls.Application.Current.RequestedTheme == Microsoft.Maui.ApplicationModel.AppTheme.Dark)
						{
							return (Microsoft.Maui.Graphics.Color)Microsoft.Maui.Controls.Application.Current.Resources["ScoreboardInGamePlayerDark"];
						}
						else
						{
							return (Microsoft.Maui.Graphics.Color)Microsoft.Maui.Controls.Application.Current.Resources["ScoreboardInGamePlayer"];
						}
					}
				}
				else
				{
					return Microsoft.Maui.Graphics.Colors.Transparent;
				}
			}
		}
		public Microsoft.Maui.Graphics.Color GameStatusTextColor
		{
			get
			{
				// Branches the same way as GameStatusColor, except that unlocked rows get a
				// theme-dependent pre-game font colour instead of transparent.
				if (this.Locked)
				{
					if (this.GameStatus.ToLower() == "final")
					{
						if (Microsoft.Maui.Controls.Application.Current.RequestedTheme == Microsoft.Maui.ApplicationModel.AppTheme.Dark)
						{
							return (Microsoft.Maui.Graphics.Color)Microsoft.Maui.Controls.Application.Current.Resources["ScoreboardCompletedPlayerFontDark"];
						}
						else
						{
							return (Microsoft.Maui.Graphics.Color)Microsoft.Maui.Controls.Application.Current.Resources["ScoreboardCompletedPlayerFont"];
						}
					}
					else
					{
						if (Microsoft.Maui.Controls.Application.Current.RequestedTheme == Microsoft.Maui.ApplicationModel.AppTheme.Dark)
						{
							return (Microsoft.Maui.Graphics.Color)Microsoft.Maui.Controls.Application.Current.Resources["ScoreboardInGamePlayerFontDark"];
						}
						else
						{
							return (Microsoft.Maui.Graphics.Color)Microsoft.Maui.Controls.Application.Current.Resources["ScoreboardInGamePlayerFont"];
						}
					}
				}
				else
				{
					if (Microsoft.Maui.Controls.Application.Current.RequestedTheme == Microsoft.Maui.ApplicationModel.AppTheme.Dark)
					{
						return (Microsoft.Maui.Graphics.Color)Microsoft.Maui.Controls.Application.Current.Resources["ScoreboardPreGamePlayerFontDark"];
					}
					else
					{
						return (Microsoft.Maui.Graphics.Color)Microsoft.Maui.Controls.Application.Current.Resources["ScoreboardPreGamePlayerFont"];
					}
				}
			}
		}
		public Microsoft.Maui.Graphics.Color InPossessionColor
		{
			get
			{
				// Both Locked branches return the same pair of resources, so the result depends
				// only on InPossession.
				if (this.Locked)
				{
					if (this.InPossession)
					{
						return (Microsoft.Maui.Graphics.Color)Microsoft.Maui.Controls.Application.Current.Resources["SEA-Secondary"];
					}
					else
					{
						return (Microsoft.Maui.Graphics.Color)Microsoft.Maui.Controls.Application.Current.Resources["WAS-Secondary"];
					}
				}
				else
				{
					if (this.InPossession)
					{
						return (Microsoft.Maui.Graphics.Color)Microsoft.Maui.Controls.Application.Current.Resources["SEA-Secondary"];
					}
					else
					{
						return (Microsoft.Maui.Graphics.Color)Microsoft.Maui.Controls.Application.Current.Resources["WAS-Secondary"];
					}
				}
			}
		}
		public string MatchScoreFormattedString
		{
			get
			{
				// Same as MatchScoreAndStateFormattedString without the trailing status, e.g. "AAA
				// 21  BBB 14".
				if (this.GameVisitorTeam.ToLower() == "bye")
				{
					return string.Empty;
				}
				else
				{
					return this.GameHomeTeam + " " + GameHomeTeamScore.ToString() + "  " + GameVisitorTeam + " " + GameVisitorScore.ToString();
				}
			}
		}
		#endregion calculated properties
		#region constructor
		public ScoreboardPlayerViewModel()
		{
			// PlayerID starts empty instead of null; the other strings stay null until they are
			// set.
			this.PlayerID = string.Empty;
		}
		#endregion constructor
	}
}
