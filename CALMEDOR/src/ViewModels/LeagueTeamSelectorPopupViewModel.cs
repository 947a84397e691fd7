/*
 * Backs a popup that lists teams for selection. When it appears, it fetches league details for the
 * current session and league ID from the web service, optionally removes the user's own team, and
 * publishes the result as Teams. Tapping a team records its ID in SelectedTeamID, clears the hide
 * flag and closes the popup. Close clears the flag and closes without selecting.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System.Collections.ObjectModel;
using CALMEDOR.Communications;
using Mopups.Services;

namespace CALMEDOR.ViewModels
{
    [INotifyPropertyChanged]
    public partial class LeagueTeamSelectorPopupViewModel : BaseViewModel
    {
        private readonly IFFPCWebService calmedorWebService;

        [ObservableProperty]
        int selectedTeamID;

        [ObservableProperty]
        ObservableCollection<LeagueDetailsVMForMobileTeamInfo> teams = new ObservableCollection<LeagueDetailsVMForMobileTeamInfo>();

        public LeagueTeamSelectorPopupViewModel(IFFPCWebService calmedorWebService)
        {
            this.calmedorWebService = calmedorWebService;
        }

        [RelayCommand]
        async Task AppearingAsync()
        {
            try
            {
                // Any exception from the fetch is caught and ignored, so Teams keeps its previous
                // contents.
                await Refresh();
            }
            catch (Exception)
            {
            }
        }

        async Task Refresh()
        {
            var results = await calmedorWebService.GetLeagueDetailsVMForMobile(
                new LeagueDetailsInputModel(SiteSettings.SessionID, SiteSettings.LTUID));

            // Remove the current team ID from the list of teams to select from
            if (SiteSettings.HideUsersTeamInPopup == true)
            {
                // Filtering happens on the fetched list before it is wrapped, so the removed team
                // never reaches the bound collection.
                results.Teams.RemoveAll(t => t.TeamID == SiteSettings.TeamID);
            }

            // Assigning a new collection raises a property change, so bound views see the whole
            // refreshed list.
            Teams = new ObservableCollection<LeagueDetailsVMForMobileTeamInfo>(results.Teams);
        }

        [RelayCommand]
        async Task TeamTapped(object args)
        {
            var value = args as LeagueDetailsVMForMobileTeamInfo;

            // The ID is stored before the popup is popped, so it is already set once the popup
            // closes.
            SelectedTeamID = value.TeamID;

            // Reset so our team is displayed again next time
            SiteSettings.HideUsersTeamInPopup = false;

            await MopupService.Instance.PopAsync(true);
        }

        [RelayCommand]
        async Task Close()
        {
            SiteSettings.HideUsersTeamInPopup = false;
            await MopupService.Instance.PopAsync(true);
        }
    }
}
