/*
 * Shows a league creation confirmation popup bound to its view model and hands its outcome back as
 * a task. Each appearance creates a fresh completion source. On disappearing, the action, LTUID
 * and league ID are read from three labels and used to complete that source, so callers await
 * PopupClosedTask for the result.
 */
using Mopups.Pages;
using Mopups.Services;
using CALMEDOR.ViewModels;
using CALMEDOR.Communications;
using System.Runtime.Versioning;






namespace CALMEDOR.Pages;

public partial class PlayerOneCreateLeagueConfirmationPopup : PopupPage
{
    private TaskCompletionSource<PlayerOneLeagueCreationReturnValue> _taskCompletionSource;

    /// <summary>
    /// The field is only assigned in OnAppearing, so this property must be read after the popup
    /// appears.
    /// </summary>
    public Task<PlayerOneLeagueCreationReturnValue> PopupClosedTask => _taskCompletionSource.Task;



    #region Constructor for MAUI V1.0.83 and newer
    public PlayerOneCreateLeagueConfirmationPopup(PlayerOneCreateLeagueConfirmationPopupViewModel playerOneCreateLeagueConfirmationPopupViewModel)
    {
        try
        {
            InitializeComponent();
            #region view model
            this.BindingContext = playerOneCreateLeagueConfirmationPopupViewModel;
            #endregion
        }
        catch (Exception ex)
        {
        }
    }
    #endregion

    protected override void OnAppearing()
    {
        base.OnAppearing();
        _taskCompletionSource = new TaskCompletionSource<PlayerOneLeagueCreationReturnValue>();
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        string PopupAction = (string)lblPopupAction.Text;
        string LTUID = (string)lblLeagueLTUID.Text;
        int LeagueID;
        // If the label text is not a valid integer, such as "abc", LeagueID stays 0.
        int.TryParse(lblLeagueID.Text, out LeagueID);
        PlayerOneLeagueCreationReturnValue returnValue = new PlayerOneLeagueCreationReturnValue();
        returnValue.PopupAction = PopupAction;
        returnValue.LTUID = LTUID;
        returnValue.LeagueID = LeagueID;
        _taskCompletionSource.SetResult(returnValue);
    }
}
