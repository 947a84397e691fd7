/*
 * Collects the choices for a new PlayerOne league. Appearing loads league types and themes, and
 * picking a league type loads that type's entry fees. CreateLeague checks that every choice is
 * made, builds a PlayerOneInputModel, and pushes the confirmation popup, which does the actual
 * creation. It then waits on the popup's PopupClosedTask and, if the user chose to open the draft
 * room, saves the new league in SiteSettings and navigates there.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.Pages;
using Mopups.Services;

namespace CALMEDOR.ViewModels;

/// <summary>
/// Choices for a new PlayerOne league: league type, entry fee, theme, draft pick, draft speed and
/// team name. Create shows them in the confirmation popup, which creates the league.
/// </summary>
[ObservableObject]
public partial class PlayerOneCreateLeaguePageViewModel : BaseViewModel
{
    private readonly IFFPCWebService calmedorWebService;

    [ObservableProperty] bool isBusy;
    [ObservableProperty] ObservableRangeCollection<PlayerOneLeagueType> leagueTypes = new();
    [ObservableProperty] ObservableRangeCollection<PlayerOneEntryFee> entryFees = new();
    [ObservableProperty] ObservableRangeCollection<PlayerOneTheme> themes = new();
    [ObservableProperty] PlayerOneLeagueType selectedLeagueType;
    [ObservableProperty] PlayerOneEntryFee selectedEntryFee;
    [ObservableProperty] PlayerOneTheme selectedTheme;
    [ObservableProperty] string teamName = string.Empty;
    [ObservableProperty] string validationMessage = string.Empty;

    // Draft pick 0 leaves the pick to the server (PlayerOneDraftSpotAssigned). Draft speed codes
    // are those of the PlayerOne draft room: 1 slow, 2 normal, 3 fast.
    public List<string> DraftPickOptions { get; } = new[] { "Random" }.Concat(Enumerable.Range(1, 12).Select(n => n.ToString())).ToList();
    /// <summary>
    /// "Random" does not parse as a number, so CreateLeague sends 0 for it; "7" sends 7.
    /// </summary>
    [ObservableProperty] string draftPick = "Random";
    public List<PlayerOneDraftSpeed> DraftSpeeds { get; } = new()
    {
        new PlayerOneDraftSpeed { DraftSpeedSetting = 1, DraftSpeedDescription = "Slow" },
        new PlayerOneDraftSpeed { DraftSpeedSetting = 2, DraftSpeedDescription = "Normal" },
        new PlayerOneDraftSpeed { DraftSpeedSetting = 3, DraftSpeedDescription = "Fast" },
    };
    [ObservableProperty] PlayerOneDraftSpeed selectedDraftSpeed;

    public PlayerOneCreateLeaguePageViewModel(IFFPCWebService calmedorWebService)
    {
        this.calmedorWebService = calmedorWebService;
        // Index 1 is the "Normal" speed, so a draft speed is always selected before the user
        // chooses one.
        SelectedDraftSpeed = DraftSpeeds[1];
    }

    [RelayCommand]
    async Task Appearing()
    {
        IsBusy = true;
        PlayerOneLeagueCreationVM creationVM = await calmedorWebService.GetPlayerOneLeagueCreationVM(new PlayerOneInputModel(SiteSettings.SessionID));
        // ReplaceRange refills the existing collections, so the bindings stay on the same
        // instances.
        LeagueTypes.ReplaceRange(creationVM.LeagueTypes);
        Themes.ReplaceRange(creationVM.Themes);
        IsBusy = false;
    }

    [RelayCommand]
    void SelectLeagueType(PlayerOneLeagueType leagueType)
    {
        // The Selected flag is set only on the tapped item and cleared on every other type.
        foreach (var type in LeagueTypes)
            type.Selected = type == leagueType;
        SelectedLeagueType = leagueType;
        // Entry fees belong to a league type, so switching types clears the chosen fee and loads
        // the new type's fees.
        SelectedEntryFee = null;
        EntryFees.ReplaceRange(leagueType.EntryFees);
    }

    [RelayCommand]
    void SelectEntryFee(PlayerOneEntryFee entryFee)
    {
        foreach (var fee in EntryFees)
            fee.Selected = fee == entryFee;
        SelectedEntryFee = entryFee;
    }

    [RelayCommand]
    void SelectTheme(PlayerOneTheme theme)
    {
        foreach (var t in Themes)
            t.Selected = t == theme;
        SelectedTheme = theme;
    }

    [RelayCommand]
    async Task CreateLeague()
    {
        ValidationMessage = string.Empty;
        // Only the first missing choice is reported, in the order type, fee, theme, team name. A
        // name of only spaces counts as empty.
        if (SelectedLeagueType == null)
            ValidationMessage = "Select a league type.";
        else if (SelectedEntryFee == null)
            ValidationMessage = "Select an entry fee.";
        else if (SelectedTheme == null)
            ValidationMessage = "Select a theme.";
        else if (string.IsNullOrWhiteSpace(TeamName))
            ValidationMessage = "Team Name cannot be empty.";
        if (ValidationMessage != string.Empty)
            return;

        // A failed parse leaves draftPick at 0.
        int.TryParse(DraftPick, out int draftPick);
        var inputModel = new PlayerOneInputModel(SiteSettings.SessionID)
        {
            LeagueTypeID = SelectedLeagueType.CALMEDORLeagueTypeID,
            LeagueTypeDescription = SelectedLeagueType.Description,
            CashLeagueID = SelectedEntryFee.CashLeagueID,
            EntryFee = SelectedEntryFee.EntryFee,
            ThemeID = SelectedTheme.PlayerOneThemeID,
            ThemeDescription = SelectedTheme.Name,
            DraftPick = draftPick,
            DraftSpeedSetting = SelectedDraftSpeed.DraftSpeedSetting,
            TeamName = TeamName.Trim(),
        };

        // The popup gets its own view model sharing this web service. The draft speed label is
        // built here because InputModel carries only the speed code.
        var popupViewModel = new PlayerOneCreateLeagueConfirmationPopupViewModel(calmedorWebService)
        {
            InputModel = inputModel,
            DraftSpeedDescription = "Draft Speed: " + SelectedDraftSpeed.DraftSpeedDescription,
        };
        var popup = new PlayerOneCreateLeagueConfirmationPopup(popupViewModel);
        await MopupService.Instance.PushAsync(popup);

        // The popup's result carries PopupAction, LTUID and LeagueID back from the confirmation
        // view model.
        PlayerOneLeagueCreationReturnValue result = await popup.PopupClosedTask;
        // The closed task completes while the popup is still leaving; navigate once it has gone.
        await Task.Yield();
        if (result.PopupAction == "opendraftroom")
        {
            // Setting SiteSettings first makes the pages opened next use the new league; the draft
            // room route also gets the LTUID as a query value.
            SiteSettings.LTUID = result.LTUID;
            SiteSettings.LeagueID = result.LeagueID;
            await Shell.Current.GoToAsync("draftroomplayeronepage?LTUID=" + result.LTUID);
        }
    }

    [RelayCommand]
    async Task Back()
    {
        await Shell.Current.GoToAsync("..");
    }
}
