namespace CALMEDOR.Communications
{
	/// <summary>
	/// Weekly lineup setup: slots, a paged player pool and the team roster.
	/// </summary>
	public class WeeklyContestConfigurationVM
	{
		public int LeagueID { get; set; }
		public string DbID { get; set; }
		public string LeagueName { get; set; }
		public int CALMEDORLeagueTypeID { get; set; }
		public bool SlimRosterFormat { get; set; }
		public int RosterCompositionTemplateID { get; set; }
		public int StartingLineupAllocationTemplateID { get; set; }
		public int StartWeek { get; set; }
		public bool OtherTeamsForRosterImportExport { get; set; }
		public List<StartingLineupSlot> StartingLineupSlots { get; set; }
		public PlayerSearchPagedResult PlayerPoolPaged { get; set; }
		public List<CALMEDORChallengeRosteredPlayerVM> TeamRoster { get; set; }

		#region constructor
		public WeeklyContestConfigurationVM()
		{
			this.StartingLineupSlots = new List<StartingLineupSlot>();
			this.PlayerPoolPaged = new PlayerSearchPagedResult();
			this.TeamRoster = new List<CALMEDORChallengeRosteredPlayerVM>();
		}
		#endregion constructor

		#region methods
		/// <summary>
		/// Every slot is reset to an empty player first, so later placement sees no stale players
		/// and Player is never null.
		/// </summary>
		public void FillRosteredPlayersInStartingSlots()
		{
			foreach (StartingLineupSlot slot in this.StartingLineupSlots)
			{
				slot.Player = new CALMEDORChallengeRosteredPlayerVM();
			}
			// Roster order matters: earlier players claim slots first.
			foreach (CALMEDORChallengeRosteredPlayerVM player in this.TeamRoster)
			{
				this.InsertPlayerIntoEmptyStartingLineupSlot(player);
			}
		}
		public void InsertPlayerIntoEmptyStartingLineupSlot(CALMEDORChallengeRosteredPlayerVM player)
		{
			//Handle specific flex entries, if any exist
			var playerPlaced = false;
			// Only players with RosterStatus 1 and a stored StartingSlot keep a saved slot;
			// StartingSlot must not be null here.
			if (player.RosterStatus == (int)RosterStatus.STARTING_LINEUP && player.StartingSlot.Trim() != "")
			{
				//See if entry has a FLEX designation, if so place it or fill it with the appropriate player, if it exists.
				if (player.StartingSlot.ToUpper() == "RBWRTE")
				{
					foreach (StartingLineupSlot slotInfo in this.StartingLineupSlots)
					{
						if (slotInfo.FlexPosition && string.IsNullOrEmpty(slotInfo.Player.PlayerID))
						{
							if (slotInfo.PositionsAllowedAtSlot.Exists(p => p == player.Position.PositionCode))
							{
								playerPlaced = true;
								slotInfo.Player = player;
								break;
							}
						}
					}
				}
				else
				{
					// Other saved slots take the first unfilled dedicated slot for the position;
					// flex slots are never used on this path.
					if (this.StartingLineupSlots.Exists(slot => slot.FlexPosition == false && slot.PositionCategoryCode == player.Position.PositionCode && slot.SlotFilled == false))
					{
						// First cannot fail after Exists with the same test, so the null check
						// never triggers.
						StartingLineupSlot? positionSlot = this.StartingLineupSlots.First(slot => slot.FlexPosition == false && slot.PositionCategoryCode == player.Position.PositionCode && slot.SlotFilled == false);
						if (positionSlot is not null)
						{
							playerPlaced = true;
							positionSlot.Player = player;
						}
					}
				}
			}
			//If position slot doesn't exist (or wasn't filled) but is open (not filled, not a locked slot), put it in there, otherwise, put it in the first open flex instead
			if (!playerPlaced)
			{
				if (this.StartingLineupSlots.Exists(slot => slot.FlexPosition == false && slot.PositionCategoryCode == player.Position.PositionCode && slot.SlotFilled == false))
				{
					StartingLineupSlot? positionSlot = this.StartingLineupSlots.First(slot => slot.FlexPosition == false && slot.PositionCategoryCode == player.Position.PositionCode && slot.SlotFilled == false);
					if (positionSlot is not null)
					{
						positionSlot.Player = player;
					}
				}
				//Should be careful to make sure "FLEX" opens are after their dedicated position open. Otherwise you'll end up with
				//weird spills where you put someone in the starter spot and they end up in the flex spot. Ordering "FLEX" positions
				//after others solves this.
				else
				{
					foreach (StartingLineupSlot slotInfo in this.StartingLineupSlots)
					{
						if (slotInfo.FlexPosition && string.IsNullOrEmpty(slotInfo.Player.PlayerID))
						{
							if (slotInfo.PositionsAllowedAtSlot.Exists(p => p == player.Position.PositionCode))
							{
								slotInfo.Player = player;
								break;
							}
						}
					}
				}
			}
		}
		#endregion methods
	}

	public class Position
	{
		public string PositionCode { get; set; }
		public string PositionLabel { get; set; }
	}
}
