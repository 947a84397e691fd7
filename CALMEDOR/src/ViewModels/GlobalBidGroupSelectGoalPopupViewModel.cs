/*
 * Records which of three one-letter goal codes the user picked in a popup, then closes it. Each
 * command writes its code ("X", "A" or "D") to GoalSelected before awaiting MopupService's
 * PopAsync. The value is therefore already set by the time the popup is removed, so code that
 * reads GoalSelected after the pop sees the last choice.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using Mopups.Services;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;

namespace CALMEDOR.ViewModels
{
    [INotifyPropertyChanged]
    public partial class GlobalBidGroupSelectGoalPopupViewModel : BaseViewModel
    {
        #region Injectables
        private readonly IFFPCWebService calmedorWebService;
        #endregion

        #region Partial Properties
        /// <summary>
        /// Starts as "X", the same value Close writes, so reading it before any command runs gives
        /// the same result as a Close.
        /// </summary>
        [ObservableProperty]        
        string goalSelected = "X";

        #endregion

        #region Constructor(s)
        public GlobalBidGroupSelectGoalPopupViewModel(IFFPCWebService calmedorWebService)
        {
            this.calmedorWebService = calmedorWebService;
        }
        #endregion

        #region Relay Commands
        [RelayCommand]
        async Task Close()
        {
			this.GoalSelected = "X";
			await MopupService.Instance.PopAsync(true);
        }

        [RelayCommand]
        async Task CreateGlobalBidGroupTargetingAddPlayer()
        {
            this.GoalSelected = "A";
            await MopupService.Instance.PopAsync(true);
        }

        [RelayCommand]
        async Task CreateGlobalBidGroupTargetingDropPlayer()
        {
            this.GoalSelected = "D";
            await MopupService.Instance.PopAsync(true);
        }
        #endregion
    }
}
