using CALMEDOR.Services;
using CALMEDOR.Shared.Models;
using CALMEDOR.Views;
using MvvmHelpers;
using MvvmHelpers.Commands;
using Rg.Plugins.Popup.Services;
using Syncfusion.ListView.XForms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Command = MvvmHelpers.Commands.Command;

namespace CALMEDOR.ViewModels
{
    /// <summary>
    /// Shell copies the LeagueID query parameter into the property of the same name during
    /// navigation. Appearing uses it for the first DraftRoomVM fetch and the draft board address,
    /// and the settings actions send it, while most later calls read DraftRoomVM.LeagueID instead.
    /// </summary>
    [QueryProperty(nameof(LeagueID), nameof(LeagueID))]
    public class DraftRoomAdminModeViewModel : ViewModelBase
    {
        #region Private Fields

        /// <summary>
        /// Decides which path Appearing takes: true runs the full load, false only restarts the
        /// timers. Appearing clears it before its first await. The settings actions set it back to
        /// true before calling Appearing, and a load that fails before draftRoomVMPopulated is set
        /// restores it so the next appearance retries the full load.
        /// </summary>
        public bool firstLoad = true;
        /// <summary>
        /// Backs DraftBoardIsBusy. OnNavigating sets it true and OnNavigatingCompleted sets it
        /// false, so the board's busy indicator follows web view navigation.
        /// </summary>
        public bool draftBoardIsBusy = false;

        /// <summary>
        /// Each Device.StartTimer callback in setupTimerFunctions returns this value, so setting it
        /// false in Disappearing stops both polling timers at their next tick rather than at once.
        /// Appearing sets it true only after a successful full load or on a return visit. If the
        /// very first load fails, the field is still false, so each timer fires once and then
        /// stops.
        /// </summary>
        private bool keepRunningTimerFunctions = false;

        // Network Connectivity
        private bool networkConnectionFound = false;

        // I update the DraftState once each second.
        // This indicates if I am done updating it, if it takes
        // more than 1 second to update (ish) it will not
        // start another data pull and will just return
        public bool DraftStateUpdating = false;

        // I make sure I only send an alert on a total for a position being at max once.
        // Once that boolean is true I tell it not to send the message even though
        // some conditions continue to be met.
        private bool fifteenSecondWarningPlayed = false;

        // I pop this up once while paused and then set this to true until it is resumed or something.
        // This gets back set to false each time it resumes or is unpaused for overnight pause.
        private bool showingPausedModal = false;

        // Indicates if I am playing a pick is in audio message.
        private bool soundPlaying = false;

        /// <summary>
        /// Set true at the end of a successful full load in Appearing. Until then
        /// updatePickInformationForUser only blanks PicksAwayMessage. The catch block in Appearing
        /// also reads this flag to decide whether the next appearance should redo the full load.
        /// </summary>
        private bool draftRoomVMPopulated = false;

        private bool onAutoDraft;

        /// <summary>
        /// Re-entrancy flag for updateRunningDraft, which is async void and is started by every
        /// one-second poll. A pass that is still awaiting a web call or the paused popup keeps this
        /// true, so later polls skip updateRunningDraft entirely. Its finally block clears the flag
        /// even if the pass throws.
        /// </summary>
        public bool updateRunningDraftMethodInProgress = false;

        // This is "true" if the "Draft" button is showing
        bool showDraftButton;

        // When this is set to true I display the warning label that the positions selected have 0 available
        private bool showPositionsAtMaxMessage = false;

        // This is the message to notify the user that they have drafted the max on the position(s)
        private string positionsAtMaxMessage;

        /// <summary>
        /// Selects what the combined Rank/ADP column shows: 1 means ADP and 2 means Rank. It starts
        /// at 0, so the first SwitchBetweenRankAndADPColumn call takes its else branch and lands on
        /// 1 (ADP). SortByColumn maps the combined header to Rank for any value other than 1,
        /// including that initial 0.
        /// </summary>
        private int rankADPColumnMode;

        /// <summary>
        /// SwitchBetweenRankAndADPColumn sets this together with showRankColumnForAvailablePlayers
        /// to opposite values, so after any switch exactly one of the two columns is visible.
        /// </summary>
        private bool showADPColumnForAvailablePlayers;

        private bool showRankColumnForAvailablePlayers;

        private int autoDraftRowHeight;

        /// <summary>
        /// Holds the mode the button would switch to, which is the opposite of rankADPColumnHeader.
        /// With the Rank column showing, the button reads ADP and the header reads RANK.
        /// </summary>
        private string switchBetweenRankAndADPButtonLabel;

        private string rankADPColumnHeader;

        // Main Menu Grids (each hold a menu item)
        public bool busyGridIsVisible;
        /// <summary>
        /// Backing fields for the content grids. ShowBusyPanel and each Show* menu method set
        /// exactly one of these, the busy grid included, to true and the rest to false.
        /// </summary>
        public bool playersGridIsVisible;
        public bool queueGridIsVisible;
        public bool picksGridIsVisible;
        public bool boardGridIsVisible;
        public bool chatGridIsVisible;

        // The styles for each menu item when active
        Style playersMenuStyle;
        /// <summary>
        /// ShowBusyPanel and the Show* methods set these menu underline styles. The selected item
        /// gets DraftRoomMenuButtonsUnderlineActive and the others get
        /// DraftRoomMenuButtonsUnderlineInactive; while the busy panel shows, every item is
        /// inactive.
        /// </summary>
        Style queueMenuStyle;
        Style picksMenuStyle;
        Style boardMenuStyle;
        Style chatMenuStyle;

        // The styles for each item label when active
        Style playersMenuButtonStyle;
        /// <summary>
        /// The label styles follow the same rule, using DraftRoomMenuBarLabelActive for the
        /// selected item and DraftRoomMenuBarLabelInactive for the others.
        /// </summary>
        Style queueMenuButtonStyle;
        Style picksMenuButtonStyle;
        Style boardMenuButtonStyle;
        Style chatMenuButtonStyle;

        // The style for the background when the user is on the clock
        Style userOnClockStyle;

        // The menu icons used to indicate the current active option
        private ImageSource playersMenuImageSource;
        /// <summary>
        /// The Show* methods swap each icon between its _active and _inactive image file. Exactly
        /// one menu icon looks active, except while the busy panel is shown.
        /// </summary>
        private ImageSource queueMenuImageSource;
        private ImageSource picksMenuImageSource;
        private ImageSource boardMenuImageSource;
        private ImageSource chatMenuImageSource;

        // All the players the user can choose to draft. Each property here represents a column that
        // the user can choose to sort by...
        List<DraftRankedPlayerViewModel> filteredPlayerPool;

        // This holds all the players in the team's queue
        IEnumerable<QueuedPlayerForMobile> teamDraftQueue;

        // This info is used to sort the player pool and binds to the available player's header
        string sortColumn;
        /// <summary>
        /// Holds either asc or desc, and together with sortColumn picks the comparer branch in
        /// getFilteredPlayerPool. SortByColumn flips it when the same column is tapped again, and
        /// SwitchBetweenRankAndADPColumn resets it to asc.
        /// </summary>
        string sortOrder;

        // This holds the team rosters settings so that I can answer questions like...
        // Does the draftRoom require me to draft anyone at TE to meet minimum?
        List<TeamRosterComposition> TeamRosterSettings;

        // The View Model used to display the main user interface
        DraftRoomViewModelForMobile draftRoomVM;

        // These are the values shown to then left and right of the draft clock name section.
        string pickClock;
        /// <summary>
        /// The ShowDraftButton setter writes DraftClockColor as a hex string: red while the draft
        /// button shows and white otherwise. The three *Info strings form the on-the-clock banner.
        /// updateRunningDraft fills it with status, pick number and team, while the waiting and
        /// complete setups leave only a status word and blank the other two.
        /// </summary>
        string draftClockColor;
        string draftRoomTitle;
        string picksAwayMessage;
        string pickStatusInfo;
        string pickClockInfo;
        string pickTeamInfo;

        // This string is bound to the player's search input text element on the player pool section of the ui
        string playerSearchText;

        // When filtered by a position I filter the player pool to include only the set of players
        // that play the selected position. The values can be "qb", "rb", "wr", "te", "k", "df"
        string playerPositionFilter;

        // The source url for the draft board webview
        private string draftBoardSourceUrl;

        /// <summary>
        /// Set to 12 for the Starts When Full text and to 10 for the countdown. updatePickClock
        /// never changes it, so a running draft keeps whichever size was set last.
        /// </summary>
        private double pickClockFontSize;

        private bool showTurnOffAutoDraftButton;

        /// <summary>
        /// Only FilterByRookies toggles this flag. When it is true, getFilteredPlayerPool drops
        /// every player whose Rookie flag is false, in addition to the position filter.
        /// </summary>
        bool rookiesOnly;

        // Used to keep my redraw logic thread safe
        // These prevent a redraw if one is already in process
        bool queueRedrawInProgress = false;
        /// <summary>
        /// QueueDragging sets this from drag start until drop. While either flag is true,
        /// updateUIForTeamDraftQueue returns without touching DraftQueue, so a poll-driven redraw
        /// cannot replace the list in the middle of a drag. queueRedrawInProgress also makes
        /// QueueDragging ignore drag events while a redraw runs.
        /// </summary>
        bool queueDraggingInProgress = false;

        // Manages the appearing and disappearing of the player search panel
        private bool showSearchPanel;

        // This is set to 0 or until I want to display the search panel view.
        int searchPanelHeight;

        // Users choose this by clicking on the autodraft button when clock is off the user
        private int usersAutoDraftState = 0;

        /// <summary>
        /// When false, refreshChatMessages removes TeamIsOnline and TeamIsOffline messages before
        /// replacing the list. The flag is read on every refresh, so a change applies on the next
        /// chat fetch.
        /// </summary>
        private bool showEnterExitMessages = false;

        // What is displayed in the picks panel is changed synced with these controls. The ShowRostersPanel / ShowDraftHistoryPanel
        // is bound to an isvisible property.
        private bool rostersUnderlineVisible;
        /// <summary>
        /// Paired flags for the picks panel. ShowTeamRosters and ShowDraftHistory set one underline
        /// and one panel true and the other pair false, and record the choice in PicksPanelMode.
        /// </summary>
        private bool draftHistoryUnderlineVisible;
        private bool showRostersPanel;
        private bool showDraftHistoryPanel;

        // Grid active styles
        private Style searchFrameStyle;
        /// <summary>
        /// FilterBySearch gives SearchIconStyle and SearchIconWhiteStyle opposite VisibleButton and
        /// InvisibleButton styles, so only one of the two search icons is drawn at a time.
        /// </summary>
        private Style searchIconStyle;
        private Style searchIconWhiteStyle;
        private Style allPositionsFrameStyle;
        private Style qbFrameStyle;
        private Style rbFrameStyle;
        private Style wrFrameStyle;
        private Style teFrameStyle;
        private Style flexFrameStyle;
        private Style kFrameStyle;
        private Style dstFrameStyle;
        private Style rookiesOnlyFrameStyle;

        // Grid label active styles
        private Style allPositionsLabelStyle;
        /// <summary>
        /// Label styles for the position filter strip. The selected position gets
        /// DraftRoomPosFilterPosActive and every other position gets DraftRoomPosFilterPos.
        /// </summary>
        private Style qbLabelStyle;
        private Style rbLabelStyle;
        private Style wrLabelStyle;
        private Style teLabelStyle;
        private Style flexLabelStyle;
        private Style kLabelStyle;
        private Style dstLabelStyle;
        private Style rookiesOnlyLabelStyle;

        // Grid Active Border Styles (Set the Main Frame to dark and these to red when positions are in focus)
        private Style allPositionsDraftPosBorderFrameStyle;
        /// <summary>
        /// Border styles for the same strip; the selected position's border uses
        /// DraftRoomPosFilterBorderActive. Only FilterByRookies sets the rookies entries, so the
        /// rookie toggle keeps its look when the position filter changes.
        /// </summary>
        private Style qbDraftPosBorderFrameStyle;
        private Style rbDraftPosBorderFrameStyle;
        private Style wrDraftPosBorderFrameStyle;
        private Style teDraftPosBorderFrameStyle;
        private Style flexDraftPosBorderFrameStyle;
        private Style kDraftPosBorderFrameStyle;
        private Style dstDraftPosBorderFrameStyle;
        private Style rookiesOnlyDraftPosBorderFrameStyle;

        // The roster and Draft History Section
        private Style rostersButtonStyle;
        /// <summary>
        /// ShowTeamRosters and ShowDraftHistory set these two styles. The chosen one gets
        /// TransparentNavLinkButtonActive and the other gets TransparentNavLinkButtonLightInactive.
        /// </summary>
        private Style draftHistoryButtonStyle;

        // Draft Roster section tracking
        // Drafted Column
        private string draftedQB;
        /// <summary>
        /// Drafted counts per position, stored as text.
        /// updateUIForRosterPositionsDraftedByUsersTeam writes them from PlayersDrafted, and only
        /// QB, RB, WR and TE have fields.
        /// </summary>
        private string draftedRB;
        private string draftedWR;
        private string draftedTE;

        // Start Column
        private string startingSlotsQB;
        /// <summary>
        /// Starting slot counts as text, written by the same switch from StartingSlots.
        /// </summary>
        private string startingSlotsRB;
        private string startingSlotsWR;
        private string startingSlotsTE;

        // chat message entered by user
        private string chatMessage;

        // The team whos roster is on display.
        Team rosterViewteam;

        #endregion


        #region Public Properties

        // This is supplied by the route request (see class attribute)
        // You pass in a leagueID so I know what data to display.
        public int LeagueID { get; set; }

        // This means I am waiting for the page to load for the first time and
        // have not populated anything yet. When in this state I want to show
        // the busy indicator until the first pass is done. When it's done this
        // will be set to false. Users will only see the busy indicator if
        // they first arrive before draft start.
        bool InLoadupPhase { get; set; } = true;

        // Holds the main view enum value
        int PlayerViewMode { get; set; } = 1;  // This is used to determine which grid is in focus...

        // When in the picks view this is used to determine if the user is sorting by team rosters or draft history...
        int PicksPanelMode { get; set; } = 1;

        // When this changes I want to update the background to reveal who is on the clock...
        int PreviousTeamOnClock { get; set; } = 0;

        // Used to update the DraftOrderCells when this changes...
        int UIDraftState { get; set; } = -99;

        // I rebuild the draft order list when
        // any of these values change
        int UIDraftRound { get; set; } = -99;
        /// <summary>
        /// Together with UIDraftState, these hold the round and pick this view last processed. They
        /// start at -99, so a server round or pick that differs makes the first running pass run
        /// the pick-change refresh. updateRunningDraft and setupUIForCompletedDraft overwrite them
        /// at the end of each pass.
        /// </summary>
        int UIDraftRoundPick { get; set; } = -99;

        /// <summary>
        /// updateRunningDraft compares this with DraftStateInfo.LastDraftOrderUpdateCounter. While
        /// the two differ and no other draft order fetch is in flight, that pass refetches the
        /// draft order.
        /// </summary>
        int UILastDraftOrderUpdateCounter { get; set; } = -99; // This is supposed to increment when any changes to the draft order are made.

        /// <summary>
        /// Passed to GetRecentDraftRoomEvents as the point to read after. applyDraftRoomEvents
        /// advances it to the ID of the last event returned, so the next request starts after the
        /// events already applied. The first request starts from -1.
        /// </summary>
        int UILastDraftRoomEventID { get; set; } = -1;

        /// <summary>
        /// updateDraftOrderData writes this from the draft order model on every draft order fetch.
        /// </summary>
        int NumberOfPicksUntilUsersTeamOnClock { get; set; } = 0; // I use this to highlight the user's picks cell on the draft board

        /// <summary>
        /// Guards the event fetch in updateRunningDraft so two passes cannot apply the same events.
        /// updateRunningDraft clears it after the fetch, and applyDraftRoomEvents clears it as
        /// well.
        /// </summary>
        bool UpdatingRecentEvents { get; set; } = false;

        /// <summary>
        /// Shared by Appearing, setupUIForCompletedDraft and the two draft order fetches in
        /// updateRunningDraft, so only one GetDraftOrderVMForDraftRoom call is outstanding at a
        /// time. A fetch that finds the flag set is skipped, not deferred.
        /// </summary>
        bool UpdatingDraftOrder { get; set; } = false;

        private List<Team> leagueTeams { get; set; } = null;

        public ObservableRangeCollection<QueuedPlayerForMobile> draftQueue { get; set; } = null;

