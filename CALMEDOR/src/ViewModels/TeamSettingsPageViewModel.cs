/*
 * Backs the team settings page. On appearing it loads the current team's settings from the web
 * service, then picks theme colors and label styles depending on whether the league is a PlayerOne
 * league, and finishes with a gradient brush built from two of those colors. Saving validates
 * locally, then copies the edited fields from the loaded settings into a fresh input model.
 * Changing the logo uploads a picked photo, records the returned filename and reloads everything.
 * Refresh must run before save or theming, since both read TeamSettingsVMInstance.
 */
#nullable disable

using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;

namespace CALMEDOR.ViewModels;
[ObservableObject]
public partial class TeamSettingsPageViewModel : BaseViewModel
{
    /// <summary>
    /// Injected service behind every remote call here: loading, saving, logo upload and theme
    /// lookup.
    /// </summary>
    private readonly IFFPCWebService calmedorWebService;
    
    #region PROPERTIES
    [ObservableProperty]
    bool isBusy;
    /// <summary>
    /// Holds the settings loaded by Refresh and stays null until a load succeeds. It is both the
    /// source for the form bindings and the data copied out on save.
    /// </summary>
    [ObservableProperty]
    TeamSettingsVM teamSettingsVMInstance;
    [ObservableProperty]
    string newTeamLogo;
    /// <summary>
    /// ShowValidationMessage is re-announced whenever this changes, so any binding to it stays in
    /// step.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ShowValidationMessage))]
    string validationMessage;

    public bool ShowValidationMessage
    {
        // Null or empty counts as no message, so the empty string set by IsValid hides it.
        get => !string.IsNullOrEmpty(ValidationMessage);
    }
    #endregion

    /// <summary>
    /// Starts from the RosterTeamName resource, and the as-cast yields null if that resource is not
    /// a Style. It is replaced with a league-specific style for PlayerOne leagues.
    /// </summary>
    [ObservableProperty]
    Microsoft.Maui.Controls.Style themedTeamNameLabelStyle = Application.Current.Resources["RosterTeamName"] as Microsoft.Maui.Controls.Style;
    [ObservableProperty]
    Microsoft.Maui.Controls.Style themedSmallTeamNameLabelStyle = Application.Current.Resources["RosterTeamName"] as Microsoft.Maui.Controls.Style;
    
    [ObservableProperty]
    Color themeColor1;
    [ObservableProperty]
    Color themeColor2;
    [ObservableProperty]
    Color themeColor3;
    [ObservableProperty]
    Color themeColor4;
    /// <summary>
    /// Rebuilt by UpdateGradientColors each time theming runs.
    /// </summary>
    [ObservableProperty]
    Brush dynamicGradientBrush;
    #region COMMANDS
    #endregion

    #region CONSTRUCTOR
    public TeamSettingsPageViewModel(IFFPCWebService calmedorWebService)
    {
        this.calmedorWebService = calmedorWebService;
    }
    #endregion

    #region METHODS
    [RelayCommand]
    async Task Appearing()
    {
        try
        {
            await Refresh();
        }
        catch(Exception ex)
        {
            // Any failure in loading or theming ends up here as page text instead of propagating.
            ValidationMessage = ex.Message;
        }
    }
    
    async Task Refresh()
    {
        TeamSettingsVMInstance = await calmedorWebService.GetTeamSettings(new TeamSettingsInputModel(SiteSettings.SessionID, SiteSettings.LeagueID, SiteSettings.TeamID));

        // Runs after the load because it reads PlayerOneLeague from the freshly loaded settings.
        await SetStyleForLeagueType();

    }

