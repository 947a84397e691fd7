/*
 * Shows the signed-in user's unfinished purchases and account balance, and lets the user pay off a
 * purchase from that balance. Appearing calls Refresh, which loads the balance and then the
 * purchase list from the web service using the session ID. Paying first checks the balance, then
 * opens a popup for that purchase, waits for it to close and refreshes only if it reports a
 * completed payment.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;
using Mopups.Services;


namespace CALMEDOR.ViewModels;

[INotifyPropertyChanged]
public partial class IncompletePurchasesPageViewModel : BaseViewModel
{
    #region Private Members
    /// <summary>
    /// Assigned only by the constructor that takes a service.
    /// </summary>
    private readonly IFFPCWebService calmedorWebService;

    [ObservableProperty]
    private decimal accountBalance;

    [ObservableProperty]
    private string accountBalanceDisplay;
    #endregion

    #region Properties
    [ObservableProperty]
    ObservableCollection<IncompletePurchase> incompletePurchases = new ObservableCollection<IncompletePurchase>();
    #endregion

    #region Commands
    [RelayCommand]
    async Task Appearing()
    {
        await Refresh();
    }

    [RelayCommand]
    async Task Back()
    {
        await Shell.Current.GoToAsync("..");
    }

    [RelayCommand]
    async Task PayRemainingBalanceForIncompletePurchase(IncompletePurchase incompletePurchase)
    {
        if (incompletePurchase == null)
        {
            return;
        }

        // check to see if the user has sufficient funds to pay the remaining balance
        if (AccountBalance < incompletePurchase.RemainingBalance && incompletePurchase.RemainingBalance != 0)
        {
            // With a balance of 5.00 and a remaining balance of 12.50 the user is stopped here,
            // and the amount is formatted as currency in the current culture. A remaining balance
            // of zero never reaches this branch.
            string messageText = "You have insufficient funds in your account to pay the remaining balance of " + incompletePurchase.RemainingBalance.ToString("C2") + ". Click your account balance at the top right to top up your account.";
            await Application.Current.Windows[0].Page.DisplayAlert("Insufficient Funds", messageText, "OK");
            return;
        }
        // present the modal to make the payment.
        CompletePurchasePopupViewModel completePurchasePopupViewModel = new CompletePurchasePopupViewModel(calmedorWebService);
        // The popup's view model needs the purchase ID to know which purchase to pay.
        completePurchasePopupViewModel.PurchaseID = incompletePurchase.PurchaseID;
        CALMEDOR.Pages.CompletePurchasePopup modalPage = new CALMEDOR.Pages.CompletePurchasePopup(completePurchasePopupViewModel);
        await (MopupService.Instance).PushAsync(modalPage);

        // Waits until the popup closes. True means the payment went through.
        bool completedPayment = await modalPage.PopupClosedTask;

        if (completedPayment == true)
        {
            await Refresh();
        }
    }

    [RelayCommand]
    async Task AddFunds()
    {
        string navigationPath = "addfundspage";
        await Shell.Current.GoToAsync(navigationPath);
    }
    #endregion

    public IncompletePurchasesPageViewModel()
    {

    }

    public IncompletePurchasesPageViewModel(IFFPCWebService calmedorWebService)
    {
        this.calmedorWebService = calmedorWebService;
    }

    private async Task Refresh()
    {
        // GET ACCOUNT BALANCE
        var response = await calmedorWebService.GetUserAccountBalance(new AddFundsInputModel(SiteSettings.SessionID));

        decimal accountBalanceUnwrapped;

        // If the data can't be parsed, the display shows "$0" but AccountBalance keeps its
        // previous value.
        if (decimal.TryParse(response.Data.ToString(), out accountBalanceUnwrapped))
        {
            AccountBalanceDisplay = accountBalanceUnwrapped.ToString("C2");
            AccountBalance = accountBalanceUnwrapped;
        }
        else
        {
            AccountBalanceDisplay = "$0";
        }

        // GET INCOMPLETE PURCHASES
        var incompletePurchases = await calmedorWebService.GetIncompletePurchasesForUser(new MyTeamsInputModel(SiteSettings.SessionID));

        // Assigning a new collection raises a property change, so the bound list picks up the new
        // items.
        IncompletePurchases = new ObservableCollection<IncompletePurchase>(incompletePurchases);


    }
}
