using CommunityToolkit.Mvvm.ComponentModel;
using CALMEDOR.Communications;
using CALMEDOR.Services;
using Microsoft.Maui.Controls;

namespace CALMEDOR.ViewModels;

[QueryProperty(nameof(LTUID), "LTUID")]
public partial class DraftRoomPlayerOnePageViewModel : BaseViewModel
{
   
    [ObservableProperty]
    private PlayerOneOnTheClockVM onTheClockVM;

    [ObservableProperty]
    private string onTheClockPickLabel;

    /// <summary>
    /// Changing this re-notifies ShowTeamSlogan, so the slogan visibility follows it.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ShowTeamSlogan))]
    private bool noSlogans;

    [ObservableProperty]
    private string pickStatusInfo;

    [ObservableProperty]
    private string pickClockInfo;

    [ObservableProperty]
    private string pickTeamInfo;

    [ObservableProperty]
    private ObservableRangeCollection<DraftOrderCell> draftOrderCells;

    /// <summary>
    /// Setting this also raises change notifications for AutoDraftRowHeight, OnAutoDraft and
    /// AutoDraftDescription, so bindings re-read them. Any new property computed from this state
    /// needs its own NotifyPropertyChangedFor entry, or it will not update.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(AutoDraftRowHeight))]
    [NotifyPropertyChangedFor(nameof(OnAutoDraft))]
    [NotifyPropertyChangedFor(nameof(AutoDraftDescription))]
    private int usersAutoDraftState;

    [ObservableProperty]
    private bool isBusy;

    [ObservableProperty]
    private bool busyGridIsVisible;

    [ObservableProperty]
    private bool playersGridIsVisible;

    //The following styles are used for binding the page colors.
    [ObservableProperty]
    private Style qBFrameStyle;

    /// <summary>
    /// The generator only uppercases the first letter of the field name, so this binds as
    /// RBFrameStyle. Renaming a style field changes the binding path the page uses.
    /// </summary>
    [ObservableProperty]
    private Style rBFrameStyle;
    [ObservableProperty]
    private Style wRFrameStyle;

    [ObservableProperty]
    private Style tEFrameStyle;

    [ObservableProperty]
    private Style flexFrameStyle;

    [ObservableProperty]
    private Style kFrameStyle;

    [ObservableProperty]
    private Style dSTFrameStyle;

    [ObservableProperty]
    private Style rookiesOnlyFrameStyle;
    [ObservableProperty]
    private Style qBLabelStyle;

    [ObservableProperty]
    private Style rBLabelStyle;

    [ObservableProperty]
    private Style wRLabelStyle;

    [ObservableProperty]
    private Style tELabelStyle;

    [ObservableProperty]
    private Style flexLabelStyle;

    [ObservableProperty]
    private Style kLabelStyle;

    [ObservableProperty]
    private Style dSTLabelStyle;

    [ObservableProperty]
    private Style rookiesOnlyLabelStyle;

    [ObservableProperty]
    private Style qBDraftPosBorderFrameStyle;

    [ObservableProperty]
    private Style rBDraftPosBorderFrameStyle;
    [ObservableProperty]
    private Style wRDraftPosBorderFrameStyle;
}
