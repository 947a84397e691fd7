/*
 * Drives a confirmation popup for creating or updating league bid groups for the global bid group
 * held in SiteSettings. Appearing must run first. It caches that group, fetches league counts and
 * warnings from the web service, and fills the heading, button text, count labels and warnings
 * list. CreateUpdateLeagueBidGroups then reads the cached group's LeagueBidGroupsCreated flag to
 * choose between the update and create calls. After that call it closes the popup, shows an alert
 * and navigates to the bid groups landing page. Close and ShowHideWarnings only dismiss the popup
 * or change local display state.
 */
#nullable disable

using CALMEDOR.Communications;
using CALMEDOR.Services;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Mopups.Services;
using Syncfusion.Maui.ListView;
using Microsoft.Maui.Controls;

namespace CALMEDOR.ViewModels
{
    public partial class GlobalBidGroupConfirmCreateUpdatePopupViewModel : ObservableObject
    {
        readonly IFFPCWebService calmedorWebService;
        /// <summary>
        /// Assigned only in Appearing, and CreateUpdateLeagueBidGroups dereferences it, so that
        /// command depends on Appearing having run.
        /// </summary>
        private GlobalBidGroup CurrentGlobalBidGroup;


        [ObservableProperty]
        string popupAction = "cancelled";

        [ObservableProperty]
        string headingText = "Create Bid Groups";

        [ObservableProperty]
        string createUpdateButtonText = "Create";

        [ObservableProperty]
        string fAABLeaguesCountLabel;

        [ObservableProperty]
        string leaguesWithValidBidGroupsCountLabel;

        [ObservableProperty]
        string leaguesWithInvalidBidGroupsCountLabel;

        [ObservableProperty]
        string disabledLeaguesCountLabel;

        [ObservableProperty]
        string showHideWarningsButtonLabel = "Show Warnings";

        [ObservableProperty]
        bool showWarnings;

        [ObservableProperty]
        public ObservableRangeCollection<CreateLeagueBidGroupWarning> warnings = new ObservableRangeCollection<CreateLeagueBidGroupWarning>();

        public GlobalBidGroupConfirmCreateUpdatePopupViewModel(IFFPCWebService calmedorWebService)
        {
            this.calmedorWebService = calmedorWebService;
        }

        [RelayCommand]
        async Task Appearing()
        {           
            CurrentGlobalBidGroup = SiteSettings.CurrentGlobalBidGroup;

            GlobalBidGroupInputModel confirmCreateInput = new GlobalBidGroupInputModel(SiteSettings.SessionID, SiteSettings.CurrentGlobalBidGroup.GlobalBidGroupID);

            CreateLeagueBidGroupsVM confirmCreateLeaguesVM = await calmedorWebService.GetConfirmCreateLeagueBidGroupsVM(confirmCreateInput);


            // Groups already created means the popup offers an update; otherwise it offers a
            // create.
            if (CurrentGlobalBidGroup.LeagueBidGroupsCreated)
            {
                HeadingText = "Update Bid Groups?";
                CreateUpdateButtonText = "Update Bid Groups";
            }
            else
            {
                HeadingText = "Create Bid Groups?";
                CreateUpdateButtonText = "Create Bid Groups";
            }

            // Each label is an HTML fragment in a sans-serif span with the count in strong tags,
            // so 12 FAAB leagues renders as "FAAB Leagues: 12" with the number bold.
            FAABLeaguesCountLabel = "<span style=\"font-family:sans\">FAAB Leagues: <strong>" + confirmCreateLeaguesVM.NumberOfFAABLeagues.ToString() + "</strong></span>";
            LeaguesWithValidBidGroupsCountLabel = "<span style=\"font-family:sans\">Leagues with valid bid groups: <strong>" + confirmCreateLeaguesVM.NumberOfLeaguesWithValidBidGroups.ToString() + "</strong></span>";
            LeaguesWithInvalidBidGroupsCountLabel = "<span style=\"font-family:sans\">Leagues with invalid bid groups: <strong>" + confirmCreateLeaguesVM.NumberOfLeaguesWithInvalidBidGroups.ToString() + "</strong></span>";
            DisabledLeaguesCountLabel = "<span style=\"font-family:sans\">Disabled Leagues: <strong>" + confirmCreateLeaguesVM.NumberOfDisabledLeagues.ToString() + "</strong></span>";

            // Appends the fetched warnings to whatever the collection already holds, with one Add
            // notification for the whole range.
            Warnings.AddRange(confirmCreateLeaguesVM.Warnings, System.Collections.Specialized.NotifyCollectionChangedAction.Add);
        }

        [RelayCommand]
        async Task Close()
        {
            PopupAction = "cancelled";
            await MopupService.Instance.PopAsync(true);
        }

        [RelayCommand]
        async Task CreateUpdateLeagueBidGroups()
        {
            CreateLeagueBidGroupsVM confirmCreateLeaguesVM = new CreateLeagueBidGroupsVM();

            GlobalBidGroupInputModel globalBidGroupInput = new GlobalBidGroupInputModel(SiteSettings.SessionID, SiteSettings.CurrentGlobalBidGroup.GlobalBidGroupID);

            // The same flag that chose the heading, so the service call matches the button text
            // the user saw.
            if (CurrentGlobalBidGroup.LeagueBidGroupsCreated)
            {
                await calmedorWebService.UpdateLeagueBidGroups(globalBidGroupInput);

                // The popup is popped before the alert is awaited, so the navigation below runs
                // only after the user dismisses the alert.
                await MopupService.Instance.PopAsync(true);
                await Application.Current.Windows[0].Page.DisplayAlert("Bid Groups Updated", "League bid groups successfully updated", "OK");
            }
            else
            {
                 await calmedorWebService.CreateLeagueBidGroups(globalBidGroupInput);

                await MopupService.Instance.PopAsync(true);
                await Application.Current.Windows[0].Page.DisplayAlert("Bid Groups Created", "League bid groups successfully created", "OK");
            }

            // The leading double slash makes this an absolute Shell route rooted at MyTeamsPage,
            // with the two nested pages below it.
            var route = $"//MyTeamsPage/setlineuppage/bidgroupslandingpage";
            await Shell.Current.GoToAsync(route);

        }

        [RelayCommand]
        async Task ShowHideWarnings()
        {
            // The label names the action the next tap performs, so it reads "Hide Warnings" while
            // warnings are shown.
            if(ShowWarnings)
            {
                ShowWarnings = false;
                ShowHideWarningsButtonLabel = "Show Warnings";
            }
            else
            {
                ShowWarnings = true;
                ShowHideWarningsButtonLabel = "Hide Warnings";
            }      
        }
    }
}
