/*
 * Drives the mobile draft room screen. On first appearance it loads these from the web API: the
 * draft room model, league teams, auto-draft state, roster requirements, the team's queue and the
 * draft order. It then builds the filtered list of available players. After loading, polling
 * timers keep the screen current: each second for the draft state (pick clock, order changes,
 * newly rostered players, on-clock alerts), each five seconds for chat while the chat tab is
 * shown, and each twenty seconds before the draft starts to learn whether the order is set. User
 * actions call the API and then re-run the local player filter and the queue redraw, which publish
 * into the bound observable collections. Plain bool flags guard the async void refresh methods,
 * because a timer can start one again before an earlier call finishes.
 */
using CALMEDOR.Helpers;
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
    /// Shell fills LTUID from the navigation query parameter of the same name. Appearing passes it
    /// to GetDraftRoomViewModel and appends it to the draft board URL, so it has to be set before
    /// the page first appears.
    /// </summary>
    [QueryProperty(nameof(LTUID), nameof(LTUID))]
    public class DraftRoomViewModel : ViewModelBase
    {
        /// <summary>
        /// The full load in Appearing runs only while this is true. Appearing clears it, so later
        /// appearances, such as coming back from a player card, only restart the polling timers.
        /// </summary>
        public bool firstLoad;
        /// <summary>
        /// Backing field for DraftBoardIsBusy. OnNavigating sets it true and OnNavigatingCompleted
        /// sets it false again.
        /// </summary>
        public bool draftBoardIsBusy;
        //this will act as a lock to prevent multiple app windows from triggering the updateRunningDraft method 
        public bool updateRunningDraftMethodInProgress = false;

        /// <summary>
        /// Each polling timer callback returns this value, so clearing it in Disappearing stops
        /// every timer at its next tick. Appearing sets it true again before any timers are
        /// restarted.
        /// </summary>
        bool keepRunningTimerFunctions = false;
        /// <summary>
        /// A timer callback sets this when it stops because keepRunningTimerFunctions is false.
        /// setupTimerFunctions starts a new set of timers only while this is true, and clears it
        /// right after, so repeated calls cannot stack duplicate timers.
        /// </summary>
        bool timerFunctionsStopped = false;

        /// <summary>
        /// Backing field for NetworkConnectionFound. Almost every method that calls the API returns
        /// silently while it is false.
        /// </summary>
        bool networkConnectionFound = false;

        /// <summary>
        /// Makes the fifteen-second alert in updatePickClock fire only once per pick.
        /// updateRunningDraft resets it each time the round or pick number changes.
        /// </summary>
        bool fifteenSecondWarningPlayed = false;
        /// <summary>
        /// Keeps a second pause popup from opening while one is still on screen. It is set before
        /// the popup is pushed and cleared once the popup's close task completes.
        /// </summary>
        bool showingPausedModal = false;

        /// <summary>
        /// Limits alert sounds to one per pass of updateRunningDraft. Each sound sets this flag,
        /// and only the end of a successful pass clears it, so a later alert in the same pass is
        /// skipped. For example, the fifteen-second warning from updatePickClock blocks a second
        /// ding later in that pass.
        /// </summary>
        bool soundPlaying = false;

        /// <summary>
        /// Stays false until Appearing has loaded the draft order. Until then
        /// updatePickInformationForUser blanks the message instead of showing a picks-away count
        /// that has not been fetched yet.
        /// </summary>
        bool draftRoomVMPopulated = false;

        bool onAutoDraft = false;

        /// <summary>
        /// Set each time getPositionsWhereTeamHasReachedRosterMax runs. Both the player filter and
        /// the queue redraw call it, so the banner always matches the last filter pass.
        /// </summary>
        bool showPositionsAtMaxMessage = false;
        string positionsAtMaxMessage = string.Empty;

        /// <summary>
        /// A value of 1 shows the ADP column and 2 shows the Rank column.
        /// SwitchBetweenRankAndADPColumn flips it, and SortByColumn uses it to turn the shared
        /// "rankadp" header into the column that is currently shown.
        /// </summary>
        int rankADPColumnMode = 1;
        bool showADPColumnForAvailablePlayers = true;
        bool showRankColumnForAvailablePlayers = false;

        /// <summary>
        /// Set once checkIfDraftOrderSet sees the server report the order as set. From then on the
        /// twenty-second timer stops, and pre-draft messages name the user's pick position instead
        /// of "Waiting for draft to fill".
        /// </summary>
        bool draftOrderHasBeenSet = false;

        /// <summary>
        /// Re-entry guard for refreshDraftState, so the one-second timer never has two draft-state
        /// requests pending at once.
        /// </summary>
        public bool DraftStateUpdating = false;

        /// <summary>
        /// After any Show panel method runs, exactly one of these grid flags is true. ShowBusyPanel
        /// shows only the busy grid.
        /// </summary>
        public bool busyGridIsVisible = false;
        public bool playersGridIsVisible = false;
        public bool queueGridIsVisible = false;
        public bool picksGridIsVisible = false;
        public bool boardGridIsVisible = false;
        public bool chatGridIsVisible = false;

        Style playersMenuStyle;
        Style queueMenuStyle;
        Style picksMenuStyle;
        Style boardMenuStyle;
        Style chatMenuStyle;

        Style playersMenuButtonStyle;
        Style queueMenuButtonStyle;
        Style picksMenuButtonStyle;
        Style boardMenuButtonStyle;
        Style chatMenuButtonStyle;

        Style userOnClockStyle;

        ImageSource playersMenuImageSource;
        ImageSource queueMenuImageSource;
        ImageSource picksMenuImageSource;
        ImageSource boardMenuImageSource;
        ImageSource chatMenuImageSource;

        public ObservableRangeCollection<QueuedPlayerForMobile> draftQueue { get; set; }

        /// <summary>
        /// Working list that getFilteredPlayerPool rebuilds from scratch on each call and then
        /// copies into FilteredPlayerPool in one ReplaceRange.
        /// </summary>
        List<DraftRankedPlayerViewModel> filteredPlayerPool;

        /// <summary>
        /// The team's queue as last fetched. updateUIForTeamDraftQueue swaps it for its filtered
        /// copy, and QueueDragging indexes into it. Its order therefore has to match what
        /// DraftQueue displays.
        /// </summary>
        IEnumerable<QueuedPlayerForMobile> teamDraftQueue;

        List<Team> leagueTeams { get; set; }

        /// <summary>
        /// Current sort key and direction for the available-player list. SortByColumn and
        /// SwitchBetweenRankAndADPColumn change them, and getFilteredPlayerPool applies them.
        /// </summary>
        string sortColumn = "Rank";
        string sortOrder = "asc";

        /// <summary>
        /// Per-position drafted counts and limits from
        /// GetUpcomingDraftPickRosterRequirementsViewModel. While this is null, no position counts
        /// as full, and doesPositionRequireDraftingToReachMin returns false for every position.
        /// </summary>
        List<TeamRosterComposition> TeamRosterSettings = null;

        DraftRoomViewModelForMobile draftRoomVM;

        string pickClock;
        string draftClockColor;
        string draftRoomTitle;
        string picksAwayMessage;

        string pickStatusInfo;
        string pickClockInfo;
        string pickTeamInfo;

        string playerSearchText;
        string playerPositionFilter;
        string draftBoardSourceUrl;
        double pickClockFontSize;

        bool showTurnOffAutoDraftButton = false;

        bool rookiesOnly;

        bool showDraftButton;

        /// <summary>
        /// Set while updateUIForTeamDraftQueue rebuilds the queue. QueueDragging ignores drag
        /// events while it is true, so it never reads indexes from a list that is being replaced.
        /// </summary>
        bool queueRedrawInProgress = false;
        /// <summary>
        /// True from the start of a drag until the drop. updateUIForTeamDraftQueue skips its redraw
        /// meanwhile, so the list does not change while an item is being moved.
        /// </summary>
        bool queueDraggingInProgress = false;

        bool showSearchPanel;
        bool showEnterExitMessages;
        int searchPanelHeight = 0;

        /// <summary>
        /// Server auto-draft state. AutoDraftDescription maps 0 to manual, 1 to autodraft and 2 to
        /// autodraft for one pick. Only getAutoDraftState writes it, and only with a value the
        /// server returned.
        /// </summary>
        int usersAutoDraftState;

        bool rostersUnderlineVisible = true;
        bool draftHistoryUnderlineVisible = false;
        bool showRostersPanel = true;
        bool showDraftHistoryPanel = false;
        int autoDraftRowHeight;

        string switchBetweenRankAndADPButtonLabel = "ADP";
        string rankADPColumnHeader = "Rank";

        Style searchFrameStyle;
        Style searchIconStyle;
        Style searchIconWhiteStyle;

        Style allPositionsFrameStyle;
        Style qbFrameStyle;
        Style rbFrameStyle;
        Style wrFrameStyle;
        Style teFrameStyle;
        Style flexFrameStyle;
        Style kFrameStyle;
        Style dstFrameStyle;
        Style rookiesOnlyFrameStyle;

        Style allPositionsLabelStyle;
        Style qbLabelStyle;
        Style rbLabelStyle;
        Style wrLabelStyle;
        Style teLabelStyle;
        Style flexLabelStyle;
        Style kLabelStyle;
        Style dstLabelStyle;
        Style rookiesOnlyLabelStyle;

        Style allPositionsDraftPosBorderFrameStyle;
        Style qbDraftPosBorderFrameStyle;
        Style rbDraftPosBorderFrameStyle;
        Style wrDraftPosBorderFrameStyle;
        Style teDraftPosBorderFrameStyle;
        Style flexDraftPosBorderFrameStyle;
        Style kDraftPosBorderFrameStyle;
        Style dstDraftPosBorderFrameStyle;
        Style rookiesOnlyDraftPosBorderFrameStyle;

        Style rostersButtonStyle;
        Style draftHistoryButtonStyle;

        string draftedQB;
        string draftedRB;
        string draftedWR;
        string draftedTE;

        string startingSlotsQB;
        string startingSlotsRB;
        string startingSlotsWR;
        string startingSlotsTE;

        string chatMessage;

        /// <summary>
        /// Backing field for RosterViewTeam. Its setter decides when the roster panel reloads.
        /// </summary>
        Team rosterViewteam = null;

        public string LTUID { get; set; }
        /// <summary>
        /// True while Appearing applies the first draft state it loaded, and refreshDraftState
        /// clears it on its first poll. While it is true, updateRunningDraft plays no
        /// start-of-draft alert and treats the user as not on the clock, so nothing buzzes during
        /// the initial load.
        /// </summary>
        bool InLoadupPhase { get; set; }
        /// <summary>
        /// Which panel is shown: 1 players (the busy panel also sets 1), 2 queue, 3 picks, 4 board,
        /// 5 chat. The chat timer and the post-pick refresh in updateRunningDraft both branch on
        /// it.
        /// </summary>
        int PlayerViewMode { get; set; }
        /// <summary>
        /// Inside the picks panel, 1 shows team rosters and 2 shows draft history. Its starting
        /// value of 0 is treated like 2 by ShowPicks and by updateRunningDraft, because both test
        /// only for 1.
        /// </summary>
        int PicksPanelMode { get; set; }

        /// <summary>
        /// The on-clock team recorded after each pick change. When it equals the user's team on the
        /// next change, the pick just made was the user's, so roster requirements and the queue are
        /// reloaded.
        /// </summary>
        int PreviousTeamOnClock { get; set; }

        /// <summary>
        /// The draft state, round and pick the UI last handled. updateRunningDraft and
        /// setupUIForCompletedDraft compare the server values against these to detect transitions
        /// and new picks, and then copy the server values in.
        /// </summary>
        int UIDraftState { get; set; }
        int UIDraftRound { get; set; }
        int UIDraftRoundPick { get; set; }
        /// <summary>
        /// The last draft-order update counter the UI handled. When the server's counter differs,
        /// the order has changed (the running-draft code mentions trades), and the order is
        /// refetched.
        /// </summary>
        int UILastDraftOrderUpdateCounter { get; set; }
        /// <summary>
        /// ID of the newest draft room event applied so far. It is sent as the starting point when
        /// fetching recent events, and applyDraftRoomEvents advances it.
        /// </summary>
        int UILastDraftRoomEventID { get; set; }
        /// <summary>
        /// Copied from the draft order by updateDraftOrderData. updatePickInformationForUser treats
        /// -1 as no picks left and 0 as on the clock, or as the first pick before the draft starts.
        /// </summary>
        int NumberOfPicksUntilUsersTeamOnClock { get; set; }

        /// <summary>
        /// Re-entry guards so overlapping timer passes do not fetch recent events or the draft
        /// order twice. Each one is cleared in a finally block, or right after the call it guards.
        /// </summary>
        bool UpdatingRecentEvents { get; set; }
        bool UpdatingDraftOrder { get; set; }

        /// <summary>
        /// When true, both the player list and the queue keep only positions that still need
        /// drafting to reach a roster minimum.
        /// </summary>
        bool PositionsRequireImmediateFillingToMeetMinimumRequirements { get; set; }

        /// <summary>
        /// Also raises the change for NetworkConnectionNotFound, which has no backing field and is
        /// computed from the same flag.
        /// </summary>
        public bool NetworkConnectionFound { get => networkConnectionFound; set { SetProperty(ref networkConnectionFound, value, nameof(NetworkConnectionFound)); OnPropertyChanged(nameof(NetworkConnectionNotFound)); } }
        public bool NetworkConnectionNotFound { get => !networkConnectionFound; }

        public ObservableRangeCollection<Team> LeagueTeams { get; set; }
        public ObservableRangeCollection<DraftOrderCell> DraftOrderCells { get; set; }
        public ObservableRangeCollection<DraftRankedPlayerViewModel> FilteredPlayerPool { get; set; }
        public ObservableRangeCollection<QueuedPlayerForMobile> DraftQueue { get; set; }
        public ObservableRangeCollection<DraftRoomMobileVM_DraftedPlayer> TeamRoster { get; set; }
        public ObservableRangeCollection<DraftPickForMobile> DraftHistory { get; set; }
        public ObservableRangeCollection<DraftRoomMobileVM_ChatMessage> ChatMessages { get; set; }
        public ObservableRangeCollection<RosterPositionDrafted> TeamRosterPositionSummary { get; set; }

        public DraftRoomViewModelForMobile DraftRoomVM
        {
            get { return draftRoomVM; }
            set { SetProperty(ref draftRoomVM, value, nameof(DraftRoomVM)); }
        }
        public string DraftRoomTitle
        {
            get { return draftRoomTitle; }
            set { SetProperty(ref draftRoomTitle, value, nameof(DraftRoomTitle)); }
        }
        public string PickClock
        {
            get { return pickClock; }
            set { SetProperty(ref pickClock, value, nameof(PickClock)); }
        }
        public string DraftBoardSourceUrl
        {
            get { return draftBoardSourceUrl; }
            set { SetProperty(ref draftBoardSourceUrl, value, nameof(DraftBoardSourceUrl)); }
        }

        public double PickClockFontSize
        {
            get { return pickClockFontSize; }
            set { SetProperty(ref pickClockFontSize, value, nameof(PickClockFontSize)); }
        }
        public string PicksAwayMessage
        {
            get { return picksAwayMessage; }
            set { SetProperty(ref picksAwayMessage, value, nameof(PicksAwayMessage)); }
        }
        public string DraftedQB
        {
            get { return draftedQB; }
            set { SetProperty(ref draftedQB, value, nameof(DraftedQB)); }
        }
        public string DraftedRB
        {
            get { return draftedRB; }
            set { SetProperty(ref draftedRB, value, nameof(DraftedRB)); }
        }
        public string DraftedWR
        {
            get { return draftedWR; }
            set { SetProperty(ref draftedWR, value, nameof(DraftedWR)); }
        }
        public string DraftedTE
        {
            get { return draftedTE; }
            set { SetProperty(ref draftedTE, value, nameof(DraftedTE)); }
        }
        public string StartingSlotsQB
        {
            get { return startingSlotsQB; }
            set { SetProperty(ref startingSlotsQB, value, nameof(StartingSlotsQB)); }
        }
        public string StartingSlotsRB
        {
            get { return startingSlotsRB; }
            set { SetProperty(ref startingSlotsRB, value, nameof(StartingSlotsRB)); }
        }
        public string StartingSlotsWR
        {
            get { return startingSlotsWR; }
            set { SetProperty(ref startingSlotsWR, value, nameof(StartingSlotsWR)); }
        }
        public string StartingSlotsTE
        {
            get { return startingSlotsTE; }
            set { SetProperty(ref startingSlotsTE, value, nameof(StartingSlotsTE)); }
        }
        public bool ShowTurnOffAutoDraftButton
        {
            get { return showTurnOffAutoDraftButton; }
            set { SetProperty(ref showTurnOffAutoDraftButton, value, nameof(ShowTurnOffAutoDraftButton)); }
        }

        public bool DraftBoardIsBusy
        {
            get { return draftBoardIsBusy; }
            set { SetProperty(ref draftBoardIsBusy, value, nameof(DraftBoardIsBusy)); }
        }

        public bool ShowPositionsAtMaxMessage
        {
            get { return showPositionsAtMaxMessage; }
            set { SetProperty(ref showPositionsAtMaxMessage, value, nameof(ShowPositionsAtMaxMessage)); }
        }
        public string PositionsAtMaxMessage
        {
            get { return positionsAtMaxMessage; }
            set { SetProperty(ref positionsAtMaxMessage, value, nameof(PositionsAtMaxMessage)); }
        }

        public string SwitchBetweenRankAndADPButtonLabel
        {
            get { return switchBetweenRankAndADPButtonLabel; }
            set { SetProperty(ref switchBetweenRankAndADPButtonLabel, value, nameof(SwitchBetweenRankAndADPButtonLabel)); }
        }

        public string RankADPColumnHeader
        {
            get { return rankADPColumnHeader; }
            set { SetProperty(ref rankADPColumnHeader, value, nameof(RankADPColumnHeader)); }
        }

        public bool ShowADPColumnForAvailablePlayers
        {
            get { return showADPColumnForAvailablePlayers; }
            set { SetProperty(ref showADPColumnForAvailablePlayers, value, nameof(ShowADPColumnForAvailablePlayers)); }
        }

        public bool ShowRankColumnForAvailablePlayers
        {
            get { return showRankColumnForAvailablePlayers; }
            set { SetProperty(ref showRankColumnForAvailablePlayers, value, nameof(ShowRankColumnForAvailablePlayers)); }
        }

        public bool OnAutoDraft
        {
            get
            {
                return UsersAutoDraftState != 0;
            }
        }

        /// <summary>
        /// Example: state 1 or 2 gives 80 and state 0 gives 0, so the auto-draft row collapses
        /// while the user drafts manually.
        /// </summary>
        public int AutoDraftRowHeight
        {
            get
            {
                int rh = 0;
                if (UsersAutoDraftState != 0)
                {
                    rh = 80;
                }
                    

                return rh;
            }
        }

        /// <summary>
        /// Any value other than 0, 1 or 2 falls back to "Autodraft".
        /// </summary>
        public string AutoDraftDescription
        {
            get
            {
                string ad = "Autodraft";

                switch (UsersAutoDraftState)
                {
                    case 0: ad = "Manual Draft"; break;
                    case 1: ad = "Autodraft"; break;
                    case 2: ad = "Autodraft (1-pick)"; break;
                    default: ad = "Autodraft"; break;
                }

                return ad;
            }
        }

        /// <summary>
        /// Raises change notifications for AutoDraftRowHeight, OnAutoDraft and
        /// AutoDraftDescription. All three are computed from this value and have no setters of
        /// their own.
        /// </summary>
        public int UsersAutoDraftState
        {
            get { return usersAutoDraftState; }
            set { SetProperty(ref usersAutoDraftState, value, nameof(UsersAutoDraftState));
                OnPropertyChanged(nameof(AutoDraftRowHeight));
                OnPropertyChanged(nameof(OnAutoDraft));
                OnPropertyChanged(nameof(AutoDraftDescription));
            }
        }

        public string PickStatusInfo
        {
            get { return pickStatusInfo; }
            set { SetProperty(ref pickStatusInfo, value, nameof(PickStatusInfo)); }
        }
        public string PickClockInfo
        {
            get { return pickClockInfo; }
            set { SetProperty(ref pickClockInfo, value, nameof(PickClockInfo)); }
        }
        public string PickTeamInfo
        {
            get { return pickTeamInfo; }
            set { SetProperty(ref pickTeamInfo, value, nameof(PickTeamInfo)); }
        }
        public bool BusyGridIsVisible
        {
            get { return busyGridIsVisible; }
            set { SetProperty(ref busyGridIsVisible, value, nameof(BusyGridIsVisible)); }
        }
        public bool PlayersGridIsVisible
        {
            get { return playersGridIsVisible; }
            set { SetProperty(ref playersGridIsVisible, value, nameof(PlayersGridIsVisible)); }
        }
        public bool QueueGridIsVisible
        {
            get { return queueGridIsVisible; }
            set { SetProperty(ref queueGridIsVisible, value, nameof(QueueGridIsVisible)); }
        }
        public bool PicksGridIsVisible
        {
            get { return picksGridIsVisible; }
            set { SetProperty(ref picksGridIsVisible, value, nameof(PicksGridIsVisible)); }
        }
        public bool BoardGridIsVisible
        {
            get { return boardGridIsVisible; }
            set { SetProperty(ref boardGridIsVisible, value, nameof(BoardGridIsVisible)); }
        }
        public bool ChatGridIsVisible
        {
            get { return chatGridIsVisible; }
            set { SetProperty(ref chatGridIsVisible, value, nameof(ChatGridIsVisible)); }
        }
        public bool ShowEnterExitMessages
        {
            get { return showEnterExitMessages; }
            set { SetProperty(ref showEnterExitMessages, value, nameof(ShowEnterExitMessages)); }
        }

        public Style PlayersMenuStyle
        {
            get { return playersMenuStyle; }
            set { SetProperty(ref playersMenuStyle, value, nameof(PlayersMenuStyle)); }
        }
        public Style QueueMenuStyle
        {
            get { return queueMenuStyle; }
            set { SetProperty(ref queueMenuStyle, value, nameof(QueueMenuStyle)); }
        }
        public Style PicksMenuStyle
        {
            get { return picksMenuStyle; }
            set { SetProperty(ref picksMenuStyle, value, nameof(PicksMenuStyle)); }
        }
        public Style BoardMenuStyle
        {
            get { return boardMenuStyle; }
            set { SetProperty(ref boardMenuStyle, value, nameof(BoardMenuStyle)); }
        }
        public Style ChatMenuStyle
        {
            get { return chatMenuStyle; }
            set { SetProperty(ref chatMenuStyle, value, nameof(ChatMenuStyle)); }
        }

        public ImageSource PlayersMenuImageSource
        {
            get { return playersMenuImageSource; }
            set { SetProperty(ref playersMenuImageSource, value, nameof(PlayersMenuImageSource)); }
        }
        public ImageSource QueueMenuImageSource
        {
            get { return queueMenuImageSource; }
            set { SetProperty(ref queueMenuImageSource, value, nameof(QueueMenuImageSource)); }
        }
        public ImageSource PicksMenuImageSource
        {
            get { return picksMenuImageSource; }
            set { SetProperty(ref picksMenuImageSource, value, nameof(PicksMenuImageSource)); }
        }
        public ImageSource BoardMenuImageSource
        {
            get { return boardMenuImageSource; }
            set { SetProperty(ref boardMenuImageSource, value, nameof(BoardMenuImageSource)); }
        }
        public ImageSource ChatMenuImageSource
        {
            get { return chatMenuImageSource; }
            set { SetProperty(ref chatMenuImageSource, value, nameof(ChatMenuImageSource)); }
        }

        public Style PlayersMenuButtonStyle
        {
            get { return playersMenuButtonStyle; }
            set { SetProperty(ref playersMenuButtonStyle, value, nameof(PlayersMenuButtonStyle)); }
        }
        public Style QueueMenuButtonStyle
        {
            get { return queueMenuButtonStyle; }
            set { SetProperty(ref queueMenuButtonStyle, value, nameof(QueueMenuButtonStyle)); }
        }
        public Style PicksMenuButtonStyle
        {
            get { return picksMenuButtonStyle; }
            set { SetProperty(ref picksMenuButtonStyle, value, nameof(PicksMenuButtonStyle)); }
        }
        public Style BoardMenuButtonStyle
        {
            get { return boardMenuButtonStyle; }
            set { SetProperty(ref boardMenuButtonStyle, value, nameof(BoardMenuButtonStyle)); }
        }
        public Style ChatMenuButtonStyle
        {
            get { return chatMenuButtonStyle; }
            set { SetProperty(ref chatMenuButtonStyle, value, nameof(ChatMenuButtonStyle)); }
        }
        public string PlayerSearchText
        {
            get { return playerSearchText; }
            set { SetProperty(ref playerSearchText, value, nameof(PlayerSearchText)); }
        }
        public string ChatMessage
        {
            get { return chatMessage; }
            set { SetProperty(ref chatMessage, value, nameof(ChatMessage)); }
        }
        /// <summary>
        /// Every assignment re-runs getFilteredPlayerPool, so the FilterBy methods refresh the list
        /// just by setting this. It must be non-null before the list is first built, because the
        /// filter calls Equals on it.
        /// </summary>
        public string PlayerPositionFilter
        {
            get { return playerPositionFilter; }
            set { SetProperty(ref playerPositionFilter, value, nameof(PlayerPositionFilter));
                getFilteredPlayerPool();
            }
        }
        public bool RookiesOnly
        {
            get { return rookiesOnly; }
            set { SetProperty(ref rookiesOnly, value, nameof(RookiesOnly)); }
        }
        public string DraftClockColor
        {
            get { return draftClockColor; }
            set { SetProperty(ref draftClockColor, value, nameof(DraftClockColor)); }
        }
        /// <summary>
        /// Changing whether the user is on the clock recolours the clock and swaps the grid style.
        /// Through updateDraftButtonState it then rebuilds both the player list (draft or queue
        /// icons) and the queue (draft or remove buttons).
        /// </summary>
        public bool ShowDraftButton
        {
            get { return showDraftButton; }
            set { SetProperty(ref showDraftButton, value, nameof(ShowDraftButton)); 
                if(value)
                {
                    DraftClockColor = Xamarin.Forms.Color.Red.ToHex();
                    UserOnClockStyle = (Style)Application.Current.Resources["DraftRoomOnClockGrid"];
                }
                else
                {
                    DraftClockColor = Xamarin.Forms.Color.White.ToHex();
                    UserOnClockStyle = (Style)Application.Current.Resources["DraftRoomOffClockGrid"];
                }
                OnPropertyChanged(nameof(DraftClockColor));
                OnPropertyChanged(nameof(UserOnClockStyle));
                updateDraftButtonState(value); 
            }
        }
        public int SearchPanelHeight
        {
            get { return searchPanelHeight; }
            set { SetProperty(ref searchPanelHeight, value, nameof(SearchPanelHeight)); }
        }
        public bool ShowSearchPanel
        {
            get { return showSearchPanel; }
            set { SetProperty(ref showSearchPanel, value, nameof(ShowSearchPanel)); }
        }
        public Style SearchFrameStyle
        {
            get { return searchFrameStyle; }
            set { SetProperty(ref searchFrameStyle, value, nameof(SearchFrameStyle)); }
        }
        public Style SearchIconStyle
        {
            get { return searchIconStyle; }
            set { SetProperty(ref searchIconStyle, value, nameof(SearchIconStyle)); }
        }
        public Style SearchIconWhiteStyle
        {
            get { return searchIconWhiteStyle; }
            set { SetProperty(ref searchIconWhiteStyle, value, nameof(SearchIconWhiteStyle)); }
        }
        public Style AllPositionsFrameStyle
        {
            get { return allPositionsFrameStyle; }
            set { SetProperty(ref allPositionsFrameStyle, value, nameof(AllPositionsFrameStyle)); }
        }
        public Style QBFrameStyle
        {
            get { return qbFrameStyle; }
            set { SetProperty(ref qbFrameStyle, value, nameof(QBFrameStyle)); }
        }
        public Style RBFrameStyle
        {
            get { return rbFrameStyle; }
            set { SetProperty(ref rbFrameStyle, value, nameof(RBFrameStyle)); }
        }
        public Style WRFrameStyle
        {
            get { return wrFrameStyle; }
            set { SetProperty(ref wrFrameStyle, value, nameof(WRFrameStyle)); }
        }
        public Style TEFrameStyle
        {
            get { return teFrameStyle; }
            set { SetProperty(ref teFrameStyle, value, nameof(TEFrameStyle)); }
        }
        public Style FlexFrameStyle
        {
            get { return flexFrameStyle; }
            set { SetProperty(ref flexFrameStyle, value, nameof(FlexFrameStyle)); }
        }
        public Style KFrameStyle
        {
            get { return kFrameStyle; }
            set { SetProperty(ref kFrameStyle, value, nameof(KFrameStyle)); }
        }
        public Style DSTFrameStyle
        {
            get { return dstFrameStyle; }
            set { SetProperty(ref dstFrameStyle, value, nameof(DSTFrameStyle)); }
        }
        public Style RookiesOnlyFrameStyle
        {
            get { return rookiesOnlyFrameStyle; }
            set { SetProperty(ref rookiesOnlyFrameStyle, value, nameof(RookiesOnlyFrameStyle)); }
        }
        public Style AllPositionsLabelStyle
        {
            get { return allPositionsLabelStyle; }
            set { SetProperty(ref allPositionsLabelStyle, value, nameof(AllPositionsLabelStyle)); }
        }
        public Style QBLabelStyle
        {
            get { return qbLabelStyle; }
            set { SetProperty(ref qbLabelStyle, value, nameof(QBLabelStyle)); }
        }
        public Style RBLabelStyle
        {
            get { return rbLabelStyle; }
            set { SetProperty(ref rbLabelStyle, value, nameof(RBLabelStyle)); }
        }
        public Style WRLabelStyle
        {
            get { return wrLabelStyle; }
            set { SetProperty(ref wrLabelStyle, value, nameof(WRLabelStyle)); }
        }
        public Style TELabelStyle
        {
            get { return teLabelStyle; }
            set { SetProperty(ref teLabelStyle, value, nameof(TELabelStyle)); }
        }
        public Style FlexLabelStyle
        {
            get { return flexLabelStyle; }
            set { SetProperty(ref flexLabelStyle, value, nameof(FlexLabelStyle)); }
        }
        public Style KLabelStyle
        {
            get { return kLabelStyle; }
            set { SetProperty(ref kLabelStyle, value, nameof(KLabelStyle)); }
        }
        public Style DSTLabelStyle
        {
            get { return dstLabelStyle; }
            set { SetProperty(ref dstLabelStyle, value, nameof(DSTLabelStyle)); }
        }
        public Style RookiesOnlyLabelStyle
        {
            get { return rookiesOnlyLabelStyle; }
            set { SetProperty(ref rookiesOnlyLabelStyle, value, nameof(RookiesOnlyLabelStyle)); }
        }
        public Style AllPositionsDraftPosBorderFrameStyle
        {
            get { return allPositionsDraftPosBorderFrameStyle; }
            set { SetProperty(ref allPositionsDraftPosBorderFrameStyle, value, nameof(AllPositionsDraftPosBorderFrameStyle)); }
        }
        public Style QBDraftPosBorderFrameStyle
        {
            get { return qbDraftPosBorderFrameStyle; }
            set { SetProperty(ref qbDraftPosBorderFrameStyle, value, nameof(QBDraftPosBorderFrameStyle)); }
        }
        public Style RBDraftPosBorderFrameStyle
        {
            get { return rbDraftPosBorderFrameStyle; }
            set { SetProperty(ref rbDraftPosBorderFrameStyle, value, nameof(RBDraftPosBorderFrameStyle)); }
        }
        public Style WRDraftPosBorderFrameStyle
        {
            get { return wrDraftPosBorderFrameStyle; }
            set { SetProperty(ref wrDraftPosBorderFrameStyle, value, nameof(WRDraftPosBorderFrameStyle)); }
        }
        public Style TEDraftPosBorderFrameStyle
        {
            get { return teDraftPosBorderFrameStyle; }
            set { SetProperty(ref teDraftPosBorderFrameStyle, value, nameof(TEDraftPosBorderFrameStyle)); }
        }
        public Style FlexDraftPosBorderFrameStyle
        {
            get { return flexDraftPosBorderFrameStyle; }
            set { SetProperty(ref flexDraftPosBorderFrameStyle, value, nameof(FlexDraftPosBorderFrameStyle)); }
        }
        public Style KDraftPosBorderFrameStyle
        {
            get { return kDraftPosBorderFrameStyle; }
            set { SetProperty(ref kDraftPosBorderFrameStyle, value, nameof(KDraftPosBorderFrameStyle)); }
        }
        public Style DSTDraftPosBorderFrameStyle
        {
            get { return dstDraftPosBorderFrameStyle; }
            set { SetProperty(ref dstDraftPosBorderFrameStyle, value, nameof(DSTDraftPosBorderFrameStyle)); }
        }
        public Style RookiesOnlyDraftPosBorderFrameStyle
        {
            get { return rookiesOnlyDraftPosBorderFrameStyle; }
            set { SetProperty(ref rookiesOnlyDraftPosBorderFrameStyle, value, nameof(RookiesOnlyDraftPosBorderFrameStyle)); }
        }
        public Style UserOnClockStyle
        {
            get { return userOnClockStyle; }
            set { SetProperty(ref userOnClockStyle, value, nameof(UserOnClockStyle)); }
        }
        public Style RostersButtonStyle
        {
            get { return rostersButtonStyle; }
            set { SetProperty(ref rostersButtonStyle, value, nameof(RostersButtonStyle)); }
        }
        public Style DraftHistoryButtonStyle
        {
            get { return draftHistoryButtonStyle; }
            set { SetProperty(ref draftHistoryButtonStyle, value, nameof(DraftHistoryButtonStyle)); }
        }
        public bool RostersUnderlineVisible
        {
            get { return rostersUnderlineVisible; }
            set { SetProperty(ref rostersUnderlineVisible, value, nameof(RostersUnderlineVisible)); }
        }
        public bool DraftHistoryUnderlineVisible
        {
            get { return draftHistoryUnderlineVisible; }
            set { SetProperty(ref draftHistoryUnderlineVisible, value, nameof(DraftHistoryUnderlineVisible)); }
        }
        public bool ShowRostersPanel
        {
            get { return showRostersPanel; }
            set { SetProperty(ref showRostersPanel, value, nameof(ShowRostersPanel)); }
        }
        public bool ShowDraftHistoryPanel
        {
            get { return showDraftHistoryPanel; }
            set { SetProperty(ref showDraftHistoryPanel, value, nameof(ShowDraftHistoryPanel)); }
        }
        /// <summary>
        /// Reloads the roster panel only when a different, non-null team is assigned. The
        /// comparison is by reference, so assigning the same Team object does nothing, while a new
        /// object with the same TeamID reloads.
        /// </summary>
        public Team RosterViewTeam
        {
            get { return rosterViewteam; }
            set
            {
                bool hasRosterViewTeamChanged = (value != rosterViewteam);
                SetProperty(ref rosterViewteam, value, nameof(RosterViewTeam));
                if (hasRosterViewTeamChanged)
                {
                    if (value != null)
                    {
                        this.updateUIForTeamRoster();
                    }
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
        public AsyncCommand<DraftRoomMobileVM_DraftedPlayer> PlayerCardFromRosterCommand { get; }
        public AsyncCommand<DraftPickForMobile> PlayerCardFromDraftPickCommand { get; }
        public AsyncCommand<DraftRankedPlayerViewModel> AvailablePlayerActionCommand { get; }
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

        async Task ScrollAvailablePlayersDetails()
        {
        }

        /// <summary>
        /// Runs when the page appears. On the first visit it loads data in dependency order. The
        /// draft room model comes first, because every later call reads its LeagueID. Roster
        /// requirements load before the queue and the player list, because both filter on them. The
        /// draft order loads last, so the picks-away message can be built. The finally block starts
        /// the polling timers whether or not loading succeeded.
        /// </summary>
        async Task Appearing()
        {
            try
            {
                // Reads the current connectivity and subscribes to changes. Disappearing removes
                // this handler again, so each appearance adds it only once.
                NetworkConnectionFound = Connectivity.NetworkAccess == NetworkAccess.Internet;

                Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;

                // Must be set before setupTimerFunctions runs. Otherwise newly started timers
                // would return false and stop at their first tick.
                this.keepRunningTimerFunctions = true;

                if (this.firstLoad == false)
                {
                    //I don't know the Draft State when returning from the player bio so setup he timer methods and do a refresh
                    this.setupTimerFunctions();
                    return;
                }

                // Cleared before any awaits, so an appearance that arrives while this load is
                // still running takes the timer-only path above.
                this.firstLoad = false;

                this.UserOnClockStyle = (Style)Application.Current.Resources["DraftRoomOffClockGrid"];

                // Hides every panel and marks all menu items inactive until loading finishes.
                ShowBusyPanel();

                this.IsBusy = true;

                // Every later step reads LeagueID and DraftStateInfo from this model, so a failure
                // here sends control straight to the catch block.
                DraftRoomVM = await CALMEDORWebAPIService.GetDraftRoomViewModel(new DraftRoomInputModel(LTUID));

                DraftBoardSourceUrl = App.webSiteUrl + "DraftBoardMobile.aspx?ltuid=" + LTUID;

                // Input carrying the league and the user's team. It is reused for the queue and
                // draft order requests below.
                DraftRoomInputModel draftRoomInput = new DraftRoomInputModel(this.DraftRoomVM.LeagueID, App.teamID);

                // Also assigns RosterViewTeam to the user's own team. That setter then starts
                // loading the roster panel.
                await getLeagueTeams();

                // Fetched before the draft-state setup, because the message code reached from
                // configureForLoadupDraftState reads UsersAutoDraftState.
                await getAutoDraftState();

                //the setup methods need the Draft State
                configureForLoadupDraftState();

                // Loads TeamRosterSettings and the immediate-filling flag. The queue redraw and
                // the player filter below both depend on these.
                await getUpcomingDraftPickRosterRequirementsViewModel();

                teamDraftQueue = await CALMEDORWebAPIService.GetTeamDraftQueue(draftRoomInput);

                updateUIForTeamDraftQueue();

                // The position filter has to be set before this point, because the filter calls
                // Equals on it.
                getFilteredPlayerPool();

                // Skipped if a timer pass is already fetching the order. In that case that pass
                // fills DraftOrderCells instead.
                if (UpdatingDraftOrder == false)
                {
                    UpdatingDraftOrder = true;

                    DraftOrderVMForDraftRoom draftOrderVM = await CALMEDORWebAPIService.GetDraftOrderVMForDraftRoom(draftRoomInput);

                    updateDraftOrderData(draftOrderVM);

                    UpdatingDraftOrder = false;
                }

                // From here on updatePickInformationForUser builds real messages rather than
                // clearing them.
                this.draftRoomVMPopulated = true;

                updatePickInformationForUser();

                this.IsBusy = false;

                // Loading finished, so the busy panel gives way to the available-player list.
                ShowAvailablePlayersPanel();
            }
            catch (Exception e)
            {
                // Failures are logged with the page and method name. ShowAvailablePlayersPanel is
                // then skipped, so the busy panel stays visible.
                await CALMEDORWebAPIService.WriteToAppErrorLog(new AppErrorReport("DraftRoom", "Appearing", string.Empty, string.Empty, e.Message));
            }
            finally
            {
                // Clears the busy flag on every path, including after an exception.
                this.IsBusy = false;

                // Timers start even after a failed load. setupTimerFunctions returns at once,
                // though, if the draft room model never arrived.
                this.setupTimerFunctions();
            }
        }

        /// <summary>
        /// Starts the three polling timers. Device.StartTimer repeats a callback for as long as it
        /// returns true. Each callback checks keepRunningTimerFunctions, and the first callback to
        /// see it false marks the timers stopped so a later call can start fresh ones. It is async
        /// void, so Appearing's finally block does not wait for it.
        /// </summary>
        private async void setupTimerFunctions()
        {
            // Without the draft room model there is no league to poll.
            if (this.DraftRoomVM == null)
            {
                return;
            }

            if (this.DraftRoomVM.DraftStateInfo.DraftCurrentState == (int)DraftStates.DraftWaitingToStart)
            {
                //after the first 5 seconds this function is called by a timer that calls this method every 20 seconds.
                //just want to make sure this is called a least once when they visit this screen.
                await CALMEDORWebAPIService.GetDraftOrderSetState(new DraftRoomInputModel(this.DraftRoomVM.LeagueID));
            }

            // Starts timers only if the previous set is marked stopped. The flag is cleared at the
            // end, so a second call before they stop adds nothing.
            if (this.timerFunctionsStopped == true)
            {
                // One-second draft-state poll. refreshDraftState guards itself with
                // DraftStateUpdating, so a slow response is skipped rather than doubled.
                Device.StartTimer(TimeSpan.FromSeconds(1), () =>
                   {
                       if (keepRunningTimerFunctions)
                       {
                           refreshDraftState();
                       }

                       if (this.keepRunningTimerFunctions == false)
                       {
                           this.timerFunctionsStopped = true;
                       }

                       return this.keepRunningTimerFunctions;
                   });

                // Five-second chat poll. It fetches only while the chat panel (mode 5) is showing.
                Device.StartTimer(TimeSpan.FromSeconds(5), () =>
                   {
                       if (keepRunningTimerFunctions && this.PlayerViewMode == 5)
                       {
                           refreshChatMessages();
                       }

                       if (this.keepRunningTimerFunctions == false)
                       {
                           this.timerFunctionsStopped = true;
                       }

                       return this.keepRunningTimerFunctions;
                   });

                // Twenty-second pre-draft poll. It ends itself by returning false once the draft
                // has left the waiting state, a draft-order notification has gone out, or
                // checkIfDraftOrderSet has seen the order set. That stop does not set
                // timerFunctionsStopped.
                Device.StartTimer(TimeSpan.FromSeconds(20), () =>
                {
                    if (this.DraftRoomVM.DraftStateInfo.DraftCurrentState != (int)DraftStates.DraftWaitingToStart || this.DraftRoomVM.DraftOrderNotificationSent || draftOrderHasBeenSet == true)
                    {
                        return false;
                    }

                    if (keepRunningTimerFunctions)
                    {
                        this.checkIfDraftOrderSet();
                    }

                    if (this.keepRunningTimerFunctions == false)
                    {
                        this.timerFunctionsStopped = true;
                    }

                    return this.keepRunningTimerFunctions;
                });

                this.timerFunctionsStopped = false;
            }
        }

        /// <summary>
        /// Called by the twenty-second timer. When the server reports the order as set, it reloads
        /// the order once (guarded by UpdatingDraftOrder), marks draftOrderHasBeenSet, and
        /// refreshes the picks-away message. That message switches from "Waiting for draft to fill"
        /// to the user's position.
        /// </summary>
        private async void checkIfDraftOrderSet()
        {
            try
            {
                // A false result changes nothing, and the timer tries again on its next tick.
                if(await CALMEDORWebAPIService.GetDraftOrderSetState(new DraftRoomInputModel(this.DraftRoomVM.LeagueID)) == true)
                {
                    if (this.UpdatingDraftOrder == false)
                    {
                        this.UpdatingDraftOrder = true;

                        try
                        {
                            DraftOrderVMForDraftRoom draftOrderVM = await CALMEDORWebAPIService.GetDraftOrderVMForDraftRoom(new DraftRoomInputModel(App.leagueID, App.teamID));

                            updateDraftOrderData(draftOrderVM);
                        }
                        finally
                        {
                            this.UpdatingDraftOrder = false;
                        }
                    }

                    // Set even when the reload was skipped because another pass was already
                    // fetching the order. That pass fills the cells itself.
                    draftOrderHasBeenSet = true;

                    updatePickInformationForUser();
                }
            }
            catch (Exception e)
            {
                await CALMEDORWebAPIService.WriteToAppErrorLog(new AppErrorReport("DraftRoom", "checkIfDraftOrderSet", string.Empty, string.Empty, e.Message));
            }
        }

        /// <summary>
        /// Shows "&lt;team&gt; pick is in &lt;player&gt;" in the message line, then puts back the
        /// normal picks-away message after four seconds.
        /// </summary>
        void showLastPlayerDraftedInfo()
        {
            // An empty last-drafted name means no pick has been made yet, so nothing is shown.
            if (this.DraftRoomVM.DraftStateInfo.LastDraftedLastName.Trim() == string.Empty)
            {
                return;
            }

            this.PicksAwayMessage = $"{this.DraftRoomVM.DraftStateInfo.LastDraftedFantasyTeamName} pick is in {this.DraftRoomVM.DraftStateInfo.LastDraftedPlyerFullDetails}";

            // One-shot timer, since the callback returns false, that restores the standard message
            // four seconds later.
            Device.StartTimer(TimeSpan.FromSeconds(4), () =>
            {
                updatePickInformationForUser();

                return false;
            });
        }

        /// <summary>
        /// Shows only the busy grid and draws all five menu items as inactive.
        /// </summary>
        void ShowBusyPanel()
        {
            this.BusyGridIsVisible = true;
            this.PlayersGridIsVisible = false;
            this.QueueGridIsVisible = false;
            this.PicksGridIsVisible = false;
            this.BoardGridIsVisible = false;
            this.ChatGridIsVisible = false;

            this.PlayersMenuStyle = (Style)Application.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"]; ;
            this.QueueMenuStyle = (Style)Application.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"]; ;
            this.PicksMenuStyle = (Style)Application.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"]; ;
            this.BoardMenuStyle = (Style)Application.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"]; ;
            this.ChatMenuStyle = (Style)Application.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"]; ;

            this.PlayersMenuImageSource = ImageSource.FromFile("navicon_players_inactive.png");
            this.QueueMenuImageSource = ImageSource.FromFile("navicon_queue_inactive.png");
            this.PicksMenuImageSource = ImageSource.FromFile("navicon_rosters_inactive.png");
            this.BoardMenuImageSource = ImageSource.FromFile("navicon_draftboard_inactive.png");
            this.ChatMenuImageSource = ImageSource.FromFile("navicon_chat_inactive.png");

            this.PlayersMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"]; ;
            this.QueueMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"]; ;
            this.PicksMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"]; ;
            this.BoardMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"]; ;
            this.ChatMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"]; ;

            // Set to the players mode, so chat polling stays idle while the busy panel is up.
            this.PlayerViewMode = 1;
        }

        /// <summary>
        /// Shows the available-player grid and highlights only the players menu item.
        /// </summary>
        void ShowAvailablePlayersPanel()
        {
            this.BusyGridIsVisible = false;
            this.PlayersGridIsVisible = true;
            this.QueueGridIsVisible = false;
            this.PicksGridIsVisible = false;
            this.BoardGridIsVisible = false;
            this.ChatGridIsVisible = false;

            this.PlayersMenuStyle = (Style)Application.Current.Resources["DraftRoomMenuButtonsUnderlineActive"];
            this.QueueMenuStyle = (Style)Application.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"];
            this.PicksMenuStyle = (Style)Application.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"];
            this.BoardMenuStyle = (Style)Application.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"];
            this.ChatMenuStyle = (Style)Application.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"];

            this.PlayersMenuImageSource = ImageSource.FromFile("navicon_players_active.png");
            this.QueueMenuImageSource = ImageSource.FromFile("navicon_queue_inactive.png");
            this.PicksMenuImageSource = ImageSource.FromFile("navicon_rosters_inactive.png");
            this.BoardMenuImageSource = ImageSource.FromFile("navicon_draftboard_inactive.png");
            this.ChatMenuImageSource = ImageSource.FromFile("navicon_chat_inactive.png");

            this.PlayersMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelActive"];
            this.QueueMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            this.PicksMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            this.BoardMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            this.ChatMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];

            this.PlayerViewMode = 1;
        }

        /// <summary>
        /// Refetches the queue before showing it, so the tab opens on current data. Because it is
        /// async void, the panel switches only after the fetch returns. If the fetch throws, the
        /// panel is not switched at all.
        /// </summary>
        async void ShowQueue()
        {
            // Reads LeagueID from DraftRoomVM, so this assumes Appearing has loaded it.
            this.teamDraftQueue = await CALMEDORWebAPIService.GetTeamDraftQueue(new DraftRoomInputModel(this.DraftRoomVM.LeagueID, App.teamID));

            updateUIForTeamDraftQueue();
            
            this.BusyGridIsVisible = false;
            this.PlayersGridIsVisible = false;
            this.QueueGridIsVisible = true;
            this.PicksGridIsVisible = false;
            this.BoardGridIsVisible = false;
            this.ChatGridIsVisible = false;

            this.PlayersMenuStyle = (Style)Application.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"];
            this.QueueMenuStyle = (Style)Application.Current.Resources["DraftRoomMenuButtonsUnderlineActive"];
            this.PicksMenuStyle = (Style)Application.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"];
            this.BoardMenuStyle = (Style)Application.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"];
            this.ChatMenuStyle = (Style)Application.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"];

            this.PlayersMenuImageSource = ImageSource.FromFile("navicon_players_inactive.png");
            this.QueueMenuImageSource = ImageSource.FromFile("navicon_queue_active.png");
            this.PicksMenuImageSource = ImageSource.FromFile("navicon_rosters_inactive.png");
            this.BoardMenuImageSource = ImageSource.FromFile("navicon_draftboard_inactive.png");
            this.ChatMenuImageSource = ImageSource.FromFile("navicon_chat_inactive.png");

            this.PlayersMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            this.QueueMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelActive"];
            this.PicksMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            this.BoardMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            this.ChatMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];

            this.PlayerViewMode = 2;
        }

        /// <summary>
        /// Shows the picks panel and loads whichever sub-view PicksPanelMode selects. A mode of 0
        /// or 2 loads draft history.
        /// </summary>
        void ShowPicks()
        {
            this.BusyGridIsVisible = false;
            this.PlayersGridIsVisible = false;
            this.QueueGridIsVisible = false;
            this.PicksGridIsVisible = true;
            this.BoardGridIsVisible = false;
            this.ChatGridIsVisible = false;

            this.PlayersMenuStyle = (Style)Application.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"];
            this.QueueMenuStyle = (Style)Application.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"];
            this.PicksMenuStyle = (Style)Application.Current.Resources["DraftRoomMenuButtonsUnderlineActive"];
            this.BoardMenuStyle = (Style)Application.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"];
            this.ChatMenuStyle = (Style)Application.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"];

            this.PlayersMenuImageSource = ImageSource.FromFile("navicon_players_inactive.png");
            this.QueueMenuImageSource = ImageSource.FromFile("navicon_queue_inactive.png");
            this.PicksMenuImageSource = ImageSource.FromFile("navicon_rosters_active.png");
            this.BoardMenuImageSource = ImageSource.FromFile("navicon_draftboard_inactive.png");
            this.ChatMenuImageSource = ImageSource.FromFile("navicon_chat_inactive.png");

            this.PlayersMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            this.QueueMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            this.PicksMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelActive"];
            this.BoardMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            this.ChatMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];

            // Mode 3 makes updateRunningDraft refresh the roster or history after each pick while
            // this panel is open.
            this.PlayerViewMode = 3;

            if (this.PicksPanelMode == 1)
            {
                //need to load the team roster
                this.updateUIForTeamRoster();
            }
            else
            {
                this.updateUIForDraftHistory();
            }
        }

        /// <summary>
        /// Shows the board grid. The board needs no refresh after picks, because it is a separate
        /// page at DraftBoardSourceUrl.
        /// </summary>
        void ShowBoard()
        {
            this.BusyGridIsVisible = false;
            this.PlayersGridIsVisible = false;
            this.QueueGridIsVisible = false;
            this.PicksGridIsVisible = false;
            this.BoardGridIsVisible = true;
            this.ChatGridIsVisible = false;

            this.PlayersMenuStyle = (Style)Application.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"];
            this.QueueMenuStyle = (Style)Application.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"];
            this.PicksMenuStyle = (Style)Application.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"];
            this.BoardMenuStyle = (Style)Application.Current.Resources["DraftRoomMenuButtonsUnderlineActive"];
            this.ChatMenuStyle = (Style)Application.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"];

            this.PlayersMenuImageSource = ImageSource.FromFile("navicon_players_inactive.png");
            this.QueueMenuImageSource = ImageSource.FromFile("navicon_queue_inactive.png");
            this.PicksMenuImageSource = ImageSource.FromFile("navicon_rosters_inactive.png");
            this.BoardMenuImageSource = ImageSource.FromFile("navicon_draftboard_active.png");
            this.ChatMenuImageSource = ImageSource.FromFile("navicon_chat_inactive.png");

            this.PlayersMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            this.QueueMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            this.PicksMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            this.BoardMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelActive"];
            this.ChatMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];

            this.PlayerViewMode = 4;
        }

        /// <summary>
        /// Shows the chat panel and starts a chat fetch. The fetch is async void, so messages may
        /// arrive after the panel is already visible.
        /// </summary>
        void ShowChat()
        {
            // Mode 5 is set at the end of this method, which lets the five-second timer keep the
            // chat current from then on.
            this.refreshChatMessages();

            this.BusyGridIsVisible = false;
            this.PlayersGridIsVisible = false;
            this.QueueGridIsVisible = false;
            this.PicksGridIsVisible = false;
            this.BoardGridIsVisible = false;
            this.ChatGridIsVisible = true;

            this.PlayersMenuStyle = (Style)Application.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"];
            this.QueueMenuStyle = (Style)Application.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"];
            this.PicksMenuStyle = (Style)Application.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"];
            this.BoardMenuStyle = (Style)Application.Current.Resources["DraftRoomMenuButtonsUnderlineInactive"];
            this.ChatMenuStyle = (Style)Application.Current.Resources["DraftRoomMenuButtonsUnderlineActive"];

            this.PlayersMenuImageSource = ImageSource.FromFile("navicon_players_inactive.png");
            this.QueueMenuImageSource = ImageSource.FromFile("navicon_queue_inactive.png");
            this.PicksMenuImageSource = ImageSource.FromFile("navicon_rosters_inactive.png");
            this.BoardMenuImageSource = ImageSource.FromFile("navicon_draftboard_inactive.png");
            this.ChatMenuImageSource = ImageSource.FromFile("navicon_chat_active.png");

            this.PlayersMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            this.QueueMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            this.PicksMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            this.BoardMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelInactive"];
            this.ChatMenuButtonStyle = (Style)Application.Current.Resources["DraftRoomMenuBarLabelActive"];

            this.PlayerViewMode = 5;
        }

        /// <summary>
        /// Switches the picks panel to team rosters, records mode 1, and reloads the roster for
        /// RosterViewTeam.
        /// </summary>
        void ShowTeamRosters()
        {
            this.RostersButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonActive"];
            this.DraftHistoryButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonLightInactive"];

            this.RostersUnderlineVisible = true;
            this.DraftHistoryUnderlineVisible = false;

            this.ShowRostersPanel = true;
            this.ShowDraftHistoryPanel = false;
            this.PicksPanelMode = 1;

            this.updateUIForTeamRoster();
        }

        /// <summary>
        /// Switches the picks panel to draft history, records mode 2, and reloads the full pick
        /// list.
        /// </summary>
        void ShowDraftHistory()
        {
            this.RostersButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonLightInactive"];
            this.DraftHistoryButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonActive"];

            this.RostersUnderlineVisible = false;
            this.DraftHistoryUnderlineVisible = true;

            this.ShowRostersPanel = false;
            this.ShowDraftHistoryPanel = true;
            this.PicksPanelMode = 2;

            this.updateUIForDraftHistory();
        }

        /// <summary>
        /// Toggles the search bar. Opening it gives the bar a height of 44 and swaps the icon.
        /// Closing it sets the height to 0, clears the search text and rebuilds the list, so the
        /// last search stops filtering players.
        /// </summary>
        void FilterBySearch()
        {
            //this makes the filter search textbox visible
            if (this.ShowSearchPanel == true)
            {
                // The panel collapses by height rather than by visibility.
                this.SearchPanelHeight = 0;

                this.SearchFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
                this.SearchIconStyle = (Style)Application.Current.Resources["VisibleButton"];
                this.SearchIconWhiteStyle = (Style)Application.Current.Resources["InvisibleButton"];
    
                this.PlayerSearchText = string.Empty;
                this.getFilteredPlayerPool();
            }
            else
            {
                // Only opens the bar. Filtering waits for the search command or for the text to be
                // cleared.
                this.SearchPanelHeight = 44;

                this.SearchFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterActive"];
                this.SearchIconStyle = (Style)Application.Current.Resources["InvisibleButton"];
                this.SearchIconWhiteStyle = (Style)Application.Current.Resources["VisibleButton"];
            }

            // Flipped last, because both branches above test the old value.
            this.ShowSearchPanel = !this.ShowSearchPanel;
        }

        /// <summary>
        /// Resets the position filter to "all" and styles the All chip as active. The
        /// PlayerPositionFilter setter rebuilds the list. The rookies chip is left as it is, so
        /// rookies-only still applies.
        /// </summary>
        void FilterByAllPositions()
        {
            this.PlayerPositionFilter = "all";

            this.AllPositionsFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterActive"];
            this.QBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterQB"];
            this.RBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterRB"];
            this.WRFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterWR"];
            this.TEFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterTE"];
            this.FlexFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterFlex"];
            this.KFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPK"];
            this.DSTFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterDST"];

            this.AllPositionsLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPosActive"];
            this.QBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            this.RBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            this.WRLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            this.TELabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            this.FlexLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            this.KLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            this.DSTLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];

            this.AllPositionsDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorderActive"];
            this.QBDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            this.RBDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            this.WRDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            this.TEDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            this.FlexDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            this.KDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            this.DSTDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
        }

        /// <summary>
        /// Each position chip works as a toggle. Tapping the active one falls back to All,
        /// otherwise it selects that position. The filter codes are lowercase and are compared with
        /// each player's lowercased Position: "qb", "rb", "wr", "te", "pk", "df", plus the special
        /// value "flex".
        /// </summary>
        void FilterByQB()
        {
            // Example: with the filter already "qb", a second tap calls FilterByAllPositions, and
            // the list shows every position again.
            if (this.PlayerPositionFilter == "qb")
            {
                this.FilterByAllPositions();
                return;
            }

            this.PlayerPositionFilter = "qb";

            this.AllPositionsFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            this.QBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterActive"];
            this.RBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterRB"];
            this.WRFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterWR"];
            this.TEFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterTE"];
            this.FlexFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterFlex"];
            this.KFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPK"];
            this.DSTFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterDST"];

            this.AllPositionsLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            this.QBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPosActive"];
            this.RBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            this.WRLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            this.TELabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            this.FlexLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            this.KLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            this.DSTLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];

            this.AllPositionsDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            this.QBDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorderActive"];
            this.RBDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            this.WRDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            this.TEDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            this.FlexDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            this.KDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            this.DSTDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
        }

        /// <summary>
        /// Same toggle as FilterByQB, using the code "rb".
        /// </summary>
        void FilterByRB()
        {
            if (this.PlayerPositionFilter == "rb")
            {
                this.FilterByAllPositions();
                return;
            }

            this.PlayerPositionFilter = "rb";

            this.AllPositionsFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            this.QBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterQB"];
            this.RBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterActive"];
            this.WRFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterWR"];
            this.TEFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterTE"];
            this.FlexFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterFlex"];
            this.KFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPK"];
            this.DSTFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterDST"];

            this.AllPositionsLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            this.QBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            this.RBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPosActive"];
            this.WRLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            this.TELabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            this.FlexLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            this.KLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            this.DSTLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];

            this.AllPositionsDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            this.QBDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            this.RBDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorderActive"];
            this.WRDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            this.TEDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            this.FlexDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            this.KDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            this.DSTDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
        }

        /// <summary>
        /// Same toggle as FilterByQB, using the code "wr".
        /// </summary>
        void FilterByWR()
        {
            if (this.PlayerPositionFilter == "wr")
            {
                this.FilterByAllPositions();
                return;
            }

            this.PlayerPositionFilter = "wr";

            this.AllPositionsFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            this.QBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterQB"];
            this.RBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterRB"];
            this.WRFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterActive"];
            this.TEFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterTE"];
            this.FlexFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterFlex"];
            this.KFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPK"];
            this.DSTFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterDST"];

            this.AllPositionsLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            this.QBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            this.RBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            this.WRLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPosActive"];
            this.TELabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            this.FlexLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            this.KLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            this.DSTLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];

            this.AllPositionsDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            this.QBDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            this.RBDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            this.WRDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorderActive"];
            this.TEDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            this.FlexDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            this.KDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            this.DSTDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
        }

        /// <summary>
        /// Same toggle as FilterByQB, using the code "te".
        /// </summary>
        void FilterByTE()
        {
            if (this.PlayerPositionFilter == "te")
            {
                this.FilterByAllPositions();
                return;
            }

            this.PlayerPositionFilter = "te";

            this.AllPositionsFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            this.QBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterQB"];
            this.RBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterRB"];
            this.WRFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterWR"];
            this.TEFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterActive"];
            this.FlexFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterFlex"];
            this.KFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPK"];
            this.DSTFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterDST"];

            this.AllPositionsLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            this.QBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            this.RBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            this.WRLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            this.TELabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPosActive"];
            this.FlexLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            this.KLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            this.DSTLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];

            this.AllPositionsDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            this.QBDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            this.RBDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            this.WRDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            this.TEDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorderActive"];
            this.FlexDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            this.KDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            this.DSTDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
        }

        /// <summary>
        /// Selects "flex". getFilteredPlayerPool does not match this against Position; it expands
        /// it to RB, WR and TE, plus QB in a superflex league.
        /// </summary>
        void FilterByFlex()
        {
            if (this.PlayerPositionFilter == "flex")
            {
                this.FilterByAllPositions();
                return;
            }

            this.PlayerPositionFilter = "flex";

            this.AllPositionsFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            this.QBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterQB"];
            this.RBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterRB"];
            this.WRFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterWR"];
            this.TEFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterTE"];
            this.FlexFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterActive"];
            this.KFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPK"];
            this.DSTFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterDST"];

            this.AllPositionsLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            this.QBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            this.RBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            this.WRLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            this.TELabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            this.FlexLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPosActive"];
            this.KLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            this.DSTLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];

            this.AllPositionsDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            this.QBDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            this.RBDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            this.WRDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            this.TEDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            this.FlexDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorderActive"];
            this.KDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            this.DSTDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
        }

        /// <summary>
        /// The kicker chip uses the code "pk", matching Position "PK" after lowercasing.
        /// </summary>
        void FilterByK()
        {
            if (this.PlayerPositionFilter == "pk")
            {
                this.FilterByAllPositions();
                return;
            }

            this.PlayerPositionFilter = "pk";

            this.AllPositionsFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            this.QBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterQB"];
            this.RBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterRB"];
            this.WRFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterWR"];
            this.TEFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterTE"];
            this.FlexFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterFlex"];
            this.KFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterActive"];
            this.DSTFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterDST"];

            this.AllPositionsLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            this.QBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            this.RBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            this.WRLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            this.TELabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            this.FlexLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            this.KLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPosActive"];
            this.DSTLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];

            this.AllPositionsDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            this.QBDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            this.RBDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            this.WRDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            this.TEDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            this.FlexDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            this.KDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorderActive"];
            this.DSTDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
        }

        /// <summary>
        /// The defence chip uses the code "df", matching Position "DF" after lowercasing.
        /// </summary>
        void FilterByDST()
        {
            if (this.PlayerPositionFilter == "df")
            {
                this.FilterByAllPositions();
                return;
            }

            this.PlayerPositionFilter = "df";

            this.AllPositionsFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
            this.QBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterQB"];
            this.RBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterRB"];
            this.WRFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterWR"];
            this.TEFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterTE"];
            this.FlexFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterFlex"];
            this.KFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPK"];
            this.DSTFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterActive"];

            this.AllPositionsLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            this.QBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            this.RBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            this.WRLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            this.TELabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            this.FlexLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            this.KLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
            this.DSTLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPosActive"];

            this.AllPositionsDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            this.QBDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            this.RBDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            this.WRDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            this.TEDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            this.FlexDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            this.KDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            this.DSTDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorderActive"];
        }

        /// <summary>
        /// Toggles rookies-only alongside any position filter. The styles are chosen from the old
        /// value before it flips. The RookiesOnly setter does not rebuild the list, so the rebuild
        /// is called here.
        /// </summary>
        void FilterByRookies()
        {
            if (this.RookiesOnly == true)
            {
                this.RookiesOnlyFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
                this.RookiesOnlyLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
                this.RookiesOnlyDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
            }
            else
            {
                this.RookiesOnlyFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterActive"];
                this.RookiesOnlyLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPosActive"];
                this.RookiesOnlyDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorderActive"];
            }

            // Flipped after the styles above, because they test the old value.
            this.RookiesOnly = !this.RookiesOnly;
            this.getFilteredPlayerPool();
        }

        /// <summary>
        /// Drafts a player from the available list after a Yes/Cancel prompt. The player is removed
        /// from the list later, once a Rostered draft room event marks them as no longer a free
        /// agent; the rebuild here only re-runs the filters over local data.
        /// </summary>
        private async Task DraftPlayer(DraftRankedPlayerViewModel player)
        {
            if (this.networkConnectionFound == false)
            {
                return;
            }
            if (player == null)
            {
                return;
            }

            // Looks the player up in the full ranked list by ID rather than using the tapped item,
            // and stops quietly if the ID is not found.
            DraftRankedPlayerViewModel availablePlayer = this.DraftRoomVM.DraftRankedPlayers.Find(p => p.PlayerID == player.PlayerID);
            if (availablePlayer == null)
            {
                return;
            }

            // Example prompt: a player whose FullName is "Sam Lee" at position "WR" gives "Are you
            // sure you want to draft Sam Lee (WR)?", followed by a new line and the warning text.
            string message = "Are you sure you want to draft " + availablePlayer.FullName + " (" + availablePlayer.Position + ")?\nThis action cannot be undone.";

            bool confirmed = await Application.Current.MainPage.DisplayAlert("Draft Player", message, "Yes", "Cancel");
            if (confirmed == false)
            {
                return;
            }

            DraftQueuePlayerInputModel queueInput = new DraftQueuePlayerInputModel();
            queueInput.LeagueID = this.DraftRoomVM.LeagueID;
            queueInput.TeamID = App.teamID;
            queueInput.PlayerID = player.PlayerID;

            // The result of the draft call is not read, and unlike QueuePlayer this method has no
            // try/catch.
            await CALMEDORWebAPIService.DraftPlayer(queueInput);

            // Re-runs filters and icons. The on-clock state and the removal of the player follow
            // from the next draft-state poll.
            this.getFilteredPlayerPool();
        }
        /// <summary>
        /// Adds the player to the queue, or removes them if already queued, then refetches the
        /// queue and rebuilds the list so the queue icon matches.
        /// </summary>
        private async Task QueuePlayer(DraftRankedPlayerViewModel player)
        {
            if (this.networkConnectionFound == false)
            {
                return;
            }

            if (player == null)
            {
                return;
            }

            try
            {
                DraftRankedPlayerViewModel availablePlayer = this.DraftRoomVM.DraftRankedPlayers.Find(p => p.PlayerID == player.PlayerID);
                if (availablePlayer == null)
                {
                    return;
                }

                DraftQueuePlayerInputModel queueInput = new DraftQueuePlayerInputModel();
                queueInput.LeagueID = this.DraftRoomVM.LeagueID;
                queueInput.TeamID = App.teamID;
                queueInput.PlayerID = player.PlayerID;

                // Queued was last set by getFilteredPlayerPool from membership in DraftQueue. It
                // is only updated while the draft button is hidden, which is when this path is
                // reached from the action button.
                if (availablePlayer.Queued)
                {
                    await CALMEDORWebAPIService.RemovePlayerFromDraftQueue(queueInput);

                }
                else
                {
                    await CALMEDORWebAPIService.AddPlayerToDraftQueue(queueInput);
                }

                // The queue is refetched and redrawn before the list rebuild, because the rebuild
                // marks queued players by looking in DraftQueue.
                teamDraftQueue = await CALMEDORWebAPIService.GetTeamDraftQueue(new DraftRoomInputModel(this.DraftRoomVM.LeagueID, App.teamID));
                updateUIForTeamDraftQueue();

                // If a queue drag is in progress, the redraw above is skipped, and the icons
                // reflect the previous DraftQueue.
                this.getFilteredPlayerPool();

            }
            catch(Exception e)
            {
                await CALMEDORWebAPIService.WriteToAppErrorLog(new AppErrorReport("DraftRoom", "QueuePlayer", string.Empty, string.Empty, e.Message));
            }
        }

        /// <summary>
        /// Opens the player card through Shell routing. On return, Appearing sees firstLoad already
        /// cleared and only restarts the timers.
        /// </summary>
        private async Task ShowPlayerCard(DraftRankedPlayerViewModel player)
        {
            if (this.networkConnectionFound == false)
            {
                return;
            }

            if (player == null)
            {
                return;
            }

            DraftRankedPlayerViewModel availablePlayer = this.DraftRoomVM.DraftRankedPlayers.Find(p => p.PlayerID == player.PlayerID);
            if (availablePlayer == null)
            {
                return;
            }

            // SourcePageID=1 is passed to the card along with the league and player IDs.
            var route = $"{nameof(PlayerCardPage)}?SourcePageID=1&LeagueID={App.leagueID}&PlayerID={availablePlayer.PlayerID}";

            await Shell.Current.GoToAsync(route);
        }
        /// <summary>
        /// Same as ShowPlayerCard, but checks the player against the displayed queue instead of the
        /// ranked list.
        /// </summary>
        private async Task ShowPlayerCardForQueuedPlayer(QueuedPlayerForMobile player)
        {
            if (this.networkConnectionFound == false)
            {
                return;
            }

            try
            {
                if (player == null)
                {
                    return;
                }

                // DraftQueue holds the filtered queue, so players hidden by the position rules
                // cannot be opened from here.
                QueuedPlayerForMobile availablePlayer = this.DraftQueue.FirstOrDefault(p => p.PlayerID == player.PlayerID);
                if (availablePlayer == null)
                {
                    return;
                }

                var route = $"{nameof(PlayerCardPage)}?SourcePageID=1&LeagueID={App.leagueID}&PlayerID={availablePlayer.PlayerID}";

                await Shell.Current.GoToAsync(route);
            }
            catch(Exception e)
            {
                await CALMEDORWebAPIService.WriteToAppErrorLog(new AppErrorReport("DraftRoom", "ShowPlayerCardForQueuedPlayer", string.Empty, string.Empty, e.Message));
            }
        }

        /// <summary>
        /// Opens the card for a player on a roster. There is no lookup; the tapped item's PlayerID
        /// is used directly.
        /// </summary>
        private async Task ShowPlayerCardForDraftedPlayer(DraftRoomMobileVM_DraftedPlayer player)
        {
            if (this.networkConnectionFound == false)
            {
                return;
            }

            try
            {
                if (player == null)
                {
                    return;
                }

                var route = $"{nameof(PlayerCardPage)}?SourcePageID=1&LeagueID={App.leagueID}&PlayerID={player.PlayerID}";

                await Shell.Current.GoToAsync(route);
            }
            catch(Exception e)
            {
                await CALMEDORWebAPIService.WriteToAppErrorLog(new AppErrorReport("DraftRoom", "ShowPlayerCardForDraftedPlayer", string.Empty, string.Empty, e.Message));
            }
        }

        /// <summary>
        /// Opens the card for a player in the draft history, using the tapped pick's PlayerID
        /// directly.
        /// </summary>
        private async Task ShowPlayerCardForDraftPick(DraftPickForMobile player)
        {
            if (this.networkConnectionFound == false)
            {
                return;
            }

            try
            {
                if (player == null)
                {
                    return;
                }

                var route = $"{nameof(PlayerCardPage)}?SourcePageID=1&LeagueID={App.leagueID}&PlayerID={player.PlayerID}";

                await Shell.Current.GoToAsync(route);
            }
            catch(Exception e)
            {
                await CALMEDORWebAPIService.WriteToAppErrorLog(new AppErrorReport("DraftRoom", "ShowPlayerCardForDraftPick", string.Empty, string.Empty, e.Message));
            }
        }

        /// <summary>
        /// Drafts a player from the queue after the same confirmation prompt used by DraftPlayer,
        /// then refetches and redraws the queue.
        /// </summary>
        private async Task DraftPlayerFromQueue(QueuedPlayerForMobile player)
        {
            if (this.networkConnectionFound == false)
            {
                return;
            }

            if (player == null)
            {
                return;
            }

            QueuedPlayerForMobile availablePlayer = this.DraftQueue.FirstOrDefault(p => p.PlayerID == player.PlayerID);
            if (availablePlayer == null)
            {
                return;
            }

            string message = "Are you sure you want to draft " + availablePlayer.FullName + " (" + availablePlayer.Position + ")?\nThis action cannot be undone.";

            bool confirmed = await Application.Current.MainPage.DisplayAlert("Draft Player", message, "Yes", "Cancel");
            if (confirmed == false)
            {
                return;
            }

            DraftQueuePlayerInputModel queueInput = new DraftQueuePlayerInputModel();
            queueInput.LeagueID = this.DraftRoomVM.LeagueID;
            queueInput.TeamID = App.teamID;
            queueInput.PlayerID = player.PlayerID;

            // The queue refetched next comes from the server, so it reflects whatever the server
            // did with the drafted player.
            await CALMEDORWebAPIService.DraftPlayer(queueInput);

            // The available-player list is not rebuilt here. It changes once the Rostered event
            // arrives through updateRunningDraft.
            teamDraftQueue = await CALMEDORWebAPIService.GetTeamDraftQueue(new DraftRoomInputModel(this.DraftRoomVM.LeagueID, App.teamID));
            updateUIForTeamDraftQueue();
        }
        /// <summary>
        /// Removes one player from the queue by ID, refetches the queue, and rebuilds the player
        /// list so the player's icon returns to unqueued.
        /// </summary>
        private async Task RemovePlayerFromQueue(QueuedPlayerForMobile player)
        {
            if (this.networkConnectionFound == false)
            {
                return;
            }

            if (player == null)
            {
                return;
            }

            try
            {
                QueuedPlayerForMobile availablePlayer = this.DraftQueue.FirstOrDefault(p => p.PlayerID == player.PlayerID);
                if (availablePlayer == null)
                {
                    return;
                }

                await CALMEDORWebAPIService.RemovePlayerFromDraftQueue(new DraftQueuePlayerInputModel()
                {
                    LeagueID = this.DraftRoomVM.LeagueID,
                    TeamID = App.teamID,
                    PlayerID = player.PlayerID
                });

                // Redrawn before the list rebuild, because the rebuild marks queued players from
                // DraftQueue.
                teamDraftQueue = await CALMEDORWebAPIService.GetTeamDraftQueue(new DraftRoomInputModel(this.DraftRoomVM.LeagueID, App.teamID));
                updateUIForTeamDraftQueue();

                this.getFilteredPlayerPool();
            }
            catch(Exception e)
            {
                await CALMEDORWebAPIService.WriteToAppErrorLog(new AppErrorReport("DraftRoom", "RemovePlayerFromQueue", string.Empty, string.Empty, e.Message));
            }
        }

        /// <summary>
        /// Handles the single action button on each player row. When the user may draft it drafts,
        /// otherwise it toggles the player in the queue. This matches the icon
        /// getFilteredPlayerPool picked.
        /// </summary>
        private async Task ExecuteAvailablePlayerAction(DraftRankedPlayerViewModel player)
        {
            if (this.networkConnectionFound == false)
            {
                return;
            }

            if (player == null)
            {
                return;
            }

            try
            {
                DraftRankedPlayerViewModel availablePlayer = this.DraftRoomVM.DraftRankedPlayers.Find(p => p.PlayerID == player.PlayerID);
                if (availablePlayer == null)
                {
                    return;
                }

                // Reads ShowDraftButton at tap time, so a tap just as the user goes on or off the
                // clock follows the new state.
                if (this.ShowDraftButton == true)
                {
                    await this.DraftPlayer(player);
                }
                else
                {
                    await this.QueuePlayer(player);
                }
            }
            catch(Exception e)
            {
                await CALMEDORWebAPIService.WriteToAppErrorLog(new AppErrorReport("DraftRoom", "ExecuteAvailablePlayerAction", string.Empty, string.Empty, e.Message));
            }
        }

        /// <summary>
        /// Expands or collapses the stats section on a player row, with at most one row expanded at
        /// a time.
        /// </summary>
        private async Task ShowPlayerStatsSection(DraftRankedPlayerViewModel player)
        {
            if (this.networkConnectionFound == false)
            {
                return;
            }

            if (player == null)
            {
                return;
            }

            try
            {
                DraftRankedPlayerViewModel availablePlayer = this.DraftRoomVM.DraftRankedPlayers.Find(p => p.PlayerID == player.PlayerID);
                if (availablePlayer == null)
                {
                    return;
                }

                // Tapping the open row closes it and leaves every other row as it was.
                if(availablePlayer.ShowPlayerStatsSection)
                {
                    availablePlayer.ShowPlayerStatsSection = false;
                }
                else
                {
                    // Opening a row closes all others. Every player in the full ranked list is
                    // visited, not only the filtered ones.
                    foreach (DraftRankedPlayerViewModel p in this.DraftRoomVM.DraftRankedPlayers)
                    {
                        if(p.PlayerID == availablePlayer.PlayerID)
                        {
                            p.ShowPlayerStatsSection = true;
                        }
                        else
                        {
                            p.ShowPlayerStatsSection = false;
                        }
                    }
                }

                // Rebuilds the list so the collection reflects the changed rows.
                this.getFilteredPlayerPool();
            }
            catch(Exception e)
            {
                await CALMEDORWebAPIService.WriteToAppErrorLog(new AppErrorReport("DraftRoom", "ShowPlayerStatsSection", string.Empty, string.Empty, e.Message));
            }
        }

        /// <summary>
        /// Flips between showing the ADP column and the Rank column. Leaving mode 1 shows Rank
        /// sorted ascending; leaving mode 2 shows ADP sorted ascending. The button label always
        /// names the other column.
        /// </summary>
        private async Task SwitchBetweenRankAndADPColumn()
        {
            if (this.rankADPColumnMode == 1)
            {
                //display the rank, turn of ADP
                this.rankADPColumnMode = 2;

                this.SwitchBetweenRankAndADPButtonLabel = "ADP";
                this.RankADPColumnHeader = "RANK";

                this.sortColumn = "Rank";
                this.sortOrder = "asc";

                this.ShowADPColumnForAvailablePlayers = false;
                this.ShowRankColumnForAvailablePlayers= true;
            }
            else
            {
                //display the ADP, turn off Rank
                this.rankADPColumnMode = 1;

                this.SwitchBetweenRankAndADPButtonLabel = "Rank";
                this.RankADPColumnHeader = "ADP";

                this.sortColumn = "ADP";
                this.sortOrder = "asc";

                this.ShowADPColumnForAvailablePlayers = true;
                this.ShowRankColumnForAvailablePlayers= false;
            }

            // Rebuilds the list with the sort just chosen.
            this.getFilteredPlayerPool();
        }

        /// <summary>
        /// Runs the search with the current text. Typing alone does not filter; this command or
        /// clearing the text does.
        /// </summary>
        private void SearchPlayers()
        {
            this.getFilteredPlayerPool();
        }

        /// <summary>
        /// Reacts only when the text becomes blank, for example after the clear icon is tapped. It
        /// then restores the unsearched list and hides the keyboard. Non-blank edits are ignored
        /// here.
        /// </summary>
        private void SearchPlayersTextChanged()
        {
            //triggers the refresh of the player pool after to delete search icon is clicked
            if (this.PlayerSearchText.Trim() == string.Empty)
            {
                this.getFilteredPlayerPool();

                // Keyboard hiding goes through a platform service from DependencyService.
                DependencyService.Get<IKeyboardHelper>().HideKeyboard();
            }
        }

        /// <summary>
        /// Handles drag-to-reorder in the queue list. Start and Dragging set
        /// queueDraggingInProgress, which pauses queue redraws. On Drop the flag is cleared, the
        /// indexes are checked against teamDraftQueue, and the server is asked to swap the two
        /// players.
        /// </summary>
        private async Task QueueDragging(ItemDraggingEventArgs e)
        {
            if (this.networkConnectionFound == false)
            {
                return;
            }

            if (this.queueRedrawInProgress == true)
            {
                //this is needed to ensure this method cannot run until the queue has successfully redrawn from a drag
                return;
            }

            try
            {
                // Drag events are ignored while the queue is being redrawn, so indexes are never
                // read from a list that is being replaced.
                switch (e.Action)
                {
                    case DragAction.Start:
                        this.queueDraggingInProgress = true;
                        break;

                    case DragAction.Dragging:
                        this.queueDraggingInProgress = true;
                        break;

                    // The flag is cleared first, so the redraw at the end of this case is allowed
                    // to run.
                    case DragAction.Drop:
                        this.queueDraggingInProgress = false; ;

                        //only the Queue; lets us be sure the index position is valid
                        int maxIndex = teamDraftQueue.Count() - 1;

                        //check to make sure the source and destination ranks are valid indexes
                        if (e.OldIndex < 0 || e.OldIndex > maxIndex || e.NewIndex < 0 || e.NewIndex > maxIndex)
                        {
                            return;
                        }

                        //no changes if it is dropped back into its original position
                        if (e.OldIndex == e.NewIndex)
                        {
                            return;
                        }

                        //we know the index is valid
                        QueuedPlayerForMobile movingPlayer = teamDraftQueue.ElementAt(e.OldIndex);
                        QueuedPlayerForMobile replacedPlayer = teamDraftQueue.ElementAt(e.NewIndex);

                        // The server receives the player IDs at the old and new positions.
                        // Example: with four queued players, dropping index 0 onto index 2 sends
                        // the first and third players' IDs. The refetch below then shows the order
                        // the server stored.
                        SwapQueuedPlayersInputModel draggedPlayerInput = new SwapQueuedPlayersInputModel();
                        draggedPlayerInput.LeagueID = this.DraftRoomVM.LeagueID;
                        draggedPlayerInput.TeamID = App.teamID;
                        draggedPlayerInput.MovingPlayerID = movingPlayer.PlayerID;
                        draggedPlayerInput.ReplacedPlayerID = replacedPlayer.PlayerID;

                        //only triggered if the destination rank is inside the valid index range
                        await CALMEDORWebAPIService.SwapPlayersInDraftQueue(draggedPlayerInput);

                        // Refetched and redrawn, so the next drag reads indexes from the server's
                        // order.
                        this.teamDraftQueue = await CALMEDORWebAPIService.GetTeamDraftQueue(new DraftRoomInputModel(this.DraftRoomVM.LeagueID, App.teamID));
                        this.updateUIForTeamDraftQueue();
                        break;

                    default:
                        break;
                }
            }
            catch(Exception ex)
            {
                await CALMEDORWebAPIService.WriteToAppErrorLog(new AppErrorReport("DraftRoom", "QueueDragging", string.Empty, string.Empty, ex.Message));
            }
        }
        /// <summary>
        /// Chooses the sort for the available-player list. Choosing the current column again flips
        /// its direction. Choosing a new column starts ascending, except for the listed stat
        /// columns and ADP, which start descending.
        /// </summary>
        private async Task SortByColumn(string newSortColumn)
        {
            string newSortDirection = "asc";

            // "rankadp" stands for the shared Rank/ADP header. With mode 1 it becomes "ADP", with
            // mode 2 "Rank".
            if (newSortColumn.ToLower() == "rankadp")
            {
                newSortColumn = this.rankADPColumnMode == 1 ? "ADP" : "Rank";
            }

            //setup for numeric sorts that are high to low
            switch (newSortColumn.ToLower())
            {
                // Case labels are lowercase, because the value is lowercased for this switch only.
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
                    newSortDirection = "desc";
                    break;

                default:
                    break;
            }

            // Example: the sort is "Rank" ascending and the user taps "Rank", so it becomes
            // descending. Tapping "ProjFP" instead sets descending, and a second tap on "ProjFP"
            // sets ascending. The test is case-sensitive, so "rank" and "Rank" count as different
            // columns here.
            if (newSortColumn == this.sortColumn)
            {
                if (this.sortOrder == "asc")
                {
                    this.sortOrder = "desc";
                }
                else
                {
                    this.sortOrder = "asc";
                }
            }
            else
            {
                this.sortOrder = newSortDirection;
            }

            // Stored as given; getFilteredPlayerPool lowercases it when it sorts.
            this.sortColumn = newSortColumn;

            getFilteredPlayerPool();
        }
        /// <summary>
        /// Sends the typed chat message, clears the box, hides the keyboard, and reloads the
        /// messages.
        /// </summary>
        private async Task InsertChatMessage()
        {
            if (this.networkConnectionFound == false)
            {
                return;
            }

            await CALMEDORWebAPIService.InsertDraftRoomChatMessage(new DraftRoomChatMessagesInputModel()
            {
                LeagueID = this.DraftRoomVM.LeagueID,
                TeamID = App.teamID,
                SiteUserID = App.siteUserID,
                Message = this.ChatMessage
            });

            // Cleared after the send call returns, so the text stays in place while the request is
            // pending.
            this.ChatMessage = string.Empty;

            // Keyboard hiding goes through a platform service from DependencyService.
            DependencyService.Get<IKeyboardHelper>().HideKeyboard();

            //alwyas show the chat entered by the user locally regardless of showEnterExitMessages
            this.refreshChatMessages();
        }
        /// <summary>
        /// Sets the header for a completed draft. It reloads the draft order only when the round,
        /// pick or state differs from what the UI last handled, so the once-per-second calls after
        /// completion do not refetch each time.
        /// </summary>
        private async void setupUIForCompletedDraft()
        {
            if (this.networkConnectionFound == false)
            {
                return;
            }

            this.PickClock = string.Empty;
            this.PicksAwayMessage = string.Empty;

            // After the first completed pass these values match the server, and later polls skip
            // the reload.
            if (this.UIDraftRound != this.DraftRoomVM.DraftStateInfo.DraftRound || this.UIDraftRoundPick != this.DraftRoomVM.DraftStateInfo.DraftRoundPick || this.UIDraftState != this.DraftRoomVM.DraftStateInfo.DraftCurrentState)
            {
                if (this.UpdatingDraftOrder == false)
                {
                    this.UpdatingDraftOrder = true;

                    DraftOrderVMForDraftRoom draftOrderVM = await CALMEDORWebAPIService.GetDraftOrderVMForDraftRoom(new DraftRoomInputModel(App.leagueID, App.teamID));

                    updateDraftOrderData(draftOrderVM);

                    this.UpdatingDraftOrder = false;
                }

                this.UIDraftRound = this.DraftRoomVM.DraftStateInfo.DraftRound;
                this.UIDraftRoundPick = this.DraftRoomVM.DraftStateInfo.DraftRoundPick;
                this.UIDraftState = this.DraftRoomVM.DraftStateInfo.DraftCurrentState;
            }

            // Fixed text for the completed state, with the clock and team lines blank.
            this.PickStatusInfo = "DRAFT COMPLETE";
            this.PickClockInfo = string.Empty;
            this.PickTeamInfo = string.Empty;
        }

        /// <summary>
        /// Main refresh while the draft is running or paused, reached from the one-second poll and
        /// from the initial load. The steps run in order: pick clock, then state transitions with
        /// popup and alerts, then order changes, then new draft room events, then per-pick
        /// refreshes, then the draft button, and finally recording the handled state and header
        /// text.
        /// </summary>
        private async void updateRunningDraft()
        {
            if (this.networkConnectionFound == false)
            {
                return;
            }

            // Returns at once while an earlier pass is still awaiting. Because this method is
            // async void, the one-second timer would otherwise overlap passes.
            if (this.updateRunningDraftMethodInProgress == true)
            {
                return;
            }

            try
            {
                // Cleared only in the finally block, so even a pass that throws releases the lock.
                this.updateRunningDraftMethodInProgress = true;

                // Runs first, so the clock updates even when later steps skip or throw. Its
                // fifteen-second warning can set soundPlaying for this pass.
                updatePickClock();

                // Compares against the state handled last time. On the first pass UIDraftState
                // still holds its starting value, so any real state counts as a transition.
                if (this.UIDraftState != this.DraftRoomVM.DraftStateInfo.DraftCurrentState)
                {
                    //do something whenever the draft transitions between In Progress and Paused
                    
                    if (this.showingPausedModal == false)
                    {
                        if (this.DraftRoomVM.DraftStateInfo.DraftCurrentState == (int)DraftStates.DraftPausedMidDraft || this.DraftRoomVM.DraftStateInfo.DraftCurrentState == (int)DraftStates.DraftPausedOverNight)
                        {
                            //pop up modal here
                            this.showingPausedModal = true;

                            // The pass waits until the popup's PopupClosedTask completes. The lock
                            // above stays set meanwhile, so timer ticks skip this method until the
                            // popup closes.
                            DraftPausedPopup popup = new DraftPausedPopup(this.DraftRoomVM.DraftStateInfo.DraftCurrentState);
                            await PopupNavigation.Instance.PushAsync(popup);
                            await popup.PopupClosedTask;

                            this.showingPausedModal = false;
                        }
                    }


                    // Alerts for the move from waiting to on the clock only when it is seen by a
                    // live poll, not while the first state is loaded.
                    if (this.InLoadupPhase == false)
                    {
                        if (this.UIDraftState == (int)DraftStates.DraftWaitingToStart && this.DraftRoomVM.DraftStateInfo.DraftCurrentState == (int)DraftStates.DraftOnTheClock)
                        {
                            Vibration.Vibrate(4);

                            if (this.soundPlaying == false)
                            {
                                this.soundPlaying = true;

                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    DependencyService.Get<IAudio>().PlayAudioFile("iphone-ding-sound.mp3");
                                });
                            }
                        }
                    }

                    // Any state transition may change the message, for example to or from "The
                    // draft is paused."
                    this.updatePickInformationForUser();
                }

                // Runs on every pass while the counter differs. This method does not record the
                // server counter, so each pass with a different counter refetches, as long as no
                // other fetch holds UpdatingDraftOrder.
                if (this.UILastDraftOrderUpdateCounter != this.DraftRoomVM.DraftStateInfo.LastDraftOrderUpdateCounter)
                {
                    //a trade would have been made so update the draft orderVM
                    if (this.UpdatingDraftOrder == false)
                    {
                        this.UpdatingDraftOrder = true;

                        try
                        {
                            DraftOrderVMForDraftRoom draftOrderVM = await CALMEDORWebAPIService.GetDraftOrderVMForDraftRoom(new DraftRoomInputModel(App.leagueID, App.teamID));

                            updateDraftOrderData(draftOrderVM);
                        }
                        finally
                        {
                            this.UpdatingDraftOrder = false;
                        }
                    }
                }

                // Fetches draft room events newer than the last one applied, then marks their
                // players as rostered or free and rebuilds the list.
                if (this.UILastDraftRoomEventID != this.DraftRoomVM.DraftStateInfo.LastDraftRoomEventID && this.UpdatingRecentEvents == false)
                {
                    //update the players pool with Rostered players
                    this.UpdatingRecentEvents = true;
                    
                    try
                    {
                        DraftRoomInputModel draftRoomEventInput = new DraftRoomInputModel(this.DraftRoomVM.LeagueID, this.UILastDraftRoomEventID, false);
                        IEnumerable<DraftRoomMobileVM_DraftRoomEvent> draftRoomEvents = await CALMEDORWebAPIService.GetRecentDraftRoomEvents(draftRoomEventInput);

                        // Skipped when nothing is new, because applyDraftRoomEvents reads the last
                        // element and would fail on an empty set.
                        if (draftRoomEvents.Count() > 0)
                        {
                            this.applyDraftRoomEvents(draftRoomEvents);
                            this.getFilteredPlayerPool();
                        }
                    }
                    finally
                    {
                        this.UpdatingRecentEvents = false;
                    }
                }

                // Both stay false during the initial load, so no draft button and no on-clock
                // alert appear until the first live poll.
                bool userOnClock = (this.InLoadupPhase == false && (this.DraftRoomVM.DraftStateInfo.OnClockTeamID == App.teamID));
                bool userNextOnClock = (this.InLoadupPhase == false && (this.DraftRoomVM.DraftStateInfo.NextOnClockTeamID == App.teamID));

                // Only a new round or pick number enters this block. It reloads auto-draft state
                // and the draft order, refreshes the open panel, shows the last pick, and resets
                // the fifteen-second warning.
                if (this.UIDraftRound != this.DraftRoomVM.DraftStateInfo.DraftRound || this.UIDraftRoundPick != this.DraftRoomVM.DraftStateInfo.DraftRoundPick)
                {
                    //this only refreshes on a pick
                    await this.getAutoDraftState();

                    if (this.UpdatingDraftOrder == false)
                    {
                        this.UpdatingDraftOrder = true;

                        try
                        {
                            DraftOrderVMForDraftRoom draftOrderVM = await CALMEDORWebAPIService.GetDraftOrderVMForDraftRoom(new DraftRoomInputModel(App.leagueID, App.teamID));

                            updateDraftOrderData(draftOrderVM);
                        }
                        finally
                        {
                            this.UpdatingDraftOrder = false;
                        }
                    }

                    // Only modes 2 and 3 need data after a pick; other modes fall through with no
                    // case.
                    switch (PlayerViewMode)
                    {
                        //1 = Player View - no refresh required
                        //2 = queue - make sure users are seeing the current queue
                        //3 = picks - Team Roster/Draft History
                        //4 = Board - no refresh required
                        //5 = Chat - triggered from its own timer
                        case 2:
                            this.teamDraftQueue = await CALMEDORWebAPIService.GetTeamDraftQueue(new DraftRoomInputModel(this.DraftRoomVM.LeagueID, App.teamID));
                            this.updateUIForTeamDraftQueue();
                            break;

                        case 3:
                            if (this.PicksPanelMode == 1)
                            {
                                if (this.RosterViewTeam != null)
                                {
                                    this.updateUIForTeamRoster();
                                }
                            }
                            else
                            {
                                //mode 2
                                this.updateUIForDraftHistory();
                            }
                            break;

                    }

                    //show the info to all users who were on autodraft because user will always be on autodraft when the timer ends
                    //because A/P will have been selected so if at 0 they need to see this so this has to happen after we update the UIDraft Round/Pick
                    this.showLastPlayerDraftedInfo();

                    // Runs before PreviousTeamOnClock is overwritten below, so it still holds the
                    // team that was on the clock before this pick.
                    if (this.PreviousTeamOnClock == App.teamID)
                    {
                        //the PreviousTeamOnClock is set below so check that before you pick
                        await getUpcomingDraftPickRosterRequirementsViewModel();

                        //update the users draft queue so the first one removes and highlights green in the queue
                        teamDraftQueue = await CALMEDORWebAPIService.GetTeamDraftQueue(new DraftRoomInputModel(this.DraftRoomVM.LeagueID, App.teamID));

                        updateUIForTeamDraftQueue();
                    }

                    // Recorded for the next pick change.
                    this.PreviousTeamOnClock = this.DraftRoomVM.DraftStateInfo.OnClockTeamID;

                    // The on-clock ding is limited to the live on-the-clock state, so a pick that
                    // lands in a pause does not ding.
                    if (this.DraftRoomVM.DraftStateInfo.DraftCurrentState == (int)DraftStates.DraftOnTheClock)
                    {
                        if (userOnClock == true)
                        {
                            Vibration.Vibrate(4);

                            if (this.soundPlaying == false)
                            {
                                this.soundPlaying = true;

                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    DependencyService.Get<IAudio>().PlayAudioFile("ding-ding-alert-tone.mp3");
                                });
                            }
                        }
                    }

                    // Re-arms the fifteen-second warning for the new pick.
                    fifteenSecondWarningPlayed = false;
                }

                // The draft button shows when the user is on the clock in the on-the-clock state
                // or the overnight pause, and is hidden otherwise. The mid-draft pause is included
                // in the hidden case. The setter is called only on a change, because each change
                // rebuilds the player list and the queue.
                if (this.DraftRoomVM.DraftStateInfo.DraftCurrentState == (int)DraftStates.DraftOnTheClock && userOnClock == true)
                {
                    if (this.ShowDraftButton == false)
                    {
                        this.ShowDraftButton = true;
                    }
                }
                else if (this.DraftRoomVM.DraftStateInfo.DraftCurrentState == (int)DraftStates.DraftPausedOverNight && userOnClock == true)
                {
                    if (this.ShowDraftButton == false)
                    {
                        //Overnight pause allows the display of the button to draft
                        this.ShowDraftButton = true;
                    }
                }
                else
                {
                    // Hidden only if currently shown, to avoid a rebuild on every poll.
                    if (this.ShowDraftButton == true)
                    {
                        this.ShowDraftButton = false;
                    }
                }

                // Recorded last, so every comparison above saw the previous values.
                this.UIDraftState = this.DraftRoomVM.DraftStateInfo.DraftCurrentState;
                this.UIDraftRound = this.DraftRoomVM.DraftStateInfo.DraftRound;
                this.UIDraftRoundPick = this.DraftRoomVM.DraftStateInfo.DraftRoundPick;

                // Example: round 3, pick 7 gives "PICK 3.7" under "ON THE CLOCK:", with the
                // on-clock team's name below.
                this.PickStatusInfo = "ON THE CLOCK:";
                this.PickClockInfo = "PICK " + this.DraftRoomVM.DraftStateInfo.DraftRound + "." + this.DraftRoomVM.DraftStateInfo.DraftRoundPick;
                this.PickTeamInfo = this.DraftRoomVM.DraftStateInfo.OnClockTeamName;

                // Reset only at the end of a pass that did not throw. After an exception, sounds
                // stay suppressed until a later pass reaches this line.
                this.soundPlaying = false;
            }
            catch(Exception e)
            {
                await CALMEDORWebAPIService.WriteToAppErrorLog(new AppErrorReport("DraftRoom", "updateRunningDraft", string.Empty, string.Empty, e.Message));
            }
            finally
            {
                // Always releases the re-entry lock, so the next timer tick can run a pass.
                this.updateRunningDraftMethodInProgress = false;
            }
        }

        /// <summary>
        /// Loads drafted counts and limits per position for the user's team and whether some
        /// positions must be filled now. The list is then rebuilt against these rules; the queue is
        /// not redrawn here.
        /// </summary>
        private async Task getUpcomingDraftPickRosterRequirementsViewModel()
        {
            UpcomingDraftPickRosterRequirementsViewModel upcomingDraftPickRosterVM = await CALMEDORWebAPIService.GetUpcomingDraftPickRosterRequirementsViewModel(new DraftRoomInputModel(this.DraftRoomVM.LeagueID, App.teamID));

            this.TeamRosterSettings = upcomingDraftPickRosterVM.PositionsDrafted;

            // Both branches rebuild the player list. They differ only in the flag, which
            // getFilteredPlayerPool and updateUIForTeamDraftQueue read.
            if (upcomingDraftPickRosterVM.PositionsRequireImmediateFillingToMeetsMinimumRequirements == true)
            {
                this.PositionsRequireImmediateFillingToMeetMinimumRequirements = true;
                this.getFilteredPlayerPool();
            }
            else
            {
                this.PositionsRequireImmediateFillingToMeetMinimumRequirements = false;
                this.getFilteredPlayerPool();
            }
        }

        /// <summary>
        /// Sets up the header for whatever state the draft was in when the page loaded, with
        /// InLoadupPhase set so updateRunningDraft treats this as a load rather than a live change.
        /// States outside the listed ones leave the header untouched.
        /// </summary>
        private void configureForLoadupDraftState()
        {
            // Stays true until refreshDraftState's first poll clears it.
            this.InLoadupPhase = true;

            switch(this.DraftRoomVM.DraftStateInfo.DraftCurrentState)
            {
                case (int)DraftStates.DraftWaitingToStart:
                    this.updateDraftCountdownClock();
                    this.setupUIForDraftWaitingToStart();
                    break;

                case (int)DraftStates.DraftOnTheClock:
                case (int)DraftStates.DraftPausedMidDraft:
                case (int)DraftStates.DraftPausedOverNight:
                    // Started but not awaited, because updateRunningDraft is async void. Appearing
                    // carries on while it runs.
                    this.updateRunningDraft();
                    break;

                case (int)DraftStates.DraftComplete:
                    this.setupUIForCompletedDraft();
                    break;

                default:
                    return;
            }
        }

        /// <summary>
        /// Shows a slow draft that has not sent its draft-order notification as "Starts When Full"
        /// in a 12-point font. All other cases show a live countdown in a 10-point font.
        /// </summary>
        private void updateDraftCountdownClock()
        {
            // Only slow drafts get the fill-based text. Other drafts always count down.
            if (this.DraftRoomVM.SlowDraft == true)
            {
                if (this.DraftRoomVM.DraftOrderNotificationSent == false)
                {
                    this.PickClock = "Starts When Full";
                    this.PickClockFontSize = 12;
                }
                else
                {
                    this.displayDraftCountdownClock();
                }
            }
            else
            {
                this.displayDraftCountdownClock();
            }
        }

        /// <summary>
        /// Formats the seconds until the draft starts as days, hours, minutes and seconds. Days and
        /// hours are omitted when zero, while minutes and seconds always appear. Example: 93784
        /// gives "1d 2h 3m 4s", and 45 gives "0m 45s".
        /// </summary>
        private void displayDraftCountdownClock()
        {
            string draftCountdownString = "";

            // The value comes from the draft state most recently loaded or polled.
            long draftCountdown = this.DraftRoomVM.DraftStateInfo.SecondsUntilDraftStarts;

            //this is possible when the page loads but the API is not triggered to run immediately
            if (draftCountdown < 0)
            {
                draftCountdown = 0;
            }

            // Each unit takes its whole part off the remainder before the next unit is computed.
            if (draftCountdown >= 86400) // The number of seconds in a day
            {
                long days = draftCountdown / 86400;
                draftCountdownString = days.ToString() + "d ";
                draftCountdown -= days * 86400;
            }

            if (draftCountdown >= 3600) // The number of seconds in an hour
            {
                long hours = draftCountdown / 3600;
                draftCountdownString = draftCountdownString + hours.ToString() + "h ";
                draftCountdown -= hours * 3600;
            }

            if (draftCountdown >= 60) // The number of seconds in a minute
            {
                long minutes = draftCountdown / 60;
                draftCountdownString = draftCountdownString + minutes.ToString() + "m ";
                draftCountdown -= minutes * 60;
            }
            else
            {
                // Keeps a minutes field even under one minute, so the text never drops to seconds
                // alone.
                draftCountdownString = draftCountdownString + "0m ";
            }

            draftCountdownString = draftCountdownString + draftCountdown.ToString() + "s";

            // Smaller than the 12-point font used for "Starts When Full".
            this.PickClockFontSize = 10;
            this.PickClock = draftCountdownString;
        }

        /// <summary>
        /// Formats the time left on the current pick the same way as the countdown and publishes it
        /// to PickClock. It also fires the fifteen-second alert once per pick when the user is on
        /// the clock. Example: TimePerPick 90 and TimeElapsed 25 leave 65, shown as "1m 5s".
        /// </summary>
        private void updatePickClock()
        {
            // A negative remainder (elapsed past the limit) is shown as zero.
            long remainingPickClock = this.DraftRoomVM.DraftStateInfo.TimePerPick - this.DraftRoomVM.DraftStateInfo.TimeElapsed;
            if (remainingPickClock < 0)
            {
                remainingPickClock = 0;
            }

            string pickClockString = "";

            long clock = remainingPickClock;

            // Example: 90061 seconds gives 1d, leaving 3661; then 1h, leaving 61; then 1m, leaving
            // 1; so "1d 1h 1m 1s". 3605 gives "1h 0m 5s", because the minutes field is always
            // written.
            if (clock >= 86400) // The number of seconds in a day
            {
                long days = remainingPickClock / 86400;
                pickClockString = days.ToString() + "d ";
                clock -= days * 86400;
            }

            if (clock >= 3600) // The number of seconds in an hour
            {
                long hours = clock / 3600;
                pickClockString = pickClockString + hours.ToString() + "h ";
                clock -= hours * 3600;
            }

            if (clock >= 60) // The number of seconds in a minute
            {
                long minutes = clock / 60;
                pickClockString = pickClockString + minutes.ToString() + "m ";
                clock -= minutes * 60;
            }
            else
            {
                pickClockString = pickClockString + "0m ";
            }

            string pickStatus = string.Empty;

            // Builds a status text with a pause suffix. Nothing in this method assigns it.
            if (this.DraftRoomVM.DraftStateInfo.DraftCurrentState == (int)DraftStates.DraftPausedMidDraft)
            {
                pickStatus = "ON THE CLOCK: PICK " + this.DraftRoomVM.DraftStateInfo.DraftRound + "." + this.DraftRoomVM.DraftStateInfo.DraftRoundPick + " (PAUSED)";
            }
            else if (this.DraftRoomVM.DraftStateInfo.DraftCurrentState == (int)DraftStates.DraftPausedOverNight)
            {
                pickStatus = "ON THE CLOCK: PICK " + this.DraftRoomVM.DraftStateInfo.DraftRound + "." + this.DraftRoomVM.DraftStateInfo.DraftRoundPick + " (O/N PAUSE)";
            }
            else
            {
                pickStatus = "ON THE CLOCK: PICK " + this.DraftRoomVM.DraftStateInfo.DraftRound + "." + this.DraftRoomVM.DraftStateInfo.DraftRoundPick;
            }

            string onClockTeamName = this.DraftRoomVM.DraftStateInfo.OnClockTeamName;

            string pickWithTimeRemainingString = pickClockString + clock.ToString() + "s";

            // Unlike updateRunningDraft, this check ignores InLoadupPhase.
            bool userOnClock = (this.DraftRoomVM.DraftStateInfo.OnClockTeamID == App.teamID);

            // Example: the user is on the clock with 15 or fewer seconds left and the warning not
            // yet played, so it vibrates, plays the alert (unless a sound already played this
            // pass), and marks the warning played until the next pick.
            if (this.DraftRoomVM.DraftStateInfo.DraftCurrentState == (int)DraftStates.DraftOnTheClock && this.fifteenSecondWarningPlayed == false && remainingPickClock <= 15 && userOnClock == true)
            {
                Vibration.Vibrate(4);

                if (this.soundPlaying == false)
                {
                    this.soundPlaying = true;

                    Device.BeginInvokeOnMainThread(() =>
                    {
                        DependencyService.Get<IAudio>().PlayAudioFile("ding-ding-alert-tone.mp3");
                    });
                }

                this.fifteenSecondWarningPlayed = true;
            }

            // The clock is published last, after the alert check.
            PickClock = pickWithTimeRemainingString;
        }

        /// <summary>
        /// Runs on the one-second timer. It fetches the current draft state, replaces
        /// DraftStateInfo, and sends control to the handler for that state, setting the page title
        /// on the way.
        /// </summary>
        private async void refreshDraftState()
        {
            if (this.networkConnectionFound == false)
            {
                return;
            }

            //used by this and chat window refresh methods to avoid two update DraftRoom api calls
            if (this.DraftStateUpdating)
            {
                return;
            }

            // Set before the first await, so a tick arriving during the request returns at the
            // check above.
            this.DraftStateUpdating = true;

            try
            {
                DraftRoomMobileVM_DraftState draftStateMobile = await CALMEDORWebAPIService.GetDraftState(new DraftRoomInputModel(this.DraftRoomVM.LeagueID));

                // Every later check in this class reads from this replaced object, so this is the
                // one point where polled server state enters the page.
                this.DraftRoomVM.DraftStateInfo = draftStateMobile;

                // The first successful poll ends the load phase, which allows alerts and the draft
                // button in updateRunningDraft.
                this.InLoadupPhase = false;

                // State values not listed leave the title and header unchanged.
                switch (this.DraftRoomVM.DraftStateInfo.DraftCurrentState)
                {
                    case (int)DraftStates.DraftWaitingToStart:

                        this.DraftRoomTitle = "AWAITING DRAFT";

                        if (this.UILastDraftOrderUpdateCounter != this.DraftRoomVM.DraftStateInfo.LastDraftOrderUpdateCounter)
                        {
                            //trades have happened before the draft start so update the order here for teh users draft window notification
                            this.updatePickInformationForUser();
                            // Recording the counter here means a pre-draft order change is not
                            // treated as new again once the draft starts running.
                            this.UILastDraftOrderUpdateCounter = this.DraftRoomVM.DraftStateInfo.LastDraftOrderUpdateCounter;
                        }

                        this.updateDraftCountdownClock();
                        break;

                    case (int)DraftStates.DraftOnTheClock:
                        this.DraftRoomTitle = "Draft Room";

                        // Not awaited, because updateRunningDraft is async void.
                        // DraftStateUpdating clears once GetDraftState has finished, even while
                        // this call may still be running; its own lock covers that.
                        this.updateRunningDraft();
                        break;

                    case (int)DraftStates.DraftPausedMidDraft:
                        this.DraftRoomTitle = "DRAFT PAUSED";

                        this.updateRunningDraft();
                        break;

                    case (int)DraftStates.DraftPausedOverNight:
                        this.DraftRoomTitle = "DRAFT PAUSED O/N";

                        this.updateRunningDraft();
                        break;

                    case (int)DraftStates.DraftComplete:
                        this.DraftRoomTitle = "DRAFT COMPLETE";

                        // Also async void and not awaited. It reloads the order only when the
                        // handled round, pick or state differs.
                        this.setupUIForCompletedDraft();
                        break;

                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                await CALMEDORWebAPIService.WriteToAppErrorLog(new AppErrorReport("DraftRoom", "refreshDraftState", string.Empty, string.Empty, e.Message));
            }
            finally
            {
                this.DraftStateUpdating = false;
            }
        }

        /// <summary>
        /// Builds the message line from pause state, auto-draft state, picks until the user's turn,
        /// and whether the order is known. Example: manual draft, on the clock, 3 picks away gives
        /// "You are 3 picks away". -1 gives "You have no more picks", and 0 gives "You are on the
        /// clock".
        /// </summary>
        private void updatePickInformationForUser()
        {
            // Before Appearing finishes loading the order, the count is not meaningful, so the
            // message is cleared.
            if (this.draftRoomVMPopulated == false)
            {
                this.PicksAwayMessage = string.Empty;
                return;
            }
            
            // Default text, used as is only when the auto-draft state matches none of the cases
            // below.
            string greenMessage = "You are " + this.NumberOfPicksUntilUsersTeamOnClock + " picks away";

            // Pauses override everything else and leave ShowTurnOffAutoDraftButton as it was.
            if (this.DraftRoomVM.DraftStateInfo.DraftCurrentState == (int)DraftStates.DraftPausedMidDraft)
            {
                greenMessage = "The draft is paused.";
            }
            else if (this.DraftRoomVM.DraftStateInfo.DraftCurrentState == (int)DraftStates.DraftPausedOverNight)
            {
                greenMessage = "Overnight pause.";
            }
            else
            {
                // The turn-off button shows for any auto-draft state other than Off.
                this.ShowTurnOffAutoDraftButton = (this.UsersAutoDraftState != (int)AutoDraftStates.Off ? true : false);

                switch (this.UsersAutoDraftState)
                {
                    case (int)AutoDraftStates.Off:

                        // With auto-draft off, the count decides the message: -1 none left, 0
                        // first pick or on the clock, anything else picks away. Before the order
                        // is known, 0 and positive counts both read "Waiting for draft to fill".
                        switch (this.NumberOfPicksUntilUsersTeamOnClock)
                        {
                            case -1:
                                greenMessage = "You have no more picks";
                                break;

                            case 0:
                                switch (this.DraftRoomVM.DraftStateInfo.DraftCurrentState)
                                {
                                    case (int)DraftStates.DraftWaitingToStart:

                                        // Before the draft starts, a count of 0 means the first
                                        // pick, but only once the order has been announced or seen
                                        // as set.
                                        if (this.DraftRoomVM.DraftOrderNotificationSent || draftOrderHasBeenSet)
                                        {
                                            greenMessage = "You have the first pick";
                                        }
                                        else
                                        {
                                            greenMessage = "Waiting for draft to fill";
                                        }

                                        break;

                                    default:
                                        greenMessage = "You are on the clock";
                                        break;
                                }
                                break;

                            default:
                                if (this.DraftRoomVM.DraftOrderNotificationSent || draftOrderHasBeenSet)
                                {
                                    greenMessage = "You are " + this.NumberOfPicksUntilUsersTeamOnClock + " picks away";
                                }
                                else
                                {
                                    greenMessage = "Waiting for draft to fill";
                                }
                                
                                break;
                        }

                        break;

                    // With auto-draft on, the count is not shown at all.
                    case (int)AutoDraftStates.On:
                        greenMessage = "You are on Auto Draft";
                        break;

                    case (int)AutoDraftStates.OnForOnePick:
                        greenMessage = "You are on Auto Draft [1-PICK]";
                        break;
                }
            }

            this.PicksAwayMessage = greenMessage;
        }

        /// <summary>
        /// Copies the picks-until-turn count and rebuilds DraftOrderCells from the order, marked
        /// for the user's team through App.teamID.
        /// </summary>
        private void updateDraftOrderData(DraftOrderVMForDraftRoom draftOrderVM)
        {
            this.NumberOfPicksUntilUsersTeamOnClock = draftOrderVM.NumOfPicksTilUsersTeamOnClock;

            // Cleared first. ReplaceRange below would replace the contents too, so the view sees
            // the list empty before it is refilled.
            this.DraftOrderCells.Clear();

            List<DraftOrderCell> draftOrderCells = draftOrderVM.GetDraftOrderCells(App.teamID);

            this.DraftOrderCells.ReplaceRange(draftOrderCells);
        }

        /// <summary>
        /// Header for a draft that has not started. The message relies on
        /// updatePickInformationForUser, which stays blank during the first load.
        /// </summary>
        private void setupUIForDraftWaitingToStart()
        {
            this.PickStatusInfo = "AWAITING DRAFT";
            this.PickClockInfo = string.Empty;
            this.PickTeamInfo = string.Empty;
            this.updatePickInformationForUser();
        }

        /// <summary>
        /// Rebuilds the available-player list from the full ranked list. A player is skipped when
        /// any of these holds: not a free agent; already rostered; outside the position filter or
        /// search text; not a rookie while rookies-only is on; at a position the team has filled;
        /// or at a position that does not need filling when immediate filling is required. Players
        /// that pass get the draft or queue icon, and the list is sorted and published.
        /// </summary>
        private void getFilteredPlayerPool()
        {
            this.filteredPlayerPool = new List<DraftRankedPlayerViewModel>();

            // Also updates the positions-at-max banner as a side effect.
            List<string> positionsAtMaxOnTeam = this.getPositionsWhereTeamHasReachedRosterMax();

            // Flex is fixed to RB, WR and TE, with QB added in a superflex league. These are
            // compared case-sensitively against the trimmed Position.
            List<string> flexPositions = new List<string>() { "RB", "WR", "TE" };

            if (this.DraftRoomVM.SuperflexLeague == true)
            {
                flexPositions.Add("QB");
            }

            foreach (DraftRankedPlayerViewModel drankedplayer in this.DraftRoomVM.DraftRankedPlayers)
            {
                // FreeAgent is changed as Free and Rostered draft room events are applied.
                if (drankedplayer.FreeAgent == false)
                {
                    continue;
                }

                // A second check against the rostered list loaded with the draft room model.
                if (this.DraftRoomVM.RosteredPlayers.Find(p => p.PlayerID == drankedplayer.PlayerID) != null)
                {
                    continue;
                }

                // "flex" is expanded to a set of positions. "all" skips position filtering, and
                // any other value must equal the lowercased Position.
                if (this.PlayerPositionFilter.Equals("flex"))
                {
                    if (flexPositions.Contains(drankedplayer.Position.Trim()) == false)
                    {
                        continue;
                    }
                }
                else if (this.PlayerPositionFilter.Equals("all") == false)
                {
                    // Example: the filter "pk" keeps players whose Position is "PK". This
                    // comparison does not trim, unlike the flex check.
                    if (drankedplayer.Position.ToLower().Equals(this.PlayerPositionFilter) == false)
                    {
                        continue;
                    }
                }

                // Case-insensitive substring match on FullName. Example: "lee" matches "Sam Lee".
                // Empty or null search text keeps everyone.
                if (string.IsNullOrEmpty(this.PlayerSearchText) == false && drankedplayer.FullName.ToLower().IndexOf(this.PlayerSearchText.ToLower()) == -1)
                {
                    continue;
                }

                // Rookies-only works together with the position filter.
                if (this.RookiesOnly == true && drankedplayer.Rookie == false)
                {
                    continue;
                }

                // Positions where the team has drafted its maximum disappear from the list
                // entirely.
                if (positionsAtMaxOnTeam.Contains(drankedplayer.Position.Trim()))
                {
                    continue;
                }

                // doesPositionRequireDraftingToReachMin returns false for every position when
                // TeamRosterSettings is null, so in that case this rule removes every player.
                if (this.PositionsRequireImmediateFillingToMeetMinimumRequirements == true)
                {
                    //positions at min never get into the Auto draft queue so this position queing/drafting rule will be violated, 
                    //so they cannot be drafted/queued
                    if (this.doesPositionRequireDraftingToReachMin(drankedplayer.Position) == false)
                    {
                        continue;
                    }
                }

                // While the user can draft, every row shows the draft icon, and Queued is left as
                // it was. Otherwise the icon and Queued come from membership in DraftQueue.
                if (this.ShowDraftButton == true)
                {
                    drankedplayer.ActionButtonImageUrl = "icon_draft.png";
                }
                else
                {
                    // DraftQueue holds the filtered queue, so a queued player at a hidden position
                    // would show as unqueued. Such a player is already excluded from this list by
                    // the same rules.
                    if (this.DraftQueue != null && this.DraftQueue.Any(p => p.PlayerID == drankedplayer.PlayerID))
                    {
                        drankedplayer.ActionButtonImageUrl = "icon_queue_selected.png";
                        drankedplayer.Queued = true;
                    }
                    else
                    {
                        drankedplayer.ActionButtonImageUrl = "icon_queue.png";
                        drankedplayer.Queued = false;
                    }
                }

                this.filteredPlayerPool.Add(drankedplayer);
            }

            // The sort key is lowercased before matching. A column name with no case here leaves
            // the players in ranked-list order.
            if (this.sortOrder == "asc")
            {
                switch (this.sortColumn.ToLower())
                {
                    case "rank":
                        this.filteredPlayerPool.Sort(delegate (DraftRankedPlayerViewModel x, DraftRankedPlayerViewModel y) { return x.Rank.CompareTo(y.Rank); });
                        break;

                    case "adp":
                        this.filteredPlayerPool.Sort(delegate (DraftRankedPlayerViewModel x, DraftRankedPlayerViewModel y) { return x.ADP.CompareTo(y.ADP); });
                        break;

                    case "playername":
                        this.filteredPlayerPool.Sort(delegate (DraftRankedPlayerViewModel x, DraftRankedPlayerViewModel y) { return x.FirstInitialAndLastName.CompareTo(y.FirstInitialAndLastName); });
                        break;

                    case "byeweek":
                        this.filteredPlayerPool.Sort(delegate (DraftRankedPlayerViewModel x, DraftRankedPlayerViewModel y) { return x.ByeWeek.CompareTo(y.ByeWeek); });
                        break;

                    case "ADP":
                        this.filteredPlayerPool.Sort(delegate (DraftRankedPlayerViewModel x, DraftRankedPlayerViewModel y) { return x.ADP.CompareTo(y.ADP); });
                        break;

                    case "payds":
                        this.filteredPlayerPool.Sort(delegate (DraftRankedPlayerViewModel x, DraftRankedPlayerViewModel y) { return x.PassingYards.CompareTo(y.PassingYards); });
                        break;

                    case "patds":
                        this.filteredPlayerPool.Sort(delegate (DraftRankedPlayerViewModel x, DraftRankedPlayerViewModel y) { return x.PassingTDs.CompareTo(y.PassingTDs); });
                        break;

                    case "paint":
                        this.filteredPlayerPool.Sort(delegate (DraftRankedPlayerViewModel x, DraftRankedPlayerViewModel y) { return x.PassesIntercepted.CompareTo(y.PassesIntercepted); });
                        break;

                    case "ruyds":
                        this.filteredPlayerPool.Sort(delegate (DraftRankedPlayerViewModel x, DraftRankedPlayerViewModel y) { return x.RushingYards.CompareTo(y.RushingYards); });
                        break;

                    case "rutds":
                        this.filteredPlayerPool.Sort(delegate (DraftRankedPlayerViewModel x, DraftRankedPlayerViewModel y) { return x.RushingTDs.CompareTo(y.RushingTDs); });
                        break;

                    case "recpt":
                        this.filteredPlayerPool.Sort(delegate (DraftRankedPlayerViewModel x, DraftRankedPlayerViewModel y) { return x.Receptions.CompareTo(y.Receptions); });
                        break;

                    case "recyds":
                        this.filteredPlayerPool.Sort(delegate (DraftRankedPlayerViewModel x, DraftRankedPlayerViewModel y) { return x.ReceivingYards.CompareTo(y.ReceivingYards); });
                        break;

                    case "rectds":
                        this.filteredPlayerPool.Sort(delegate (DraftRankedPlayerViewModel x, DraftRankedPlayerViewModel y) { return x.ReceivingTDs.CompareTo(y.ReceivingTDs); });
                        break;

                    case "projfp":
                        this.filteredPlayerPool.Sort(delegate (DraftRankedPlayerViewModel x, DraftRankedPlayerViewModel y) { return x.ProjectedFP.CompareTo(y.ProjectedFP); });
                        break;

                    default:
                        break;
                }
            }
            else
            {
                switch (this.sortColumn.ToLower())
                {
                    case "rank":
                        this.filteredPlayerPool.Sort(delegate (DraftRankedPlayerViewModel x, DraftRankedPlayerViewModel y) { return y.Rank.CompareTo(x.Rank); });
                        break;

                    case "adp":
                        this.filteredPlayerPool.Sort(delegate (DraftRankedPlayerViewModel x, DraftRankedPlayerViewModel y) { return y.ADP.CompareTo(x.ADP); });
                        break;

                    case "playername":
                        this.filteredPlayerPool.Sort(delegate (DraftRankedPlayerViewModel x, DraftRankedPlayerViewModel y) { return y.FirstInitialAndLastName.CompareTo(x.FirstInitialAndLastName); });
                        break;

                    case "byeweek":
                        this.filteredPlayerPool.Sort(delegate (DraftRankedPlayerViewModel x, DraftRankedPlayerViewModel y) { return y.ByeWeek.CompareTo(x.ByeWeek); });
                        break;

                    case "ADP":
                        this.filteredPlayerPool.Sort(delegate (DraftRankedPlayerViewModel x, DraftRankedPlayerViewModel y) { return y.ADP.CompareTo(x.ADP); });
                        break;

                    case "payds":
                        this.filteredPlayerPool.Sort(delegate (DraftRankedPlayerViewModel x, DraftRankedPlayerViewModel y) { return y.PassingYards.CompareTo(x.PassingYards); });
                        break;

                    case "patds":
                        this.filteredPlayerPool.Sort(delegate (DraftRankedPlayerViewModel x, DraftRankedPlayerViewModel y) { return y.PassingTDs.CompareTo(x.PassingTDs); });
                        break;

                    case "paint":
                        this.filteredPlayerPool.Sort(delegate (DraftRankedPlayerViewModel x, DraftRankedPlayerViewModel y) { return y.PassesIntercepted.CompareTo(x.PassesIntercepted); });
                        break;

                    case "ruyds":
                        this.filteredPlayerPool.Sort(delegate (DraftRankedPlayerViewModel x, DraftRankedPlayerViewModel y) { return y.RushingYards.CompareTo(x.RushingYards); });
                        break;

                    case "rutds":
                        this.filteredPlayerPool.Sort(delegate (DraftRankedPlayerViewModel x, DraftRankedPlayerViewModel y) { return y.RushingTDs.CompareTo(x.RushingTDs); });
                        break;

                    case "recpt":
                        this.filteredPlayerPool.Sort(delegate (DraftRankedPlayerViewModel x, DraftRankedPlayerViewModel y) { return y.Receptions.CompareTo(x.Receptions); });
                        break;

                    case "recyds":
                        this.filteredPlayerPool.Sort(delegate (DraftRankedPlayerViewModel x, DraftRankedPlayerViewModel y) { return y.ReceivingYards.CompareTo(x.ReceivingYards); });
                        break;

                    case "rectds":
                        this.filteredPlayerPool.Sort(delegate (DraftRankedPlayerViewModel x, DraftRankedPlayerViewModel y) { return y.ReceivingTDs.CompareTo(x.ReceivingTDs); });
                        break;

                    case "projfp":
                        this.filteredPlayerPool.Sort(delegate (DraftRankedPlayerViewModel x, DraftRankedPlayerViewModel y) { return y.ProjectedFP.CompareTo(x.ProjectedFP); });
                        break;

                    default:
                        break;
                }
            }

            // Publishes the rebuilt list to the bound collection in a single replace.
            this.FilteredPlayerPool.ReplaceRange(this.filteredPlayerPool);
        }

        private bool isPositionMaxReachedOnTeam(string positionCode)
        {
            return false;
        }

        /// <summary>
        /// Returns the trimmed position codes where the drafted count has reached the allowed
        /// maximum, and sets the banner listing them, with "DF" shown as "DST" and "PK" as "K".
        /// Example: QB 2 of max 2 and PK 1 of max 1 return ["QB","PK"], with the message ending "QB
        /// K ".
        /// </summary>
        private List<string> getPositionsWhereTeamHasReachedRosterMax()
        {
            List<string> buffer = new List<string>();

            string positionMessage = string.Empty;

            if (this.TeamRosterSettings != null)
            {
                // Uses drafted >= max, so a count above the limit also counts as full.
                foreach (TeamRosterComposition t in this.TeamRosterSettings.FindAll(p => p.PlayersDraftedAtPosition >= p.MaxAllowedAtPosition))
                {
                    buffer.Add(t.Position.Trim());

                    string position = t.Position.Trim();

                    // Only the display name is translated. The returned list keeps the raw codes
                    // used for matching.
                    switch(t.Position.Trim())
                    {
                        case "DF":
                            position = "DST";
                            break;

                        case "PK":
                            position = "K";
                            break;
                    }

                    positionMessage = positionMessage + position + " ";
                }
            }

            // Both banner fields are written on every call, so the banner clears once no position
            // is full.
            this.ShowPositionsAtMaxMessage = (buffer.Count > 0);

            this.PositionsAtMaxMessage = (buffer.Count == 0 ? string.Empty : "You have drafted the max players in these position(s) " + positionMessage);

            return buffer;
        }

        /// <summary>
        /// Answers whether a position is still allowed while the team must fill positions now. No
        /// settings returns false, a position missing from the settings returns true, and otherwise
        /// the answer is whether its required minimum is above zero.
        /// </summary>
        private bool doesPositionRequireDraftingToReachMin(string positionCode)
        {
            if (this.TeamRosterSettings == null)
            {
                return false;
            }

            // An exact string match: the position is passed without trimming from the player
            // filter, and trimmed from the queue redraw.
            TeamRosterComposition team = this.TeamRosterSettings.Find(trs => trs.Position == positionCode);
            if (team == null)
            {
                // A position with no settings entry is not restricted by this rule.
                return true;
            }

            // Example: MinRequiredAtPosition 1 keeps the position and 0 hides it.
            return (team.MinRequiredAtPosition > 0);
        }

        /// <summary>
        /// Called from the ShowDraftButton setter. It rebuilds the player list and the queue so
        /// their buttons follow the new state; the show argument is not read.
        /// </summary>
        private void updateDraftButtonState(bool show)
        {
            getFilteredPlayerPool();
            updateUIForTeamDraftQueue();
        }

        /// <summary>
        /// Rebuilds the displayed queue from teamDraftQueue. It drops full positions, and when
        /// immediate filling applies also positions that need none. It copies ADP and projected
        /// points from the ranked list, sets the draft/remove and up/down buttons, and publishes
        /// the result. While a drag or another redraw is in progress it does nothing.
        /// </summary>
        private void updateUIForTeamDraftQueue()
        {
            // Skipping mid-drag keeps the list stable under the user. Skipping mid-redraw blocks
            // re-entry from property setters called inside the rebuild.
            if (this.queueDraggingInProgress == true || this.queueRedrawInProgress == true)
            {
                return;
            }

            try
            {
                this.queueRedrawInProgress = true;

                List<QueuedPlayerForMobile> buffer = new List<QueuedPlayerForMobile>();

                // Also refreshes the positions-at-max banner.
                List<string> positionsAtMaxOnTeam = this.getPositionsWhereTeamHasReachedRosterMax();

                foreach (QueuedPlayerForMobile qp in this.teamDraftQueue)
                {
                    if (positionsAtMaxOnTeam.Contains(qp.Position.Trim()))
                    {
                        continue;
                    }

                    // The same position rules as the player list, so the queue never offers a
                    // player the list would hide.
                    if (this.PositionsRequireImmediateFillingToMeetMinimumRequirements == true)
                    {
                        //positions at min or don't reqire immediate filling to help meet the min requirements will be violated, 
                        //these positions cannot be drafted/queued at this time
                        if (this.doesPositionRequireDraftingToReachMin(qp.Position.Trim()) == false)
                        {
                            continue;
                        }
                    }

                    buffer.Add(qp);
                }

                //ADP and PJPts need updated so the user can see then in the queue and make the appropriate order changes
                int count = 0;
                // Example: three queued players give maxCount 2, so the first hides its up button,
                // the last hides its down button, and the middle shows both. A single player hides
                // both, and an empty queue gives -1 with no rows.
                int maxCount = buffer.Count() - 1;

                foreach (QueuedPlayerForMobile qp in buffer)
                {
                    // Queue items get ADP and projected points from the ranked list, so a reorder
                    // can be judged. Players missing from that list keep whatever values they had.
                    DraftRankedPlayerViewModel player = this.DraftRoomVM.DraftRankedPlayers.Find(p => p.PlayerID == qp.PlayerID);
                    if (player != null)
                    {
                        qp.ADP = player.ADP;
                        qp.ProjectedFantasyPoints = player.ProjectedFP;
                    }

                    // Each row shows either a draft button or a remove button, depending on
                    // whether the user may draft now.
                    qp.ShowDraftButton = ShowDraftButton;
                    qp.ShowRemoveButton = !ShowDraftButton;

                    // No up button on the first row and no down button on the last.
                    qp.ShowUpButton = (count == 0 ? false : true);
                    qp.ShowDownButton = (count == maxCount ? false : true);

                    count = count + 1;
                }

                // teamDraftQueue becomes the filtered copy. QueueDragging indexes match the
                // display, and later redraws filter this copy until the queue is fetched again.
                this.teamDraftQueue = buffer;
                this.DraftQueue.ReplaceRange(this.teamDraftQueue);
            }
            catch (Exception e)
            {
                CALMEDORWebAPIService.WriteToAppErrorLog(new AppErrorReport("DraftRoom", "refreshDraftState", string.Empty, string.Empty, e.Message));
            }
            finally
            {
                this.queueRedrawInProgress = false;
            }
        }

        /// <summary>
        /// Fetches the league's chat and replaces ChatMessages with it. Enter/exit messages are
        /// dropped unless the user chose to show them. The whole list is replaced on each call.
        /// </summary>
        private async void refreshChatMessages()
        {
            if (this.networkConnectionFound == false)
            {
                return;
            }

            try
            {
                IEnumerable<DraftRoomMobileVM_ChatMessage> messages = await CALMEDORWebAPIService.GetDraftRoomChatMessages(new DraftRoomChatMessagesInputModel(this.DraftRoomVM.LeagueID));

                // The setting is read at fetch time, so toggling it takes effect on the next
                // refresh.
                if (this.ShowEnterExitMessages == false)
                {
                    //DraftRoomChatMessageTypes.UserEnteredSite, DraftRoomChatMessageTypes.UserExitedSite
                    messages = messages.ToList().FindAll(m => m.MessageTypeID != 4 && m.MessageTypeID != 5);
                }

                // Replaces the displayed chat in one call.
                this.ChatMessages.ReplaceRange(messages);
            }
            catch(Exception e)
            {
                await CALMEDORWebAPIService.WriteToAppErrorLog(new AppErrorReport("DraftRoom", "refreshChatMessages", string.Empty, string.Empty, e.Message));
            }
        }

        /// <summary>
        /// Applies recent draft room events to the ranked players. A Free event makes the first
        /// player whose PlayerID matches PlayerID1 a free agent, and a Rostered event takes them
        /// off the free list. It then records the last event's ID as the fetch starting point. The
        /// caller has to pass a non-empty sequence.
        /// </summary>
        private void applyDraftRoomEvents(IEnumerable<DraftRoomMobileVM_DraftRoomEvent> draftRoomEvents)
        {
            foreach (DraftRoomMobileVM_DraftRoomEvent e in draftRoomEvents)
            {
                foreach (DraftRankedPlayerViewModel p in this.DraftRoomVM.DraftRankedPlayers)
                {
                    // Only the first matching player is changed; the break below ends the search
                    // for this event.
                    if (p.PlayerID.Equals(e.PlayerID1))
                    {
                        switch (e.EventTypeID)
                        {
                            case (int)DraftRoomEventTypes.Free:
                                //a drop occurred so player is now a free agent
                                p.FreeAgent = true;
                                break;

                            case (int)DraftRoomEventTypes.Rostered:
                                //has been drafted so remove from player pool
                                p.FreeAgent = false;
                                break;
                        }

                        // Events of other types match a player but change nothing.
                        break;
                    }
                }
            }

            // Advances from the last element of the sequence. Example: events with IDs 41, 42 and
            // 43 leave UILastDraftRoomEventID at 43.
            int lastIndex = draftRoomEvents.Count() - 1;
            DraftRoomMobileVM_DraftRoomEvent lastEvent = draftRoomEvents.ElementAt(lastIndex);
            this.UILastDraftRoomEventID = lastEvent.DraftRoomEventID;

            // Clears the guard here too; the caller's finally block clears it again.
            this.UpdatingRecentEvents = false;
        }

        /// <summary>
        /// Loads the drafted players and the per-position summary for RosterViewTeam into the
        /// roster panel's collections. RosterViewTeam has to be non-null; the RosterViewTeam setter
        /// calls this only for a non-null team.
        /// </summary>
        private async void updateUIForTeamRoster()
        {
            if (this.networkConnectionFound == false)
            {
                return;
            }

            // Players and summary come from two separate requests, so the panel fills in two
            // steps.
            IEnumerable<DraftRoomMobileVM_DraftedPlayer> draftedPlayers = await CALMEDORWebAPIService.GetTeamRosterForDraftRoom(new DraftRoomInputModel(this.DraftRoomVM.LeagueID, this.RosterViewTeam.TeamID));
            this.TeamRoster.ReplaceRange(draftedPlayers);

            // The summary uses the same team and league as the roster above.
            IEnumerable<RosterPositionDrafted> teamRosterSummary = await CALMEDORWebAPIService.GetTeamRosterSummary(new DraftRoomInputModel(this.DraftRoomVM.LeagueID, this.RosterViewTeam.TeamID));
            this.TeamRosterPositionSummary.ReplaceRange(teamRosterSummary);
        }

        /// <summary>
        /// Loads the league's full pick history into DraftHistory.
        /// </summary>
        private async void updateUIForDraftHistory()
        {
            if (this.networkConnectionFound == false)
            {
                return;
            }

            IEnumerable<DraftPickForMobile> draftPicks = await CALMEDORWebAPIService.GetDraftHistoryForDraftRoom(new DraftRoomInputModel(this.DraftRoomVM.LeagueID));
            this.DraftHistory.ReplaceRange(draftPicks);
        }

        /// <summary>
        /// Fills LeagueTeams and selects the user's own team for the roster panel.
        /// </summary>
        private async Task getLeagueTeams()
        {
            if (this.networkConnectionFound == false)
            {
                return;
            }

            IEnumerable<Team> buffer = await CALMEDORWebAPIService.GetLeagueTeams(new DraftRoomInputModel(this.DraftRoomVM.LeagueID));

            // The existing list is cleared and refilled rather than replaced, so every team is
            // added again on each call.
            this.LeagueTeams.Clear();
            this.LeagueTeams.AddRange(buffer);

            // The assignment runs the RosterViewTeam setter, which loads the roster. If no team
            // matches App.teamID, this is null and nothing loads.
            this.RosterViewTeam = buffer.ToList().Find(t => t.TeamID == App.teamID);
        }

        /// <summary>
        /// Reads the team's auto-draft state from the server. The value is used only when
        /// ResultCode is 1; otherwise UsersAutoDraftState keeps its previous value.
        /// </summary>
        private async Task getAutoDraftState()
        {
            if (this.networkConnectionFound == false)
            {
                return;
            }

            ResponseModel models = await CALMEDORWebAPIService.GetTeamAutoDraftState(new AutoDraftStateInputModel(this.DraftRoomVM.LeagueID, App.teamID));
            // Data is converted to int, and the setter raises the derived auto-draft properties.
            if (models.ResultCode == 1)
            {
                this.UsersAutoDraftState = Convert.ToInt32(models.Data);
            }
        }

        /// <summary>
        /// Copies drafted and starting-slot counts for QB, RB, WR and TE into the display strings.
        /// Positions are uppercased and trimmed before matching, and all other positions are
        /// ignored.
        /// </summary>
        private void updateUIForRosterPositionsDraftedByUsersTeam(IEnumerable<RosterPositionDrafted> draftedPositions)
        {
            // A position that appears more than once ends with the last entry's values.
            foreach (RosterPositionDrafted drafted in draftedPositions)
            {
                switch (drafted.Position.ToUpper().Trim())
                {
                    case "QB":
                        this.DraftedQB = drafted.PlayersDrafted.ToString();
                        this.StartingSlotsQB = drafted.StartingSlots.ToString();
                        break;

                    case "RB":
                        this.DraftedRB = drafted.PlayersDrafted.ToString();
                        this.StartingSlotsRB = drafted.StartingSlots.ToString();
                        break;

                    case "WR":
                        this.DraftedWR = drafted.PlayersDrafted.ToString();
                        this.StartingSlotsWR = drafted.StartingSlots.ToString();
                        break;

                    case "TE":
                        this.DraftedTE = drafted.PlayersDrafted.ToString();
                        this.StartingSlotsTE = drafted.StartingSlots.ToString();
                        break;
                }
            }
        }
        /// <summary>
        /// Offers the settings action sheet: the three auto-draft states, the enter/exit chat
        /// toggle, and, for drafts that are not slow, a help request. The chosen label is matched
        /// in lowercase.
        /// </summary>
        private async Task ShowSettingsPopup()
        {
            if (this.networkConnectionFound == false)
            {
                return;
            }

            // The toggle label names the action it would take, so it depends on the current
            // setting.
            string showEnterChat = "Show Enter/Exit Chat Messages";

            if (this.ShowEnterExitMessages == true)
            {
                showEnterChat = "Hide Enter/Exit Chat Messages";
            }

            List<string> buffer = new List<string>();

            buffer.Add("Autodraft Off");
            buffer.Add("Autodraft On");
            buffer.Add("One Pick");
            buffer.Add(showEnterChat);

            // Slow drafts do not get the emergency help option.
            if(this.DraftRoomVM.SlowDraft == false)
            {
                buffer.Add("Send Emergency Help Request");
            }

            
            string[] list;

            list = buffer.ToArray();

            // Cancel returns "Cancel" and dismissing returns null. Neither matches a case below,
            // so nothing happens.
            string promptResult = await Application.Current.MainPage.DisplayActionSheet("Draft Room Settings", "Cancel", null, list);

            // The null-conditional handles a dismissed sheet without throwing.
            switch (promptResult?.ToLower())
            {
                case "autodraft off":
                    await this.updateAutoDraftState((int)AutoDraftStates.Off);

                    this.updatePickInformationForUser();
                    break;

                case "autodraft on":
                    await this.updateAutoDraftState((int)AutoDraftStates.On);
                    
                    this.updatePickInformationForUser();
                    break;

                case "one pick":
                    await this.updateAutoDraftState((int)AutoDraftStates.OnForOnePick);

                    this.updatePickInformationForUser();
                    break;

                // Both labels fall into the same toggle.
                case "show enter/exit chat messages":
                case "hide enter/exit chat messages":

                    //toggle the flag
                    this.ShowEnterExitMessages = !this.ShowEnterExitMessages;

                    //no need to automatically show the chat window because it should refresh on the screens refresh interval.
                    //also if the user is still messaging they may continue to do so not realizing the screen has been switched.
                    if (this.PlayerViewMode == 5)
                    {
                        //refreshed the screen if they are on chat
                        this.refreshChatMessages();
                    }

                    break;

                // The only option that sends a message rather than changing a setting.
                case "send emergency help request":
                    await this.insertDraftRoomHelpRequest();
                    break;
            }
        }

        /// <summary>
        /// Handles the turn-off button in the auto-draft row by setting the state to Off and
        /// refreshing the message line.
        /// </summary>
        private async Task TurnOffAutoDraft()
        {
            await this.updateAutoDraftState((int)AutoDraftStates.Off);

            this.updatePickInformationForUser();
        }

        /// <summary>
        /// Sends the new auto-draft state, shows a short confirmation, and then reads the state
        /// back. UsersAutoDraftState therefore always takes the server's value, not the requested
        /// one.
        /// </summary>
        private async Task updateAutoDraftState(int newState)
        {
            if (this.networkConnectionFound == false)
            {
                return;
            }

            await CALMEDORWebAPIService.SetTeamAutoDraftState(new AutoDraftStateInputModel(this.DraftRoomVM.LeagueID, App.teamID, newState));

            // The confirmation is shown without checking the response of the set call.
            DependencyService.Get<IMessage>().ShortAlert("Your auto draft state has been updated.");

            // The read-back updates the auto-draft row and description through the
            // UsersAutoDraftState setter.
            await this.getAutoDraftState();
        }

        /// <summary>
        /// Sends a help request for the user's team with an empty message. A confirmation is shown
        /// only when ResultCode is 1.
        /// </summary>
        private async Task insertDraftRoomHelpRequest()
        {
            if (this.networkConnectionFound == false)
            {
                return;
            }

            ResponseModel model = await CALMEDORWebAPIService.InsertDraftRoomHelpRequest(new DraftRoomHelpRequestInputModel(this.DraftRoomVM.LeagueID, App.teamID, string.Empty));

            // Other result codes get no feedback.
            if (model.ResultCode == 1)
            {
                DependencyService.Get<IMessage>().LongAlert("The Commish has been sent a help request and will be in contact.");
            }
        }

        /// <summary>
        /// Marks the board as busy while navigation is under way.
        /// </summary>
        private async Task OnNavigating()
        {
            this.DraftBoardIsBusy = true;
        }
        /// <summary>
        /// Clears the busy mark when navigation completes.
        /// </summary>
        private async Task OnNavigatingCompleted()
        {
            this.DraftBoardIsBusy = false;
        }

        /// <summary>
        /// Stops polling by making each timer return false on its next tick, and removes the
        /// connectivity handler added in Appearing.
        /// </summary>
        private async Task Disappearing()
        {
            // The timers stop at their next tick, not at once. A tick already running can still
            // finish its work.
            this.keepRunningTimerFunctions = false;
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
        }

        /// <summary>
        /// Keeps NetworkConnectionFound in step with the platform. Only full internet access counts
        /// as connected.
        /// </summary>
        void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            if (e.NetworkAccess == NetworkAccess.Internet)
            {
                NetworkConnectionFound = true;
            }
            else
            {
                NetworkConnectionFound = false;
            }
        }

        /// <summary>
        /// Leaves the draft room for the teams page. The leading "//" makes this an absolute Shell
        /// route, so it replaces the navigation stack instead of pushing onto it.
        /// </summary>
        private async Task CloseDraftRoom()
        {
            // The route is built from the page type's name.
            string route = $"//{nameof(MyTeamsPage)}";
            await Shell.Current.GoToAsync(route);
        }
    }
}
