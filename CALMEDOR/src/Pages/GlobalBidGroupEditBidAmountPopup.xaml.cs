/*
 * Shows a bid-amount entry bound to the given view model and reports the chosen amount through an
 * awaitable task. Appearing creates a fresh completion source, and disappearing parses the entry
 * and completes it, so callers await PopupClosedTask after the popup is shown.
 */
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class GlobalBidGroupEditBidAmountPopup : Mopups.Pages.PopupPage
{
    #region Private Members

    private TaskCompletionSource<int> _taskCompletionSource;
    #endregion

    #region Public Members

    /// <summary>
    /// Read this only after OnAppearing has run; before that the field is null.
    /// </summary>
    public Task<int> PopupClosedTask => _taskCompletionSource.Task;
    #endregion

    #region Constructors

    public GlobalBidGroupEditBidAmountPopup(GlobalBidGroupEditBidAmountPopupViewModel globalBidGroupEditBidAmountPopupViewModel)
    {
        InitializeComponent();
        BindingContext = globalBidGroupEditBidAmountPopupViewModel;
    }
    #endregion


    #region Overridden Functions

    protected override void OnAppearing()
    {
        base.OnAppearing();
        // Renewed on every appearance, since a completed source cannot take a second SetResult.
        _taskCompletionSource = new TaskCompletionSource<int>();
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        // Currency style accepts symbols and group separators, so "$1,200" gives 1200; text that is
        // not a number keeps the current bid.
        if (!int.TryParse( entryUpdateBidAmount.Text, System.Globalization.NumberStyles.Currency, System.Globalization.CultureInfo.CurrentCulture, out int ret ))
            ret = ((GlobalBidGroupEditBidAmountPopupViewModel)BindingContext).PlayerEditing.BidAmount;
        _taskCompletionSource.SetResult( ret );
    }
    #endregion
}
