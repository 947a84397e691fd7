/*
 * Shows a popup bound to the injected view model and gives callers, through PopupClosedTask, the
 * text that lblPopupAction holds when the popup disappears.
 */
using CALMEDOR.ViewModels;
using Mopups.Pages;
using System.Threading.Tasks;

namespace CALMEDOR.Pages;

public partial class BidGroupDeletePopup: PopupPage
{
    TaskCompletionSource<string> _taskCompletionSource;
    public Task<string> PopupClosedTask => _taskCompletionSource.Task;

    public BidGroupDeletePopup(BidGroupDeletePopupViewModel bidGroupDeletePopupViewModel)
    {
        InitializeComponent();
        BindingContext = bidGroupDeletePopupViewModel;
    }
    protected override void OnAppearing()
    {
        base.OnAppearing();
        // A new source is made on each appearance, so PopupClosedTask must be read after the popup
        // appears to get the task that this showing completes.
        _taskCompletionSource = new TaskCompletionSource<string>();
    }
    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        var PopupActionLabel = lblPopupAction.Text;
        _taskCompletionSource.SetResult(PopupActionLabel);
    }
}
