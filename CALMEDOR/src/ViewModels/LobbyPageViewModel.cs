/*
 * Backs the lobby screen: the Appearing command resets the balance text, then Refresh loads the
 * user's balance and the league categories from the web service while IsBusy is raised. The other
 * commands move the user through Shell routes to funds, chat, rules and contest pages. The contest
 * route is picked from a category's ID and playoff league ID. SiteSettings supplies the session ID
 * and holds playoff join settings across navigation.
 */
using System;
using System.Threading.Tasks;
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using CALMEDOR.Communications;
using CALMEDOR.Services;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;

namespace CALMEDOR.ViewModels;

[ObservableObject]
public partial class LobbyPageViewModel : BaseViewModel
{
    private readonly IFFPCWebService calmedorWebService;
    [ObservableProperty] private bool isBusy;
    [ObservableProperty] private string accountBalance;
    [ObservableProperty] private ObservableRangeCollection<CALMEDORLeagueTypeCategory> leagueTypeCategories = new();

    public LobbyPageViewModel(IFFPCWebService calmedorWebService)
    {
        this.calmedorWebService = calmedorWebService;
    }

    [RelayCommand]
    private async Task Appearing()
    {
        AccountBalance = "$0.00";
        // The placeholder stays visible until the balance call returns.
        await Refresh();
    }

    private async Task Refresh()
    {
        IsBusy = true;
        try
        {

        var accountBalanceInputModel = new AddFundsInputModel(SiteSettings.SessionID);
        var accountBalanceResponseModel = await calmedorWebService.GetUserAccountBalance(accountBalanceInputModel);
        // Data is turned to text and parsed, then shown with no decimals; for example 1234.4
        // becomes $1,234 under an en-US culture.
        if (decimal.TryParse(accountBalanceResponseModel.Data.ToString(), out decimal accountBalanceDecimal))
        {
            AccountBalance = accountBalanceDecimal.ToString("C0");
        }
        else
        {
            // Unparseable data falls back to a whole-dollar zero, unlike the "$0.00" placeholder.
            AccountBalance = "$0";
        }

        var categories = await calmedorWebService.GetLeagueCategories();
        // ReplaceRange refills the existing collection, so bindings keep the same instance.
        LeagueTypeCategories.ReplaceRange(categories);
        }
        finally
        {
            // IsBusy is cleared even when a service call throws; the exception still leaves
            // Refresh.
            IsBusy = false;
        }
    }

    [RelayCommand]
    private async Task AddFunds()
    {
        await Shell.Current.GoToAsync("addfundspage");
    }

    [RelayCommand]
    private async Task ShowLeagueCategoryInfo(CALMEDORLeagueTypeCategory category)
    {
        string targetUrl = category.RulesPageUrl;
        // The category's rules URL is passed to the info page as the TargetUrl query value.
        string nextPage = "leaguecategoryinfopage?TargetUrl=" + targetUrl;
        await Shell.Current.GoToAsync(nextPage);
    }

    [RelayCommand]
    private async Task OpenContestLobby(CALMEDORLeagueTypeCategory category)
    {
        try
        {
            // IDs 100 and 101 go to fixed pages before any playoff check.
            switch (category.CALMEDORLeagueTypeCategoryID)
            {
                case 100:
                    //dynasty for sale
                    await Shell.Current.GoToAsync("dynastyforsalepage");
                    return;
                case 101:
                    //let us go and create a league
                    await Shell.Current.GoToAsync("playeronecreateleaguepage");
                    return;
            }

            // A zero playoff league ID means a regular category, listed by ID and title.
            if (category.PlayoffsContestLeagueID == 0)
            {
                string strCALMEDORLeagueTypeCategoryId = category.CALMEDORLeagueTypeCategoryID.ToString();
                string strCategoryTitle = category.Title;
                string nextPage = $"lobbyleaguespage?CALMEDORLeagueTypeCategoryID={strCALMEDORLeagueTypeCategoryId}&CategoryTitle={strCategoryTitle}";
                await Shell.Current.GoToAsync(nextPage);
                return;
            }

            // Playoff categories hand their data over through SiteSettings, set before navigating
            // rather than sent in the route.
            SiteSettings.CurrentPlayoffChallengeContestJoinSettings =
                new PlayoffChallengeContestJoinSettings(category);
            string nextPagePlayoff = "joinplayoffchallengecontestpage";
            await Shell.Current.GoToAsync(nextPagePlayoff);
        }
        catch (Exception)
        {
        }
    }

    [RelayCommand]
    private async Task OpenLobbyChat()
    {
        await Shell.Current.GoToAsync("lobbychatpage");
    }
}