        // True if I must fill a position to meet the minimum requirement on the user's team.
        // This is get's set to false as soon as they meet the roster minimum for that position
        bool PositionsRequireImmediateFillingToMeetMinimumRequirements { get; set; }

        /// <summary>
        /// Bound collections that are refilled wholesale with ReplaceRange, or with Clear and
        /// AddRange for LeagueTeams, rather than edited row by row.
        /// </summary>
        public ObservableRangeCollection<Team> LeagueTeams { get; set; }
        public ObservableRangeCollection<DraftOrderCell> DraftOrderCells { get; set; }
        public ObservableRangeCollection<DraftRankedPlayerViewModel> FilteredPlayerPool { get; set; }
        public ObservableRangeCollection<QueuedPlayerForMobile> DraftQueue { get; set; }
        public ObservableRangeCollection<DraftRoomMobileVM_DraftedPlayer> TeamRoster { get; set; }
        public ObservableRangeCollection<DraftPickForMobile> DraftHistory { get; set; }
        public ObservableRangeCollection<DraftRoomMobileVM_ChatMessage> ChatMessages { get; set; }
        public ObservableRangeCollection<RosterPositionDrafted> TeamRosterPositionSummary { get; set; }

        public bool NetworkConnectionFound
        {
            get => networkConnectionFound;
            set
            {
                SetProperty(ref networkConnectionFound, value);
                // NetworkConnectionNotFound has no setter and is derived from the same field, so
                // this setter raises it by name to keep both bindings in step.
                OnPropertyChanged("NetworkConnectionNotFound");
            }
        }

        public bool NetworkConnectionNotFound
        {
            // The computed inverse of networkConnectionFound. Its binding only updates when the
            // NetworkConnectionFound setter raises its name.
            get => !networkConnectionFound;            
        }

        public DraftRoomViewModelForMobile DraftRoomVM
        {
            get => draftRoomVM;
            set
            {
                SetProperty(ref draftRoomVM, value);
            }
        }

        public string DraftRoomTitle
        {
            get => draftRoomTitle;
            set
            {
                SetProperty(ref draftRoomTitle, value);
            }
        }

        public string PickClock
        {
            get => pickClock;
            set
            {
                SetProperty(ref pickClock, value);
            }
        }

        public string DraftBoardSourceUrl
        {
            get => draftBoardSourceUrl;
            set
            {
                SetProperty(ref draftBoardSourceUrl, value);
            }
        }

        public double PickClockFontSize
        {
            get => pickClockFontSize;
            set
            {
                SetProperty(ref pickClockFontSize, value);
            }
        }

        public string PicksAwayMessage
        {
            get => picksAwayMessage;
            set
            {
                SetProperty(ref picksAwayMessage, value);
            }
        }

        public string DraftedQB
        {
            get => draftedQB;
            set
            {
                SetProperty(ref draftedQB, value);
            }
        }

        public string DraftedRB
        {
            get => draftedRB;
            set
            {
                SetProperty(ref draftedRB, value);
            }
        }

        public string DraftedWR
        {
            get => draftedWR;
            set
            {
                SetProperty(ref draftedWR, value);
            }
        }

        public string DraftedTE
        {
            get => draftedTE;
            set
            {
                SetProperty(ref draftedTE, value);
            }
        }

        public string StartingSlotsQB
        {
            get => startingSlotsQB;
            set
            {
                SetProperty(ref startingSlotsQB, value);
            }
        }

        public string StartingSlotsRB
        {
            get => startingSlotsRB;
            set
            {
                SetProperty(ref startingSlotsRB, value);
            }
        }

        public string StartingSlotsWR
        {
            get => startingSlotsWR;
            set
            {
                SetProperty(ref startingSlotsWR, value);
            }
        }

        public string StartingSlotsTE
        {
            get => startingSlotsTE;
            set
            {
                SetProperty(ref startingSlotsTE, value);
            }
        }

        public bool ShowTurnOffAutoDraftButton
        {
            get => showTurnOffAutoDraftButton;
            set
            {
                SetProperty(ref showTurnOffAutoDraftButton, value);
            }
        }

        public bool DraftBoardIsBusy
        {
            get => draftBoardIsBusy;
            set
            {
                SetProperty(ref draftBoardIsBusy, value);
            }
        }


        public bool ShowPositionsAtMaxMessage
        {
            get => showPositionsAtMaxMessage;
            set
            {
                SetProperty(ref showPositionsAtMaxMessage, value);
            }
        }

        public string PositionsAtMaxMessage
        {
            get => positionsAtMaxMessage;
            set
            {
                SetProperty(ref positionsAtMaxMessage, value);
            }
        }

        public string SwitchBetweenRankAndADPButtonLabel
        {
            get => switchBetweenRankAndADPButtonLabel;
            set
            {
                SetProperty(ref switchBetweenRankAndADPButtonLabel, value);
            }
        }

        public string RankADPColumnHeader
        {
            get => rankADPColumnHeader;
            set
            {
                SetProperty(ref rankADPColumnHeader, value);
            }
        }

        public bool ShowADPColumnForAvailablePlayers
        {
            get => showADPColumnForAvailablePlayers;
            set
            {
                SetProperty(ref showADPColumnForAvailablePlayers, value);
            }
        }

        public bool ShowRankColumnForAvailablePlayers
        {
            get => showRankColumnForAvailablePlayers;
            set
            {
                SetProperty(ref showRankColumnForAvailablePlayers, value);
            }
        }

        // true when autodraft state is > 0
        public bool OnAutoDraft
        {
            // Any nonzero state counts, so both full autodraft (1) and one-pick autodraft (2)
            // return true. This property and AutoDraftRowHeight have no backing field and only
            // refresh when UsersAutoDraftState raises their names.
            get => UsersAutoDraftState != 0;
        }

        // automatically resets the view when onautodraft changes
        // I use this to hide the bottom panel when autodraft is on
        public int AutoDraftRowHeight
        {
            // Returns 0 to collapse the row in manual mode, and 80 for any autodraft state.
            get => UsersAutoDraftState == 0 ? 0 : 80;
        }

        public string AutoDraftDescription
        {
            get
            {
                // Values outside 0 to 2 fall to the default branch and read Autodraft, the same
                // text as state 1.
                string returnValue = "Autodraft";

                switch (UsersAutoDraftState)
                {
                    case 0:
                        returnValue = "Manual Draft";
                        break;
                    case 1:
                        returnValue = "Autodraft";
                        break;
                    case 2:
                        returnValue = "Autodraft (1-pick)";
                        break;
                    default:
                        returnValue = "Autodraft";
                        break;
                }

                return returnValue;
            }
        }

        // 0 = Manual Draft
        // 1 = Autodraft
        // 2 = Autodraft One Pick
        public int UsersAutoDraftState
        {
            get => usersAutoDraftState;
            set
            {
                // SetProperty only notifies UsersAutoDraftState itself, so the three read-only
                // properties derived from it are raised by name here. Without these calls the row
                // height and the labels would keep their old values.
                SetProperty(ref usersAutoDraftState, value);
                OnPropertyChanged("AutoDraftRowHeight");
                OnPropertyChanged("OnAutoDraft");
                OnPropertyChanged("AutoDraftDescription");
            }
        }

        public string PickStatusInfo
        {
            get => pickStatusInfo;
            set
            {
                SetProperty(ref pickStatusInfo, value);
            }
        }

        public string PickClockInfo
        {
            get => pickClockInfo;
            set
            {
                SetProperty(ref pickClockInfo, value);
            }
        }

        public string PickTeamInfo
        {
            get => pickTeamInfo;
            set
            {
                SetProperty(ref pickTeamInfo, value);
            }
        }

        public bool BusyGridIsVisible
        {
            get => busyGridIsVisible;
            set
            {
                SetProperty(ref busyGridIsVisible, value);
            }
        }

        public bool PlayersGridIsVisible
        {
            get => playersGridIsVisible;
            set
            {
                SetProperty(ref playersGridIsVisible, value);
            }
        }

        public bool QueueGridIsVisible
        {
            get => queueGridIsVisible;
            set
            {
                SetProperty(ref queueGridIsVisible, value);
            }
        }

        public bool PicksGridIsVisible
        {
            get => picksGridIsVisible;
            set
            {
                SetProperty(ref picksGridIsVisible, value);
            }
        }

        public bool BoardGridIsVisible
        {
            get => boardGridIsVisible;
            set
            {
                SetProperty(ref boardGridIsVisible, value);
            }
        }

        public bool ChatGridIsVisible
        {
            get => chatGridIsVisible;
            set
            {
                SetProperty(ref chatGridIsVisible, value);
            }
        }

        public bool ShowEnterExitMessages
        {
            get => showEnterExitMessages;
            set
            {
                SetProperty(ref showEnterExitMessages, value);
            }
        }

        public Style PlayersMenuStyle
        {
            get => playersMenuStyle;
            set
            {
                SetProperty(ref playersMenuStyle, value);
            }
        }

        public Style QueueMenuStyle
        {
            get => queueMenuStyle;
            set
            {
                SetProperty(ref queueMenuStyle, value);
            }
        }

        public Style PicksMenuStyle
        {
            get => picksMenuStyle;
            set
            {
                SetProperty(ref picksMenuStyle, value);
            }
        }

        public Style BoardMenuStyle
        {
            get => boardMenuStyle;
            set
            {
                SetProperty(ref boardMenuStyle, value);
            }
        }

        public Style ChatMenuStyle
        {
            get => chatMenuStyle;
            set
            {
                SetProperty(ref chatMenuStyle, value);
            }
        }

        public ImageSource PlayersMenuImageSource
        {
            get => playersMenuImageSource;
            set
            {
                SetProperty(ref playersMenuImageSource, value);
            }
        }

        public ImageSource QueueMenuImageSource
        {
            get => queueMenuImageSource;
            set
            {
                SetProperty(ref queueMenuImageSource, value);
            }
        }

        public ImageSource PicksMenuImageSource
        {
            get => picksMenuImageSource;
            set
            {
                SetProperty(ref picksMenuImageSource, value);
            }
        }

        public ImageSource BoardMenuImageSource
        {
            get => boardMenuImageSource;
            set
            {
                SetProperty(ref boardMenuImageSource, value);
            }
        }

        public ImageSource ChatMenuImageSource
        {
            get => chatMenuImageSource;
            set
            {
                SetProperty(ref chatMenuImageSource, value);
            }
        }


        public Style PlayersMenuButtonStyle
        {
            get => playersMenuButtonStyle;
            set
            {
                SetProperty(ref playersMenuButtonStyle, value);
            }
        }

        public Style QueueMenuButtonStyle
        {
            get => queueMenuButtonStyle;
            set
            {
                SetProperty(ref queueMenuButtonStyle, value);
            }
        }

        public Style PicksMenuButtonStyle
        {
            get => picksMenuButtonStyle;
            set
            {
                SetProperty(ref picksMenuButtonStyle, value);
            }
        }

        public Style BoardMenuButtonStyle
        {
            get => boardMenuButtonStyle;
            set
            {
                SetProperty(ref boardMenuButtonStyle, value);
            }
        }

        public Style ChatMenuButtonStyle
        {
            get => chatMenuButtonStyle;
            set
            {
                SetProperty(ref chatMenuButtonStyle, value);
            }
        }

        public string PlayerSearchText
        {
            get => playerSearchText;
            set
            {
                SetProperty(ref playerSearchText, value);
            }
        }

        public string ChatMessage
        {
            get => chatMessage;
            set
            {
                SetProperty(ref chatMessage, value);
            }
        }


        public string PlayerPositionFilter
        {
            get => playerPositionFilter;
            set
            {
                SetProperty(ref playerPositionFilter, value);
                // Refilters on every assignment, even when the value is unchanged, because the
                // result of SetProperty is ignored. The Filter* methods therefore rely on this
                // setter and never call getFilteredPlayerPool themselves.
                getFilteredPlayerPool();
            }
        }


        public bool RookiesOnly
        {
            get => rookiesOnly;
            set
            {
                // Unlike PlayerPositionFilter, this setter does not refilter. FilterByRookies
                // calls getFilteredPlayerPool after it toggles the flag.
                SetProperty(ref rookiesOnly, value);
            }
        }

        public string DraftClockColor
        {
            get => draftClockColor;
            set
            {
                SetProperty(ref draftClockColor, value);
            }
        }

        public bool ShowDraftButton
        {
            get => showDraftButton;
            set
            {
                SetProperty(ref showDraftButton, value);

                // The pick clock turns red while the draft button shows and white otherwise. The
                // Color is stored as a hex string for DraftClockColor.
                var drawClockColor = value == true ? Xamarin.Forms.Color.Red : Xamarin.Forms.Color.White;

                DraftClockColor = drawClockColor.ToHex();

                // Switches the page background between the DraftRoomOnClockGrid and
                // DraftRoomOffClockGrid styles, both read from the application resources.
                UserOnClockStyle = value == true ? (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomOnClockGrid"] : (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomOffClockGrid"];

                OnPropertyChanged("DraftClockColor");
                OnPropertyChanged("UserOnClockStyle");

                // Rebuilds the player pool and the queue so each row's action switches between
                // drafting and queueing to match the new button state. updateRunningDraft only
                // assigns this property when the value actually changes, which keeps this rebuild
                // from running every second.
                updateDraftButtonState(value);
            }
        }

        public int SearchPanelHeight
        {
            get => searchPanelHeight;
            set
            {
                SetProperty(ref searchPanelHeight, value);
            }
        }

        public bool ShowSearchPanel
        {
            get => showSearchPanel;
            set
            {
                SetProperty(ref showSearchPanel, value);
            }
        }

        public Style SearchFrameStyle
        {
            get => searchFrameStyle;
            set
            {
                SetProperty(ref searchFrameStyle, value);
            }
        }

        public Style SearchIconStyle
        {
            get => searchIconStyle;
            set
            {
                SetProperty(ref searchIconStyle, value);
            }
        }

        public Style SearchIconWhiteStyle
        {
            get => searchIconWhiteStyle;
            set
            {
                SetProperty(ref searchIconWhiteStyle, value);
            }
        }

        public Style AllPositionsFrameStyle
        {
            get => allPositionsFrameStyle;
            set
            {
                SetProperty(ref allPositionsFrameStyle, value);
            }
        }

        public Style QBFrameStyle
        {
            get => qbFrameStyle;
            set
            {
                SetProperty(ref qbFrameStyle, value);
            }
        }

        public Style RBFrameStyle
        {
            get => rbFrameStyle;
            set
            {
                SetProperty(ref rbFrameStyle, value);
            }
        }

        public Style WRFrameStyle
        {
            get => wrFrameStyle;
            set
            {
                SetProperty(ref wrFrameStyle, value);
            }
        }

        public Style TEFrameStyle
        {
            get => teFrameStyle;
            set
            {
                SetProperty(ref teFrameStyle, value);
            }
        }

        public Style FlexFrameStyle
        {
            get => flexFrameStyle;
            set
            {
                SetProperty(ref flexFrameStyle, value);
            }
        }

        public Style KFrameStyle
        {
            get => kFrameStyle;
            set
            {
                SetProperty(ref kFrameStyle, value);
            }
        }

        public Style DSTFrameStyle
        {
            get => dstFrameStyle;
            set
            {
                SetProperty(ref dstFrameStyle, value);
            }
        }

        public Style RookiesOnlyFrameStyle
        {
            get => rookiesOnlyFrameStyle;
            set
            {
                SetProperty(ref rookiesOnlyFrameStyle, value);
            }
        }

        public Style AllPositionsLabelStyle
        {
            get => allPositionsLabelStyle;
            set
            {
                SetProperty(ref allPositionsLabelStyle, value);
            }
        }

        public Style QBLabelStyle
        {
            get => qbLabelStyle;
            set
            {
                SetProperty(ref qbLabelStyle, value);
            }
        }

        public Style RBLabelStyle
        {
            get => rbLabelStyle;
            set
            {
                SetProperty(ref rbLabelStyle, value);
            }
        }

        public Style WRLabelStyle
        {
            get => wrLabelStyle;
            set
            {
                SetProperty(ref wrLabelStyle, value);
            }
        }

        public Style TELabelStyle
        {
            get => teLabelStyle;
            set
            {
                SetProperty(ref teLabelStyle, value);
            }
        }

        public Style FlexLabelStyle
        {
            get => flexLabelStyle;
            set
            {
                SetProperty(ref flexLabelStyle, value);
            }
        }

        public Style KLabelStyle
        {
            get => kLabelStyle;
            set
            {
                SetProperty(ref kLabelStyle, value);
            }
        }

