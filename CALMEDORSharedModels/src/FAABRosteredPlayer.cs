/*
 * Rostered-player row for FAAB screens, carrying stats plus bindable bid-group state. Display
 * getters derive a position style, short and full names, and a headshot URL from the stored
 * fields. The style lookup reads Application.Current.Resources. AddedToBidGroup is the only
 * notifying property: it raises its own change and a change for ShowDropButton, which is computed
 * from it.
 */
using System;
using System.ComponentModel;
using Xamarin.Forms;
using System.Runtime.CompilerServices; //Used for SomethingPropertyChanged notification names

namespace CALMEDOR.Shared.Models
{
	public class FAABRosteredPlayer : INotifyPropertyChanged
	{
		public string PlayerID { get; set; } = null!;
		public string LastName { get; set; } = null!;
		public string FirstName { get; set; } = null!;
		public string Position { get; set; } = null!;
		public Style PositionColorStyle
		{
			get
			{

				{
					// Position must be non-null because it is trimmed. Any position other than the
					// six listed, including FLEX and SUPERFLEX, maps to PosColorFLEX.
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
		public string NFLTeam { get; set; } = null!;
		public string NextGameOpponent { get; set; } = null!;
		public string NextGameKickoff { get; set; } = null!;
		public decimal ProjectedFantasyPoints { get; set; }
		public decimal AvgFantasyPoints { get; set; }
		public decimal OwnedPercentage { get; set; }
		public string InjuryStatus { get; set; } = null!;

		public string SportsDataForeignKey { get; set; } = null!;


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


		public string FullName
		{
			get
			{
				// Unlike FAABFreeAgent.FullName, an empty first name falls back to the last name
				// alone instead of leading with a space.
				if (this.Position == "DF")
				{
					return this.FirstName;
				}
				else if (String.IsNullOrEmpty(this.FirstName))
				{
					return this.LastName;
				}
				else { return this.FirstName + " " + this.LastName; }
			}
		}

		public string HeadshotImageUrl
		{
			get
			{
				String playerHeadshotImageURL = SiteSettings.PlayerHeadshotsFolder;

				// "DF" uses the team plus ".png", a missing foreign key gives the bare
				// "anonymous.png", otherwise the folder plus the trimmed key and ".jpg".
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

		private bool addedToBidGroup;
		public bool AddedToBidGroup
		{
			get => addedToBidGroup;
			set
			{
				if (value != addedToBidGroup)
				{
					addedToBidGroup = value;
					NotifyPropertyChanged();
					// ShowDropButton depends on this flag, so bindings to it are refreshed too.
					NotifyPropertyChanged(nameof(ShowDropButton));
				}

			}
		}

		private bool addedToDropList;

		#region PropertyChanged Support
		public event PropertyChangedEventHandler? PropertyChanged;
		/// <summary>
		/// CallerMemberName supplies the property name when no name is passed; the null check skips
		/// raising when there are no subscribers.
		/// </summary>
		private void NotifyPropertyChanged([CallerMemberName] String propertyName = "")
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

			}
		}
		#endregion

		public bool ShowDropButton
		{
			get
			{
				// The drop button shows exactly when the player has not been added to the bid
				// group.
				if (!AddedToBidGroup)
				{
					return true;
				}
				else { return false; }

			}

		}
	}
}
