/*
 * Represents one starting lineup slot whose visibility flags are all derived from the assigned
 * Player. The generated Player property raises change notifications for SlotFilled and every Show
 * flag, so a bound view refreshes them whenever a player is set or cleared. A slot counts as empty
 * when Player is null or has an empty PlayerID.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Maui.Controls;

namespace CALMEDOR.Communications
{
	public partial class StartingLineupSlot : ObservableObject
	{
		#region Regular Properties
		public string SlotLabel { get; set; }
		public string PositionCategoryCode { get; set; }
		public bool FlexPosition { get; set; }
		public List<string> PositionsAllowedAtSlot { get; set; }
		/// <summary>
		/// The toolkit source generator builds a public Player property from this field. Setting
		/// Player, not the field, is what raises the listed notifications.
		/// </summary>
		[ObservableProperty]
		[NotifyPropertyChangedFor(nameof(SlotFilled), nameof(ShowPlayerInfo), nameof(ShowEmptySlotLabel), nameof(ShowLockedImage), nameof(ShowAddButton), nameof(ShowDeleteButton), nameof(ShowPCAddButton), nameof(ShowPCDeleteButton))]
		private CALMEDORChallengeRosteredPlayerVM player;
		public bool PCRostersLocked { get; set; }
		#endregion Regular Properties
		#region Calculated Properties
		public bool SlotFilled
		{
			get
			{
				if (this.Player is not null && !string.IsNullOrEmpty(this.Player.PlayerID))
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}
		public Style PositionSlotButtonStyle
		{
			get
			{
				// SlotLabel is trimmed before matching; FLEX, SUPERFLEX and any unlisted label
				// share the FLEX button style.
				switch (this.SlotLabel.Trim())
				{
					case "QB":
						return (Style)Application.Current.Resources["LineupMoveQBButton"];
					case "RB":
						return (Style)Application.Current.Resources["LineupMoveRBButton"];
					case "WR":
						return (Style)Application.Current.Resources["LineupMoveWRButton"];
					case "TE":
						return (Style)Application.Current.Resources["LineupMoveTEButton"];
					case "PK":
						return (Style)Application.Current.Resources["LineupMovePKButton"];
					case "DST":
						return (Style)Application.Current.Resources["LineupMoveDSTButton"];
					case "FLEX":
						return (Style)Application.Current.Resources["LineupMoveFLEXButton"];
					case "SUPERFLEX":
						return (Style)Application.Current.Resources["LineupMoveFLEXButton"];
					default:
						return (Style)Application.Current.Resources["LineupMoveFLEXButton"];
				}
			}
		}
		public bool ShowPlayerInfo
		{
			get
			{
				if (this.Player is null || string.IsNullOrEmpty(this.Player.PlayerID))
				{
					return false;
				}
				else
				{
					return true;
				}
			}
		}
		public bool ShowEmptySlotLabel
		{
			get
			{
				if (this.Player is null || string.IsNullOrEmpty(this.Player.PlayerID))
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}
		/// <summary>
		/// The lock image shows even when the player's PlayerID is empty; only a null Player hides
		/// it.
		/// </summary>
		public bool ShowLockedImage
		{
			get
			{
				if (this.Player is not null)
				{
					return this.Player.Locked;
				}
				else
				{
					return false;
				}
			}
		}
		public bool ShowAddButton
		{
			get
			{
				if (this.Player is null || string.IsNullOrEmpty(this.Player.PlayerID))
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}
		public bool ShowDeleteButton
		{
			get
			{
				// Delete is offered only for a filled slot whose player is not locked; e.g. a
				// filled, locked slot shows the lock image and no delete button.
				if (this.Player is not null && !string.IsNullOrEmpty(this.Player.PlayerID) && !this.Player.Locked)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}
		public bool ShowPCAddButton
		{
			get
			{
				// PCRostersLocked hides both PC buttons whatever the player. Changing it raises no
				// notification, so it must be set before Player for bound views to reflect it.
				if (this.PCRostersLocked)
				{
					return false;
				}
				if (this.Player is null || string.IsNullOrEmpty(this.Player.PlayerID))
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}
		public bool ShowPCDeleteButton
		{
			get
			{
				if (this.PCRostersLocked)
				{
					return false;
				}

				// A locked player does not hide this button, unlike ShowDeleteButton; only
				// PCRostersLocked does.
				if (this.Player is not null && !string.IsNullOrEmpty(this.Player.PlayerID))
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}
		#endregion Calculated Properties
	}
}
