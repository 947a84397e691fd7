/*
 * Backs a popup listing NFL teams from the web service, with a synthetic "All NFL Teams" entry
 * placed first. Running the Appearing command loads the list; tapping a team stores its trimmed
 * code in SelectedNFLTeamCode and then closes the popup.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using Mopups.Services;

using Debug = System.Diagnostics.Debug;

namespace CALMEDOR.ViewModels
{
    [INotifyPropertyChanged]
    public partial class NFLTeamSelectorPopupViewModel : BaseViewModel
    {
#region Properties
        private readonly IFFPCWebService calmedorWebService;

        /// <summary>
        /// Stays empty until a team is tapped.
        /// </summary>
        [ObservableProperty]
        string selectedNFLTeamCode = string.Empty;

        [ObservableProperty]
        ObservableCollection<NFLTeam> nFLTeams = new();
#endregion
#region Constructor
        public NFLTeamSelectorPopupViewModel(IFFPCWebService calmedorWebService)
        {
            this.calmedorWebService = calmedorWebService;
        }
#endregion
#region Commands
        [RelayCommand]
        async Task Appearing()
        {
            try
            {
                await Refresh();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Assigns a new collection, so the generated property raises one change notification for
        /// the whole list instead of one per item.
        /// </summary>
        async Task Refresh()
        {
            var foo = (await calmedorWebService.GetNFLTeams()).ToList();
            NFLTeam temp = new("all", "All NFL Teams");
            // Index 0 puts the "All NFL Teams" entry above every fetched team.
            foo.Insert(0, temp);
            NFLTeams = new ObservableCollection<NFLTeam>(foo);
        }

        [RelayCommand]
        async Task TeamTapped(NFLTeam nflTeam)
        {
            // The code is set before the popup closes, so it is already stored when the pop
            // completes.
            SelectedNFLTeamCode = nflTeam.NFLTeamCode.Trim();

            await MopupService.Instance.PopAsync(true); 
        }

        [RelayCommand]
        async Task Close()
        {
            await MopupService.Instance.PopAsync(true);
        }

#endregion
    }
}
