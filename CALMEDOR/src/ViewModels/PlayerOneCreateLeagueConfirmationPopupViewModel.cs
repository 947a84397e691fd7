/*
 * Confirms and creates a PlayerOne league from the InputModel the caller supplies, formatting each
 * choice as a label. CreateLeague sends the model to the web service and switches from
 * pre-creation to post-creation mode only on success. Close and OpenDraftRoom set PopupAction
 * before popping the popup.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using Mopups.Services;

namespace CALMEDOR.ViewModels;

/// <summary>
/// Shows the settings chosen for a new PlayerOne league and creates it. PopupAction, LeagueLTUID
/// and LeagueID go back to the caller through the popup's PopupClosedTask.
/// </summary>
[ObservableObject]
public partial class PlayerOneCreateLeagueConfirmationPopupViewModel : BaseViewModel
{
    private readonly IFFPCWebService calmedorWebService;

    public PlayerOneInputModel InputModel { get; set; }
    public string DraftSpeedDescription { get; set; }

    public string LeagueTypeDescription => InputModel.LeagueTypeDescription;
    /// <summary>
    /// "C0" formats the fee as currency with no decimals in the current culture; 25 becomes "$25"
    /// under en-US.
    /// </summary>
    public string EntryFee => "Entry Fee: " + InputModel.EntryFee.ToString("C0");
    public string ThemeDescription => "Theme: " + InputModel.ThemeDescription;
    public string TeamName => "Team Name: " + InputModel.TeamName;
    /// <summary>
    /// Pick 0 is shown as "Random"; any other value is shown as its number.
    /// </summary>
    public string DraftPickDescription => "Draft Pick: " + (InputModel.DraftPick == 0 ? "Random" : InputModel.DraftPick.ToString());
    public bool ShowPayUsingCashDescription => !InputModel.UseCredit;
    public bool ShowPayUsingCreditDescription => InputModel.UseCredit;

    /// <summary>
    /// This stays "cancelled" unless OpenDraftRoom runs, and the caller opens the draft room only
    /// for "opendraftroom".
    /// </summary>
    [ObservableProperty] string popupAction = "cancelled";
    [ObservableProperty] string leagueLTUID = string.Empty;
    [ObservableProperty] int leagueID;
    [ObservableProperty] bool preLeagueCreationMode = true;
    [ObservableProperty] bool postLeagueCreationMode;
    [ObservableProperty] bool enableCreateLeagueButton = true;
    [ObservableProperty] string leagueCreationStatusMessage = string.Empty;
    [ObservableProperty] Color leagueCreationStatusMessageTextColor = Colors.Black;

    public PlayerOneCreateLeagueConfirmationPopupViewModel(IFFPCWebService calmedorWebService)
    {
        this.calmedorWebService = calmedorWebService;
    }

    [RelayCommand]
    async Task CreateLeague()
    {
        // The button is disabled while the request runs, which stops a second league being created
        // from repeated taps.
        EnableCreateLeagueButton = false;

        PlayerOneLeagueCreationReturnValue result = await calmedorWebService.CreatePlayerOneLeague(InputModel);

        LeagueCreationStatusMessage = result.LeagueCreationResultMessage;
        // Only this result code counts as success and stores the new LTUID and LeagueID. Every
        // other code shows its message in red.
        if (result.ResultCode == PlayerOneLeagueCreationResultCode.LeagueCreationCompletedSuccessfully)
        {
            LeagueLTUID = result.LTUID;
            LeagueID = result.LeagueID;
            LeagueCreationStatusMessageTextColor = Colors.Green;
            PreLeagueCreationMode = false;
            PostLeagueCreationMode = true;
        }
        else
        {
            LeagueCreationStatusMessageTextColor = Colors.Red;
            // The button is enabled again after a failure so the user can retry with the same
            // InputModel.
            EnableCreateLeagueButton = true;
        }
    }

    [RelayCommand]
    async Task Close()
    {
        PopupAction = "cancelled";
        await MopupService.Instance.PopAsync(true);
    }

    [RelayCommand]
    async Task OpenDraftRoom()
    {
        PopupAction = "opendraftroom";
        await MopupService.Instance.PopAsync(true);
    }
}
