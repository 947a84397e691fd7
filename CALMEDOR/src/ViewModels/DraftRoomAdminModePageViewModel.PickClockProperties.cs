/*
 * Declares the observable state of the admin draft room view model. This covers the pick clock
 * text and font size, the on-clock and position frame styles, pick status messages, draft order
 * cells, visibility flags and the user's auto-draft state. [ObservableProperty] turns each field
 * into a public property that raises change notifications.
 */
using CommunityToolkit.Maui.Core.Extensions;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using FFImageLoading.Drawables;
using CALMEDOR.Communications;
using CALMEDOR.Models;
using CALMEDOR.Services;
using CALMEDOR.Services.Repositories;
using CALMEDOR.Views;
using Humanizer;
using Mopups.Services;
using Newtonsoft.Json;
using Plugin.Firebase.CloudMessaging;
using Plugin.Maui.Audio;
using ContentPage = Microsoft.Maui.Controls.ContentPage;
using ListView = Microsoft.Maui.Controls.ListView;

namespace CALMEDOR.ViewModels;

public partial class DraftRoomAdminModePageViewModel : BaseViewModel
{
    #region Observable Properties
    [ObservableProperty]
    private string pickClock;

    [ObservableProperty]
    private double pickClockFontSize;

    [ObservableProperty] 
    private Style userOnClockStyle;

    [ObservableProperty]
    private string picksAwayMessage;

    [ObservableProperty]
    private string pickStatusInfo;

    [ObservableProperty]
    private string pickClockInfo;

    [ObservableProperty]
    private string pickTeamInfo;

    /// <summary>
    /// Starts as an empty collection so bindings never see null before the cells load.
    /// </summary>
    [ObservableProperty]
    private ObservableRangeCollection<DraftOrderCell> draftOrderCells = new();

    /// <summary>
    /// Changing UsersAutoDraftState also notifies AutoDraftRowHeight, OnAutoDraft and
    /// AutoDraftDescription, so values derived from it refresh in the view. Any new derived
    /// property needs its own attribute here.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(AutoDraftRowHeight))]
    [NotifyPropertyChangedFor(nameof(OnAutoDraft))]
    [NotifyPropertyChangedFor(nameof(AutoDraftDescription))]
    private int usersAutoDraftState;

    [ObservableProperty]
    private bool isBusy = false;

    [ObservableProperty]
    private bool busyGridIsVisible = false;

    [ObservableProperty]
    private bool playersGridIsVisible = false;

    [ObservableProperty]
    private Style qBFrameStyle;

    [ObservableProperty]
    private Style rBFrameStyle;

    [ObservableProperty]
    private Style wRFrameStyle;

    [ObservableProperty]
    private Style tEFrameStyle;

    [ObservableProperty]
    private Style flexFrameStyle;
    #endregion
}
