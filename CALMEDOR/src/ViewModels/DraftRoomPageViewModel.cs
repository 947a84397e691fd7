/*
 * Holds the state a draft room page binds to: the pick clock and status labels, the filter and
 * menu styles, and collections for the players, queue, picks, rosters, board and chat panels. It
 * also keeps private flags and counters that track what the interface last showed. The class is
 * partial, and the toolkit attributes make the source generator emit a public notifying property
 * for each [ObservableProperty] field and add change notification to the class itself. The
 * constructor only stores the three injected services, and every other member starts from its
 * field initializer.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.Services;
using CALMEDOR.Views;
using Mopups.Enums;
using Mopups.Services;
using Plugin.Maui.Audio;
using Syncfusion.Maui.ListView;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;

namespace CALMEDOR.ViewModels;

[QueryProperty("LTUID", "LTUID")]
[ObservableObject]
public partial class DraftRoomPageViewModel : BaseViewModel
{
    /// <summary>
    /// Injected services, assigned once in the constructor; only the web service and preferences
    /// fields are readonly.
    /// </summary>
    private readonly IFFPCWebService calmedorWebService;
    IAudioManager audioManager;
    private readonly IPreferences preferences;
    /// <summary>
    /// Starts true and, unlike most flags here, is never set to false within this class as shown.
    /// </summary>
    private bool firstLoad = true;
    private bool InLoadupPhase;

    /// <summary>
    /// Filled from the navigation query parameter of the same name through the QueryProperty
    /// attribute, so its value arrives after construction.
    /// </summary>
    public string LTUID { get; set; }

    [ObservableProperty]private string pickClock;
    [ObservableProperty] private double pickClockFontSize = 18;
    /// <summary>
    /// Setting UsersAutoDraftState also raises change notifications for AutoDraftRowHeight,
    /// OnAutoDraft and AutoDraftDescription, so bindings to those three names re-read their values
    /// whenever the state changes.
    /// </summary>
    [ObservableProperty][NotifyPropertyChangedFor(nameof(AutoDraftRowHeight))][NotifyPropertyChangedFor(nameof(OnAutoDraft))][NotifyPropertyChangedFor(nameof(AutoDraftDescription))] private int usersAutoDraftState;
    [ObservableProperty]private string picksAwayMessage = string.Empty;
    /// <summary>
    /// Both effects start enabled; the injected preferences are a possible source for other values,
    /// but nothing here reads them.
    /// </summary>
    private bool EnableSoundEffects = true;
    private bool EnableVibrations = true;

    //ButtonStyles
    [ObservableProperty]private Style userOnClockStyle;

    //Labels
    [ObservableProperty]private string pickStatusInfo = string.Empty;
    [ObservableProperty]private string pickClockInfo = string.Empty;
    [ObservableProperty]private string pickTeamInfo = string.Empty;

    //Collections
    [ObservableProperty]private ObservableRangeCollection<DraftOrderCell> draftOrderCells = new ObservableRangeCollection<DraftOrderCell>();

    //StackLayouts, Frames, Borders
    [ObservableProperty] private bool isBusy;
    [ObservableProperty] private bool busyGridIsVisible;
    [ObservableProperty]private bool playersGridIsVisible;
    /// <summary>
    /// Each style is looked up in Application.Current.Resources by key when the view model is
    /// built, so the application and its resource dictionaries must already be loaded at that
    /// point.
    /// </summary>
    [ObservableProperty]Style qBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterQB"];
    [ObservableProperty]Style rBFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterRB"];
    [ObservableProperty]Style wRFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterWR"];
    [ObservableProperty]Style tEFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterTE"];
    [ObservableProperty]Style flexFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterFlex"];
    [ObservableProperty]Style kFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPK"];
    [ObservableProperty]Style dSTFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterDST"];
    [ObservableProperty]Style rookiesOnlyFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];

    /// <summary>
    /// All eight label styles start from the same key, and so do the eight border styles below,
    /// which lets a single position be restyled without affecting the others.
    /// </summary>
    [ObservableProperty]Style qBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
    [ObservableProperty]Style rBLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
    [ObservableProperty]Style wRLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
    [ObservableProperty]Style tELabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
    [ObservableProperty]Style flexLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
    [ObservableProperty]Style kLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
    [ObservableProperty]Style dSTLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];
    [ObservableProperty]Style rookiesOnlyLabelStyle = (Style)Application.Current.Resources["DraftRoomPosFilterPos"];

    [ObservableProperty]Style qBDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
    [ObservableProperty]Style rBDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
    [ObservableProperty]Style wRDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
    [ObservableProperty]Style tEDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
    [ObservableProperty]Style flexDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
    [ObservableProperty]Style kDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
    [ObservableProperty]Style dSTDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
    [ObservableProperty]Style rookiesOnlyDraftPosBorderFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilterBorder"];
    [ObservableProperty]Style searchFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];

    /// <summary>
    /// The search panel starts hidden with a height of zero.
    /// </summary>
    [ObservableProperty] bool showSearchPanel;
    [ObservableProperty] int searchPanelHeight;

    //Button Styles and Image URLS
    [ObservableProperty] Style searchIconStyle = (Style)Application.Current.Resources["VisibleButton"];
    /// <summary>
    /// The two search icon styles start opposite each other: the plain icon uses the visible style
    /// and the white one the invisible style.
    /// </summary>
    [ObservableProperty] Style searchIconWhiteStyle = (Style)Application.Current.Resources["InvisibleButton"];

    //Messages
    [ObservableProperty]string positionsAtMaxMessage = string.Empty;
    [ObservableProperty] bool showPositionsAtMaxMessage;

    private bool PositionsRequireImmediateFillingToMeetMinimumRequirements;
    /// <summary>
    /// Mode 1 pairs with the initial column flags below: the ADP column is shown and the rank
    /// column hidden. The header reads "ADP", and the button label "RANK" names the other mode.
    /// </summary>
    int rankADPColumnMode = 1; //Start with ADP Column
    [ObservableProperty] bool showRankColumnForAvailablePlayers;
    [ObservableProperty] bool showADPColumnForAvailablePlayers = true;
    /// <summary>
    /// The initial sort is by ADP in ascending order with no position filter, which matches the ADP
    /// column being shown first.
    /// </summary>
    string sortColumn = "adp";
    string sortOrder = "asc";
    string playerPositionFilter = "all";
    /// <summary>
    /// Not initialized, so it stays null until something assigns it.
    /// </summary>
    List<TeamRosterComposition> TeamRosterSettings;
    [ObservableProperty] string playerSearchText;
    /// <summary>
    /// Defaults to false, so every player is shown, while the rookies-only frame keeps the neutral
    /// filter style.
    /// </summary>
    bool RookiesOnly;
    [ObservableProperty]private string switchBetweenRankAndADPButtonLabel = "RANK";
    [ObservableProperty] string rankADPColumnHeader = "ADP";
    /// <summary>
    /// Backing list for the available players grid; ObservableRangeCollection is used so items can
    /// be added or replaced as a batch.
    /// </summary>
    [ObservableProperty] private ObservableRangeCollection<DraftRankedPlayerViewModel> filteredPlayerPoolCollection = new ObservableRangeCollection<DraftRankedPlayerViewModel>();

    //Queueu Menu
    [ObservableProperty] private bool queueGridIsVisible;
    [ObservableProperty] private ObservableRangeCollection<QueuedPlayerForMobile> draftQueueCollection = new ObservableRangeCollection<QueuedPlayerForMobile>();
    /// <summary>
    /// A plain enumerable with no change notification, unlike the bound DraftQueueCollection above.
    /// </summary>
    IEnumerable<QueuedPlayerForMobile> teamDraftQueue;
    bool showDraftButton;
    /// <summary>
    /// These flags mark a queue rebuild and a drag in progress, and both start false.
    /// </summary>
    private bool queueRedrawInProgress;
    private bool queueDraggingInProgress;

    //Picks Menu
    [ObservableProperty] private bool picksGridIsVisible;

    //Rosters Menu
    [ObservableProperty] Style rostersButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonActive"];
    /// <summary>
    /// The rosters tab starts active: its button style, underline and panel are on, while draft
    /// history starts inactive and hidden.
    /// </summary>
    [ObservableProperty] Style draftHistoryButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonLightInactive"];
    [ObservableProperty] bool rostersUnderlineVisible = true;
    [ObservableProperty] bool draftHistoryUnderlineVisible;
    [ObservableProperty] bool showRostersPanel = true;
    [ObservableProperty] bool showDraftHistoryPanel;
    [ObservableProperty] ObservableRangeCollection<Team> leagueTeamsCollection = new ObservableRangeCollection<Team>();
    /// <summary>
    /// Not initialized, so no team is selected for the roster view until one is assigned.
    /// </summary>
    Team rosterViewteam;
    [ObservableProperty] ObservableCollection<DraftRoomMobileVM_DraftedPlayer> teamRosterCollection = new ObservableCollection<DraftRoomMobileVM_DraftedPlayer>();
    [ObservableProperty] ObservableCollection<DraftPickForMobile> draftHistoryCollection = new ObservableCollection<DraftPickForMobile>();
    [ObservableProperty] ObservableCollection<RosterPositionDrafted> teamRosterPositionSummaryCollection = new ObservableCollection<RosterPositionDrafted>();

    //Draft Board Menu
    [ObservableProperty] bool boardGridIsVisible;
    [ObservableProperty] bool draftBoardIsBusy;
    /// <summary>
    /// Starts null, so the board view has no page to load yet.
    /// </summary>
    [ObservableProperty] string draftBoardSourceUrl;

    //Chat Menu
    [ObservableProperty] bool chatGridIsVisible;
    /// <summary>
    /// Defaults to false, so enter and exit chat messages start suppressed.
    /// </summary>
    bool ShowEnterExitMessages;
    [ObservableProperty] ObservableCollection<DraftRoomMobileVM_ChatMessage> chatMessagesCollection = new ObservableCollection<DraftRoomMobileVM_ChatMessage>();
    [ObservableProperty] private string chatMessage;

    //Menus
    [ObservableProperty] Style playersMenuButtonStyle;
    [ObservableProperty] Style queueMenuButtonStyle;
    [ObservableProperty] Style picksMenuButtonStyle;
    [ObservableProperty] Style boardMenuButtonStyle;
    [ObservableProperty] Style chatMenuButtonStyle;

    /// <summary>
    /// Menu styles and images are not initialized, so bindings see null until they are assigned.
    /// </summary>
    [ObservableProperty] ImageSource playersMenuImageSource;
    [ObservableProperty] ImageSource queueMenuImageSource;
    [ObservableProperty] ImageSource picksMenuImageSource;
    [ObservableProperty] ImageSource boardMenuImageSource;
    [ObservableProperty] ImageSource chatMenuImageSource;

    /// <summary>
    /// Guard flags for draft updates; all four start false.
    /// </summary>
    bool UpdatingDraftOrder;
    bool DraftOrderHasBeenSet;
    bool DraftStateUpdating;
    private bool updateRunningDraftMethodInProgress;

    private bool fifteenSecondWarningPlayed;
    private bool showingPausedModal;
    private bool soundPlaying;
    private bool draftRoomVMPopulated;

    /// <summary>
    /// Both flags start true even though they describe opposite states.
    /// </summary>
    bool keepRunningTimerFunctions = true;
    bool timerFunctionsStopped = true;

    /// <summary>
    /// Trackers for what the interface last showed: team on clock, state, round, pick and last
    /// event id all start at 0, while the draft order counter starts at -1.
    /// </summary>
    int PreviousTeamOnClock = 0;
    int UIDraftState = 0;
    int UIDraftRound = 0;
    int UIDraftRoundPick = 0;
    int UILastDraftRoomEventID = 0;
    int UILastDraftOrderUpdateCounter = -1;
    int NumberOfPicksUntilUsersTeamOnClock;
    /// <summary>
    /// Both panels start in mode 1.
    /// </summary>
    int PlayerViewMode = 1;
    int PicksPanelMode = 1;

    private bool UpdatingRecentEvents;
    /// <summary>
    /// Not initialized, so it stays null until a draft room model is assigned, with
    /// draftRoomVMPopulated starting false alongside it.
    /// </summary>
    DraftRoomViewModelForMobile DraftRoomVM;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="calmedorWebService"></param>
    /// <param name="audioManager"></param>
    /// <param name="preferences"></param>
    public DraftRoomPageViewModel(IFFPCWebService calmedorWebService, IAudioManager audioManager, IPreferences preferences)
    {
        // The constructor only stores the services; it makes no calls and loads no data.
        this.calmedorWebService = calmedorWebService;
        this.audioManager = audioManager;
        this.preferences = preferences;
    }
}
