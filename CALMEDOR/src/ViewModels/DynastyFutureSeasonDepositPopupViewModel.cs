/*
 * View model for a popup that says a deposit is required before the team can trade away its
 * first-round pick for future seasons. It compares the account balance with the deposit amount and
 * lets the user pay, add funds or close. The Appearing command reads FutureSeasonDepositInfo with
 * no null check, so that property must be set before it runs. Each closing path writes a code to
 * PopupAction before popping the popup.
 */
using System;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.Pages;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;
using Mopups.Services;
using Microsoft.Maui.Controls.Shapes;
using System.ComponentModel;

namespace CALMEDOR.ViewModels
{
    [INotifyPropertyChanged]
    public partial class DynastyFutureSeasonDepositPopupViewModel : BaseViewModel
    {
        [ObservableProperty]
        private DynastyDepositStatus futureSeasonDepositInfo;

        private readonly IFFPCWebService calmedorWebService;

        [ObservableProperty]
        private string depositRequiredMessage = string.Empty;

        [ObservableProperty]
        private bool insufficientFunds;

        [ObservableProperty]
        private bool fundsAvailable;

        [ObservableProperty]
        private string popupAction = string.Empty;

        public DynastyFutureSeasonDepositPopupViewModel(IFFPCWebService calmedorWebService)
        {
            this.calmedorWebService = calmedorWebService;
        }


        [RelayCommand]
        private async Task Appearing()
        {
            // Both flags come from the same comparison and are always opposites. For example, a
            // balance of 50 against a deposit of 100 sets InsufficientFunds true and
            // FundsAvailable false, while equal amounts count as available.
            InsufficientFunds = FutureSeasonDepositInfo.AccountBalance < (decimal)FutureSeasonDepositInfo.DepositAmount;
            FundsAvailable = FutureSeasonDepositInfo.AccountBalance >= (decimal)FutureSeasonDepositInfo.DepositAmount;

            // The "C0" format shows currency in the current culture with no decimals, so 100
            // appears as $100 under en-US.
            DepositRequiredMessage = $"You are required to pay a deposit before you can trade away your first round pick for future seasons. The deposit amount for your team, {FutureSeasonDepositInfo.TeamName}, in {FutureSeasonDepositInfo.LeagueName} is {FutureSeasonDepositInfo.DepositAmount.ToString("C0")} for season {FutureSeasonDepositInfo.Season.ToString()}.";
        }

        [RelayCommand]
        private async Task Close()
        {
            // The code "0" marks a plain close, "1" marks a paid deposit and "2" marks a request
            // to add funds.
            PopupAction = "0";
            await MopupService.Instance.PopAsync(true);
        }

        [RelayCommand]
        private async Task PayDeposit()
        {
            try
            {
                // The request carries only the session and LTUID values from SiteSettings, not any
                // field of FutureSeasonDepositInfo.
                PayDynastyFutureSeasonDepositInputModel inputModel = new PayDynastyFutureSeasonDepositInputModel(SiteSettings.SessionID, SiteSettings.LTUID);
                var result = await calmedorWebService.PayDynastyFutureSeasonDeposit(inputModel);

                // Only a ResultCode of 1 closes the popup. Any other code, or a thrown exception,
                // shows an alert and leaves the popup open with PopupAction unchanged.
                if (result.ResultCode == 1)
                {
                    await Microsoft.Maui.Controls.Application.Current.Windows[0].Page.DisplayAlert("Deposit Successful", result.Message, "OK");
                    PopupAction = "1";
                    await MopupService.Instance.PopAsync(true);
                }
                else
                {
                    await Microsoft.Maui.Controls.Application.Current.Windows[0].Page.DisplayAlert("Deposit Failed", result.Message, "OK");
                }
            }
            catch (Exception ex)
            {
                await Microsoft.Maui.Controls.Application.Current.Windows[0].Page.DisplayAlert("Deposit Failed", ex.Message, "OK");
            }
        }

        [RelayCommand]
        private async Task AddFunds()
        {
            PopupAction = "2";
            await MopupService.Instance.PopAsync(true);
        }

    }
}