    [RelayCommand]
    async Task SaveTeamSettings()
    {
        // Returns quietly before any load has happened. When IsValid fails, it has already set
        // ValidationMessage.
        if (TeamSettingsVMInstance is null || !IsValid())
        {
            return;
        }
        
        // The keys come from SiteSettings, not from the loaded object, so the update targets the
        // current session's league and team.
        var updateSettings = new TeamSettingsInputModel(SiteSettings.SessionID, SiteSettings.LeagueID, SiteSettings.TeamID);
        updateSettings.TeamName = TeamSettingsVMInstance.TeamName;
        updateSettings.HideEmail = TeamSettingsVMInstance.HideEmail;
        //if the co-manager info is filled out
        if (!String.IsNullOrEmpty(TeamSettingsVMInstance.CoManagerName) || !String.IsNullOrEmpty(TeamSettingsVMInstance.CoManagerEmailAddress))
        {
            // The flag is true when either field has text. Validation has already rejected the
            // case where only one is filled, so here that means both are filled, and both empty
            // clears the co-manager.
            updateSettings.CoManager = true;
        }
        else
        {
            updateSettings.CoManager = false;
        }
        updateSettings.CoManagerName = TeamSettingsVMInstance.CoManagerName;
        updateSettings.CoManagerEmailAddress = TeamSettingsVMInstance.CoManagerEmailAddress;
        // Same rule for the second co-manager slot.
        if (!String.IsNullOrEmpty(TeamSettingsVMInstance.SecondCoManagerName) || !String.IsNullOrEmpty(TeamSettingsVMInstance.SecondCoManagerEmailAddress))
        {
            updateSettings.SecondCoManager = true;
        }
        else
        {
            updateSettings.SecondCoManager = false;
        }
        updateSettings.SecondCoManagerName = TeamSettingsVMInstance.SecondCoManagerName;
        updateSettings.SecondCoManagerEmailAddress = TeamSettingsVMInstance.SecondCoManagerEmailAddress;
        updateSettings.NotifyTrade = TeamSettingsVMInstance.NotifyTrade;
        updateSettings.NotifyTradeBlock = TeamSettingsVMInstance.NotifyTradeBlock;
        updateSettings.NotifyMessages = TeamSettingsVMInstance.NotifyMessages;
        updateSettings.DisableSlowDraftPickEmails = TeamSettingsVMInstance.DisableSlowDraftPickEmails;
        updateSettings.DisableAllChatNotifications = TeamSettingsVMInstance.DisableAllChatNotifications;
        // The response Message is shown either way. Only on failure is it also kept as the
        // validation text.
        var updateResponse = await calmedorWebService.UpdateTeamSettings2022(updateSettings);
        if (updateResponse.Status)
        {
            await App.Current.Windows[0].Page.DisplayAlert("TeamSettings Updated", updateResponse.Message, "OK");
        }
        else
        {
            await App.Current.Windows[0].Page.DisplayAlert("Operation Failed", updateResponse.Message, "OK");
            ValidationMessage = updateResponse.Message;
        }
    }

    [RelayCommand]
    async Task UpdateTeamLogo()
    {
        // Null means the picker was dismissed, so nothing is uploaded.
        var newLogo = await MediaPicker.PickPhotoAsync();

        if (newLogo is null)
        {
            return;
        }
        
        // Upload and save the filename
        var response = await calmedorWebService.UploadTeamLogo(newLogo);

        if (response.Status)
        {
            // The upload returns the stored filename in Data. That filename is sent back through a
            // separate call keyed by session and LTUID.
            var newLogoFilename = response.Data.ToString();
            var updateSettings = new TeamSettingsInputModel(SiteSettings.SessionID, SiteSettings.LTUID, newLogoFilename);

            await calmedorWebService.SetTeamLogoPictureFilename(updateSettings);

            // Reloads so the page shows the new logo and reapplies theming. The result of the
            // filename call is not checked.
            await Refresh();
        }
        else
        {
            var message = response.Message;
            await App.Current.Windows[0].Page.DisplayAlert("Upload failed", message, "OK");
        }
    }

