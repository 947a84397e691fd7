/*
 * Holds the state behind an admin-mode draft room page for one league, mostly as fields marked
 * [ObservableProperty], which the CommunityToolkit generator turns into public properties that
 * raise change notifications for XAML bindings. Shell navigation fills LeagueID from the query
 * string, and the constructor keeps the injected web service, audio manager and preferences. Many
 * style fields are filled from application resources as the object is built, so the app and its
 * resource dictionary must already exist. Counters and flags start at sentinel or default values,
 * and nested enums name the server's numeric codes.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.Services;
using Microsoft.Maui.Layouts;
using Microsoft.Maui.Storage;
using Mopups.Services;
using Plugin.Maui.Audio;
using Syncfusion.Maui.ListView;

namespace CALMEDOR.ViewModels;

[QueryProperty(nameof(LeagueID), nameof(LeagueID))]
[ObservableObject]
public partial class DraftRoomAdminModePageViewModel : BaseViewModel
{
    /// <summary>
    /// Kept read-only, like preferences, so it stays the instance the constructor got. The audio
    /// manager below is not marked readonly.
    /// </summary>
    private readonly CALMEDOR.Communications.IFFPCWebService calmedorWebService;
    private IAudioManager audioManager;
    private readonly IPreferences preferences;

    bool firstLoad = true;
    private bool InLoadupPhase = false;

    /// <summary>
    /// Each field marked this way gets a generated PascalCase property, such as PickClockFontSize,
    /// whose setter raises PropertyChanged only when the value changes.
    /// </summary>
    [ObservableProperty]
    double pickClockFontSize = 18;
    [ObservableProperty]
    string pickClock;
    [ObservableProperty]
    string picksAwayMessage = string.Empty;
    [ObservableProperty]
    Style userOnClockStyle;
    /// <summary>
    /// Setting UsersAutoDraftState also raises change notifications for AutoDraftRowHeight,
    /// OnAutoDraft and AutoDraftDescription, so bindings re-read them even though those values are
    /// not stored here.
    /// </summary>
    [NotifyPropertyChangedFor(nameof(AutoDraftRowHeight))]
    [NotifyPropertyChangedFor(nameof(OnAutoDraft))]
    [NotifyPropertyChangedFor(nameof(AutoDraftDescription))]
    [ObservableProperty]
    int usersAutoDraftState;
    [ObservableProperty]
    bool isBusy;

    [ObservableProperty]
    bool busyGridIsVisible;
    [ObservableProperty]
    bool playersGridIsVisible;
    [ObservableProperty]
    bool showPositionsAtMaxMessage;
    [ObservableProperty]
    bool showRankColumnForAvailablePlayers;
    /// <summary>
    /// Plain fields without the attribute raise no notifications, so the UI never sees changes to
    /// them directly.
    /// </summary>
    bool PositionsRequireImmediateFillingToMeetMinimumRequirements = false;
    List<TeamRosterComposition> TeamRosterSettings;
    bool EnableSoundEffects = true;
    bool EnableVibrations = true;
    [ObservableProperty]
    string pickStatusInfo = string.Empty;
    [ObservableProperty]
    string pickClockInfo = string.Empty;
    [ObservableProperty]
    string pickTeamInfo = string.Empty;
    [ObservableProperty]
    string playerSearchText;

    bool RookiesOnly = false;
    [ObservableProperty]
    bool showSearchPanel;
    [ObservableProperty]
    int searchPanelHeight;
    [ObservableProperty]
    bool queueGridIsVisible;
    IEnumerable<QueuedPlayerForMobile> teamDraftQueue;
    bool showDraftButton = false;
    bool queueRedrawInProgress = false;
    bool queueDraggingInProgress = false;
    [ObservableProperty]
    bool picksGridIsVisible;
    [ObservableProperty]
    bool draftHistoryUnderlineVisible;
    [ObservableProperty]
    bool showDraftHistoryPanel;
    Team rosterViewteam;
    [ObservableProperty]
    bool boardGridIsVisible;
    [ObservableProperty]
    bool draftBoardIsBusy;
    [ObservableProperty]
    string draftBoardSourceUrl;
    [ObservableProperty]
    bool chatGridIsVisible;
    [ObservableProperty]
    string chatMessage;
    [ObservableProperty]
    Style playersMenuButtonStyle;
    [ObservableProperty]
    Style queueMenuButtonStyle;
    [ObservableProperty]
    Style picksMenuButtonStyle;
    [ObservableProperty]
    Style boardMenuButtonStyle;
    [ObservableProperty]
    Style chatMenuButtonStyle;
    [ObservableProperty]
    ImageSource playersMenuImageSource;
    [ObservableProperty]
    ImageSource queueMenuImageSource;
    [ObservableProperty]
    ImageSource picksMenuImageSource;
    [ObservableProperty]
    ImageSource boardMenuImageSource;
    [ObservableProperty]
    ImageSource chatMenuImageSource;
    bool UpdatingDraftOrder = false;
    bool DraftOrderHasBeenSet = false;

    bool DraftStateUpdating = false;
    bool updateRunningDraftMethodInProgress = false;

    bool showingPausedModal = false;
    bool soundPlaying = false;
    bool draftRoomVMPopulated = false;
    /// <summary>
    /// These start at -1, a value no DraftState code, round or pick count in this class ever uses,
    /// so they mean that nothing has been recorded yet.
    /// </summary>
    int PreviousTeamOnClock = -1;
    int UIDraftState = -1;
    int UIDraftRound = -1;
    int UIDraftRoundPick = -1;
    int UILastDraftRoomEventID = -1;
    int NumberOfPicksUntilUsersTeamOnClock = -1;
    bool UpdatingRecentEvents = false;


    [ObservableProperty]
    ObservableRangeCollection<DraftOrderCell> draftOrderCells = new ObservableRangeCollection<DraftOrderCell>();

    DraftRoomViewModelForMobile DraftRoomVM = null;

    /// <summary>
    /// Every style field reads Application.Current.Resources by key at construction, so a missing
    /// key or a null Application.Current fails before the constructor body runs.
    /// </summary>
    [ObservableProperty]
    private Style qBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterQB"];
    [ObservableProperty]
    private Style rBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterRB"];
    [ObservableProperty]
    private Style wRFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterWR"];
    [ObservableProperty]
    private Style tEFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterTE"];
    [ObservableProperty]
    private Style flexFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterFlex"];
    [ObservableProperty]
    private Style kFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPK"];
    [ObservableProperty]
    private Style dSTFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterDST"];
    [ObservableProperty]
    private Style rookiesOnlyFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
    /// <summary>
    /// All eight label styles start from the same key, and so do all eight border styles below.
    /// Only the frame styles differ by position.
    /// </summary>
    [ObservableProperty]
    private Style qBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
    [ObservableProperty]
    private Style rBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
    [ObservableProperty]
    private Style wRLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
    [ObservableProperty]
    private Style tELabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
    [ObservableProperty]
    private Style flexLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
    [ObservableProperty]
    private Style kLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
    [ObservableProperty]
    private Style dSTLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
    [ObservableProperty]
    private Style rookiesOnlyLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
    /// <summary>
    /// Each position filter has a frame, a label and a border style. The QB, RB, WR, TE, Flex, K,
    /// DST and rookies-only filters can be restyled one at a time.
    /// </summary>
    [ObservableProperty]
    private Style qBDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
    [ObservableProperty]
    private Style rBDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
    [ObservableProperty]
    private Style wRDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
    [ObservableProperty]
    private Style tEDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
    [ObservableProperty]
    private Style flexDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
    [ObservableProperty]
    private Style kDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
    [ObservableProperty]
    private Style dSTDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
    [ObservableProperty]
    private Style rookiesOnlyDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];

    [ObservableProperty]
    Style searchFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
    [ObservableProperty]
    Style searchIconStyle = (Style)Application.Current.Resources["VisibleButton"];
    [ObservableProperty]
    Style searchIconWhiteStyle = (Style)Application.Current.Resources["InvisibleButton"];
    [ObservableProperty]
    string positionsAtMaxMessage = string.Empty;
    /// <summary>
    /// Starts in mode 1, with the ADP column shown, sorting by "adp" ascending and no position
    /// filter. The column header reads ADP while the switch button reads RANK, the other column.
    /// </summary>
    int rankADPColumnMode = 1;
    [ObservableProperty]
    bool showADPColumnForAvailablePlayers = true;
    string sortColumn = "adp";
    string sortOrder = "asc";
    string playerPositionFilter = "all";
    [ObservableProperty]
    string switchBetweenRankAndADPButtonLabel = "RANK";
    [ObservableProperty]
    string rankADPColumnHeader = "ADP";
    [ObservableProperty]
    ObservableRangeCollection<QueuedPlayerForMobile> draftQueueCollection = new ObservableRangeCollection<QueuedPlayerForMobile>();
    /// <summary>
    /// The rosters tab starts selected, with an active button style, a visible underline and its
    /// panel shown. Draft history starts with its inactive style.
    /// </summary>
    [ObservableProperty]
    Style rostersButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonActive"];
    [ObservableProperty]
    Style draftHistoryButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonLightInactive"];
    [ObservableProperty]
    bool rostersUnderlineVisible = true;

    [ObservableProperty]
    bool showRostersPanel = true;

    [ObservableProperty]
    ObservableRangeCollection<Team> leagueTeamsCollection = new ObservableRangeCollection<Team>();

    [ObservableProperty]
    ObservableRangeCollection<DraftRankedPlayerViewModel> filteredPlayerPoolCollection = new ObservableRangeCollection<DraftRankedPlayerViewModel>();

    [ObservableProperty]
    ObservableCollection<DraftRoomMobileVM_DraftedPlayer> teamRosterCollection = new ObservableCollection<DraftRoomMobileVM_DraftedPlayer>();

    [ObservableProperty]
    ObservableCollection<DraftPickForMobile> draftHistoryCollection = new ObservableCollection<DraftPickForMobile>();

    [ObservableProperty]
    ObservableCollection<DraftRoomMobileVM_ChatMessage> chatMessagesCollection = new ObservableCollection<DraftRoomMobileVM_ChatMessage>();

    [ObservableProperty]
    ObservableCollection<RosterPositionDrafted> teamRosterPositionSummaryCollection = new ObservableCollection<RosterPositionDrafted>();



    /// <summary>
    /// Both start true, so timer work is allowed but none has begun yet.
    /// </summary>
    bool keepRunningTimerFunctions = true;
    bool timerFunctionsStopped = true;
    int PlayerViewMode = 1;
    int PicksPanelMode = 1;
    int UILastDraftOrderUpdateCounter = -1;


    /// <summary>
    /// Only stores the three dependencies. All other state comes from field initializers, which run
    /// before this body.
    /// </summary>
    public DraftRoomAdminModePageViewModel(CALMEDOR.Communications.IFFPCWebService calmedorWebService,
        IAudioManager audioManager,
        IPreferences preferences)
    {
        this.calmedorWebService = calmedorWebService;
        this.audioManager = audioManager;
        this.preferences = preferences;
    }

    /// <summary>
    /// Set by navigation after construction, so it is not available inside the constructor.
    /// </summary>
    public int LeagueID { get; set; }

    /// <summary>
    /// Lets a second count be split into parts. For example, 90061 seconds is 1 day (86400),
    /// leaving 3661, which is 1 hour (3600), leaving 61, which is 1 minute and 1 second.
    /// </summary>
    static class Constants
    {
        public const long SECONDS_IN_DAY = 86400;
        public const long SECONDS_IN_HOUR = 3600;
        public const long SECONDS_IN_MINUTE = 60;
    }

    /// <summary>
    /// The server's DraftCurrentState codes: 0 not started, 1 running, 2 paused, 3 finished,
    /// 4 paused by the admin or overnight.
    /// </summary>
    enum DraftState
    {
        NotStarted = 0,
        Running = 1,
        Paused = 2,
        Finished = 3,
        AdminPaused = 4
    }

    /// <summary>
    /// Uses the same numbers as DraftState but different names: 1 is InProgress and 4 is
    /// PausedOvernight. It has no member for 3.
    /// </summary>
    static class DraftStateInfoMobile
    {
        public enum DraftState
        {
            NotStarted = 0,
            InProgress = 1,
            Paused = 2,
            PausedOvernight = 4
        }
    }

    /// <summary>
    /// In DraftAutoPickState, 0 is Manual, 1 is Automatic and 2 is AutomaticOnce.
    /// UsersAutoDraftState holds one of these as a plain int.
    /// </summary>
    static class DraftConstants
    {
        public enum DraftAutoPickState
        {
            Manual = 0,
            Automatic = 1,
            AutomaticOnce = 2
        }

        /// <summary>
        /// Players is 1, which matches the default of PlayerViewMode. PlayerViewModeEnum numbers
        /// the other views from 2 to 5, so the two enums together cover modes 1 to 5.
        /// </summary>
        public enum DraftRoomMobileViewMode
        {
            Players = 1
        }
    }

    enum PlayerViewModeEnum
    {
        RequestQueue = 2,
        DraftPicks = 3,
        DraftBoard = 4,
        DraftChat = 5
    }

    /// <summary>
    /// Only event types 1 and 2 are named here.
    /// </summary>
    enum DraftRoomEventTypeEnum
    {
        FreeAgentAdded = 1,
        FreeAgentDropped = 2
    }

    /// <summary>
    /// A team ID of 0 means no team.
    /// </summary>
    enum TeamIDEnum
    {
        None = 0
    }
}
