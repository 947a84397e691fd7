/*
 * View model behind the user's extra-options menu page. When the page appears it reads the theme
 * setting and app version, hides the device-token controls, and asks the web service for the
 * user's roles to decide whether the admin entry shows. Commands handle logout, opening web
 * content in a popup, switching light or dark theme, and fetching a Firebase Cloud Messaging
 * device token. The loadingPage flag ties Appearing to the theme toggle, so values set while
 * loading are not treated as user changes.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.Pages;
using Mopups.Pages;
using Mopups.Services;
using Plugin.Firebase.CloudMessaging;

namespace CALMEDOR.ViewModels;
[INotifyPropertyChanged]
public partial class UserMoreMenuPageViewModel : BaseViewModel
{
	/// <summary>
	/// True only while Appearing runs, so ChangeLightDarkModeAsync ignores toggle events raised
	/// when CurrentDarkModeSetting is loaded from stored settings.
	/// </summary>
	private bool loadingPage;
	/// <summary>
	/// GetNewToken compares the fetched token with this value to decide whether to show the restart
	/// alert.
	/// </summary>
	private string tokenOnPageLoad = string.Empty;
	private string token = string.Empty;
	private readonly IFFPCWebService calmedorWebService;
	private readonly Microsoft.Maui.Storage.IPreferences preferences;


	/// <summary>
	/// Only Appearing sets this, and only to true, so once shown it stays shown for the life of
	/// this instance.
	/// </summary>
	[ObservableProperty]
	bool showAdminMenuItem;

	[ObservableProperty]
	bool currentDarkModeSetting;

	[ObservableProperty]
	string appVersionInfo;


	[ObservableProperty]
	bool showDeviceTokenSection;

	[ObservableProperty]
	string deviceTokenInfo = string.Empty;


	[ObservableProperty]
	bool showGetNewTokenButton;

	public UserMoreMenuPageViewModel(
		IFFPCWebService calmedorWebService,
		Microsoft.Maui.Storage.IPreferences preferences
		
		)
	{
		this.calmedorWebService = calmedorWebService;
		this.preferences = preferences;
	}

	[RelayCommand]
	async Task Appearing()
	{
		// do not allow the theme change handler to do it's work if we are defaulting it while the page loads
		loadingPage = true;

		CurrentDarkModeSetting = SiteSettings.DarkMode;
		AppVersionInfo = SiteSettings.AppVersion.ToString();

		ShowDeviceTokenSection = false;
		ShowGetNewTokenButton = false;


		// The role lookup is awaited while loadingPage is still true. Matching lowercases the
		// name, so "ManualDraftAdmin" and "manualdraftadmin" both count.
		var roles = await calmedorWebService.GetMembershipRolesForUser(SiteSettings.SessionID);
		foreach (var role in roles)
		{
			if (role.RoleName.ToLower() == "manualdraftadmin")
			{
				ShowAdminMenuItem = true;
			}
		}

		// restore the flag now the page is loaded
		loadingPage = false;
	}


	[RelayCommand]
	public async Task LogoutAsync()
	{
		var apiModel = new LogoutInputModel(SiteSettings.SessionID);
		var returnObject = await calmedorWebService.Logout(apiModel);

		// Login state is cleared and navigation happens only when the service reports success.
		// Otherwise the user stays on this page.
		if (returnObject.Status == true)
		{
			SiteSettings.IsLoggedIn = false;
			SiteSettings.SiteUserID = 0; // reset the user ID to 0 on logout
			// The leading "//" makes this an absolute Shell route to the loading page.
			await Shell.Current.GoToAsync($"//{nameof(LoadingPage)}");
		}
		else
		{
			// display error ... but we really dont care if logout fails or not
		}
	}

	[RelayCommand]
	public async Task ShowTermsAsync()
	{
		var src = "https://portal.example/cms/public/trust/terms-and-conditions/?device=mobile";
		// Each open builds a new popup and view model. Awaiting PopupClosedTask keeps the command
		// running until the user closes the popup.
		var browserWrapperPopup = new BrowserWrapperPopupViewModel(calmedorWebService);
		var modalPage = new BrowserWrapperPopup(browserWrapperPopup, "CALMEDOR", src, 1);
		await MopupService.Instance.PushAsync(modalPage, true);
		await modalPage.PopupClosedTask;
	}

	[RelayCommand]
	public async Task ShowPrivacyAsync()
	{
		var src = "https://portal.example/cms/public/trust/privacy-policy/?device=mobile";
		var browserWrapperPopup = new BrowserWrapperPopupViewModel(calmedorWebService);
		var modalPage = new BrowserWrapperPopup(browserWrapperPopup, "CALMEDOR", src, 1);
		await MopupService.Instance.PushAsync(modalPage, true);
		await modalPage.PopupClosedTask;
	}


	[RelayCommand]
	public async Task ShowResponsiblePlayAsync()
	{
		var src = "https://portal.example/cms/public/trust/responsible-play/?device=mobile";
		var browserWrapperPopup = new BrowserWrapperPopupViewModel(calmedorWebService);
		var modalPage = new BrowserWrapperPopup(browserWrapperPopup, "CALMEDOR", src, 1);
		await MopupService.Instance.PushAsync(modalPage, true);
		await modalPage.PopupClosedTask;
	}


	[RelayCommand]
	public async Task AdminAsync()
	{
		var route = "adminmenupage";
		await Shell.Current.GoToAsync($"{route}");
	}

	[RelayCommand]
	public async Task ChangeLightDarkModeAsync()
	{
		// Skips the toggle raised when Appearing assigns CurrentDarkModeSetting.
		if (loadingPage == true) { return; }

		// Flips from SiteSettings.DarkMode, not the bound property. It applies the theme, updates
		// the in-memory setting and saves it under the key "DarkMode".
		if (SiteSettings.DarkMode == true)
		{
			Application.Current.UserAppTheme = AppTheme.Light;
			SiteSettings.DarkMode = false;
			preferences.Set(nameof(SiteSettings.DarkMode), false);
		}
		else
		{
			Application.Current.UserAppTheme = AppTheme.Dark;
			SiteSettings.DarkMode = true;
			preferences.Set(nameof(SiteSettings.DarkMode), true);
		}
	}

	private async Task SetupDeviceTokenSection()
	{
		string infoResult;

		string token = String.Empty;

		try
		{
			// A failure in either the validity check or the token fetch ends up in the catch. The
			// error is shown as text instead of being rethrown.
			await CrossFirebaseCloudMessaging.Current.CheckIfValidAsync();
			token = await CrossFirebaseCloudMessaging.Current.GetTokenAsync();
			System.Console.WriteLine("FCM Token: " + token);

			infoResult = "FCM Token: " + token;
		}
		catch (Exception ex)
		{
			System.Console.WriteLine("FCM Initialization Error: " + ex.Message);
			infoResult = $"FCM Token: Error getting token ... {ex.Message}";
		}

		DeviceTokenInfo = infoResult;
	}

	/// <summary>
	/// Clears only the local token and the status text. It makes no Firebase call.
	/// </summary>
	public async Task ResetTokenAsync()
	{
		token = string.Empty;
		DeviceTokenInfo = $"Resetting token ... ";
	}

	[RelayCommand]
	public async Task ResetFCMToken()
	{
		await ResetTokenAsync();
	}

	[RelayCommand]
	public async Task GetNewToken()
	{
		// The token is cleared first, so a failed fetch leaves it empty.
		token = string.Empty;
		DeviceTokenInfo = $"Getting new token ... ";

		try
		{
			await CrossFirebaseCloudMessaging.Current.CheckIfValidAsync();
			token = await CrossFirebaseCloudMessaging.Current.GetTokenAsync();
			// SiteSettings is updated only after a successful fetch.
			SiteSettings.FCMDeviceToken = token;

			DeviceTokenInfo = $"New FCM Token: {token}";

			if (token != tokenOnPageLoad)
			{
				await Application.Current.Windows[0].Page.DisplayAlert("Success", "Push notifications token successful updated. Please restart the app.", "OK");
			}
		}
		catch (Exception)
		{
			// Any exception produces the same retry message, and its details are dropped.
			DeviceTokenInfo = $"Token not available yet. Please wait a few seconds and try again.";
		}
	}


}
