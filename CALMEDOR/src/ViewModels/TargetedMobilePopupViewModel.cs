/*
 * Backs a Mopups popup that shows one targeted campaign, held in MobilePopupToDisplay, from the
 * user's list in TargetedMobilePopupCampaignsForUser. When the popup appears, it sends one update
 * to the web service for each campaign in that list. When the user taps the campaign, it picks a
 * navigation target from the campaign's fields, and most branches close the popup before
 * navigating with Shell. Both commands read MobilePopupToDisplay without a null check, so the
 * caller must set it first.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.Pages;
using Mopups.Pages;
using Mopups.Services;

namespace CALMEDOR.ViewModels;

[INotifyPropertyChanged]
public partial class TargetedMobilePopupViewModel : BaseViewModel
{
    readonly IFFPCWebService calmedorWebService;

    [ObservableProperty]
    TargetedMobilePopupCampaign? mobilePopupToDisplay;

    /// <summary>
    /// The caller fills this list; Appearing sends one awaited update per entry, in list order.
    /// </summary>
    public List<TargetedMobilePopupCampaign> TargetedMobilePopupCampaignsForUser = new List<TargetedMobilePopupCampaign>();

    public TargetedMobilePopupViewModel(IFFPCWebService calmedorWebService)
    {
        this.calmedorWebService = calmedorWebService;
    }

    [RelayCommand]
	async Task Appearing()
    {
        foreach (TargetedMobilePopupCampaign campaign in TargetedMobilePopupCampaignsForUser)
        {
            TargetedMobilePopupCampaignInputModel updateInputModel = new TargetedMobilePopupCampaignInputModel(SiteSettings.SessionID, campaign.TargetedMobilePopupCampaignID);
            
            // For example, with list IDs 5 and 7 while 7 is shown, 7 is sent as seen with
            // prioritized ID 0, and 5 is sent as not seen with prioritized ID 7.
            if (campaign.TargetedMobilePopupCampaignID == MobilePopupToDisplay.TargetedMobilePopupCampaignID)
            {
                updateInputModel.SeenByUser = true;
                updateInputModel.PrioritizedTargetedMobilePopupCampaignID = 0;
            }
            else
            {
                updateInputModel.SeenByUser = false;
                updateInputModel.PrioritizedTargetedMobilePopupCampaignID = MobilePopupToDisplay.TargetedMobilePopupCampaignID;
            }

            await calmedorWebService.MarkTargetedMobilePopupCampaignAsSeen(updateInputModel);
        }
    }

    [RelayCommand]
	async Task Close()
    {
        await MopupService.Instance.PopAsync(true);   
    }

    [RelayCommand]
    async Task ItemClickAction()
    {
        string url;

        // This flag takes precedence over OnClickActionID; the return skips the switch entirely.
        if (MobilePopupToDisplay.OpenPlayoffChallengeJoinPage == true)
        {
            await MopupService.Instance.PopAsync(true);   
            SiteSettings.CurrentPlayoffChallengeContestJoinSettings = new PlayoffChallengeContestJoinSettings(MobilePopupToDisplay.PlayoffChallengeLeagueID);   
            
            url = $"joinplayoffchallengecontestpage";
            await Shell.Current.GoToAsync(url);
            return;
        }

        switch (MobilePopupToDisplay.OnClickActionID)
        {
            case 1: // Go to category type
                int leagueTypeCategoryIDToOpen = 0;
                // A failed parse leaves 0, so an empty or non-numeric parameter falls back to the
                // lobby root; "12" goes to lobbyleaguespage with category ID 12.
                int.TryParse(MobilePopupToDisplay.OnClickActionParameter1, out leagueTypeCategoryIDToOpen);

                if (leagueTypeCategoryIDToOpen == 0)
                {
                    await MopupService.Instance.PopAsync(true);   
                    await Shell.Current.GoToAsync("//LobbyPage");
                }
                else
                {
                    await MopupService.Instance.PopAsync(true);   
                    url = $"lobbyleaguespage?CALMEDORLeagueTypeCategoryID={leagueTypeCategoryIDToOpen}";
                    await Shell.Current.GoToAsync(url);
                }
                break;
            case 2: // Join League
                leagueTypeCategoryIDToOpen = 0;
                // Parameter1 is read here as a league ID, and 0 or an unparseable value shows an
                // alert while the popup stays open.
                int.TryParse(MobilePopupToDisplay.OnClickActionParameter1, out leagueTypeCategoryIDToOpen);

                if (leagueTypeCategoryIDToOpen == 0)
                {
                    string text = "Sorry, this league is no longer available to join.";
                    // The alert goes through the first window's page because the popup has not
                    // been popped in this branch.
                    Page mainPage = Application.Current.Windows[0].Page;
                    await mainPage.DisplayAlert("Join League", text, "Ok");
                }
                else
                {
                    await MopupService.Instance.PopAsync(true);   
                    url = $"joinleaguepage?LeagueID={leagueTypeCategoryIDToOpen}";
                    await Shell.Current.GoToAsync(url);
                }
                break;
            case 3: // Open Screen
                string screenToOpen = MobilePopupToDisplay.OnClickActionParameter1;

                // A null or empty screen name does nothing, and the popup stays open.
                if (string.IsNullOrEmpty(screenToOpen) == false)
                {
                    await MopupService.Instance.PopAsync(true);   

                    if (screenToOpen.ToLower() == "dynastyforsalepage")
                    {
                        await Shell.Current.GoToAsync("dynastyforsalepage");
                    }
                    else
                    {
                        // Both branches navigate to a lowercased route, so "ProfilePage" becomes
                        // "profilepage".
                        await Shell.Current.GoToAsync(screenToOpen.ToLower());
                    }
                }
                break;
            case 4: // Open URL in CALMEDOR Webview
                await MopupService.Instance.PopAsync(true);  

                BrowserWrapperPopupViewModel vm = new BrowserWrapperPopupViewModel(calmedorWebService);
                BrowserWrapperPopup modalPage = new BrowserWrapperPopup(vm, "CALMEDOR", MobilePopupToDisplay.OnClickActionParameter1, 1);
                
                await MopupService.Instance.PushAsync(modalPage, true);

                // Awaiting this keeps the command running until the browser popup closes.
                await modalPage.PopupClosedTask;
                break;
            // Any other action ID leaves the popup open and does nothing.
            default:
                break;
        }
    }
}
