/*
 * Supplies the choices shown while creating a league: league types with their entry fees, and
 * draft speeds. It also holds the result returned after creation and the draft strategy links for
 * a league type or a bot team. The three selectable classes share one pattern: a generated
 * Selected property drives a BorderWidth of 4 or 0, so a bound border highlights the chosen item.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace CALMEDOR.Communications
{

    public partial class PlayerOneLeagueType : ObservableObject
    {
        public int CALMEDORLeagueTypeID { get; set; }
        public string Description { get; set; }
        public string LeagueNameLabel { get; set; }
        public string DescriptionVerbose { get; set; }
        public string RulesPageUrl { get; set; }
        public bool AllowSlimLeagues { get; set; }
        public bool AllowSuperflexLeagues { get; set; }
        public List<PlayerOneEntryFee> EntryFees { get; set; }

        public PlayerOneLeagueType()
        {
            // Starting with an empty list keeps EntryFees non-null for a newly built type.
            EntryFees = new List<PlayerOneEntryFee>();
        }

        /// <summary>
        /// The toolkit's source generator turns this field into a Selected property, which needs
        /// the partial class; setting it also raises a change for BorderWidth so the border
        /// redraws.
        /// </summary>
        [ObservableProperty, NotifyPropertyChangedFor(nameof(BorderWidth))]
        public bool selected;

        public int BorderWidth
        {
            get
            {
                if (Selected)
                    return 4;
                else
                    return 0;
            }
        }

    }

    public partial class PlayerOneEntryFee : ObservableObject
    {
        public int CALMEDORLeagueTypeID { get; set; }
        public int CashLeagueID { get; set; }
        public int EntryFee { get; set; }
        public string FeeDescription { get; set; }

        [ObservableProperty, NotifyPropertyChangedFor(nameof(BorderWidth))]
        public bool selected;

        public int BorderWidth
        {
            get
            {
                if (Selected)
                    return 4;
                else
                    return 0;
            }
        }

    }

    public partial class PlayerOneDraftSpeed : ObservableObject
    {
        public int DraftSpeedSetting { get; set; }
        public string DraftSpeedDescription { get; set; }

        [ObservableProperty, NotifyPropertyChangedFor(nameof(BorderWidth))]
        public bool selected;

        public int BorderWidth
        {
            get
            {
                if (Selected)
                    return 4;
                else
                    return 0;
            }
        }
    }

    /// <summary>
    /// Outcome of a creation request: a status and message for display, the new league and the
    /// assigned draft spot.
    /// </summary>
    public class PlayerOneLeagueCreationReturnValue
    {
        public int ResultCode { get; set; }
        public int LeagueID { get; set; }
        public int PlayerOneDraftSpotAssigned { get; set; }
        public string LTUID { get; set; }
        public bool LeagueCreationResultStatus { get; set; }
        public string LeagueCreationResultMessage { get; set; }
        public string PopupAction { get; set; }
    }

	public class PlayerOneDraftStrategy
	{
        public int CALMEDORLeagueTypeID { get; set;}
        public int DraftStrategyID { get; set; }
	}

    /// <summary>
    /// Binds a draft strategy to a single bot team within one league.
    /// </summary>
    public class PlayerOneDraftStrategyForBot
    {
        public int LeagueID { get; set; }
        public int BotTeamID { get; set; }
        public int DraftStrategyID { get; set; }
    }
}
