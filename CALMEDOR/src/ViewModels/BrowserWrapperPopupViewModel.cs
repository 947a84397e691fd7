/*
 * View model for a popup that hosts a web view, showing a busy state during its first page load
 * and applying league-based theming. Appearing loads theme colours either from the web service or
 * from app resources, then builds a vertical gradient from them. Navigating and
 * NavigatingCompleted share the FirstLoadCompleted flag, so only the first load, or the first
 * after ReloadRequested, raises IsBusy.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Mopups.Services;
using System.Threading.Tasks;

namespace CALMEDOR.ViewModels;

public partial class BrowserWrapperPopupViewModel : ObservableObject
{
    readonly IFFPCWebService calmedorWebService;

    #region Public Properties

    [ObservableProperty]
    bool isBusy;

    /// <summary>
    /// Plain field with no change notification. Once true, Navigating stops setting IsBusy for
    /// later in-page navigations.
    /// </summary>
    bool FirstLoadCompleted;

    [ObservableProperty]
    Style themedTeamNameLabelStyle = Application.Current.Resources["RosterTeamName"] as Style;

    [ObservableProperty]
    Style themedSmallTeamNameLabelStyle = Application.Current.Resources["RosterTeamName"] as Style;

    [ObservableProperty]
    bool playerOneLeague;

    [ObservableProperty]
    Color themeColor1;

    [ObservableProperty]
    Color themeColor2;

    [ObservableProperty]
    Color themeColor3;

    [ObservableProperty]
    Color themeColor4;

    [ObservableProperty]
    Brush dynamicGradientBrush;


    #endregion Public Properties

    public BrowserWrapperPopupViewModel(IFFPCWebService calmedorWebService)
	{
        this.calmedorWebService = calmedorWebService;
    }

    #region Commands

    [RelayCommand]
    async Task Appearing()
    {
        await SetStyleForLeagueType();
    }

    [RelayCommand]
    async Task Navigating(WebNavigatingEventArgs args)
    {
        // Navigations after the first completed load, such as followed links, leave IsBusy
        // unchanged.
        if (FirstLoadCompleted)
            return;

        IsBusy = true;
    }

    [RelayCommand]
    async Task NavigatingCompleted(WebNavigatedEventArgs args)
    {
        IsBusy = false;
        FirstLoadCompleted = true;
    }

    [RelayCommand]
    async Task ReloadRequested()
    {
        IsBusy = false;
        // Clearing the flag lets the reload's navigation show the busy state again.
        FirstLoadCompleted = false;
    }
    
    [RelayCommand]
    async Task Close()
    {
        // Pops the topmost popup with animation.
        await MopupService.Instance.PopAsync(true);
    }

    #endregion Commands

    #region Methods

    async Task SetStyleForLeagueType()
    {
        // The style keys are built by prefixing the theme's CssName, so CssName "Gold" selects
        // "teamNameLabel_Gold" and "teamNameLabelSmall_Gold".
        if (PlayerOneLeague)
        {
            var inputModel = new PlayerOneInputModel { SessionID = SiteSettings.SessionID, LeagueID = SiteSettings.LeagueID };
            var theme = await calmedorWebService.GetPlayerOneThemeForLeague(inputModel);
            var cssName = "teamNameLabel_" + theme.CssName;
            var smallCssName = "teamNameLabelSmall_" + theme.CssName;
            ThemedTeamNameLabelStyle = Application.Current.Resources[cssName] as Style;
            ThemedSmallTeamNameLabelStyle = Application.Current.Resources[smallCssName] as Style;
            ThemeColor1 = Color.FromArgb(theme.Color1);
            ThemeColor2 = Color.FromArgb(theme.Color2);
            ThemeColor3 = Color.FromArgb(theme.Color3);
            ThemeColor4 = Color.FromArgb(theme.Color4);
        }
        else
        {
            ThemeColor1 = (Color)Application.Current.Resources["Blue2"];
            ThemeColor2 = (Color)Application.Current.Resources["Blue6"];
            ThemeColor3 = (Color)Application.Current.Resources["Blue8"];
            ThemeColor4 = (Color)Application.Current.Resources["Blue8"];
        }

        // In the default branch, this makes the gradient run from Blue8 at the top to Blue2 at the
        // bottom.
        UpdateGradientColors(ThemeColor3, ThemeColor1);
    }

    public void UpdateGradientColors(Color startColor, Color endColor)
    {
        // The start colour sits at the top (offset 0) and the end colour at the bottom (offset 1).
        DynamicGradientBrush = new LinearGradientBrush
        {
            StartPoint = new Point(0, 0),          // top-left
            EndPoint = new Point(0, 1),            // bottom-left (vertical)
            GradientStops = new GradientStopCollection
        {
            new GradientStop { Color = startColor, Offset = 0.0f },
            new GradientStop { Color = endColor, Offset = 1.0f },
        }
        };
    }
    #endregion Methods
}