    private bool IsValid()
    {
        bool result = true;
        // Cleared first so an earlier error disappears once the form passes.
        ValidationMessage = String.Empty;

        if (string.IsNullOrWhiteSpace(TeamSettingsVMInstance.TeamName))
        {
            ValidationMessage = "Team Name is required.";
            return false;
        }

        // Fails when exactly one of name and email is filled. For example, a name with an empty
        // email fails, while both empty or both set pass.
        if ((!String.IsNullOrEmpty(TeamSettingsVMInstance.CoManagerName) && String.IsNullOrEmpty(TeamSettingsVMInstance.CoManagerEmailAddress)) || (String.IsNullOrEmpty(TeamSettingsVMInstance.CoManagerName) && !String.IsNullOrEmpty(TeamSettingsVMInstance.CoManagerEmailAddress)))
        {
            ValidationMessage = "You must set both the name and email to when setting a co-Manager. Leave both blank to delete the co-manager.";
            return false;
        }

        if ((!String.IsNullOrEmpty(TeamSettingsVMInstance.SecondCoManagerName) && String.IsNullOrEmpty(TeamSettingsVMInstance.SecondCoManagerEmailAddress)) || (String.IsNullOrEmpty(TeamSettingsVMInstance.SecondCoManagerName) && !String.IsNullOrEmpty(TeamSettingsVMInstance.SecondCoManagerEmailAddress)))
        {
            ValidationMessage = "You must set both the name and email to when setting a second co-Manager. Leave both blank to delete the second co-manager.";
            return false;
        }

        return result;
    }
    [RelayCommand]
    async Task Close()
    {
        // Pops back one level in Shell navigation.
        await Shell.Current.GoToAsync("..");
    }

    async Task SetStyleForLeagueType()
    {
        if (TeamSettingsVMInstance.PlayerOneLeague)
        {
            var playerOneInputModel = new PlayerOneInputModel()
            {
                SessionID = SiteSettings.SessionID,
                LeagueID = SiteSettings.LeagueID
            };
            // theme.CssName selects the resource keys teamNameLabel_<CssName> and
            // teamNameLabelSmall_<CssName>. A missing key or a non-Style value throws, and the
            // Appearing catch turns that into ValidationMessage.
            var theme = await calmedorWebService.GetPlayerOneThemeForLeague(playerOneInputModel);

            var teamNameLabelStyle_Name = $"teamNameLabel_{theme.CssName}";
            var teamNameLabelSmallStyle_Name = $"teamNameLabelSmall_{theme.CssName}";

            ThemedTeamNameLabelStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources[teamNameLabelStyle_Name];
            ThemedSmallTeamNameLabelStyle = (Microsoft.Maui.Controls.Style)Application.Current.Resources[teamNameLabelSmallStyle_Name]; ;

            // Color.FromArgb parses the theme's hex color strings.
            ThemeColor1 = Color.FromArgb(theme.Color1);
            ThemeColor2 = Color.FromArgb(theme.Color2);
            ThemeColor3 = Color.FromArgb(theme.Color3);
            ThemeColor4 = Color.FromArgb(theme.Color4);

            var teamNameTextColor = Color.FromArgb(theme.Color3);
            var teamNameBorderColor = Color.FromArgb(theme.Color1);

        }
        else
        {
            // Non-PlayerOne leagues use fixed app resource colors and leave the label styles as
            // they were.
            ThemeColor1 = (Color)Application.Current.Resources["Blue4"];
            ThemeColor2 = (Color)Application.Current.Resources["Blue6"];
            ThemeColor3 = (Color)Application.Current.Resources["Blue8"];
            ThemeColor4 = (Color)Application.Current.Resources["Blue3"];
            var teamNameTextColor = Color.FromArgb("#2C5FC8");
            var teamNameBorderColor = Color.FromArgb("#0036A5");
        }

        // ThemeColor4 colors the top of the gradient and ThemeColor1 the bottom.
        UpdateGradientColors(ThemeColor4, ThemeColor1);

    }
    public void UpdateGradientColors(Color startColor, Color endColor)
    {
        // The points (0,0) and (0,1) are relative coordinates, so the gradient runs top to bottom
        // with no horizontal change. A new brush is assigned each time so the property change
        // notifies the bindings.
        DynamicGradientBrush = new LinearGradientBrush
        {
            StartPoint = new Point(0, 0),
            EndPoint = new Point(0, 1),
            GradientStops = new GradientStopCollection
                {
                    new GradientStop { Color = startColor, Offset = 0.0f },
                    new GradientStop { Color = endColor, Offset = 1.0f }
                }
        };
    }
    #endregion


}
