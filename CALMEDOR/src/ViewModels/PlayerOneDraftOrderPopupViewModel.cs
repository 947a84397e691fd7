/*
 * A MAUI popup view model: its Appearing command builds one input from SiteSettings, fetches the
 * league's theme from the web service, applies two label styles, four colors and a gradient, then
 * loads the draft order into a bound collection. The theme request finishes before the draft order
 * is requested. Close pops the top popup from the Mopups stack.
 */
using System.Collections.Specialized;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.Services;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Mopups.Services;

namespace CALMEDOR.ViewModels;
public partial class PlayerOneDraftOrderPopupViewModel : ObservableObject
{
	[ObservableProperty]
	private Microsoft.Maui.Graphics.Color themeColor1;

	[ObservableProperty]
	private Microsoft.Maui.Graphics.Color themeColor2;

	[ObservableProperty]
	private Microsoft.Maui.Graphics.Color themeColor3;

	[ObservableProperty]
	private Microsoft.Maui.Graphics.Color themeColor4;

	[ObservableProperty]
	private Style themedTeamNameLabelStyle = Application.Current.Resources["RosterTeamName"] as Style;

	[ObservableProperty]
	private Style themedSmallTeamNameLabelStyle = Application.Current.Resources["RosterTeamName"] as Style;

	[ObservableProperty]
	private Brush dynamicGradientBrush;

	[ObservableProperty]
	private ObservableRangeCollection<PlayerOneDraftSpot> draftOrder = new ObservableRangeCollection<PlayerOneDraftSpot>();

	private readonly IFFPCWebService calmedorWebService;

	public PlayerOneDraftOrderPopupViewModel(IFFPCWebService calmedorWebService)
	{
		this.calmedorWebService = calmedorWebService;
	}

	[RelayCommand]
	private async Task Appearing()
	{
		PlayerOneInputModel imPlayerOne = new PlayerOneInputModel
		{
			SessionID = SiteSettings.SessionID,
			LeagueID = SiteSettings.LeagueID,
			LTUID = SiteSettings.LTUID,
		};
		PlayerOneTheme playerOneTheme = await calmedorWebService.GetPlayerOneThemeForLeague(imPlayerOne);
		// Style keys are built from the theme's CssName, so a CssName of "Blue" looks up
		// "teamNameLabel_Blue" and "teamNameLabelSmall_Blue".
		string text = "teamNameLabel_" + playerOneTheme.CssName;
		string text2 = "teamNameLabelSmall_" + playerOneTheme.CssName;
		ThemedTeamNameLabelStyle = (Style)Application.Current.Resources[text];
		ThemedSmallTeamNameLabelStyle = (Style)Application.Current.Resources[text2];
		ThemeColor1 = Microsoft.Maui.Graphics.Color.FromArgb(playerOneTheme.Color1);
		ThemeColor2 = Microsoft.Maui.Graphics.Color.FromArgb(playerOneTheme.Color2);
		ThemeColor3 = Microsoft.Maui.Graphics.Color.FromArgb(playerOneTheme.Color3);
		ThemeColor4 = Microsoft.Maui.Graphics.Color.FromArgb(playerOneTheme.Color4);
		// The gradient runs from Color3 at the top to Color1 at the bottom.
		UpdateGradientColors(ThemeColor3, ThemeColor1);
		PlayerOneDraftOrderVM courseSpotsVM = await calmedorWebService.GetPlayerOneDraftOrderVM(imPlayerOne);
		// Clearing first means running Appearing again replaces the list instead of appending a
		// second copy.
		DraftOrder.Clear();
		DraftOrder.AddRange(courseSpotsVM.DraftSpots, NotifyCollectionChangedAction.Add);
    }

	[RelayCommand]
	private async Task Close()
	{
		await MopupService.Instance.PopAsync();
	}

	public void UpdateGradientColors(Microsoft.Maui.Graphics.Color startColor, Microsoft.Maui.Graphics.Color endColor)
	{
		// A new brush is assigned on every call, so the property setter raises a change
		// notification for bindings. Points (0,0) to (0,1) make the gradient run vertically.
		DynamicGradientBrush = new LinearGradientBrush
		{
			StartPoint = new Microsoft.Maui.Graphics.Point(0.0, 0.0),
			EndPoint = new Microsoft.Maui.Graphics.Point(0.0, 1.0),
			GradientStops = new GradientStopCollection
			{
				new GradientStop
				{
					Color = startColor,
					Offset = 0f
				},
				new GradientStop
				{
					Color = endColor,
					Offset = 1f
				}
			}
		};
	}
}
