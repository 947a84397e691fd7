/*
 * Free-agent row for the FAAB add screen: player stats and lock data plus bindable add-button
 * state. Name, headshot, colour and lock-reason getters derive display values from the stored
 * fields. Position styles and the default button style come from Application.Current.Resources, so
 * an instance can only be built while the app's resource dictionary is loaded. AddButtonLabel,
 * AddButtonStyle and AddedToBidGroup raise PropertyChanged only when their value actually changes,
 * through the shared NotifyPropertyChanged helper.
 */
using System;
using System.ComponentModel;
using Xamarin.Forms;
using System.Runtime.CompilerServices; //Used for SomethingPropertyChanged notification names

namespace CALMEDOR.Shared.Models
{
	public class FAABFreeAgent : INotifyPropertyChanged
	{
		public string PlayerID { get; set; } = null!;
		public string LastName { get; set; } = null!;
		public string FirstName { get; set; } = null!;
		public string Position { get; set; } = null!;
		public int PositionRank { get; set; }
		public string NFLTeam { get; set; } = null!;
		public string NextGameOpponent { get; set; } = null!;
		public string NextGameStartTime { get; set; } = null!;
		public decimal ProjectedFantasyPoints { get; set; }
		public decimal AvgFantasyPoints { get; set; }
		public string InjuryStatus { get; set; } = null!;
		public decimal PercentageOwned { get; set; }
		public string SportsDataForeignKey { get; set; } = null!;
		public bool Rookie { get; set; }
		public bool Locked { get; set; }
		public int CALMEDORLockReasonCode { get; set; }
		public string CALMEDORLockGameDay { get; set; } = null!;
		public int LastDroppedNFLWeek { get; set; }

		public string FullName
		{
			get
			{
				// For "DF" rows only FirstName is shown; any LastName is ignored.
				if (this.Position == "DF")
				{
					return this.FirstName;
				}
				else { return this.FirstName + " " + this.LastName; }
			}
		}

        public string FirstInitialAndLastName
		{
			get
			{
				// "DF" returns FirstName; a null or empty first name returns LastName; otherwise
				// first "Xavier" and last "Y" give "X. Y".
				if (this.Position == "DF")
				{
					return this.FirstName;
				}
				else if (String.IsNullOrEmpty(this.FirstName))
				{
					return this.LastName;
				}
				else { return this.FirstName!.Substring(0, 1) + ". " + this.LastName!; }
			}
		}

        public string NameForSorting
		{
			get
			{
				// Last name first, then the first initial, so "Xavier Y" sorts as "Y X". There is
				// no "DF" special case here, unlike the other name getters.
				if (String.IsNullOrEmpty(this.FirstName))
				{
					return this.LastName;
				}
				else { return this.LastName + " " + this.FirstName!.Substring(0, 1); }
			}
		}

		public string HeadshotImageUrl
		{
			get
			{
				String playerHeadshotImageURL = SiteSettings.PlayerHeadshotsFolder;

				// "DF" uses the team plus ".png", no foreign key gives the bare "anonymous.png",
				// otherwise the folder plus the trimmed key and ".jpg".
				if (this.Position == "DF")
				{
					playerHeadshotImageURL = playerHeadshotImageURL + this.NFLTeam!.Trim() + ".png";
				}
				else if (String.IsNullOrEmpty(this.SportsDataForeignKey))
				{
					playerHeadshotImageURL = "anonymous.png";
				}
				else { playerHeadshotImageURL = playerHeadshotImageURL + this.SportsDataForeignKey!.Trim() + ".jpg"; }

				return playerHeadshotImageURL;

			}
		}


		public Style PositionColorStyle
		{
			get
			{

				{
					// Position is trimmed before matching, so it must be non-null. FLEX, SUPERFLEX
					// and any unrecognised value all share the PosColorFLEX style, and "as Style"
					// yields null if a key holds something else.
					switch (this.Position.Trim())
					{
						case "QB":
							return Application.Current.Resources["PosColorQB"] as Style;
						case "RB":
							return Application.Current.Resources["PosColorRB"] as Style;
						case "WR":
							return Application.Current.Resources["PosColorWR"] as Style;
						case "TE":
							return Application.Current.Resources["PosColorTE"] as Style;
						case "PK":
							return Application.Current.Resources["PosColorPK"] as Style;
						case "DF":
							return Application.Current.Resources["PosColorDST"] as Style;
						case "FLEX":
							return Application.Current.Resources["PosColorFLEX"] as Style;
						case "SUPERFLEX":
							return Application.Current.Resources["PosColorFLEX"] as Style;
						default:
							return Application.Current.Resources["PosColorFLEX"] as Style;
					}
				}
			}
		}

		/// <summary>
		/// Read in the field initializer, so constructing an instance touches
		/// Application.Current.Resources.
		/// </summary>
		private Style addButtonStyle = Application.Current.Resources["SetLineupMoveButton"] as Style;
		private string addButtonLabel = string.Empty;

		public string AddButtonLabel
		{
			get => addButtonLabel;
			set
			{
				// The equality check prevents redundant change events when the same label is
				// assigned again.
				if (value != addButtonLabel)
				{
					addButtonLabel = value;
					NotifyPropertyChanged();
				}
			}
		}

		public Style AddButtonStyle
		{
			get => addButtonStyle;
			set
			{
				if (value != addButtonStyle)
				{
					addButtonStyle = value;
					NotifyPropertyChanged();
				}
			}
		}

		private bool addedToBidGroup;
		public bool AddedToBidGroup
		{
			get { return addedToBidGroup; }
			set
			{
				if (value != addedToBidGroup)
				{
					addedToBidGroup = value;
					// ShowAddButton is computed from this flag, so its change is raised as well to
					// refresh bindings on it.
					NotifyPropertyChanged();
					NotifyPropertyChanged(nameof(ShowAddButton));
				}
			}
		}



		public bool ShowAddButton
		{
			get
			{
				// The add button shows only when the player is neither already in the bid group
				// nor locked.
				if (!AddedToBidGroup && !Locked)
				{
					return true;
				}
				else { return false; }
			}

		}

		public bool ShowLockedReason
		{
			get
			{
				if (Locked)
				{
					return true;
				}
				else { return false; }
			}

		}

		public string LockedReason
		{
			get
			{
				string lockedReason = string.Empty;

				if (Locked)
				{

					// Only locked players get a reason, and only for codes 1 to 3; any other code
					// leaves the text empty. For example, code 3 with LastDroppedNFLWeek 7 gives
					// "DROP WK7".
					switch (this.CALMEDORLockReasonCode)
					{
						case 1://STANDARD_NO_ADD_ON_BYE_WEEK_GAME:
							lockedReason = this.CALMEDORLockGameDay;
							break;
						case 2://NO_STANDARD_NO_ADD_IN_PLAYOFFS:
							lockedReason = "N/A";
							break;
						case 3: //STANDARD_CAN_ADD_AFTER_LAST_ARCHIVE_OF_DROPPED_PLAYER:
							lockedReason = "DROP WK" + this.LastDroppedNFLWeek.ToString();
							break;
						default:
							break;
					}
				}
				return lockedReason;
			}

		}

		#region PropertyChanged Support
		public event PropertyChangedEventHandler? PropertyChanged;
		/// <summary>
		/// CallerMemberName fills in the calling property's name when no name is passed. The null
		/// check skips raising when nothing is subscribed.
		/// </summary>
		private void NotifyPropertyChanged([CallerMemberName] String propertyName = "")
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

			}
		}
		#endregion
	}
}
