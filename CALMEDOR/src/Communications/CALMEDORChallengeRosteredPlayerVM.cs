/*
 * Holds one rostered player for a lineup slot and derives display values from it: a headshot path,
 * a short name and a position colour style taken from the running app's resources. The computed
 * getters read Position, FirstName, LastName, NFLTeamLabel and SportsDataForeignKey on every
 * access, so their results follow the settable properties as they currently stand.
 */
using Microsoft.Maui.Controls;

namespace CALMEDOR.Communications
{
	/// <summary>
	/// Rostered player as used in lineup slots; an open slot holds an empty one (no Position).
	/// </summary>
	public class CALMEDORChallengeRosteredPlayerVM
	{
		private string playerID = string.Empty;

		public string StartingSlot { get; set; }
		public string PlayerID { get; set; }
		public string FirstName { get; set; }
		public string LastName { get; set; }
		public Position Position { get; set; }
		public string PositionLabel { get; set; }
		public string NFLTeamLabel { get; set; }
		public string SportsDataForeignKey { get; set; }
		public int RosterStatus { get; set; }
		public bool Locked { get; set; }
		public decimal ProjectedFantasyPoints { get; set; }

		#region calculated properties
		public string HeadshotImageUrl
		{
			get
			{
				// The headshot folder from SiteSettings is the prefix for both real image paths;
				// the fallback image replaces the prefix rather than being appended to it.
				var headshotImageUrl = SiteSettings.PlayerHeadshotsFolder;
				// An empty or null key yields the fallback image, and this is checked before
				// Position is read. For position code "DF", the trimmed team label is used with
				// .png, e.g. label " XYZ " gives folder + "XYZ.png"; every other position uses the
				// trimmed key with .jpg.
				if (string.IsNullOrEmpty(SportsDataForeignKey))
				{
					headshotImageUrl = "anonymous_player.png";
				}
				else if (this.Position.PositionCode == "DF")
				{
					headshotImageUrl = headshotImageUrl + this.NFLTeamLabel.Trim() + ".png";
				}
				else
				{
					headshotImageUrl = headshotImageUrl + this.SportsDataForeignKey.Trim() + ".jpg";
				}
				return headshotImageUrl;
			}
		}
		public string FirstInitialAndLastName
		{
			get
			{
				// Code "DF" returns FirstName unchanged. Otherwise a missing first name falls back
				// to LastName alone, and a present one is cut to its first letter, e.g. "First"
				// and "Last" give "F. Last".
				if (this.Position?.PositionCode.Trim() == "DF")
				{
					return this.FirstName;
				}
				else if (string.IsNullOrEmpty(this.FirstName))
				{
					return this.LastName;
				}
				else
				{
					return this.FirstName.Substring(0, 1) + ". " + this.LastName;
				}
			}
		}
		public Style PositionColorStyle
		{
			get
			{
				// A null Position falls to the default branch; FLEX, SUPERFLEX and any unlisted
				// code all share the PosColorFLEX style.
				switch (this.Position?.PositionCode.Trim())
				{
					case "QB":
						return (Style)Application.Current.Resources["PosColorQB"];
					case "RB":
						return (Style)Application.Current.Resources["PosColorRB"];
					case "WR":
						return (Style)Application.Current.Resources["PosColorWR"];
					case "TE":
						return (Style)Application.Current.Resources["PosColorTE"];
					case "PK":
						return (Style)Application.Current.Resources["PosColorPK"];
					case "DF":
						return (Style)Application.Current.Resources["PosColorDST"];
					case "FLEX":
						return (Style)Application.Current.Resources["PosColorFLEX"];
					case "SUPERFLEX":
						return (Style)Application.Current.Resources["PosColorFLEX"];
					default:
						return (Style)Application.Current.Resources["PosColorFLEX"];
				}
			}
		}
		public string InjuryStatus { get; set; }
		public string InjuryDescription { get; set; }
		#endregion calculated properties
	}
}
