/*
 * Shows a non-dismissable notice that a draft is paused, using the overnight wording when the
 * given state equals the weekly-off value. Callers can await its closing through a task that
 * completes with "Closed" when the page disappears.
 */
using CALMEDOR.ViewModels;
using Mopups.Pages;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace CALMEDOR.Pages;

public partial class DraftPausedPopup : PopupPage
{
    private TaskCompletionSource<string> _taskCompletionSource;

    /// <summary>
    /// Read this only after OnAppearing has run, because the completion source is created there;
    /// each appearance replaces it with a fresh one.
    /// </summary>
    public Task<string> PopupClosedTask => _taskCompletionSource.Task;

    public DraftPausedPopup(int draftState, DraftPausedPopupViewModel draftPausedPopupViewModel)
	{
        InitializeComponent();

        this.BindingContext = draftPausedPopupViewModel;
        this.CloseWhenBackgroundIsClicked = false;

        string messageToDisplay = $"Draft is temporarily paused";

        if (draftState == (int)DraftRoomDoorTeamDraftRoomState.DRAFT_STATE_WEEKLY_OFF)
        {
            messageToDisplay = $"Draft is temporarily paused overnight. It will resume at 8am ET.";
        }

        lblDraftPausedMessage.Text = messageToDisplay;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        _taskCompletionSource = new TaskCompletionSource<string>();
    }

    protected override void OnDisappearing() 
    {
        base.OnDisappearing();

        // Completes the task that callers obtained during this appearance.
        _taskCompletionSource.SetResult("Closed");
    }
}

/// <summary>
/// The paused draft states that the popup tells apart (DraftCurrentState 4 is the overnight pause).
/// </summary>
public enum DraftRoomDoorTeamDraftRoomState
{
    DRAFT_STATE_WEEKLY_OFF = 4
}