        public Style DSTLabelStyle
        {
            get => dstLabelStyle;
            set
            {
                SetProperty(ref dstLabelStyle, value);
            }
        }

        public Style RookiesOnlyLabelStyle
        {
            get => rookiesOnlyLabelStyle;
            set
            {
                SetProperty(ref rookiesOnlyLabelStyle, value);
            }
        }

        public Style AllPositionsDraftPosBorderFrameStyle
        {
            get => allPositionsDraftPosBorderFrameStyle;
            set
            {
                SetProperty(ref allPositionsDraftPosBorderFrameStyle, value);
            }
        }

        public Style QBDraftPosBorderFrameStyle
        {
            get => qbDraftPosBorderFrameStyle;
            set
            {
                SetProperty(ref qbDraftPosBorderFrameStyle, value);
            }
        }

        public Style RBDraftPosBorderFrameStyle
        {
            get => rbDraftPosBorderFrameStyle;
            set
            {
                SetProperty(ref rbDraftPosBorderFrameStyle, value);
            }
        }

        public Style WRDraftPosBorderFrameStyle
        {
            get => wrDraftPosBorderFrameStyle;
            set
            {
                SetProperty(ref wrDraftPosBorderFrameStyle, value);
            }
        }

        public Style TEDraftPosBorderFrameStyle
        {
            get => teDraftPosBorderFrameStyle;
            set
            {
                SetProperty(ref teDraftPosBorderFrameStyle, value);
            }
        }

        public Style FlexDraftPosBorderFrameStyle
        {
            get => flexDraftPosBorderFrameStyle;
            set
            {
                SetProperty(ref flexDraftPosBorderFrameStyle, value);
            }
        }

        public Style KDraftPosBorderFrameStyle
        {
            get => kDraftPosBorderFrameStyle;
            set
            {
                SetProperty(ref kDraftPosBorderFrameStyle, value);
            }
        }

        public Style DSTDraftPosBorderFrameStyle
        {
            get => dstDraftPosBorderFrameStyle;
            set
            {
                SetProperty(ref dstDraftPosBorderFrameStyle, value);
            }
        }

        public Style RookiesOnlyDraftPosBorderFrameStyle
        {
            get => rookiesOnlyDraftPosBorderFrameStyle;
            set
            {
                SetProperty(ref rookiesOnlyDraftPosBorderFrameStyle, value);
            }
        }

        public Style UserOnClockStyle
        {
            get => userOnClockStyle;
            set
            {
                SetProperty(ref userOnClockStyle, value);
            }
        }

        public Style RostersButtonStyle
        {
            get => rostersButtonStyle;
            set
            {
                SetProperty(ref rostersButtonStyle, value);
            }
        }

        public Style DraftHistoryButtonStyle
        {
            get => draftHistoryButtonStyle;
            set
            {
                SetProperty(ref draftHistoryButtonStyle, value);
            }
        }

        public bool RostersUnderlineVisible
        {
            get => rostersUnderlineVisible;
            set
            {
                SetProperty(ref rostersUnderlineVisible, value);
            }
        }

        public bool DraftHistoryUnderlineVisible
        {
            get { return draftHistoryUnderlineVisible; }
            set
            {
                SetProperty(ref draftHistoryUnderlineVisible, value);
            }
        }

        public bool ShowRostersPanel
        {
            get { return showRostersPanel; }
            set
            {
                SetProperty(ref showRostersPanel, value);
            }
        }

        public bool ShowDraftHistoryPanel
        {
            get { return showDraftHistoryPanel; }
            set
            {
                SetProperty(ref showDraftHistoryPanel, value);
            }
        }

        public Team RosterViewTeam
        {
            get => rosterViewteam;
            set
            {
                // Computed before SetProperty, because afterwards the field already equals value
                // and the change could no longer be detected.
                var tempValue = value != rosterViewteam ? true : false;

                SetProperty(ref rosterViewteam, value);

                // Fetches the roster and position summary only when a different, non-null team is
                // chosen. Reassigning the current team, or setting it to null, makes no web call.
                if (tempValue && value != null)
                {
                    updateUIForTeamRoster();
                }
            }
        }

        public AsyncCommand PageAppearingCommand { get; }

        public AsyncCommand PageDisappearingCommand { get; }

        public AsyncCommand CloseCommand { get; }

        public AsyncCommand ShowSettingsCommand { get; }

        public Command ShowPlayersCommand { get; }

        public Command ShowQueueCommand { get; }

        public Command ShowPicksCommand { get; }

        public Command ShowBoardCommand { get; }

        public Command ShowChatCommand { get; }

        public Command ShowTeamRostersCommand { get; }

        public Command ShowDraftHistoryCommand { get; }

        public AsyncCommand TurnOffAutoDraftCommand { get; }

        public Command FilterBySearchCommand { get; }

        public Command FilterByAllPositionsCommand { get; }

        public Command FilterByQBCommand { get; }

        public Command FilterByRBCommand { get; }

        public Command FilterByWRCommand { get; }

        public Command FilterByTECommand { get; }

        public Command FilterByFlexCommand { get; }

        public Command FilterByKCommand { get; }

        public Command FilterByDSTCommand { get; }

        public Command FilterByRookiesCommand { get; }

        public AsyncCommand<DraftRankedPlayerViewModel> DraftPlayerCommand { get; }

        public AsyncCommand<DraftRankedPlayerViewModel> QueuePlayerCommand { get; }

        public AsyncCommand<QueuedPlayerForMobile> DraftPlayerFromQueueCommand { get; }

        public AsyncCommand<QueuedPlayerForMobile> RemovePlayerFromQueueCommand { get; }

        public AsyncCommand<DraftRankedPlayerViewModel> PlayerCardCommand { get; }

        public AsyncCommand<QueuedPlayerForMobile> PlayerCardFromQueueCommand { get; }

        public AsyncCommand<DraftRankedPlayerViewModel> PlayerCardFromRosterCommand { get; }

        public AsyncCommand<DraftRankedPlayerViewModel> AvailablePlayerActionCommand { get; } // Queue / Add depending on whether the "Draft" button is enabled

        public AsyncCommand<DraftRankedPlayerViewModel> ShowPlayerStatsSectionCommand { get; }

        public Command SearchPlayersCommand { get; }

        public Command SearchPlayersTextChangedCommand { get; }

        public AsyncCommand InsertChatMessageCommand { get; }

        public AsyncCommand<string> SortByColumnCommand { get; }

        public AsyncCommand ScrollDetailsListCommand { get; }

        public AsyncCommand OnNavigatingCommand { get; }

        public AsyncCommand OnNavigatingCompletedCommand { get; }

        public AsyncCommand<ItemDraggingEventArgs> QueueDraggingCommand { get; }

        public AsyncCommand SwitchBetweenRankAndADPCommand { get; }

        #endregion

        #region Private Methods

        private async Task ScrollAvailablePlayersDetails()
        {
        }

        /// <summary>
        /// Has two paths. A return visit (firstLoad false) only restarts the timers, while a full
        /// load fetches everything in a fixed order. The order matters because later steps read
        /// what earlier steps set: DraftRoomVM before any DraftStateInfo use, TeamRosterSettings
        /// before the queue and pool are filtered, and draftRoomVMPopulated before
        /// updatePickInformationForUser can write a message. The settings actions also call this
        /// method after setting firstLoad, which is how a start, rewind or restart rebuilds the
        /// page.
        /// </summary>
        private async Task Appearing()
        {
            try
            {
                // You have a decision to stay fully connected or allow them to continue with connectivity off (using the local db)
                networkConnectionFound = Connectivity.NetworkAccess == NetworkAccess.Internet ? true : false;
                // Keeps networkConnectionFound current while the page is shown; Disappearing
                // removes this handler.
                Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;

                // On a return visit nothing is refetched here; the one-second poll brings the
                // draft state up to date on its first tick.
                if (!firstLoad)
                {
                    keepRunningTimerFunctions = true;
                    setupTimerFunctions();
                    return;
                }

                // The flag is cleared before the first await, so an appearance during this load
                // does not start a second full load. The draft room actions set it back to true to
                // force a full reload, as does a load that throws before the room is populated.
                firstLoad = false;

                // The background is not red since it's not their turn to pick...
                UserOnClockStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomOffClockGrid"];

                // Hides every content grid and sets PlayerViewMode to AvailablePlayers, so the
                // five-second timer does not poll chat while the load runs.
                ShowBusyPanel();

                IsBusy = true;

                // The model is fetched with LeagueID, the value Shell supplied. Everything below
                // reads DraftRoomVM, so a failure here goes straight to the catch before any other
                // fetch.
                DraftRoomVM = await CALMEDORWebAPIService.GetDraftRoomAdminModeViewModel(new DraftRoomInputModel(LeagueID));

                // Called before configureForLoadupDraftState and the other steps below that read
                // DraftRoomVM.DraftStateInfo.
                DraftRoomVM.SetDraftStateInfo();

                // The draft board web view loads this address, built from App.webSiteUrl with a
                // mode parameter and the league ID.
                DraftBoardSourceUrl = App.webSiteUrl + "DraftBoardMobile.aspx?mode=a&leagueID=" + LeagueID;

                // Shared input for the queue and draft order fetches below, built from the loaded
                // model's LeagueID. It passes 0 as the second argument, as every queue and draft
                // order call in this class does.
                DraftRoomInputModel drInputModel = new DraftRoomInputModel(DraftRoomVM.LeagueID, 0);

                // Also assigns RosterViewTeam, whose setter starts the roster and position summary
                // fetch for team 1 without waiting for it to finish.
                await getLeagueTeams();

                // Runs before configureForLoadupDraftState, so the auto-draft row and description
                // are set before the initial draft state is shown.
                await getAutoDraftState();

                // used to gate switching between modes, I need the draft to be configured for where it's at before I start to show things.
                configureForLoadupDraftState();

                // This needs to happen before I filter the player pool. TeamRosterSettings must be populated before I filter the player pool

                await getUpcomingDraftPickRosterRequirementsViewModel();

                // The queue is fetched after the roster requirements because
                // updateUIForTeamDraftQueue uses TeamRosterSettings to drop entries at maxed-out
                // or non-required positions.
                teamDraftQueue = await CALMEDORWebAPIService.GetTeamDraftQueue(drInputModel);

                // I will need to call this when the ontheclock team changes.
                updateUIForTeamDraftQueue();

                // Rebuilds the pool again now that the queue is loaded, so queued players get the
                // selected queue icon.
                getFilteredPlayerPool();

                // Skipped if another draft order fetch already holds the flag, for example one
                // started by the updateRunningDraft pass that configureForLoadupDraftState
                // launched above.
                if (!UpdatingDraftOrder)
                {
                    UpdatingDraftOrder = true;

                    DraftOrderVMForDraftRoom draftOrderVM = await CALMEDORWebAPIService.GetDraftOrderVMForDraftRoom(drInputModel);

                    updateDraftOrderData(draftOrderVM);

                    UpdatingDraftOrder = false;
                }

                // From here on, updatePickInformationForUser writes pause messages, and a later
                // exception no longer resets firstLoad.
                draftRoomVMPopulated = true;

                updatePickInformationForUser();

                // Set only on a successful full load. The timers started in the finally block keep
                // running for as long as this stays true.
                keepRunningTimerFunctions = true;

                IsBusy = false;

                // To start always hit the Display Players (with pick buttons) view
                ShowAvailablePlayersPanel();
            }
            catch (Exception er)
            {
                // Any failure in the load sequence lands here. The players panel replaces the busy
                // panel, and a long toast reports the failure through the IMessage dependency
                // service.
                Console.WriteLine("Appearing ... " + er.Message);
                ShowAvailablePlayersPanel();
                DependencyService.Get<IMessage>().LongAlert("The draft room could not be loaded.");
                // Only a failure before the model was fully populated re-arms the full load. Once
                // draftRoomVMPopulated is true, the next appearance takes the timer-only path.
                if (!draftRoomVMPopulated)
                {
                    firstLoad = true;
                }
                return;
            }
            finally
            {

                IsBusy = false;

                // Runs after both success and failure. After a failed first load
                // keepRunningTimerFunctions is still false, so each timer fires once and stops;
                // after a successful load they poll until Disappearing.
                setupTimerFunctions();
            }
        }

        /// <summary>
        /// Starts two repeating Device timers whose callbacks run on the UI thread: draft state
        /// every second, and chat every five seconds. Each callback returns
        /// keepRunningTimerFunctions, so a timer continues only while that field is true.
        /// </summary>
        private void setupTimerFunctions()
        {
            Xamarin.Forms.Device.StartTimer(TimeSpan.FromSeconds(1), () =>
            {
                // refreshDraftState is async void, so this callback returns at once and never
                // waits on the network. DraftStateUpdating turns away overlapping polls.
                refreshDraftState();

                return keepRunningTimerFunctions;
            });

            Xamarin.Forms.Device.StartTimer(TimeSpan.FromSeconds(5), () =>
            {
                // Chat is fetched only while the chat view is selected. ShowChat fetches once on
                // entry, so the list is current before the first timer tick.
                if (this.PlayerViewMode == (int)DraftRoomViewMode.ChatMessages)
                {
                    refreshChatMessages();
                }

                return keepRunningTimerFunctions;
            });
        }

        private void showLastPlayerDraftedInfo()
        {
            // Shows nothing until a player has been drafted, which is detected by a blank last
            // name after trimming.
            if (DraftRoomVM.DraftStateInfo.LastDraftedLastName.Trim() == string.Empty)
                return;

            // Reports the latest pick in PicksAwayMessage; the one-shot timer below may replace it
            // four seconds later.
            PicksAwayMessage = DraftRoomVM.DraftStateInfo.LastDraftedFantasyTeamName + " pick is in " + DraftRoomVM.DraftStateInfo.LastDraftedPlyerFullDetails;

            // updatePickInformationForUser only overwrites the message in Paused or
            // OvernightPause. In a running draft the pick announcement therefore stays until
            // something else changes PicksAwayMessage. The callback returns false, so it runs
            // once.
            Xamarin.Forms.Device.StartTimer(TimeSpan.FromSeconds(4), () =>
            {
                updatePickInformationForUser();
                return false; // runs again, or false to stop
            });
        }

        /// <summary>
        /// Shown while a full load or a settings action runs. Every content grid is hidden and
        /// every menu item is drawn inactive, so no menu item looks selected.
        /// </summary>
        private void ShowBusyPanel()
        {
            BusyGridIsVisible = true;
            PlayersGridIsVisible = false;
            QueueGridIsVisible = false;
            PicksGridIsVisible = false;
            BoardGridIsVisible = false;
            ChatGridIsVisible = false;

            PlayersMenuStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"];
            QueueMenuStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"];
            PicksMenuStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"];
            BoardMenuStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"];
            ChatMenuStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"];

            // All five icons use their _inactive image while the busy panel is up.
            PlayersMenuImageSource = ImageSource.FromFile("navicon_players_inactive.png");
            QueueMenuImageSource = ImageSource.FromFile("navicon_queue_inactive.png");
            PicksMenuImageSource = ImageSource.FromFile("navicon_rosters_inactive.png");
            BoardMenuImageSource = ImageSource.FromFile("navicon_draftboard_inactive.png");
            ChatMenuImageSource = ImageSource.FromFile("navicon_chat_inactive.png");

            PlayersMenuButtonStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            QueueMenuButtonStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            PicksMenuButtonStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            BoardMenuButtonStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            ChatMenuButtonStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuBarLabelInactive"];

            // Set to AvailablePlayers rather than a separate busy value. This keeps the chat timer
            // idle and makes updateRunningDraft skip its queue and picks refreshes during the
            // load.
            PlayerViewMode = (int)DraftRoomViewMode.AvailablePlayers;
        }

        /// <summary>
        /// Each Show* menu method follows the same pattern: one grid visible, its menu style, icon
        /// and label active, the others inactive, and PlayerViewMode set to match. The chat timer
        /// and updateRunningDraft read PlayerViewMode to decide which panel to refresh, so any new
        /// panel needs its own mode value here.
        /// </summary>
        private void ShowAvailablePlayersPanel()
        {
            BusyGridIsVisible = false;
            PlayersGridIsVisible = true;
            QueueGridIsVisible = false;
            PicksGridIsVisible = false;
            BoardGridIsVisible = false;
            ChatGridIsVisible = false;

            PlayersMenuStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuButtonsUnderlineActive"];
            QueueMenuStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"];
            PicksMenuStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"];
            BoardMenuStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"];
            ChatMenuStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"];

            PlayersMenuImageSource = ImageSource.FromFile("navicon_players_active.png");
            QueueMenuImageSource = ImageSource.FromFile("navicon_queue_inactive.png");
            PicksMenuImageSource = ImageSource.FromFile("navicon_rosters_inactive.png");
            BoardMenuImageSource = ImageSource.FromFile("navicon_draftboard_inactive.png");
            ChatMenuImageSource = ImageSource.FromFile("navicon_chat_inactive.png");

            PlayersMenuButtonStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuBarLabelActive"];
            QueueMenuButtonStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            PicksMenuButtonStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            BoardMenuButtonStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            ChatMenuButtonStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuBarLabelInactive"];

            PlayerViewMode = (int)DraftRoomViewMode.AvailablePlayers;
        }

