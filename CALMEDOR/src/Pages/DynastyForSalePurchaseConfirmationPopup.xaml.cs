/*
 * Reports how the popup closed through a task: each appearance creates a new completion source,
 * and disappearing completes it with the current text of lblPopupAction.
 */
using CALMEDOR.ViewModels;
using Mopups.Pages;
using Mopups.Services;
using Microsoft.Maui.Controls;

namespace CALMEDOR.Pages;

public partial class DynastyForSalePurchaseConfirmationPopup : PopupPage
{
    private TaskCompletionSource<string> _taskCompletionSource;

    /// <summary>
    /// This is null until OnAppearing has run, so await it only after the popup appears; each
    /// appearance replaces the task.
    /// </summary>
    public Task<string> PopupClosedTask => _taskCompletionSource.Task;

    public DynastyForSalePurchaseConfirmationPopup(DynastyForSalePurchaseConfirmationPopupViewModel dynastyForSalePurchaseConfirmationPopupViewModel)
    {
        try 
        { 
            InitializeComponent();

            BindingContext = dynastyForSalePurchaseConfirmationPopupViewModel;
        }
        catch(Exception)
        {
        }
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        _taskCompletionSource = new TaskCompletionSource<string>();
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();

        var result = lblPopupAction.Text;

        _taskCompletionSource.SetResult(result);
    }
}
