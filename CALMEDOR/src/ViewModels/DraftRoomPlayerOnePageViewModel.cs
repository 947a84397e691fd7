/*
 * Backs a draft room page by turning server draft data into bound text, styles and collections,
 * and by sending the user's setting changes to the web service. Every setter follows the same
 * order: send the change, show a toast with the result or the server's message, then read the
 * value back. Server results are written to bound properties through
 * MainThread.BeginInvokeOnMainThread. DraftRoomVM holds the latest draft snapshot that
 * updatePickInformationForUser and updatePickClock read. NumberOfPicksUntilUsersTeamOnClock is
 * shared state, written by both updateOnTheClockData and updateDraftOrderData and read by
 * updatePickInformationForUser. Most visual state is held as Style and Color values taken from
 * application resources.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Storage;
using CALMEDOR.Communications;
using CALMEDOR.Pages;
using CALMEDOR.Services;
using Mopups.Services;
using Plugin.Maui.Audio;
using Syncfusion.Maui.Core;
using System.Linq;
using Microsoft.Maui.ApplicationModel;
using System.Collections.Generic;

namespace CALMEDOR.ViewModels;

public partial class DraftRoomPlayerOnePageViewModel : BaseViewModel
{
    /// <summary>
    /// Stores the injected services and nothing else; all draft data reaches the view model later
    /// through the request methods below.
    /// </summary>
    public DraftRoomPlayerOnePageViewModel(IFFPCWebService calmedorWebService, IAudioManager audioManager, IPreferences preferences)
    {
        this.calmedorWebService = calmedorWebService;
        this.audioManager = audioManager;
        this.preferences = preferences;
    }

    /// <summary>
    /// The requests built in this class take LTUID from SiteSettings, not from this property.
    /// </summary>
    public string LTUID { get; set; }

    IFFPCWebService calmedorWebService;
    IAudioManager audioManager;
    IPreferences preferences;
    IAudioPlayer _player;

    /// <summary>
    /// Latest server snapshot of the draft. The auto draft, help request and pick clock methods
    /// dereference it without a null check, so it must be assigned before they run.
    /// </summary>
    DraftRoomViewModelForMobile DraftRoomVM;
    /// <summary>
    /// ShowSettings reads theme.EmptyTheme, so a theme must be assigned before the settings sheet
    /// can open.
    /// </summary>
    PlayerOneTheme theme;
    /// <summary>
    /// Sent as the ThemeID of the on-the-clock request in updateOnTheClockData.
    /// </summary>
    int ThemeID;
    IEnumerable<QueuedPlayerForMobile> teamDraftQueue;
    List<TeamRosterComposition> TeamRosterSettings;
    Team rosterViewteam;
    bool showDraftButton;
    bool RookiesOnly;
    bool PositionsRequireImmediateFillingToMeetMinimumRequirements;

    bool UpdatingDraftOrder;
    bool DraftOrderHasBeenSet;
    bool DraftStateUpdating;
    bool UpdatingRecentEvents;
    bool InLoadupPhase;
    public bool TimerIsPaused { get; set; }
    int autoDraftProcessingCounter;
    private bool queueRedrawInProgress;
    private bool queueDraggingInProgress;
    private bool updateRunningDraftMethodInProgress;
    /// <summary>
    /// Makes the fifteen second warning in updatePickClock play once; that method sets the flag but
    /// does not clear it.
    /// </summary>
    private bool fifteenSecondWarningPlayed;
    private bool showingPausedModal;
    private bool soundPlaying;
    /// <summary>
    /// While false, updatePickInformationForUser blanks the picks-away message instead of reading
    /// DraftRoomVM.
    /// </summary>
    private bool draftRoomVMPopulated;

    int PreviousTeamOnClock = 0;
    int UIDraftState = 0;
    int UIDraftRound = 0;
    int UIDraftRoundPick = 0;
    int UILastDraftRoomEventID = 0;
    /// <summary>
    /// A value of -1 yields "You have no more picks" and 0 means the user's pick is current (or
    /// first, before the start); set from server view models by updateOnTheClockData and
    /// updateDraftOrderData.
    /// </summary>
    int NumberOfPicksUntilUsersTeamOnClock;

    [ObservableProperty]
    private string pickClock;

    [ObservableProperty]
    private bool showPickClock;

    [ObservableProperty]
    private bool showStartDraftButton;

    [ObservableProperty]
    private Style userOnClockStyle;

    /// <summary>
    /// Holds 1 (slow), 2 (normal) or 3 (fast) as read back from the server; any change also raises
    /// a change notice for DraftSpeedButtonIcon.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(DraftSpeedButtonIcon))]
    private int currentDraftSpeed;

    /// <summary>
    /// The server's DraftCurrentState codes: 0 waiting to start, 1 on the clock, 2 paused,
    /// 3 ended, 4 paused overnight.
    /// </summary>
    public enum DraftCurrentState
    {
        /// <summary>
        /// Several names share a value: Drafting and Active are both 1, and Overnight and Resumed
        /// are both 4. Comparisons cast to int, so either name of a pair matches the same server
        /// code.
        /// </summary>
        NotStarted = 0,
        Drafting = 1,
        Active = 1,
        Paused = 2,
        PendingStart = 3,
        Overnight = 4,
        Resumed = 4
    }

    public enum DraftRoomEventType
    {
        DraftPlayer = 1,
        RemovePlayer = 2
    }

    /// <summary>
    /// The current section is stored as an int cast of these values in PlayerViewMode.
    /// </summary>
    public enum PlayerOneDraftRoom_BottomSectionDisplayMode
    {
        AvailablePlayers = 1,
        Queue = 2,
        Picks = 3,
        Board = 4
    }

    public enum PlayerOneDraftRoom_DraftPicksPanelDisplayMode
    {
        DraftOrder = 1,
        DraftHistory = 2
    }

    public enum PlayerOneDraftRoom_DraftBoardRankOrAdpMode
    {
        ADP = 1,
        Rank = 2
    }

    // Control variables
    private bool firstLoad = true;

    [ObservableProperty]
    private double pickClockFontSize = 18.0;

    [ObservableProperty]
    private string picksAwayMessage = string.Empty;

    [ObservableProperty]
    private PlayerOneOnTheClockVM onTheClockVM = new PlayerOneOnTheClockVM();

    /// <summary>
    /// Maps the speed codes 1, 2 and 3 to icon file names; any other value, including the default 0
    /// before a speed is read, gives an empty string.
    /// </summary>
    public string DraftSpeedButtonIcon
    {
        get
        {
            switch (CurrentDraftSpeed)
            {
                case 1:
                    return "draft_speed_slow.png";
                case 2:
                    return "draft_speed_normal.png";
                case 3:
                    return "draft_speed_fast.png";
                default:
                    return "";
            }
        }
    }

    /// <summary>
    /// Both default to on; ShowSettings flips them and writes the new value to preferences.
    /// </summary>
    bool EnableSoundEffects = true;
    bool EnableVibrations = true;

    [ObservableProperty]
    private string onTheClockPickLabel = string.Empty;

    [ObservableProperty]
    private string pickStatusInfo = string.Empty;

    [ObservableProperty]
    private string pickClockInfo = string.Empty;
    
    [ObservableProperty]
    private string pickTeamInfo = string.Empty;
    /// <summary>
    /// Builds the labels from the current state so each toggle offers its opposite, e.g. with
    /// sounds on the sheet shows "Disable Sound Effects".
    /// </summary>
    [RelayCommand]
    private async Task ShowSettings()
    {
        string enableEffectsSound = "Enable Sound Effects";
        if (EnableSoundEffects)
        {
            enableEffectsSound = "Disable Sound Effects";
        }

        string enableVibrations = "Enable Vibrations";
        if(EnableVibrations)
        {
            enableVibrations = "Disable Vibrations";
        }
        string noSlogansEnable = "Hide Slogans";
        if (NoSlogans)
        {
            noSlogansEnable = "Show Slogans";
        }

        // The slogan toggle is only offered when the theme is not empty; the longer array replaces
        // the short one.
        string[] buttons = new List<string>() { "Autodraft Off", "Autodraft On", "One Pick", enableEffectsSound, enableVibrations}.ToArray();
        if(!theme.EmptyTheme)
        {
            buttons = new List<string>() { "Autodraft Off", "Autodraft On", "One Pick", enableEffectsSound, enableVibrations, noSlogansEnable}.ToArray();
        }
        // Shown on the page of the first application window; the result is the chosen label, the
        // cancel text or null when dismissed.
        string action = await Application.Current.Windows[0].Page.DisplayActionSheet("Draft Room Settings", "Cancel", null, buttons);
        // Lower-casing lets both labels of a toggle reach one case, and the null-conditional sends
        // a dismissed sheet to default. Auto draft codes sent are 0 off, 1 on and 2 one pick.
        switch (action?.ToLower())
        {
            case "autodraft on":
                // The picks-away message depends on the auto draft state, so it is rebuilt after
                // each change.
                await updateAutoDraftState(1);
                this.updatePickInformationForUser();
                break;
            case "one pick":
                await updateAutoDraftState(2);
                this.updatePickInformationForUser();
                break;
            case "autodraft off":
                await updateAutoDraftState(0);
                this.updatePickInformationForUser();
                break;
            case "enable sound effects":
            case "disable sound effects":
                EnableSoundEffects = !EnableSoundEffects;
                preferences.Set("EnableDraftRoomSoundEffects", EnableSoundEffects);
                break;
            case "enable vibrations":
            case "disable vibrations":
                EnableVibrations = !EnableVibrations;
                preferences.Set("EnableDraftRoomVibrations", EnableVibrations);
                break;
            case "show slogans":
            case "hide slogans":
                // ShowTeamSlogan reads NoSlogans, so this flip decides whether the slogan appears.
                NoSlogans = !NoSlogans;
                break;            
            default:
                break;
        }
    }


    /// <summary>
    /// Maps Slow, Normal and Fast to speed codes 1, 2 and 3; Cancel or dismissal changes nothing.
    /// </summary>
    [RelayCommand]
    private async Task ShowDraftSpeedSettingPopup()
    {
        string[] buttons = new List<string>() { "Slow", "Normal", "Fast" }.ToArray();
        string action = await Application.Current.Windows[0].Page.DisplayActionSheet("Draft Speed", "Cancel", null, buttons);
        switch (action?.ToLower())
        {
            case "slow":
                await setDraftSpeed(1);
                break;
            case "normal":
                await setDraftSpeed(2);
                break;
            case "fast":
                await setDraftSpeed(3);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Creates a fresh popup view model for each opening and pushes the popup through the Mopups
    /// service.
    /// </summary>
    [RelayCommand]
    private async Task ShowDraftOrderPopup()
    {
        PlayerOneDraftOrderPopupViewModel vm = new PlayerOneDraftOrderPopupViewModel(calmedorWebService);
        PlayerOneDraftOrderPopup popup = new PlayerOneDraftOrderPopup(vm);
        await MopupService.Instance.PushAsync(popup);
    }

    /// <summary>
    /// Posts the new auto draft code for the league and the user's team, reports the outcome in a
    /// short toast, then reads the state back so UsersAutoDraftState holds the server's value
    /// rather than the requested one.
    /// </summary>
    private async Task updateAutoDraftState(int newState)
    {
        AutoDraftStateInputModel input = new AutoDraftStateInputModel(DraftRoomVM.LeagueID, SiteSettings.TeamID, newState);
        var response = await calmedorWebService.SetTeamAutoDraftState(input);
        var cancellationTokenSource = new CancellationTokenSource();
        // On success a fixed text is shown, otherwise the server's message.
        await Toast.Make(response.Status ? "Your auto draft state has been updated." : response.Message, CommunityToolkit.Maui.Core.ToastDuration.Short, 14).Show(cancellationTokenSource.Token);
        await getAutoDraftState();

    }
    /// <summary>
    /// Reads the team's auto draft code from the server.
    /// </summary>
    private async Task getAutoDraftState()
    {
        AutoDraftStateInputModel input = new AutoDraftStateInputModel(DraftRoomVM.LeagueID, SiteSettings.TeamID);
        var response = await calmedorWebService.GetTeamAutoDraftState(input);

        // Only result code 1 updates the state; any other result leaves the previous value in
        // place.
        if (response.ResultCode == 1)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                // response.Data is converted to an int here, e.g. a returned 2 becomes the one
                // pick state.
                UsersAutoDraftState = Convert.ToInt32(response.Data);           
            });
        }

    }

    /// <summary>
    /// Sends the chosen speed code for the current session and LTUID, toasts the outcome, then
    /// reloads it so CurrentDraftSpeed and its icon reflect the stored value.
    /// </summary>
    private async Task setDraftSpeed(int newSpeed)
    {
        PlayerOneInputModel model = new PlayerOneInputModel();
        model.SessionID = SiteSettings.SessionID;
        model.LTUID = SiteSettings.LTUID;
        model.DraftSpeedSetting = newSpeed;
        var response = await calmedorWebService.SetPlayerOneDraftSpeed(model);
        var cancellationTokenSource = new CancellationTokenSource();
        await Toast.Make(response.Status ? "Draft speed has been updated." : response.Message, CommunityToolkit.Maui.Core.ToastDuration.Short, 14).Show(cancellationTokenSource.Token);
        await getDraftSpeed();
    }
    private async Task getDraftSpeed()
    {
        PlayerOneInputModel model = new PlayerOneInputModel();
        model.SessionID = SiteSettings.SessionID;
        model.LTUID = SiteSettings.LTUID;
        var response = await calmedorWebService.GetPlayerOneDraftSpeed(model);

        // As with the auto draft state, only result code 1 replaces CurrentDraftSpeed.
        if (response.ResultCode == 1)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                CurrentDraftSpeed = Convert.ToInt32(response.Data);
            });
        }
    }
    /// <summary>
    /// Sends a help request for the league and the user's team with an empty message; the
    /// confirmation toast only appears for result code 1, otherwise nothing is shown.
    /// </summary>
    private async Task insertDraftRoomHelpRequest()
    {
        DraftRoomHelpRequestInputModel inputModel = new DraftRoomHelpRequestInputModel(this.DraftRoomVM.LeagueID, SiteSettings.TeamID, string.Empty);
        var response = await calmedorWebService.InsertDraftRoomHelpRequest(inputModel);
        if (response.ResultCode == 1)
        {
            var cancellationTokenSource = new CancellationTokenSource();
            await Toast.Make("The Commish has been sent a help request and will be in contact.", CommunityToolkit.Maui.Core.ToastDuration.Short, 14).Show(cancellationTokenSource.Token);
            
        }
    }

    /// <summary>
    /// Sets the auto draft code to 0 and rebuilds the picks-away message, matching the "Autodraft
    /// Off" choice in ShowSettings.
    /// </summary>
    [RelayCommand]
    private async Task TurnOffAutoDraft()
    {
        await updateAutoDraftState(0);
        updatePickInformationForUser();
    }

    /// <summary>
    /// The auto draft row takes 80 units for any non-zero auto draft code and collapses to 0 in
    /// manual mode.
    /// </summary>
    public int AutoDraftRowHeight
    {
        get
        {
            if (UsersAutoDraftState != 0)
            {
                return 80;
            }
            else
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// Code 0 reads as manual, 2 as one-pick auto draft, and 1 or any unknown code as plain auto
    /// draft.
    /// </summary>
    public string AutoDraftDescription
    {
        get
        {
            string autoDraftState = "Autodraft";
            switch (UsersAutoDraftState)
            {
                case 0:
                    autoDraftState = "Manual Draft";
                    break;
                case 1:
                    autoDraftState = "Autodraft";
                    break;
                case 2:
                    autoDraftState = "Autodraft (1-pick)";
                    break;
                default:
                    autoDraftState = "Autodraft";
                    break;
            }
            return autoDraftState;
        }
    }

    public bool OnAutoDraft
    { get { return (UsersAutoDraftState != 0); } }

    /// <summary>
    /// Chooses the picks-away text from the draft state first and the user's auto draft code
    /// second, then assigns it on the main thread.
    /// </summary>
    private void updatePickInformationForUser()
    {
        // Before the snapshot is ready DraftRoomVM cannot be read, so the message is cleared and
        // the method returns.
        if (!draftRoomVMPopulated)
        {
            this.PicksAwayMessage = string.Empty;
            return;
        }
        
        // Kept as the result when the auto draft code is not 0, 1 or 2; e.g. with 4 picks left it
        // reads "You are 4 picks away".
        string pickStatusMsg =  "You are " + NumberOfPicksUntilUsersTeamOnClock.ToString() + " picks away";

        // Paused, code 3 and overnight states override any auto draft message; code 3 gives an
        // empty message.
        if (DraftRoomVM.DraftStateInfo.DraftCurrentState == (int)DraftCurrentState.Paused)
        {
            pickStatusMsg = "The draft is paused.";
        }
        else if (DraftRoomVM.DraftStateInfo.DraftCurrentState == (int)DraftCurrentState.PendingStart)
        {
            pickStatusMsg = string.Empty;
        }
        else if (DraftRoomVM.DraftStateInfo.DraftCurrentState == (int)DraftCurrentState.Overnight)
        {
            pickStatusMsg = "Overnight pause.";
        }
        else
        {
            switch (this.UsersAutoDraftState)
            {
                case 0:
                    // Manual mode: -1 means the team has no picks left.
                    if(NumberOfPicksUntilUsersTeamOnClock == -1)
                    {
                        pickStatusMsg = "You have no more picks";
                    }
                    else if (NumberOfPicksUntilUsersTeamOnClock == 0)
                    {
                        // With 0 picks before the draft starts the message depends on whether the
                        // order is known yet; once drafting, 0 means the user is on the clock.
                        if (DraftRoomVM.DraftStateInfo.DraftCurrentState == (int)DraftCurrentState.NotStarted)
                        {     
                            if (this.DraftRoomVM.DraftOrderNotificationSent || this.DraftOrderHasBeenSet)
                            {
                                pickStatusMsg = "You have the first pick";
                            }
                            else
                            {
                                pickStatusMsg = "Waiting for draft to fill";
                            }
                        }
                        else
                        {
                            pickStatusMsg = "You are on the clock";
                        }
                    }
                    else
                    {
                        // A positive count is only shown once the order notification was sent or
                        // the order has been set; before that the draft is still filling.
                        if (this.DraftRoomVM.DraftOrderNotificationSent || this.DraftOrderHasBeenSet)
                        {
                            pickStatusMsg = "You are " + NumberOfPicksUntilUsersTeamOnClock.ToString() + " picks away";
                        }
                        else
                        {
                            pickStatusMsg = "Waiting for draft to fill";
                        }
                    }
                break;
                case 1:
                    pickStatusMsg = "You are on Auto Draft";
                    break;
                case 2:
                    pickStatusMsg = "You are on Auto Draft [1-PICK]";
                    break;
                default:
                    break;
            }
        }
        MainThread.BeginInvokeOnMainThread(() =>
        {
            PicksAwayMessage = pickStatusMsg;
        });        
    }

    /// <summary>
    /// Formats the remaining pick time as days, hours, minutes and seconds, builds the on-the-clock
    /// label and may fire the user's fifteen second warning.
    /// </summary>
    private void updatePickClock()
    {
        // Elapsed time past the limit clamps to zero, so an overrun clock shows "0m 0s".
        long timeLeft = this.DraftRoomVM.DraftStateInfo.TimePerPick - this.DraftRoomVM.DraftStateInfo.TimeElapsed;
        if (timeLeft < 0)
        { timeLeft = 0; }
        string pickClockLabel = "";

        long timeLeftRemainder = timeLeft;

        // Each unit is taken off the remainder in turn, e.g. 90061 seconds gives 1d, 3661 left
        // gives 1h, 61 left gives 1m, and 1s remains: "1d 1h 1m 1s".
        if (timeLeftRemainder >= 86400)
        {
            long days = Convert.ToInt32(timeLeft / 86400);
            pickClockLabel = days.ToString() + "d ";

            timeLeftRemainder = timeLeftRemainder - (days * 86400);
        }

        if (timeLeftRemainder >= 3600)
        {
            long hours = Convert.ToInt32(timeLeftRemainder / 3600);
            pickClockLabel = pickClockLabel + hours.ToString() + "h ";

            timeLeftRemainder = timeLeftRemainder - (hours * 3600);
        }

        // Days and hours are left out when zero, but minutes always appear, e.g. 45 seconds shows
        // "0m 45s" and 70 shows "1m 10s".
        if (timeLeftRemainder >= 60)
        {
            long minutes = Convert.ToInt32(timeLeftRemainder / 60);
            pickClockLabel = pickClockLabel + minutes.ToString() + "m ";

            timeLeftRemainder = timeLeftRemainder - (minutes * 60);
        }
        else
        {
            pickClockLabel = pickClockLabel + "0m ";
        }

        string pickLabel = String.Empty;
        pickClockLabel = pickClockLabel + timeLeftRemainder.ToString() + "s";

        // The pick is shown as round.pick, e.g. round 3 pick 7 gives "PICK 3.7", with a suffix for
        // a normal or overnight pause.
        if (this.DraftRoomVM.DraftStateInfo.DraftCurrentState == (int)DraftCurrentState.Paused)
        {
            pickLabel = "ON THE CLOCK: PICK " + DraftRoomVM.DraftStateInfo.DraftRound.ToString() + "." + DraftRoomVM.DraftStateInfo.DraftRoundPick.ToString() + " (PAUSED)";
        }
        else if (this.DraftRoomVM.DraftStateInfo.DraftCurrentState == (int)DraftCurrentState.Overnight)
        {
            pickLabel = "ON THE CLOCK: PICK " + DraftRoomVM.DraftStateInfo.DraftRound.ToString() + "." + DraftRoomVM.DraftStateInfo.DraftRoundPick.ToString() + " (O/N PAUSE)";
        }
        else
        {
             pickLabel = "ON THE CLOCK: PICK " + DraftRoomVM.DraftStateInfo.DraftRound.ToString() + "." + DraftRoomVM.DraftStateInfo.DraftRoundPick.ToString();
        }

        string currentTeamPickLabel = pickClockLabel;
        bool usersPickIsNext = (DraftRoomVM.DraftStateInfo.OnClockTeamID == SiteSettings.TeamID);
        // The warning needs an active draft, the user's team on the clock, 15 seconds or fewer
        // left and no earlier warning.
        if (this.DraftRoomVM.DraftStateInfo.DraftCurrentState == (int)DraftCurrentState.Drafting && !fifteenSecondWarningPlayed && timeLeft <= 15 && usersPickIsNext)
        {
            this.PlaySoundAndVibrate(DraftRoomPlayerOnePageViewModel.SoundEffect.FifteenSecondsLeftForUsersPick);
            fifteenSecondWarningPlayed = true;
        }
        // Both labels are computed off the main thread and assigned on it.
        MainThread.BeginInvokeOnMainThread(() =>
        {
            this.PickClock = currentTeamPickLabel;
            this.OnTheClockPickLabel = pickLabel;
        });                
    }

    /// <summary>
    /// Asks the server to start the league's draft; only result code 1 hides the start button and
    /// shows the clock with "Starting..." until the next clock update replaces it.
    /// </summary>
    [RelayCommand]
    private async Task StartDraft()
    {
        PlayerOneInputModel input = new PlayerOneInputModel { SessionID = SiteSettings.SessionID, LeagueID = SiteSettings.LeagueID};
        var response = await calmedorWebService.StartPlayerOneDraft(input);
        if (response.ResultCode == 1)
        {
            this.PickClock = "Starting...";
            this.ShowStartDraftButton = false;
            this.ShowPickClock = true;
        }
    }

    /// <summary>
    /// Fetches the on-the-clock view model for the session, LTUID and theme, then sets the picks
    /// count and OnTheClockVM together on the main thread.
    /// </summary>
    private async Task updateOnTheClockData()
    {
        PlayerOneInputModel input = new PlayerOneInputModel() { SessionID = SiteSettings.SessionID, LTUID = SiteSettings.LTUID, ThemeID = this.ThemeID };
        PlayerOneOnTheClockVM otcvm = await calmedorWebService.GetPlayerOneOnTheClockVM(input);
        MainThread.BeginInvokeOnMainThread(() =>
        {                                
            NumberOfPicksUntilUsersTeamOnClock = otcvm.NumOfPicksTilUsersTeamOnClock;                  
            OnTheClockVM = otcvm;
            // ShowTeamSlogan is derived from OnTheClockVM, so its change is raised by hand when
            // the view model is replaced.
            OnPropertyChanged("ShowTeamSlogan");
        });          
    }
    /// <summary>
    /// False when slogans are hidden or when the on-clock team id is 1.
    /// </summary>
    public bool ShowTeamSlogan
    {
        get
        {
            return (!this.NoSlogans && !(OnTheClockVM.OnClockTeamID == 1));
        }
    }

    /// <summary>
    /// Display modes are stored as int casts of the enums above, starting on available players and
    /// draft order.
    /// </summary>
    private int PlayerViewMode = (int)PlayerOneDraftRoom_BottomSectionDisplayMode.AvailablePlayers;
    private int PicksPanelMode = (int)PlayerOneDraftRoom_DraftPicksPanelDisplayMode.DraftOrder;

    private int UILastDraftOrderUpdateCounter = -1;

    /// <summary>
    /// Copies the picks count and rebuilds the draft order cells on the main thread, passing the
    /// user's team id to GetDraftOrderCells.
    /// </summary>
    private void updateDraftOrderData(DraftOrderVMForDraftRoom draftOrderVM)
    {
        MainThread.BeginInvokeOnMainThread(() =>
        {
            NumberOfPicksUntilUsersTeamOnClock = draftOrderVM.NumOfPicksTilUsersTeamOnClock;
            DraftOrderCells.Clear();
            var cells = draftOrderVM.GetDraftOrderCells(SiteSettings.TeamID);           
            DraftOrderCells.ReplaceRange(cells);
        });        
    }
   

    [ObservableProperty]
    private ObservableRangeCollection<DraftOrderCell> draftOrderCells = new ObservableRangeCollection<DraftOrderCell>();

    /// <summary>
    /// These resources are read when the view model is constructed, so
    /// Application.Current.Resources must already hold every key used here.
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
    /// All label styles start from the same shared position label resource.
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
    private Style searchFrameStyle = (Style)Application.Current.Resources["DraftRoomPosFilter"];
    /// <summary>
    /// The normal search icon starts visible and the white one hidden.
    /// </summary>
    [ObservableProperty]
    private Style searchIconStyle = (Style)Application.Current.Resources["VisibleButton"];
    [ObservableProperty]
    private Style searchIconWhiteStyle = (Style)Application.Current.Resources["InvisibleButton"];

    [ObservableProperty]
    private string positionsAtMaxMessage = string.Empty;

    /// <summary>
    /// The board starts in ADP mode, sorted ascending by the adp column.
    /// </summary>
    private int rankADPColumnMode = (int)PlayerOneDraftRoom_DraftBoardRankOrAdpMode.ADP;
    [ObservableProperty]
    private bool showADPColumnForAvailablePlayers = true;

    private string sortColumn = "adp";
    private string sortOrder = "asc";

    private string playerPositionFilter = "all";

    /// <summary>
    /// The button label names the mode not on display; the column header names the one on display.
    /// </summary>
    [ObservableProperty]
    private string switchBetweenRankAndADPButtonLabel = "RANK";

    [ObservableProperty]
    private string rankADPColumnHeader = "ADP";

    [ObservableProperty]
    private ObservableRangeCollection<QueuedPlayerForMobile> draftQueueCollection = new ObservableRangeCollection<QueuedPlayerForMobile>();

    /// <summary>
    /// The rosters tab starts active with its underline and panel shown, and the draft history tab
    /// inactive.
    /// </summary>
    [ObservableProperty]
    private Style rostersButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonActive"];

    [ObservableProperty]
    private Style draftHistoryButtonStyle = (Style)Application.Current.Resources["TransparentNavLinkButtonLightInactive"];
    [ObservableProperty]
    private bool rostersUnderlineVisible = true;
    [ObservableProperty]
    private bool showRostersPanel = true;

    [ObservableProperty]
    private ObservableRangeCollection<Team> leagueTeamsCollection = new ObservableRangeCollection<Team>();

    /// <summary>
    /// Uses an as cast, so a resource of another type leaves the style null instead of throwing.
    /// </summary>
    [ObservableProperty]
    private Style teamNameLabelStyle = Application.Current.Resources["HeaderTitle"] as Style;


    [ObservableProperty]
    private Style teamNameLabelSmallStyle = Application.Current.Resources["HeaderTitle"] as Style;

    [ObservableProperty]
    private ObservableRangeCollection<DraftRankedPlayerViewModel> filteredPlayerPoolCollection = new ObservableRangeCollection<DraftRankedPlayerViewModel>();

    [ObservableProperty]
    private System.Collections.ObjectModel.ObservableCollection<DraftRoomMobileVM_DraftedPlayer> teamRosterCollection = new ObservableCollection<DraftRoomMobileVM_DraftedPlayer>();

    [ObservableProperty]
    private System.Collections.ObjectModel.ObservableCollection<DraftPickForMobile> draftHistoryCollection = new ObservableCollection<DraftPickForMobile>();

    [ObservableProperty]
    private System.Collections.ObjectModel.ObservableCollection<RosterPositionDrafted> teamRosterPositionSummaryCollection = new ObservableCollection<RosterPositionDrafted>();

    private bool keepRunningTimerFunctions = true;
    private bool timerFunctionsStopped = true;

    /// <summary>
    /// Default theme colors drawn from application resources.
    /// </summary>
    [ObservableProperty]
    private Color themeColor1 = (Color)Application.Current.Resources["Transparent"];
    [ObservableProperty]
    private Color themeColor2 = (Color)Application.Current.Resources["Blue3"];
    [ObservableProperty]
    private Color themeColor3 = (Color)Application.Current.Resources["Blue8"];
    [ObservableProperty]
    private Color themeColor4 = (Color)Application.Current.Resources["BackgroundColorLight"];

}