        /// <summary>
        /// Only switches the view. The queue shown is whatever the last updateUIForTeamDraftQueue
        /// call produced.
        /// </summary>
        private void ShowQueue()
        {
            BusyGridIsVisible = false;
            PlayersGridIsVisible = false;
            QueueGridIsVisible = true;
            PicksGridIsVisible = false;
            BoardGridIsVisible = false;
            ChatGridIsVisible = false;

            PlayersMenuStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"];
            QueueMenuStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuButtonsUnderlineActive"];
            PicksMenuStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"];
            BoardMenuStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"];
            ChatMenuStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"];

            PlayersMenuImageSource = ImageSource.FromFile("navicon_players_inactive.png");
            QueueMenuImageSource = ImageSource.FromFile("navicon_queue_active.png");
            PicksMenuImageSource = ImageSource.FromFile("navicon_rosters_inactive.png");
            BoardMenuImageSource = ImageSource.FromFile("navicon_draftboard_inactive.png");
            ChatMenuImageSource = ImageSource.FromFile("navicon_chat_inactive.png");

            PlayersMenuButtonStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            QueueMenuButtonStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuBarLabelActive"];
            PicksMenuButtonStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            BoardMenuButtonStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            ChatMenuButtonStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuBarLabelInactive"];

            PlayerViewMode = (int)DraftRoomViewMode.DraftQueue;
        }

        private void ShowPicks()
        {
            BusyGridIsVisible = false;
            PlayersGridIsVisible = false;
            QueueGridIsVisible = false;
            PicksGridIsVisible = true;
            BoardGridIsVisible = false;
            ChatGridIsVisible = false;

            PlayersMenuStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"];
            QueueMenuStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"];
            PicksMenuStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuButtonsUnderlineActive"];
            BoardMenuStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"];
            ChatMenuStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"];

            PlayersMenuImageSource = ImageSource.FromFile("navicon_players_inactive.png");
            QueueMenuImageSource = ImageSource.FromFile("navicon_queue_inactive.png");
            PicksMenuImageSource = ImageSource.FromFile("navicon_rosters_active.png");
            BoardMenuImageSource = ImageSource.FromFile("navicon_draftboard_inactive.png");
            ChatMenuImageSource = ImageSource.FromFile("navicon_chat_inactive.png");

            PlayersMenuButtonStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            QueueMenuButtonStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            PicksMenuButtonStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuBarLabelActive"];
            BoardMenuButtonStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            ChatMenuButtonStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuBarLabelInactive"];

            // In RostersAndHistory mode, updateRunningDraft refreshes the selected sub-panel on
            // each pick change.
            PlayerViewMode = (int)DraftRoomViewMode.RostersAndHistory;

            // Refreshes whichever sub-panel was chosen last, as tracked by PicksPanelMode, so
            // returning to picks shows current data.
            if (PicksPanelMode == (int)DraftRoomPicksPanelMode.TeamRosters)
            {
                updateUIForTeamRoster();
            }
            else
            {
                updateUIForDraftHistory();
            }
        }

        // Maybe the webview will not get the permissions it needs (maybe I will lose network connection while looking at this option)
        // Or I can learn the events for web view class and display something else, without crashing
        private void ShowBoard()
        {
            // The board is a web view of DraftBoardSourceUrl, so nothing is fetched here.
            // DraftBoard mode matches no refresh case in updateRunningDraft.
            BusyGridIsVisible = false;
            PlayersGridIsVisible = false;
            QueueGridIsVisible = false;
            PicksGridIsVisible = false;
            BoardGridIsVisible = true;
            ChatGridIsVisible = false;

            PlayersMenuStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"];
            QueueMenuStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"];
            PicksMenuStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"];
            BoardMenuStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuButtonsUnderlineActive"];
            ChatMenuStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"];

            PlayersMenuImageSource = ImageSource.FromFile("navicon_players_inactive.png");
            QueueMenuImageSource = ImageSource.FromFile("navicon_queue_inactive.png");
            PicksMenuImageSource = ImageSource.FromFile("navicon_rosters_inactive.png");
            BoardMenuImageSource = ImageSource.FromFile("navicon_draftboard_active.png");
            ChatMenuImageSource = ImageSource.FromFile("navicon_chat_inactive.png");

            PlayersMenuButtonStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            QueueMenuButtonStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            PicksMenuButtonStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            BoardMenuButtonStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuBarLabelActive"];
            ChatMenuButtonStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuBarLabelInactive"];

            PlayerViewMode = (int)DraftRoomViewMode.DraftBoard;
        }

        private void ShowChat()
        {
            // Started before the grid is shown. refreshChatMessages is async void, so the messages
            // arrive after this method returns.
            refreshChatMessages();

            BusyGridIsVisible = false;
            PlayersGridIsVisible = false;
            QueueGridIsVisible = false;
            PicksGridIsVisible = false;
            BoardGridIsVisible = false;
            ChatGridIsVisible = true;

            PlayersMenuStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"];
            QueueMenuStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"];
            PicksMenuStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"];
            BoardMenuStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"];
            ChatMenuStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuButtonsUnderlineActive"];

            PlayersMenuImageSource = ImageSource.FromFile("navicon_players_inactive.png");
            QueueMenuImageSource = ImageSource.FromFile("navicon_queue_inactive.png");
            PicksMenuImageSource = ImageSource.FromFile("navicon_rosters_inactive.png");
            BoardMenuImageSource = ImageSource.FromFile("navicon_draftboard_inactive.png");
            ChatMenuImageSource = ImageSource.FromFile("navicon_chat_active.png");

            PlayersMenuButtonStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            QueueMenuButtonStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            PicksMenuButtonStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            BoardMenuButtonStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            ChatMenuButtonStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomMenuBarLabelActive"];

            // ChatMessages mode is what makes the five-second timer fetch chat.
            PlayerViewMode = (int)DraftRoomViewMode.ChatMessages;
        }

        // This intentionally unchecks the history option panel
        private void ShowTeamRosters()
        {
            // Draws rosters as active with its underline and panel shown, and hides the history
            // pair. PicksPanelMode records the choice for ShowPicks and for updateRunningDraft.
            RostersButtonStyle = (Style)Xamarin.Forms.Application.Current.Resources["TransparentNavLinkButtonActive"];
            DraftHistoryButtonStyle = (Style)Xamarin.Forms.Application.Current.Resources["TransparentNavLinkButtonLightInactive"];

            RostersUnderlineVisible = true;
            DraftHistoryUnderlineVisible = false;
            ShowRostersPanel = true;
            ShowDraftHistoryPanel = false;
            PicksPanelMode = (int)DraftRoomPicksPanelMode.TeamRosters;

            // Fetches RosterViewTeam's roster right away instead of waiting for the next pick
            // change.
            updateUIForTeamRoster();
        }

        // Intentionally uncheck the team roster option panel
        private void ShowDraftHistory()
        {
            // The mirror of ShowTeamRosters: history becomes the active pair and rosters are
            // hidden.
            RostersButtonStyle = (Style)Xamarin.Forms.Application.Current.Resources["TransparentNavLinkButtonLightInactive"];
            DraftHistoryButtonStyle = (Style)Xamarin.Forms.Application.Current.Resources["TransparentNavLinkButtonActive"];

            RostersUnderlineVisible = false;
            DraftHistoryUnderlineVisible = true;
            ShowRostersPanel = false;
            ShowDraftHistoryPanel = true;
            PicksPanelMode = (int)DraftRoomPicksPanelMode.DraftHistory;

            // Fetches the whole draft history now. On later pick changes, updateRunningDraft
            // refetches it while this sub-panel and the picks view are both selected.
            updateUIForDraftHistory();
        }

        /// <summary>
        /// Toggles the search panel. The current ShowSearchPanel value picks the branch, and the
        /// flag is flipped last.
        /// </summary>
        private void FilterBySearch()
        {
            // Closing the panel collapses it to a height of 0, clears the search text and
            // refilters, so text the user can no longer see stops filtering the pool.
            if (ShowSearchPanel)
            {
                SearchPanelHeight = 0;

                SearchFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilter"];
                SearchIconStyle = (Style)Xamarin.Forms.Application.Current.Resources["VisibleButton"];
                SearchIconWhiteStyle = (Style)Xamarin.Forms.Application.Current.Resources["InvisibleButton"];

                PlayerSearchText = string.Empty;

                getFilteredPlayerPool();
            }
            else
            {
                // Opening the panel gives it a height of 44. The pool is not refiltered until a
                // search is submitted.
                SearchPanelHeight = 44;

                SearchFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterActive"];
                SearchIconStyle = (Style)Xamarin.Forms.Application.Current.Resources["InvisibleButton"];
                SearchIconWhiteStyle = (Style)Xamarin.Forms.Application.Current.Resources["VisibleButton"];
            }

            ShowSearchPanel = !ShowSearchPanel;
        }

