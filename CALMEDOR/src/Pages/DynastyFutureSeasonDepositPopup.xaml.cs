/*
 * Shows a popup whose closing resolves a task with an integer read from the lblPopupAction label.
 * Each appearance starts a new pending task, and disappearing completes it.
 */
using CALMEDOR.ViewModels;
using Mopups.Pages;

namespace CALMEDOR.Pages;
public partial class DynastyFutureSeasonDepositPopup : PopupPage
{
  #region Fields
  private TaskCompletionSource<int> _taskCompletionSource;
  #endregion

  #region Constructors
  public DynastyFutureSeasonDepositPopup(DynastyFutureSeasonDepositPopupViewModel dynastyFutureSeasonDepositPopupViewModel)
  {
    InitializeComponent();
    BindingContext = dynastyFutureSeasonDepositPopupViewModel;
  }
  #endregion

  #region Methods
  protected override void OnAppearing()
  {
    // Call the base method to handle any default behaviors
    base.OnAppearing();

    _taskCompletionSource = new TaskCompletionSource<int>();
  }

  protected override void OnDisappearing()
  {
    base.OnDisappearing();

    int intValue = 0;
    // Text that does not parse yields 0, so "3" gives 3 and "" gives 0.
    int.TryParse(lblPopupAction.Text, out intValue);

    _taskCompletionSource.SetResult(intValue);
  }
  #endregion

  #region Properties
  /// <summary>
  /// Read only after the popup appears, because the source is created then.
  /// </summary>
  public Task<int> PopupClosedTask => _taskCompletionSource.Task;
  #endregion
}
