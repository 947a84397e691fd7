/*
 * Declares observable state for this view model; the toolkit generates a public property for each
 * field that raises change notifications, and some fields also re-notify properties computed from
 * them.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CALMEDOR.Communications;
using CALMEDOR.Services;
using Microsoft.Maui.Controls;

namespace CALMEDOR.ViewModels;

[QueryProperty(nameof(LTUID), "LTUID")]
public partial class DraftRoomPlayerOnePageViewModel : BaseViewModel
{
   
    /// <summary>
    /// Setting this also raises a change for ShowTeamSlogan, so bindings re-read it.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ShowTeamSlogan))]
    private bool noSlogans;

    /// <summary>
    /// Each change re-notifies the three auto-draft properties that are derived from this value.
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

}