        /// <summary>
        /// Resets the position filter to all. Every position frame returns to its own colored
        /// style, while the All frame, label and border take the active styles. The rookies styles
        /// are left alone because that toggle does not depend on position.
        /// </summary>
        private void FilterByAllPositions()
        {
            // The setter refilters the pool with all, which lets every position through.
            PlayerPositionFilter = "all";

            AllPositionsFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterActive"];
            QBFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterQB"];
            RBFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterRB"];
            WRFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterWR"];
            TEFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterTE"];
            FlexFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterFlex"];
            KFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPK"];
            DSTFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterDST"];

            AllPositionsLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPosActive"];
            QBLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];
            RBLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];
            WRLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];
            TELabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];
            FlexLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];
            KLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];
            DSTLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];

            AllPositionsDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorderActive"];
            QBDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
            RBDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
            WRDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
            TEDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
            FlexDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
            KDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
            DSTDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
        }

        private void FilterByQB()
        {
            // Tapping the filter that is already selected clears it. With qb selected, another QB
            // tap runs FilterByAllPositions and the filter becomes all.
            if (PlayerPositionFilter == "qb")
            {
                FilterByAllPositions();
                return;
            }

            // The value qb matches players whose Position lowercases to qb, and the setter
            // refilters immediately.
            PlayerPositionFilter = "qb";

            AllPositionsFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilter"];
            QBFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterActive"];
            RBFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterRB"];
            WRFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterWR"];
            TEFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterTE"];
            FlexFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterFlex"];
            KFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPK"];
            DSTFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterDST"];

            AllPositionsLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];
            QBLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPosActive"];
            RBLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];
            WRLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];
            TELabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];
            FlexLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];
            KLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];
            DSTLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];

            AllPositionsDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
            QBDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorderActive"];
            RBDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
            WRDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
            TEDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
            FlexDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
            KDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
            DSTDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
        }

        private void FilterByRB()
        {
            // Same toggle as QB: a second RB tap returns to all positions.
            if (PlayerPositionFilter == "rb")
            {
                FilterByAllPositions();
                return;
            }

            PlayerPositionFilter = "rb";

            AllPositionsFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilter"];
            QBFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterQB"];
            RBFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterActive"];
            WRFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterWR"];
            TEFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterTE"];
            FlexFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterFlex"];
            KFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPK"];
            DSTFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterDST"];

            AllPositionsLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];
            QBLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];
            RBLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPosActive"];
            WRLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];
            TELabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];
            FlexLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];
            KLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];
            DSTLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];

            AllPositionsDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
            QBDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
            RBDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorderActive"];
            WRDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
            TEDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
            FlexDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
            KDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
            DSTDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
        }

        private void FilterByWR()
        {
            // Same toggle: a second WR tap returns to all positions.
            if (PlayerPositionFilter == "wr")
            {
                FilterByAllPositions();
                return;
            }

            PlayerPositionFilter = "wr";

            AllPositionsFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilter"];
            QBFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterQB"];
            RBFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterRB"];
            WRFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterActive"];
            TEFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterTE"];
            FlexFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterFlex"];
            KFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPK"];
            DSTFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterDST"];

            AllPositionsLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];
            QBLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];
            RBLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];
            WRLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPosActive"];
            TELabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];
            FlexLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];
            KLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];
            DSTLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];

            AllPositionsDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
            QBDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
            RBDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
            WRDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorderActive"];
            TEDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
            FlexDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
            KDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
            DSTDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
        }

        private void FilterByTE()
        {
            // Same toggle: a second TE tap returns to all positions.
            if (PlayerPositionFilter == "te")
            {
                FilterByAllPositions();
                return;
            }

            PlayerPositionFilter = "te";

            AllPositionsFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilter"];
            QBFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterQB"];
            RBFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterRB"];
            WRFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterWR"];
            TEFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterActive"];
            FlexFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterFlex"];
            KFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPK"];
            DSTFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterDST"];

            AllPositionsLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];
            QBLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];
            RBLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];
            WRLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];
            TELabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPosActive"];
            FlexLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];
            KLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];
            DSTLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];

            AllPositionsDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
            QBDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
            RBDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
            WRDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
            TEDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorderActive"];
            FlexDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
            KDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
            DSTDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
        }

        private void FilterByFlex()
        {
            // flex is not a position code. getFilteredPlayerPool treats it as membership in RB, WR
            // and TE, plus QB in superflex leagues.
            if (PlayerPositionFilter == "flex")
            {
                FilterByAllPositions();
                return;
            }

            PlayerPositionFilter = "flex";

            AllPositionsFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilter"];
            QBFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterQB"];
            RBFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterRB"];
            WRFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterWR"];
            TEFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterTE"];
            FlexFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterActive"];
            KFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPK"];
            DSTFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterDST"];

            AllPositionsLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];
            QBLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];
            RBLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];
            WRLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];
            TELabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];
            FlexLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPosActive"];
            KLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];
            DSTLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];

            AllPositionsDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
            QBDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
            RBDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
            WRDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
            TEDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
            FlexDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorderActive"];
            KDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
            DSTDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
        }

        private void FilterByK()
        {
            // The kicker filter value is pk, which matches a PK position code after lowercasing;
            // the frame style resource is likewise named PK.
            if (PlayerPositionFilter == "pk")
            {
                FilterByAllPositions();
                return;
            }

            PlayerPositionFilter = "pk";

            AllPositionsFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilter"];
            QBFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterQB"];
            RBFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterRB"];
            WRFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterWR"];
            TEFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterTE"];
            FlexFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterFlex"];
            KFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterActive"];
            DSTFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterDST"];

            AllPositionsLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];
            QBLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];
            RBLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];
            WRLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];
            TELabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];
            FlexLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];
            KLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPosActive"];
            DSTLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];

            AllPositionsDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
            QBDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
            RBDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
            WRDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
            TEDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
            FlexDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
            KDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorderActive"];
            DSTDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
        }

        private void FilterByDST()
        {
            // The defense filter value is df, which matches a DF position code;
            // getPositionsWhereTeamHasReachedRosterMax displays that same code as DST.
            if (PlayerPositionFilter == "df")
            {
                FilterByAllPositions();
                return;
            }

            PlayerPositionFilter = "df";

            AllPositionsFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilter"];
            QBFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterQB"];
            RBFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterRB"];
            WRFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterWR"];
            TEFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterTE"];
            FlexFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterFlex"];
            KFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPK"];
            DSTFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterActive"];

            AllPositionsLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];
            QBLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];
            RBLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];
            WRLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];
            TELabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];
            FlexLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];
            KLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];
            DSTLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPosActive"];

            AllPositionsDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
            QBDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
            RBDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
            WRDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
            TEDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
            FlexDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
            KDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
            DSTDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorderActive"];
        }

        private void FilterByRookies()
        {
            // Styles are chosen from the current value before it flips: turning the filter on
            // applies the active styles, and turning it off applies the plain ones.
            if (RookiesOnly)
            {
                RookiesOnlyFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilter"];
                RookiesOnlyLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPos"];
                RookiesOnlyDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorder"];
            }
            else
            {
                RookiesOnlyFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterActive"];
                RookiesOnlyLabelStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterPosActive"];
                RookiesOnlyDraftPosBorderFrameStyle = (Style)Xamarin.Forms.Application.Current.Resources["DraftRoomPosFilterBorderActive"];
            }

            // Flipped after the styles so the rebuild below sees the new value.
            RookiesOnly = !RookiesOnly;

            // Needed because the RookiesOnly setter does not refilter.
            getFilteredPlayerPool();
        }

        /// <summary>
        /// After a confirmation alert, drafts the player to whichever team DraftStateInfo reports
        /// as on the clock. The local pool is not changed here. The player leaves the list once the
        /// next poll brings the Drafted event and applyDraftRoomEvents clears the FreeAgent flag.
        /// </summary>
        private async Task DraftPlayer(DraftRankedPlayerViewModel player)
        {
            // Like the other action methods, returns early without any message when the
            // connectivity handler has marked the page offline.
            if (!networkConnectionFound)
            {
                return;
            }

            if (player == null)
                return;

            // Looks the player up in the full ranked list to get the name and position for the
            // prompt; a player who is not in that list is ignored.
            var rp = DraftRoomVM.DraftRankedPlayers.Find(p => p.PlayerID == player.PlayerID);

            if (rp == null)
                return;

            var confirmMessage = "Are you sure you want to draft " + rp.FullName + " (" + rp.Position + ")?\nThis action cannot be undone.";

            // DisplayAlert returns true only for Yes. Cancel ends the method without a web call.
            var confirmNavigation = await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Draft Player", confirmMessage, "Yes", "Cancel");

            if (!confirmNavigation)
                return;

            // The player is drafted to the team currently on the clock.
            await CALMEDORWebAPIService.DraftPlayer(new DraftQueuePlayerInputModel()
            {
                LeagueID = DraftRoomVM.LeagueID,
                TeamID = DraftRoomVM.DraftStateInfo.OnClockTeamID,
                PlayerID = player.PlayerID
            });

            // I could update this quicker if I wait for the draft event confirmation but we want to be able to handle things when a host loses connection
            // and game updating data by hand.

            getFilteredPlayerPool();
        }

        // Generally the team queue is empty before you draft to the team.
        // Sometimes the team picks before the commish tells it to so you always remove...        
        private async Task QueuePlayer(DraftRankedPlayerViewModel player)
        {
            // Adds the player to the queue, or removes them if the Queued flag from the last pool
            // rebuild says they are already queued, so the same button toggles. Queued is only
            // recomputed while the draft button is hidden, which is also when
            // ExecuteAvailablePlayerAction routes here.
            if (!networkConnectionFound)
            {
                return;
            }

            if (player == null)
                return;

            try
            {
                var rp = DraftRoomVM.DraftRankedPlayers.Find(p => p.PlayerID == player.PlayerID);

                if (rp == null)
                    return;

                DraftQueuePlayerInputModel inputModel = new DraftQueuePlayerInputModel();

                inputModel.LeagueID = DraftRoomVM.LeagueID;
                // Team 0 is sent here, as in every other queue call in this class.
                inputModel.TeamID = 0;
                inputModel.PlayerID = player.PlayerID;

                if (rp.Queued)
                {
                    await CALMEDORWebAPIService.RemovePlayerFromDraftQueue(inputModel);
                }
                else
                {
                    await CALMEDORWebAPIService.AddPlayerToDraftQueue(inputModel);
                }

                // The queue is reloaded from the server after the change rather than edited
                // locally. It is redrawn before the pool is refiltered because
                // getFilteredPlayerPool reads DraftQueue to set each row's Queued flag and icon.
                teamDraftQueue = await CALMEDORWebAPIService.GetTeamDraftQueue(new DraftRoomInputModel(DraftRoomVM.LeagueID, 0));

                updateUIForTeamDraftQueue();

                getFilteredPlayerPool();
            }
            catch (Exception er)
            {
            }
        }

        // Clicking on a player image opens a player card
        private async Task ShowPlayerCard(DraftRankedPlayerViewModel player)
        {
            // Opens the player card page through a Shell route carrying SourcePageID 1,
            // App.leagueID and the player ID. A player who is not in the ranked list is ignored.
            if (!networkConnectionFound)
            {
                return;
            }

            if (player == null)
                return;

            // I know the player is available for draft. If the player
            // is not "free agent" it would have not been in this 
            // record set...
            DraftRankedPlayerViewModel draftRankedPlayer = DraftRoomVM.DraftRankedPlayers.Find(p => p.PlayerID == player.PlayerID);

            if (draftRankedPlayer == null)
                return;

            string playerQueryString = $"{nameof(PlayerCardPage)}?SourcePageID=1&LeagueID={App.leagueID}&PlayerID={draftRankedPlayer.PlayerID}";
            await Xamarin.Forms.Shell.Current.GoToAsync(playerQueryString);
        }

        // This is slightly differnet since RemovePlayerFromQueue works off of the Player ID.
        // This holds it's own set of flow when I don't want to
        // navigate them to the player card.

        // Also this is leveraged by the team queue panel.
        // It is not hooked up to the player search results
        private async Task ShowPlayerCardForQueuedPlayer(QueuedPlayerForMobile player)
        {
            // Looks the player up in DraftQueue, the list the queue panel displays, rather than in
            // the ranked list. Navigation errors are only logged to the console.
            if (!networkConnectionFound)
            {
                return;
            }

            try
            {
                if (player == null)
                {
                    return;
                }

                QueuedPlayerForMobile draftRankedPlayer = DraftQueue.FirstOrDefault(p => p.PlayerID == player.PlayerID);

                if (draftRankedPlayer == null)
                    return;

                string playerQueryString = $"{nameof(PlayerCardPage)}?SourcePageID=1&LeagueID={App.leagueID}&PlayerID={draftRankedPlayer.PlayerID}";
                await Xamarin.Forms.Shell.Current.GoToAsync(playerQueryString);
            }
            catch (Exception er)
            {
                Console.WriteLine("ShowPlayerCardForQueuedPlayer ... " + er.Message);
            }
        }

        private async Task ShowPlayerCardForDraftedPlayer(DraftRankedPlayerViewModel player)
        {
            if (!networkConnectionFound)
            {
                return;
            }

            if (player == null)
                return;
        }

        /// <summary>
        /// Drafts straight from the queue after confirmation, sending team 0 as the other queue
        /// calls do. Afterwards it reloads and redraws the queue and leaves the pool to the next
        /// polled event.
        /// </summary>
        private async Task DraftPlayerFromQueue(QueuedPlayerForMobile player)
        {
            if (!networkConnectionFound)
            {
                return;
            }

            if (player == null)
                return;

            var rp = DraftQueue.FirstOrDefault(p => p.PlayerID == player.PlayerID);

            if (rp == null)
                return;

            var confirmMessage = "Are you sure you want to draft " + rp.FullName + " (" + rp.Position + ")?\nThis action cannot be undone.";

            var confirmNavigation = await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Draft Player", confirmMessage, "Yes", "Cancel");

            if (!confirmNavigation)
                return;

            await CALMEDORWebAPIService.DraftPlayer(new DraftQueuePlayerInputModel() { LeagueID = DraftRoomVM.LeagueID, TeamID = 0, PlayerID = player.PlayerID });

            teamDraftQueue = await CALMEDORWebAPIService.GetTeamDraftQueue(new DraftRoomInputModel(DraftRoomVM.LeagueID, 0));

            updateUIForTeamDraftQueue();
        }

        /// <summary>
        /// Removes the player by ID, reloads the server queue, redraws it, then refilters the pool
        /// so the player's queue icon turns off. Errors are only logged.
        /// </summary>
        private async Task RemovePlayerFromQueue(QueuedPlayerForMobile player)
        {
            if (!networkConnectionFound)
            {
                return;
            }

            if (player == null)
                return;

            try
            {
                var rp = DraftQueue.FirstOrDefault(p => p.PlayerID == player.PlayerID);

                if (rp == null)
                    return;

                await CALMEDORWebAPIService.RemovePlayerFromDraftQueue(new DraftQueuePlayerInputModel() { LeagueID = DraftRoomVM.LeagueID, TeamID = 0, PlayerID = player.PlayerID });

                teamDraftQueue = await CALMEDORWebAPIService.GetTeamDraftQueue(new DraftRoomInputModel(DraftRoomVM.LeagueID, 0));

                updateUIForTeamDraftQueue();

                getFilteredPlayerPool();
            }
            catch (Exception er)
            {
                Console.WriteLine("RemovePlayerFromQueue ... " + er.Message);
            }
        }

        /// <summary>
        /// Single entry point for a row's action button. While the draft button shows, the row
        /// drafts after confirmation; otherwise it toggles the queue, which matches the icon
        /// getFilteredPlayerPool assigned. Exceptions from either path are swallowed here.
        /// </summary>
        private async Task ExecuteAvailablePlayerAction(DraftRankedPlayerViewModel player)
        {
            if (!networkConnectionFound)
            {
                return;
            }

            if (player == null)
                return;

            try
            {
                // Depending on the state of the "Draft" button which determines who gets the player I either
                // Draft to the pick owner player team, or add the player to the user's team queue...
                var rp = DraftRoomVM.DraftRankedPlayers.Find(p => p.PlayerID == player.PlayerID);

                if (rp == null)
                    return;

                if (ShowDraftButton)
                {
                    await DraftPlayer(player);
                }
                else
                {
                    await QueuePlayer(player);
                }
            }
            catch (Exception er)
            {
            }
        }

        // The FlexListview template has a section that reveals
        // 1 and 2 year stats projecting fantasy points using league scoring settings
        // This method shows / hides those stats on the actual byte.
        private async Task ShowPlayerStatsSection(DraftRankedPlayerViewModel player)
        {
            // Works like an accordion. Tapping an expanded player collapses it, and tapping
            // another expands it and collapses all others, so this method leaves at most one stats
            // section open. Example: with A open, tapping B makes the loop set A false and B true.
            // The pool is then rebuilt so the list shows the change.
            if (!networkConnectionFound)
            {
                return;
            }

            if (player == null)
                return;

            try
            {
                var rp = DraftRoomVM.DraftRankedPlayers.Find(p => p.PlayerID == player.PlayerID);

                if (rp == null)
                    return;

                if (rp.ShowPlayerStatsSection)
                {
                    rp.ShowPlayerStatsSection = false;
                }
                else
                {
                    foreach (var p in DraftRoomVM.DraftRankedPlayers)
                    {
                        p.ShowPlayerStatsSection = p.PlayerID == rp.PlayerID ? true : false;
                    }
                }

                // Update the position in the list ...
                getFilteredPlayerPool();
            }
            catch (Exception er)
            {
            }
        }

        /// <summary>
        /// Toggles the combined column between ADP and Rank, and restarts the sort on the newly
        /// shown column in ascending order. From mode 1, the Rank column appears sorted by Rank
        /// ascending and the button offers ADP. From mode 2 or the initial 0, the ADP column
        /// appears sorted by ADP ascending and the button offers Rank.
        /// </summary>
        private async Task SwitchBetweenRankAndADPColumn()
        {
            if (rankADPColumnMode == 1)
            {
                rankADPColumnMode = 2;

                SwitchBetweenRankAndADPButtonLabel = "ADP";
                RankADPColumnHeader = "RANK";

                sortColumn = "Rank";
                sortOrder = "asc";

                ShowADPColumnForAvailablePlayers = false;
                ShowRankColumnForAvailablePlayers = true;
            }
            else
            {
                rankADPColumnMode = 1;

                SwitchBetweenRankAndADPButtonLabel = "Rank";
                RankADPColumnHeader = "ADP";
                sortColumn = "ADP";
                sortOrder = "asc";

                ShowADPColumnForAvailablePlayers = true;
                ShowRankColumnForAvailablePlayers = false;
            }

            getFilteredPlayerPool();
        }

        // When the user physically clicks on the search button instead of
        // using the onsearch event handler
        private void SearchPlayers()
        {
            // Runs the same full rebuild as every other filter; the search text is already bound
            // to PlayerSearchText.
            getFilteredPlayerPool();
        }

        // When the user your hits the keyboard keys to remove the text when using the 
        // search control it only fires when things are empty...
        private void SearchPlayersTextChanged()
        {
            // Acts only when the text is blank after trimming, so typing does not refilter on each
            // keystroke. Clearing the box restores the unfiltered list and hides the keyboard
            // through the IKeyboardHelper dependency service.
            if (PlayerSearchText.Trim() == string.Empty)
            {
                getFilteredPlayerPool();
                Xamarin.Forms.DependencyService.Get<IKeyboardHelper>().HideKeyboard();
            }
        }

        /// <summary>
        /// Handles Syncfusion drag events for the queue list. Start and Dragging mark a drag in
        /// progress so poll-driven redraws stand aside. Drop clears that mark before any await,
        /// asks the server to swap the two players and reloads the queue.
        /// </summary>
        private async Task QueueDragging(Syncfusion.ListView.XForms.ItemDraggingEventArgs e)
        {
            // Wait until I redraw the overall list display again until I do one of the other items in the playlist
            if (!networkConnectionFound)
            {
                return;
            }

            // Events that arrive during a redraw are ignored, including a Start, in which case no
            // drag is recorded.
            if (queueRedrawInProgress)
                return;

            try
            {
                switch (e.Action)
                {
                    case Syncfusion.ListView.XForms.DragAction.Start:
                        queueDraggingInProgress = true;
                        break;
                    case Syncfusion.ListView.XForms.DragAction.Dragging:
                        queueDraggingInProgress = true;
                        break;
                    case Syncfusion.ListView.XForms.DragAction.Drop:
                        // Cleared first, so the updateUIForTeamDraftQueue call at the end of this
                        // case, and any early return below, are not held up by the drag flag.
                        queueDraggingInProgress = false;
                        // Get the record represented by numbered location in the collection
                        // I skip the redraw because there's and edge case where I tap that the team
                        // is on the clock and at the same time the the event made me call a function that
                        // redraws the list view and it reset mid journey and had an exception where the
                        // indexes were out of range.

                        int lastRecordId = teamDraftQueue.Count() - 1;

                        // The indexes come from the displayed list. That list normally matches
                        // teamDraftQueue because updateUIForTeamDraftQueue stores its filtered
                        // list back into teamDraftQueue. With three queued players lastRecordId is
                        // 2, so an index of 3 or -1 ends the drop without a web call.
                        if (e.OldIndex < 0 || e.OldIndex > lastRecordId || e.NewIndex < 0 || e.NewIndex > lastRecordId)
                            return;

                        // This means the player did not move positions
                        if (e.OldIndex == e.NewIndex)
                            return;

                        // The move is sent as a swap of two players. Dropping the player at index
                        // 2 onto index 0 exchanges those two, and the reload below shows whatever
                        // order the server then stores.
                        QueuedPlayerForMobile movingPlayer = teamDraftQueue.ElementAt(e.OldIndex);
                        QueuedPlayerForMobile replacedPlayer = teamDraftQueue.ElementAt(e.NewIndex);

                        // Swap the two items. I don't expect to have to redraw
                        await CALMEDORWebAPIService.SwapPlayersInDraftQueue(new SwapQueuedPlayersInputModel() { LeagueID = DraftRoomVM.LeagueID, TeamID = 0, MovingPlayerID = movingPlayer.PlayerID, ReplacedPlayerID = replacedPlayer.PlayerID });

                        // The queue is reloaded from the server after the swap rather than
                        // reordered locally.
                        teamDraftQueue = await CALMEDORWebAPIService.GetTeamDraftQueue(new DraftRoomInputModel(DraftRoomVM.LeagueID, 0));

                        updateUIForTeamDraftQueue();
                        break;
                }
            }
            catch (Exception er)
            {
                Console.WriteLine("QueueDragging ... " + er.Message);
            }
        }

        // This sorts the available player pool through the player search section
        private async Task SortByColumn(string newSortColumn)
        {
            // By default sort in ascending order
            string defaultSortOrder = "asc";

            // The combined Rank/ADP header sends rankadp, which is mapped to the column currently
            // shown: ADP in mode 1, Rank otherwise, including the initial 0.
            if (newSortColumn.ToLower() == "rankadp")
            {
                newSortColumn = rankADPColumnMode == 1 ? "ADP" : "Rank";
            }

            // For column p[rojections, proj wins, projected PTS, make the colun's natural sort order descending
            switch (newSortColumn.ToLower())
            {
                // The stat columns and ADP start descending on their first tap; every other column
                // starts ascending.
                case "projfp":
                case "recyds":
                case "rectds":
                case "adp":
                case "payds":
                case "ruyds":
                case "patds":
                case "rutds":
                case "paint":
                case "recpt":
                    // Descending
                    defaultSortOrder = "desc";
                    break;
                default:
                    // Other columns default to ascending
                    defaultSortOrder = "asc";
                    break;
            }

            // Re-tapping the same column flips the order, a new column adopts its natural sort order...
            if (newSortColumn == sortColumn)
            {
                // Example: with sortColumn ADP and sortOrder desc, tapping the combined header in
                // mode 1 maps to ADP again and flips the order to asc. Tapping projfp instead
                // switches the column and starts descending.
                if (sortOrder == "asc")
                {
                    sortOrder = "desc";
                }
                else
                {
                    sortOrder = "asc";
                }
            }
            else
            {
                sortOrder = defaultSortOrder;
            }

            // Stored as given. getFilteredPlayerPool lowercases it, and a name it does not
            // recognize leaves the pool unsorted, in ranked-list order.
            sortColumn = newSortColumn;

            getFilteredPlayerPool();
        }

        // Supports chat messages in the message section.
        // I handle the timer to get and refresh the messages elsewhere
        private async Task InsertChatMessage()
        {
            // Posts the typed message with App.siteUserID and team 0. It then clears the box,
            // hides the keyboard and refetches chat right away instead of waiting for the
            // five-second timer.
            if (!networkConnectionFound)
            {
                return;
            }

            await CALMEDORWebAPIService.InsertDraftRoomChatMessage(new DraftRoomChatMessagesInputModel()
            {
                LeagueID = DraftRoomVM.LeagueID,
                TeamID = 0,
                SiteUserID = App.siteUserID,
                Message = ChatMessage
            });

            // Cleared only after the post completes, so an exception from the post leaves the
            // typed text in the box.
            ChatMessage = string.Empty;

            Xamarin.Forms.DependencyService.Get<IKeyboardHelper>().HideKeyboard();

            refreshChatMessages();
        }

        /// <summary>
        /// Runs on every one-second poll once the draft is complete. The draft order is refetched
        /// only when round, pick or state differs from the copies stored here, and storing them
        /// afterwards makes later polls skip the fetch. Example: the first poll after the last pick
        /// sees a state change and fetches; the next poll finds all three equal and only rewrites
        /// the banner.
        /// </summary>
        private async void setupUIForCompletedDraft()
        {
            if (!networkConnectionFound)
            {
                return;
            }

            // Clears the pick clock and the message; nothing on this path fills them again.
            PickClock = string.Empty;
            PicksAwayMessage = string.Empty;

            if (UIDraftRound != DraftRoomVM.DraftStateInfo.DraftRound ||
                                UIDraftRoundPick != DraftRoomVM.DraftStateInfo.DraftRoundPick ||
                                UIDraftState != DraftRoomVM.DraftStateInfo.DraftCurrentState)
            {
                // This checks to see if the draft order needs to be updated.

                if (!UpdatingDraftOrder)
                {
                    UpdatingDraftOrder = true;

                    // Uses App.leagueID, like the draft order fetches in updateRunningDraft.
                    DraftOrderVMForDraftRoom draftOrderVM = await CALMEDORWebAPIService.GetDraftOrderVMForDraftRoom(new DraftRoomInputModel(App.leagueID, 0));

                    updateDraftOrderData(draftOrderVM);

                    UpdatingDraftOrder = false;
                }

                UIDraftRound = DraftRoomVM.DraftStateInfo.DraftRound;
                UIDraftRoundPick = DraftRoomVM.DraftStateInfo.DraftRoundPick;
                UIDraftState = DraftRoomVM.DraftStateInfo.DraftCurrentState;
            }

            PickStatusInfo = "DRAFT COMPLETE";
            PickClockInfo = string.Empty;
            PickTeamInfo = string.Empty;
        }

        // This is fired every second while draft is running

        // All it's been doing since 4.7.6 is refreshing the draft order when a completely new
        // set of data is there or pick number is changed!
        private async void updateRunningDraft()
        {
            // Each pass runs in this order: pick clock, state-change handling, draft order
            // counter, new draft events, pick-change refreshes, draft button, then the UI copies
            // and the banner. The copies are written near the end so every comparison above sees
            // the values from the previous pass.
            if (!networkConnectionFound)
            {
                return;
            }

            // This method is async void and every poll starts it, so without this check a pass
            // still awaiting a web call or the paused popup would overlap the next one.
            if (updateRunningDraftMethodInProgress)
                return;

            try
            {
                updateRunningDraftMethodInProgress = true;

                // Recomputed each pass from the DraftStateInfo the poll just stored.
                updatePickClock();

                // The draft state changed since the last pass
                if (UIDraftState != DraftRoomVM.DraftStateInfo.DraftCurrentState)
                {
                    // Only one paused popup is shown at a time. Awaiting PopupClosedTask holds
                    // this pass, and updateRunningDraftMethodInProgress with it, until the popup
                    // closes. updateRunningDraft is therefore skipped on every poll in between,
                    // while refreshDraftState keeps storing fresh state.
                    if (!showingPausedModal)
                    {
                        if (DraftRoomVM.DraftStateInfo.DraftCurrentState == (int)DraftState.Paused ||
                            DraftRoomVM.DraftStateInfo.DraftCurrentState == (int)DraftState.OvernightPause)
                        {
                            showingPausedModal = true;

                            var popup = new DraftPausedPopup(DraftRoomVM.DraftStateInfo.DraftCurrentState);

                            await PopupNavigation.Instance.PushAsync(popup, true);

                            // Wait until the popup has been closed    
                            await popup.PopupClosedTask;

                            showingPausedModal = false;
                        }
                    }

                    if (!InLoadupPhase && UIDraftState == (int)DraftState.Waiting && DraftRoomVM.DraftStateInfo.DraftCurrentState == (int)DraftState.Running)
                    {
                        Vibration.Vibrate(TimeSpan.FromMilliseconds(4));

                        if (!soundPlaying)
                        {
                            soundPlaying = true;

                            // This wants to be here and not in the constructor since I had audio file issue at the constructor and it threw an error.
                            Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                            {
                                Xamarin.Forms.DependencyService.Get<IAudio>().PlayAudioFile("iphone-ding-sound.mp3");
                            });
                        }
                    }

                    // Rewrites the pause message on every state change, so moving into Paused or
                    // OvernightPause shows the message on this pass.
                    updatePickInformationForUser();
                }

                // The flag is cleared in finally, so a failed fetch does not block every later
                // draft order fetch.
                if (UILastDraftOrderUpdateCounter != DraftRoomVM.DraftStateInfo.LastDraftOrderUpdateCounter && !UpdatingDraftOrder)
                {
                    UpdatingDraftOrder = true;

                    try
                    {
                        DraftOrderVMForDraftRoom draftOrderVM = await CALMEDORWebAPIService.GetDraftOrderVMForDraftRoom(new DraftRoomInputModel(App.leagueID, 0));

                        updateDraftOrderData(draftOrderVM);
                    }
                    finally
                    {
                        UpdatingDraftOrder = false;
                    }
                }

                // Handle draft events
                if (UILastDraftRoomEventID != DraftRoomVM.DraftStateInfo.LastDraftRoomEventID && !UpdatingRecentEvents)
                {
                    // Fetches and applies the events after UILastDraftRoomEventID. This is how
                    // drafted and undrafted players leave or rejoin the pool without reloading the
                    // ranked list.
                    UpdatingRecentEvents = true;

                    var recentEvents = await CALMEDORWebAPIService.GetRecentDraftRoomEvents(new DraftRoomInputModel(DraftRoomVM.LeagueID, UILastDraftRoomEventID, false));


                    // applyDraftRoomEvents reads the last element, so an empty result must not
                    // reach it. With no events the pool is left as it is.
                    if (recentEvents.Count() > 0)
                    {
                        applyDraftRoomEvents(recentEvents);

                        // This only updates the player pool when a pick is made
                        getFilteredPlayerPool();
                    }

                    UpdatingRecentEvents = false;
                }

                // Update the "Draft" button if the focus on the clock shifts between team and commish. So in the case user
                // goes paused while they are waiting on the clock I need to show the draft button...
                if (UIDraftRound != DraftRoomVM.DraftStateInfo.DraftRound || UIDraftRoundPick != DraftRoomVM.DraftStateInfo.DraftRoundPick)
                {
                    // Each pick change rereads the auto-draft state, the draft order, the visible
                    // panel, the latest pick message, the roster requirements and the queue.
                    await getAutoDraftState();

                    if (!UpdatingDraftOrder)
                    {
                        UpdatingDraftOrder = true;

                        DraftOrderVMForDraftRoom draftOrderVM = await CALMEDORWebAPIService.GetDraftOrderVMForDraftRoom(new DraftRoomInputModel(App.leagueID, 0));

                        updateDraftOrderData(draftOrderVM);

                        UpdatingDraftOrder = false;
                    }

                    // The queue and picks panels are refetched here only while they are shown.
                    // Other views, and the board, get nothing from this switch.
                    switch (PlayerViewMode)
                    {
                        case (int)DraftRoomViewMode.DraftQueue:
                            teamDraftQueue = await CALMEDORWebAPIService.GetTeamDraftQueue(new DraftRoomInputModel(DraftRoomVM.LeagueID, 0));

                            updateUIForTeamDraftQueue();
                            break;

                        case (int)DraftRoomViewMode.RostersAndHistory:
                            if (PicksPanelMode == (int)DraftRoomPicksPanelMode.TeamRosters)
                            {
                                // updateUIForTeamRoster reads RosterViewTeam.TeamID, so it is only
                                // called when a team is set.
                                if (rosterViewteam != null)
                                {
                                    updateUIForTeamRoster();
                                }
                            }
                            else
                            {
                                updateUIForDraftHistory();
                            }
                            break;
                    }

                    // Announces the most recent pick in PicksAwayMessage, unless no player has
                    // been drafted yet.
                    showLastPlayerDraftedInfo();

                    // This branch runs on every pick change, since each pick can change the
                    // roster requirements and the queue.
                    if (PreviousTeamOnClock == 0 || UIDraftRound != DraftRoomVM.DraftStateInfo.DraftRound || UIDraftRoundPick != DraftRoomVM.DraftStateInfo.DraftRoundPick)
                    {
                        // As in Appearing, requirements are reloaded before the queue because the
                        // queue redraw filters by TeamRosterSettings. This call also rebuilds the
                        // pool under the new requirements.
                        await getUpcomingDraftPickRosterRequirementsViewModel();

                        teamDraftQueue = await CALMEDORWebAPIService.GetTeamDraftQueue(new DraftRoomInputModel(DraftRoomVM.LeagueID, 0));

                        updateUIForTeamDraftQueue();
                    }

                    // Recorded so PreviousTeamOnClock is no longer 0 after the first pick-change
                    // pass.
                    PreviousTeamOnClock = DraftRoomVM.DraftStateInfo.OnClockTeamID;
                }

                // Running and OvernightPause show the draft button and every other state hides it.
                // The property is assigned only on a change because its setter rebuilds the pool
                // and the queue, which would otherwise happen every second.
                if (DraftRoomVM.DraftStateInfo.DraftCurrentState == (int)DraftState.Running)
                {
                    if (!showDraftButton)
                    {
                        ShowDraftButton = true;
                    }
                }
                else if (DraftRoomVM.DraftStateInfo.DraftCurrentState == (int)DraftState.OvernightPause)
                {
                    if (!showDraftButton)
                    {
                        ShowDraftButton = true;
                    }
                }
                else
                {
                    if (showDraftButton)
                        ShowDraftButton = false;
                }

                // Stored last, so the next pass compares against what this pass handled.
                UIDraftState = DraftRoomVM.DraftStateInfo.DraftCurrentState;
                UIDraftRound = DraftRoomVM.DraftStateInfo.DraftRound;
                UIDraftRoundPick = DraftRoomVM.DraftStateInfo.DraftRoundPick;

                // Banner text, for example PICK 3.7 for round 3, pick 7, shown next to the
                // on-clock team name.
                PickStatusInfo = "ON THE CLOCK:";
                PickClockInfo = "PICK " + DraftRoomVM.DraftStateInfo.DraftRound + "." + DraftRoomVM.DraftStateInfo.DraftRoundPick;
                PickTeamInfo = DraftRoomVM.DraftStateInfo.OnClockTeamName;

                soundPlaying = false;
            }
            catch (Exception er)
            {
            }
            finally
            {
                // Cleared even after an exception, so a failed pass does not stop later passes.
                updateRunningDraftMethodInProgress = false;
            }
        }

        // I don't love that I'm getting the upcoming roster requirements here. Seems like it 
        // could be updated. It could be fetched once at app startup but then the drafter could
        // put pick in queue and the setting could be wiped out who knows. We are going to have this issue
        // with the webpages too. The rosters are pretty hard coded in a lot of spots... 
        private async Task getUpcomingDraftPickRosterRequirementsViewModel()
        {
            // Loads the roster position counts into TeamRosterSettings, along with whether some
            // position must be filled to reach its minimum. The filters in getFilteredPlayerPool
            // and updateUIForTeamDraftQueue both read these values. The pool is rebuilt in either
            // branch, so a change in requirements shows at once.
            UpcomingDraftPickRosterRequirementsViewModel viewModel = await CALMEDORWebAPIService.GetUpcomingDraftPickRosterRequirementsViewModel(new DraftRoomInputModel(DraftRoomVM.LeagueID, 0));

            TeamRosterSettings = viewModel.PositionsDrafted;
            if (viewModel.PositionsRequireImmediateFillingToMeetsMinimumRequirements)
            {
                PositionsRequireImmediateFillingToMeetMinimumRequirements = true;
                getFilteredPlayerPool();
            }
            else
            {
                PositionsRequireImmediateFillingToMeetMinimumRequirements = false;
                getFilteredPlayerPool();
            }
        }

        // This is called once when the view has just loaded
        // I want to set this up before I allow them to switch between
        // the modes so that teams do not draft on waiting
        private void configureForLoadupDraftState()
        {
            // InLoadupPhase stays true until refreshDraftState has run once. Waiting shows the
            // countdown and the AWAITING DRAFT banner, Running and both paused states go through a
            // full updateRunningDraft pass, and Complete freezes the banner. Any other value
            // leaves the page unchanged.
            InLoadupPhase = true;

            switch (DraftRoomVM.DraftStateInfo.DraftCurrentState)
            {
                case (int)DraftState.Waiting:

                    // Before start setup the draft countdown clock
                    updateDraftCountdownClock();

                    // Before draft start, setup the draft waiting to start UI
                    setupUIForDraftWaitingToStart();
                    break;

                case (int)DraftState.Running:
                case (int)DraftState.Paused:
                case (int)DraftState.OvernightPause:
                    updateRunningDraft();
                    break;
                case (int)DraftState.Complete:
                    setupUIForCompletedDraft();
                    break;

                default:
                    break;
            }
        }

        // Tells how long until the draft starts
        private void updateDraftCountdownClock()
        {
            // A slow draft whose draft order notification has not been sent shows Starts When Full
            // in 12-point text instead of a countdown.
            if (DraftRoomVM.SlowDraft && !DraftRoomVM.DraftOrderNotificationSent)
            {
                PickClock = "Starts When Full";
                PickClockFontSize = 12;
            }
            else
            {
                displayDraftCountdownClock();
            }
        }

        private void displayDraftCountdownClock()
        {
            // Formats SecondsUntilDraftStarts as days, hours, minutes and seconds. Day and hour
            // parts that are zero are skipped, but minutes are always printed. Example: 93784 s
            // gives 1d (86400 removed, 7384 left), 2h (7200 removed, 184 left), 3m and 4s, so 1d
            // 2h 3m 4s. 45 s gives 0m 45s, 3600 s gives 1h 0m 0s, 86460 s gives 1d 1m 0s, and a
            // negative value clamps to 0m 0s.
            string pickClock = "";
            long timerInSeconds = DraftRoomVM.DraftStateInfo.SecondsUntilDraftStarts;
            if (timerInSeconds < 0) timerInSeconds = 0;

            if (timerInSeconds >= (60 * 60 * 24))
            {
                long timeinDays = timerInSeconds / (60 * 60 * 24);
                pickClock = timeinDays.ToString() + "d ";
                timerInSeconds = timerInSeconds - (timeinDays * (60 * 60 * 24));
            }

            if (timerInSeconds >= (60 * 60))
            {
                long timeinHours = timerInSeconds / (60 * 60);
                pickClock = pickClock + timeinHours.ToString() + "h ";
                timerInSeconds = timerInSeconds - (timeinHours * (60 * 60));
            }

            if (timerInSeconds >= 60)
            {
                long timeinMinutes = timerInSeconds / 60;
                pickClock = pickClock + timeinMinutes.ToString() + "m ";
                timerInSeconds = timerInSeconds - (timeinMinutes * 60);
            }
            else
            {
                pickClock = pickClock + "0m ";
            }

            pickClock = pickClock + timerInSeconds.ToString() + "s";

            PickClockFontSize = 10;
            PickClock = pickClock;
        }

        private void updatePickClock()
        {
            // Seconds left on the current pick, computed as TimePerPick minus TimeElapsed and
            // clamped at 0 once the pick runs over. Uses the same format as the countdown: 90 − 25
            // = 65 gives 1m 5s, 7200 gives 2h 0m 0s, and an overrun shows 0m 0s.
            long timerInSeconds = DraftRoomVM.DraftStateInfo.TimePerPick - DraftRoomVM.DraftStateInfo.TimeElapsed;
            if (timerInSeconds < 0) timerInSeconds = 0;

            string clock = "";

            if (timerInSeconds >= (60 * 60 * 24))
            {
                long timeinDays = timerInSeconds / (60 * 60 * 24);
                clock = timeinDays.ToString() + "d ";
                timerInSeconds = timerInSeconds - (timeinDays * (60 * 60 * 24));
            }

            if (timerInSeconds >= (60 * 60))
            {
                long timeinHours = timerInSeconds / (60 * 60);
                clock = clock + timeinHours.ToString() + "h ";
                timerInSeconds = timerInSeconds - (timeinHours * (60 * 60));
            }

            if (timerInSeconds >= 60)
            {
                long timeinMinutes = timerInSeconds / 60;
                clock = clock + timeinMinutes.ToString() + "m ";
                timerInSeconds = timerInSeconds - (timeinMinutes * 60);
            }
            else
            {
                clock = clock + "0m ";
            }

            clock = clock + timerInSeconds.ToString() + "s";

            PickClock = clock;
        }

        // This runs off the refresh DraftState timer
        // This is the function I want to call around here when the draft state has been published in a new position
        private async void refreshDraftState()
        {
            // Fetches the current draft state, replaces DraftStateInfo, sets the title and
            // dispatches by state. The per-state methods are async void, so this method clears
            // DraftStateUpdating without waiting for them; their own flags keep their work from
            // overlapping.
            if (!networkConnectionFound)
            {
                return;
            }

            // I don't want to have concurrent reads to the db from these polled web api calls overlapping each other...
            if (DraftStateUpdating)
                return;

            // Set before the await, so a poll arriving during the fetch returns at once. The
            // finally block clears it even if the fetch throws.
            DraftStateUpdating = true;

            try
            {
                DraftRoomMobileVM_DraftState draftState = await CALMEDORWebAPIService.GetDraftState(new DraftRoomInputModel(DraftRoomVM.LeagueID));

                // Every later read in this pass, and in the methods it calls, sees this new state
                // object.
                DraftRoomVM.DraftStateInfo = draftState;

                // To kill the waiting phase which configures the draft room for the initial draft state
                InLoadupPhase = false;

                switch (DraftRoomVM.DraftStateInfo.DraftCurrentState)
                {
                    case (int)DraftState.Waiting:
                        DraftRoomTitle = "AWAITING DRAFT";
                        updateDraftCountdownClock();
                        break;
                    case (int)DraftState.Running:
                        DraftRoomTitle = "Draft Room";
                        updateRunningDraft();
                        break;
                    case (int)DraftState.Paused:
                        DraftRoomTitle = "DRAFT PAUSED";
                        updateRunningDraft();
                        break;
                    case (int)DraftState.OvernightPause:
                        DraftRoomTitle = "DRAFT PAUSED O/N";
                        updateRunningDraft();
                        break;
                    case (int)DraftState.Complete:
                        DraftRoomTitle = "DRAFT COMPLETE";
                        setupUIForCompletedDraft();
                        break;

                    default:
                        break;
                }
            }
            catch (Exception er)
            {
            }
            finally
            {
                DraftStateUpdating = false;
            }
        }

        // Paused, OvernightPause ...        
        private void updatePickInformationForUser()
        {
            // Writes a message only for Paused or OvernightPause. In any other state
            // PicksAwayMessage keeps whatever was written last, such as a pick announcement or a
            // settings action status.
            if (!draftRoomVMPopulated)
            {
                PicksAwayMessage = string.Empty;
                return;
            }

            string pickInformation = string.Empty;

            if (DraftRoomVM.DraftStateInfo.DraftCurrentState == (int)DraftState.Paused)
            {
                pickInformation = "The draft is paused.";
            }
            else if (DraftRoomVM.DraftStateInfo.DraftCurrentState == (int)DraftState.OvernightPause)
            {
                pickInformation = "Overnight pause.";
            }

            if (!string.IsNullOrEmpty(pickInformation))
            {
                PicksAwayMessage = pickInformation;
            }
        }

        private void updateDraftOrderData(DraftOrderVMForDraftRoom draftOrderVM)
        {
            // Clears DraftOrderCells and refills it with the cells the draft order model builds.
            // Also keeps the model's count of picks until the user's team is on the clock.
            NumberOfPicksUntilUsersTeamOnClock = draftOrderVM.NumOfPicksTilUsersTeamOnClock;

            DraftOrderCells.Clear();

            List<DraftOrderCell> draftOrderCells = draftOrderVM.GetDraftOrderCells(0);

            DraftOrderCells.ReplaceRange(draftOrderCells);
        }

        // Establish the UI before the draft start
        private void setupUIForDraftWaitingToStart()
        {
            // Waiting banner: status word only, with the clock and team parts blank.
            PickStatusInfo = "AWAITING DRAFT";
            PickClockInfo = string.Empty;
            PickTeamInfo = string.Empty;

            updatePickInformationForUser();
        }

        /// <summary>
        /// Rebuilds FilteredPlayerPool from scratch out of DraftRoomVM.DraftRankedPlayers. A player
        /// is skipped if any test fails, in this order: not a free agent, listed in
        /// RosteredPlayers, name not containing the search text, outside the position filter, not a
        /// rookie when rookies-only is on, at a maxed-out position, or (in fill mode) at a position
        /// that does not need a pick. Search is a case-insensitive substring match on FullName, so
        /// SON matches any name containing son. The remaining players get their action icon and
        /// queue flag, are sorted, and replace the bound list in one ReplaceRange.
        /// </summary>
        private void getFilteredPlayerPool()
        {
            filteredPlayerPool = new List<DraftRankedPlayerViewModel>();

            // Called on every rebuild, which as a side effect also refreshes
            // ShowPositionsAtMaxMessage and its text.
            List<string> postionsWhereTeamHasReachedRosterMax = getPositionsWhereTeamHasReachedRosterMax();
            // Flex means RB, WR or TE, and superflex leagues add QB. Example: a QB shows under the
            // flex filter only when SuperflexLeague is true.
            List<string> flexPositions = new List<string>(new string[] { "RB", "WR", "TE" });

            if (DraftRoomVM.SuperflexLeague)
            {
                flexPositions.Add("QB");
            }

            foreach (DraftRankedPlayerViewModel drp in DraftRoomVM.DraftRankedPlayers)
            {
                // Drafted players stay in DraftRankedPlayers with FreeAgent false, as set by
                // applyDraftRoomEvents, so this test is what removes them from the list.
                if (!drp.FreeAgent)
                    continue;

                // A player found in RosteredPlayers is skipped even when FreeAgent is still true.
                var ownedPlayer = DraftRoomVM.RosteredPlayers.Find(p => p.PlayerID == drp.PlayerID);

                // Player is already drafted in this league...
                if (ownedPlayer != null)
                    continue;

                // All the filters below are failures whereby a player stays active (I only return active players to the mobile app)

                // If we are filtering by a player name string then we skip records with a last name that does not indicate that the
                // current record (drp) matches the search string. Otherwise we see the drp.  Don't just skip one condition since you are
                // abstracting 4 possible filtering conditions and if any one of them is false you skip the record.

                if (!string.IsNullOrEmpty(PlayerSearchText) && drp.FullName.ToLower().IndexOf(PlayerSearchText.ToLower()) == -1)
                    continue;

                // Filter out players in 'flex' bucket, top row is RB,WR,TE but there are also QB Flex leagues here
                if (PlayerPositionFilter.Equals("flex"))
                {
                    // Trimmed before the lookup because flexPositions holds bare codes such as RB.
                    if (!flexPositions.Contains(drp.Position.Trim()))
                        continue;
                }
                else
                {
                    // Not filtering by flex so either show all (pass through) or player play the position being filter...
                    if (!PlayerPositionFilter.Equals("all") && drp.Position.ToLower().Equals(PlayerPositionFilter) == false)
                        continue;
                }

                // Filter by rookies if selected...
                if (RookiesOnly && !drp.Rookie)
                    continue;

                // Don’t show players at positions where the user has reached the roster maximum
                if (postionsWhereTeamHasReachedRosterMax.Contains(drp.Position.Trim()))
                    continue;

                // If the team is in starter fill mode don’t display players except on those positions
                if (PositionsRequireImmediateFillingToMeetMinimumRequirements && doesPositionRequireDraftingToReachMin(drp.Position) == false)
                    continue;
                // Display the player ..

                // Set the visual cue and event to use for this red draft/queue button
                if (ShowDraftButton == true)
                {
                    // With the draft button showing, every row gets the draft icon and Queued
                    // keeps its previous value. Queued is only recomputed in queue mode.
                    drp.ActionButtonImageUrl = "icon_draft.png";
                }
                else
                {
                    // Queued comes from the displayed DraftQueue, which is why QueuePlayer and
                    // RemovePlayerFromQueue redraw the queue before rebuilding the pool.
                    if (DraftQueue != null && DraftQueue.Any(p => p.PlayerID == drp.PlayerID))
                    {
                        drp.ActionButtonImageUrl = "icon_queue_selected.png";
                        drp.Queued = true;
                    }
                    else
                    {
                        drp.ActionButtonImageUrl = "icon_queue.png";
                        drp.Queued = false;
                    }
                }

                filteredPlayerPool.Add(drp);
            }

            // Sort keys are matched in lowercase, and ascending and descending use mirrored
            // comparers. A key outside the list keeps the order of DraftRankedPlayers. List.Sort
            // is not stable, so players with equal values can change places between rebuilds.
            if (sortOrder == "asc")
            {
                switch (sortColumn.ToLower())
                {
                    case "rank":
                        filteredPlayerPool.Sort((x, y) => x.Rank.CompareTo(y.Rank));
                        break;
                    case "adp":
                        filteredPlayerPool.Sort((x, y) => x.ADP.CompareTo(y.ADP));
                        break;
                    case "playername":
                        filteredPlayerPool.Sort((x, y) => x.FirstInitialAndLastName.CompareTo(y.FirstInitialAndLastName));
                        break;
                    case "byeweek":
                        filteredPlayerPool.Sort((x, y) => x.ByeWeek.CompareTo(y.ByeWeek));
                        break;
                    case "payds":
                        filteredPlayerPool.Sort((x, y) => x.PassingYards.CompareTo(y.PassingYards));
                        break;
                    case "patds":
                        filteredPlayerPool.Sort((x, y) => x.PassingTDs.CompareTo(y.PassingTDs));
                        break;
                    case "paint":
                        filteredPlayerPool.Sort((x, y) => x.PassesIntercepted.CompareTo(y.PassesIntercepted));
                        break;
                    case "ruyds":
                        filteredPlayerPool.Sort((x, y) => x.RushingYards.CompareTo(y.RushingYards));
                        break;
                    case "rutds":
                        filteredPlayerPool.Sort((x, y) => x.RushingTDs.CompareTo(y.RushingTDs));
                        break;
                    case "recpt":
                        filteredPlayerPool.Sort((x, y) => x.Receptions.CompareTo(y.Receptions));
                        break;
                    case "recyds":
                        filteredPlayerPool.Sort((x, y) => x.ReceivingYards.CompareTo(y.ReceivingYards));
                        break;
                    case "rectds":
                        filteredPlayerPool.Sort((x, y) => x.ReceivingTDs.CompareTo(y.ReceivingTDs));
                        break;
                    case "projfp":
                        filteredPlayerPool.Sort((x, y) => x.ProjectedFP.CompareTo(y.ProjectedFP));
                        break;
                    default:
                        break;
                }
            }
            else
            {
                switch (sortColumn.ToLower())
                {
                    case "rank":
                        filteredPlayerPool.Sort((x, y) => y.Rank.CompareTo(x.Rank));
                        break;
                    case "adp":
                        filteredPlayerPool.Sort((x, y) => y.ADP.CompareTo(x.ADP));
                        break;
                    case "playername":
                        filteredPlayerPool.Sort((x, y) => y.FirstInitialAndLastName.CompareTo(x.FirstInitialAndLastName));
                        break;
                    case "byeweek":
                        filteredPlayerPool.Sort((x, y) => y.ByeWeek.CompareTo(x.ByeWeek));
                        break;
                    case "payds":
                        filteredPlayerPool.Sort((x, y) => y.PassingYards.CompareTo(x.PassingYards));
                        break;
                    case "patds":
                        filteredPlayerPool.Sort((x, y) => y.PassingTDs.CompareTo(x.PassingTDs));
                        break;
                    case "paint":
                        filteredPlayerPool.Sort((x, y) => y.PassesIntercepted.CompareTo(x.PassesIntercepted));
                        break;
                    case "ruyds":
                        filteredPlayerPool.Sort((x, y) => y.RushingYards.CompareTo(x.RushingYards));
                        break;
                    case "rutds":
                        filteredPlayerPool.Sort((x, y) => y.RushingTDs.CompareTo(x.RushingTDs));
                        break;
                    case "recpt":
                        filteredPlayerPool.Sort((x, y) => y.Receptions.CompareTo(x.Receptions));
                        break;
                    case "recyds":
                        filteredPlayerPool.Sort((x, y) => y.ReceivingYards.CompareTo(x.ReceivingYards));
                        break;
                    case "rectds":
                        filteredPlayerPool.Sort((x, y) => y.ReceivingTDs.CompareTo(x.ReceivingTDs));
                        break;
                    case "projfp":
                        filteredPlayerPool.Sort((x, y) => y.ProjectedFP.CompareTo(x.ProjectedFP));
                        break;
                    default:
                        break;
                }
            }

            // Replace what's displayed in the UI
            FilteredPlayerPool.ReplaceRange(filteredPlayerPool);
        }

        // I intentionally do not check to see if the draft pick team is under
        // this position being at the max count since they are opting in or out.
        private bool isPositionMaxReachedOnTeam(string positionCode)
        {
            return false;
        }

        // I need to exclude players on the team from being displayed
        // when the team is no longer allowed to draft those positons.
        // This list does not mean the team has reached the minimum,
        // this list means they are over the max and cannot draft anyone at this position...
        private List<string> getPositionsWhereTeamHasReachedRosterMax()
        {
            // Returns the trimmed codes of positions whose drafted count has reached or passed the
            // maximum, and as a side effect sets the warning flag and text. Example: RB at 6 of 6
            // and DF at 1 of 1 returns RB and DF, and the message ends with RB DST, because DF and
            // PK are displayed as DST and K. With no settings loaded it returns an empty list and
            // leaves the message untouched.
            List<string> returnValues = new List<string>();
            string displayPositions = string.Empty;

            if (TeamRosterSettings == null)
                return returnValues;

            var maxedOutPositions = TeamRosterSettings.FindAll(p => p.PlayersDraftedAtPosition >= p.MaxAllowedAtPosition);

            foreach (var moPosition in maxedOutPositions)
            {
                returnValues.Add(moPosition.Position.Trim());

                string tiedPosition = moPosition.Position.Trim();
                switch (moPosition.Position.Trim())
                {
                    case "DF":
                        tiedPosition = "DST";
                        break;
                    case "PK":
                        tiedPosition = "K";
                        break;
                    default:
                        break;
                }

                displayPositions += tiedPosition + " ";
            }

            // Whenever no position is maxed out the flag and text are cleared, so the warning
            // disappears on the first rebuild after the settings change.
            ShowPositionsAtMaxMessage = returnValues.Count > 0;
            PositionsAtMaxMessage = returnValues.Count == 0 ? string.Empty : "You have drafted the max players in these position(s) " + displayPositions;
            return returnValues;
        }

        private bool doesPositionRequireDraftingToReachMin(string positionCode)
        {
            // Null settings give false. A position missing from the settings counts as needing a
            // pick, and a listed position needs one while MinRequiredAtPosition is above 0. The
            // lookup compares the Position code exactly as it is stored.
            if (TeamRosterSettings == null)
                return false;

            var requireDraftingOnPosition = TeamRosterSettings.Find(trs => trs.Position == positionCode);

            // If the position is not defined here then I do not have the clock on that position
            // allow them to draft anyone here...
            if (requireDraftingOnPosition == null)
                return true;

            // false if they have already reached the minimum requirement. If the record is defined -
            // make sure it's min requirement is greater than 0, which means I need to pick someone at it...
            return requireDraftingOnPosition.MinRequiredAtPosition > 0;
        }

        /// <summary>
        /// Both lists show a draft or a queue action depending on the button, so both are rebuilt
        /// on every change of ShowDraftButton.
        /// </summary>
        private void updateDraftButtonState(bool show)
        {
            // Update the status of the Queue when the button changes here!
            getFilteredPlayerPool();
            updateUIForTeamDraftQueue();
        }

        // This updates the team queue widget
        // This does not call backend procedures, it only populates the UI
        // as this method says due to another setting or position change...
        private void updateUIForTeamDraftQueue()
        {
            // Skips entirely during a drag or another redraw, leaving DraftQueue unchanged until
            // the next call.
            if (queueDraggingInProgress || queueRedrawInProgress)
                return;

            try
            {
                // Filters the queue with the same roster max and fill rules as the pool, then sets
                // each row's buttons by position. Example with three entries: index 0 gets down
                // only, index 1 gets both, and index 2 gets up only; a single entry gets neither.
                queueRedrawInProgress = true;

                List<QueuedPlayerForMobile> redrawQueue = new List<QueuedPlayerForMobile>();
                List<string> postionsWhereTeamHasReachedRosterMax = getPositionsWhereTeamHasReachedRosterMax();

                foreach (var qp in teamDraftQueue)
                {
                    // Exclude any players the user cannot draft   
                    if (postionsWhereTeamHasReachedRosterMax.Contains(qp.Position.Trim()))
                        continue;

                    if (PositionsRequireImmediateFillingToMeetMinimumRequirements && doesPositionRequireDraftingToReachMin(qp.Position.Trim()) == false)
                        continue;

                    redrawQueue.Add(qp);
                }

                int index = 0;
                int lastRecordId = redrawQueue.Count() - 1;

                foreach (QueuedPlayerForMobile qp in redrawQueue)
                {
                    var playerFocus = DraftRoomVM.DraftRankedPlayers.Find(p => p.PlayerID == qp.PlayerID);

                    if (playerFocus != null)
                    {
                        // Queue rows take ADP and projected points from the ranked list; a player
                        // missing from that list keeps the values the server sent.
                        qp.ADP = playerFocus.ADP;
                        qp.ProjectedFantasyPoints = playerFocus.ProjectedFP;
                    }

                    // Either the draft or the remove button is shown, depending on the "Draft" button state
                    qp.ShowDraftButton = ShowDraftButton;
                    // Each row shows exactly one of draft and remove, following ShowDraftButton.
                    qp.ShowRemoveButton = !ShowDraftButton;

                    qp.ShowUpButton = index != 0 ? true : false;
                    qp.ShowDownButton = index != lastRecordId ? true : false;

                    index++;
                }

                // teamDraftQueue is replaced by the filtered list, so drag indexes from the
                // display line up with it. Entries filtered out stay absent until the next server
                // fetch of the queue.
                teamDraftQueue = redrawQueue;
                DraftQueue.ReplaceRange(teamDraftQueue);
            }
            catch (Exception er)
            {
                Console.WriteLine("updateUIForTeamDraftQueue ... " + er.Message);
            }
            finally
            {
                queueRedrawInProgress = false;
            }
        }

        /// <summary>
        /// Fetches all chat for the league, optionally strips online and offline notices, and
        /// replaces the list. It is async void, so callers do not wait for it and errors are only
        /// logged.
        /// </summary>
        private async void refreshChatMessages()
        {
            if (!networkConnectionFound)
            {
                return;
            }

            try
            {
                var messages = await CALMEDORWebAPIService.GetDraftRoomChatMessages(new DraftRoomChatMessagesInputModel(DraftRoomVM.LeagueID));

                if (!ShowEnterExitMessages)
                {
                    // Filtered on the client by message type, so the server still returns every
                    // message.
                    messages = messages.ToList().FindAll(m => m.MessageTypeID != (int)ChatMessageType.TeamIsOnline && m.MessageTypeID != (int)ChatMessageType.TeamIsOffline).ToList();
                }

                ChatMessages.ReplaceRange(messages);
            }
            catch (Exception er)
            {
                Console.WriteLine("refreshChatMessages ... " + er.Message);
            }
        }

        private void applyDraftRoomEvents(IEnumerable<DraftRoomMobileVM_DraftRoomEvent> draftRoomEvents)
        {
            // For each event, the first ranked player whose ID equals PlayerID1 is marked drafted
            // or undrafted. Other event types and unknown players change nothing. The caller must
            // pass a non-empty sequence because the last element is read.
            foreach (var draftRoomEvent in draftRoomEvents)
            {
                foreach (var draftRankedPlayer in DraftRoomVM.DraftRankedPlayers)
                {
                    if (draftRankedPlayer.PlayerID.Equals(draftRoomEvent.PlayerID1))
                    {
                        switch (draftRoomEvent.EventTypeID)
                        {
                            case (int)DraftEventType.Drafted:
                                draftRankedPlayer.FreeAgent = false;
                                break;
                            case (int)DraftEventType.Undraft:
                                draftRankedPlayer.FreeAgent = true;
                                break;
                            default:
                                break;
                        }

                        break;
                    }
                }
            }

            // Start the result at the end of the record set since draft order returns in increasing draft pick order...
            int lastRecordReturned = draftRoomEvents.Count() - 1;
            // The last element is taken as the newest event, and its ID becomes the point the next
            // fetch starts after.
            var lastRecord = draftRoomEvents.ElementAt(lastRecordReturned);

            UILastDraftRoomEventID = lastRecord.DraftRoomEventID;

            // I added this here, because I have just been updated with a new draft event - see if we are updating all the time
            // when the game is running too... There was issue with pick clock updating in the smaller clock and it was not updating while
            // a team was on auto draft.
            UpdatingRecentEvents = false;
        }

        /// <summary>
        /// Loads the selected team's roster and then its position summary, each replacing its bound
        /// list. Both calls use RosterViewTeam.TeamID, so a team must be selected first.
        /// </summary>
        private async void updateUIForTeamRoster()
        {
            if (!networkConnectionFound)
            {
                return;
            }

            var teamRoster = await CALMEDORWebAPIService.GetTeamRosterForDraftRoom(new DraftRoomInputModel(DraftRoomVM.LeagueID, RosterViewTeam.TeamID));

            TeamRoster.ReplaceRange(teamRoster);

            var teamRosterSummary = await CALMEDORWebAPIService.GetTeamRosterSummary(new DraftRoomInputModel(DraftRoomVM.LeagueID, RosterViewTeam.TeamID));

            TeamRosterPositionSummary.ReplaceRange(teamRosterSummary);
        }

        private async void updateUIForDraftHistory()
        {
            if (!networkConnectionFound)
            {
                return;
            }

            var draftPicks = await CALMEDORWebAPIService.GetDraftHistoryForDraftRoom(new DraftRoomInputModel(DraftRoomVM.LeagueID));

            DraftHistory.ReplaceRange(draftPicks);
        }

        /// <summary>
        /// Clears LeagueTeams and refills it with AddRange in Add mode, then selects team 1 for the
        /// roster panel. If no team has ID 1, Find returns null and the setter skips the roster
        /// fetch.
        /// </summary>
        private async Task getLeagueTeams()
        {
            if (!networkConnectionFound)
            {
                return;
            }

            var teams = await CALMEDORWebAPIService.GetLeagueTeams(new DraftRoomInputModel(DraftRoomVM.LeagueID));

            LeagueTeams.Clear();
            LeagueTeams.AddRange(teams, System.Collections.Specialized.NotifyCollectionChangedAction.Add);

            // Team ID 1 always belongs to the owner
            RosterViewTeam = teams.ToList().Find(t => t.TeamID == 1);
        }

        /// <summary>
        /// Applies the state only when ResultCode is 1; otherwise the current UsersAutoDraftState
        /// is kept. Data is converted with Convert.ToInt32, and the setter raises the derived row
        /// height and description.
        /// </summary>
        private async Task getAutoDraftState()
        {
            if (!networkConnectionFound)
            {
                return;
            }

            var autoDraftState = await CALMEDORWebAPIService.GetTeamAutoDraftState(new AutoDraftStateInputModel(DraftRoomVM.LeagueID, 0));

            if (autoDraftState.ResultCode == 1)
            {
                UsersAutoDraftState = Convert.ToInt32(autoDraftState.Data);
            }
        }

        /// <summary>
        /// Copies a position summary into the QB, RB, WR and TE text fields, matching codes
        /// case-insensitively after trimming. FX, DF, PK and any other code leave the fields
        /// unchanged.
        /// </summary>
        private void updateUIForRosterPositionsDraftedByUsersTeam(IEnumerable<RosterPositionDrafted> draftedPositions)
        {
            foreach (var draftedPosition in draftedPositions)
            {
                switch (draftedPosition.Position.ToUpper().Trim())
                {
                    case "QB":
                        DraftedQB = draftedPosition.PlayersDrafted.ToString();
                        StartingSlotsQB = draftedPosition.StartingSlots.ToString();
                        break;
                    case "RB":
                        DraftedRB = draftedPosition.PlayersDrafted.ToString();
                        StartingSlotsRB = draftedPosition.StartingSlots.ToString();
                        break;
                    case "WR":
                        DraftedWR = draftedPosition.PlayersDrafted.ToString();
                        StartingSlotsWR = draftedPosition.StartingSlots.ToString();
                        break;
                    case "TE":
                        DraftedTE = draftedPosition.PlayersDrafted.ToString();
                        StartingSlotsTE = draftedPosition.StartingSlots.ToString();
                        break;
                    case "FX":
                        break;
                    case "DF":
                        break;
                    case "PK":
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Offers only the actions that fit the current state: Start Draft while waiting, Rewind
        /// Pick and Pause Draft while running, and Rewind Pick and Resume Draft while paused; other
        /// states offer only Cancel. The choice is matched in lowercase, so Cancel, or a dismissed
        /// sheet returning null, matches no case.
        /// </summary>
        private async Task ShowSettingsPopup()
        {
            if (!networkConnectionFound)
            {
                return;
            }

            List<string> options = new List<string>();

            if (DraftRoomVM.DraftStateInfo.DraftCurrentState == (int)DraftState.Waiting)
            {
                options.Add("Start Draft");
            }
            else if (DraftRoomVM.DraftStateInfo.DraftCurrentState == (int)DraftState.Running)
            {
                options.Add("Rewind Pick");
                options.Add("Pause Draft");
            }
            else if (DraftRoomVM.DraftStateInfo.DraftCurrentState == (int)DraftState.Paused)
            {
                options.Add("Rewind Pick");
                options.Add("Resume Draft");
            }

            string[] optionArray = options.ToArray();

            string action = await Xamarin.Forms.Application.Current.MainPage.DisplayActionSheet("Draft Room Actions", "Cancel", null, optionArray);

            switch (action?.ToLower())
            {
                case "start draft":
                    // Start, rewind and restart show the busy panel, call the server, then reload
                    // the whole page by setting firstLoad before awaiting Appearing, so round,
                    // pick, queue and pool are all refetched.
                    ShowBusyPanel();

                    PicksAwayMessage = "Starting Draft";

                    // Each draft control call sends App.sessionID together with LeagueID.
                    await CALMEDORWebAPIService.BeginDraft(new DraftRoomInputModel(App.sessionID, LeagueID));

                    firstLoad = true;

                    await Appearing();

                    // Appearing already clears IsBusy in its finally block. The status text is
                    // written after the reload so it replaces any message the reload set.
                    IsBusy = false;

                    PicksAwayMessage = "Draft Started";

                    break;
                case "rewind pick":
                    ShowBusyPanel();

                    PicksAwayMessage = "Rewinding Pick";

                    await CALMEDORWebAPIService.RewindDraftPick(new DraftRoomInputModel(App.sessionID, LeagueID));

                    // Reload the draft room so it reflects the rewound state
                    firstLoad = true;
                    await Appearing();

                    IsBusy = false;

                    PicksAwayMessage = "Pick rewind complete";
                    break;
                case "restart draft":
                    ShowBusyPanel();
                    PicksAwayMessage = "Restarting Draft";
                    // The same input is passed to RestartDraft and then to BeginDraft, in that
                    // order, before the reload.
                    DraftRoomInputModel inputModel = new DraftRoomInputModel(App.sessionID, LeagueID);
                    await CALMEDORWebAPIService.RestartDraft(inputModel);
                    await CALMEDORWebAPIService.BeginDraft(inputModel);

                    // Reload the draft room so it reflects the restarted state
                    firstLoad = true;
                    await Appearing();

                    IsBusy = false;

                    PicksAwayMessage = "Draft restarted";
                    break;
                case "pause draft":
                    // Pause and resume do not reload the page. The next one-second poll picks up
                    // the new state, and updateRunningDraft shows the paused popup when the state
                    // changes.
                    PicksAwayMessage = "Pausing Draft";
                    await CALMEDORWebAPIService.PauseDraft(new DraftRoomInputModel(App.sessionID, LeagueID));
                    PicksAwayMessage = "Draft Paused";
                    break;
                case "resume draft":
                    PicksAwayMessage = "Resume Draft";
                    await CALMEDORWebAPIService.ResumeDraft(new DraftRoomInputModel(App.sessionID, LeagueID));
                    PicksAwayMessage = "Draft Resume";
                    break;
            }
        }

        /// <summary>
        /// Sets manual drafting (state 0), then rewrites the pause message if the draft is paused.
        /// </summary>
        private async Task TurnOffAutoDraft()
        {
            await updateAutoDraftState(0);
            updatePickInformationForUser();
        }

        // Only 0 or 1 are acceptable overwrites. I added 2 for a situation on the auto draft panel. 
        // It's a mystery to me why 2 exists in the original code, but I added as I preserved the business rules...
        private async Task updateAutoDraftState(int newState)
        {
            // After saving, reads the state back through getAutoDraftState, so the UI shows what
            // the server stored rather than newState.
            if (!networkConnectionFound)
            {
                return;
            }

            await CALMEDORWebAPIService.SetTeamAutoDraftState(new AutoDraftStateInputModel(DraftRoomVM.LeagueID, 0, newState));

            // The toast appears before the state is read back, so it shows even if the read fails.
            DependencyService.Get<IMessage>().ShortAlert("Your auto draft state has been updated.");

            await getAutoDraftState();
        }

        /// <summary>
        /// Sends a help request with an empty message. The confirmation toast appears only when
        /// ResultCode is 1.
        /// </summary>
        private async Task insertDraftRoomHelpRequest()
        {
            if (!networkConnectionFound)
            {
                return;
            }

            ResponseModel responseModel = await CALMEDORWebAPIService.InsertDraftRoomHelpRequest(new DraftRoomHelpRequestInputModel(DraftRoomVM.LeagueID, 0, string.Empty));

            if (responseModel.ResultCode == 1)
            {
                DependencyService.Get<IMessage>().LongAlert("The Commish has been sent a help request and will be in contact.");
            }
        }

        /// <summary>
        /// Drives the draft board busy indicator while the web view navigates.
        /// </summary>
        private async Task OnNavigating()
        {
            DraftBoardIsBusy = true;
        }

        private async Task OnNavigatingCompleted()
        {
            DraftBoardIsBusy = false;
        }

        /// <summary>
        /// The timers stop on their next tick, and any async void pass already running still
        /// finishes.
        /// </summary>
        private async Task Disappearing()
        {
            // Used my timers below, so that they stop if certain criteria are met.
            keepRunningTimerFunctions = false;
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
        }

        private void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            // Only full Internet access counts as connected. ConstrainedInternet, Local and every
            // other value mark the page offline.
            if (e.NetworkAccess == NetworkAccess.Internet)
            {
                networkConnectionFound = true;
            }
            else
            {
                networkConnectionFound = false;
            }
        }

        private async Task CloseDraftRoom()
        {
            // The // prefix makes this an absolute Shell route, so navigation replaces the stack
            // with MoreMenuPage.
            string navigation = $"//MoreMenuPage";
            await Xamarin.Forms.Shell.Current.GoToAsync(navigation);
        }

        #endregion
    }
}
