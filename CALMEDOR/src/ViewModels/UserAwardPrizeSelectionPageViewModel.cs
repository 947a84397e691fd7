/*
 * Drives a page where the user picks one prize per award and redeems them all at once. When the
 * page appears, it fetches the award list for the current session from the web service and stamps
 * each prize with its parent award's ID. Selecting a prize clears the other selections under the
 * same award. Redeeming walks the awards in order, encodes each chosen pair into one string, and
 * sends it only when every award has exactly one prize.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;

namespace CALMEDOR.ViewModels;

[INotifyPropertyChanged]
public partial class UserAwardPrizeSelectionPageViewModel : BaseViewModel
{
    private readonly IFFPCWebService calmedorWebService;

    /// <summary>
    /// Set by AppearingAsync and null until a load succeeds, which RedeemPrizes checks for.
    /// </summary>
    [ObservableProperty]
    private PrizeConfirmationVM userAwardsVM;

    public UserAwardPrizeSelectionPageViewModel(IFFPCWebService calmedorWebService)
    {
        this.calmedorWebService = calmedorWebService;
    }

    [RelayCommand]
    private async Task AppearingAsync()
    {
        try
        {
            UserAwardsVM = await calmedorWebService.GetUserPrizeOptionsVM(new UserPrizeOptionsInputModel(SiteSettings.SessionID));
            foreach (LeaguePrizeOptionUserAward award in UserAwardsVM.Awards)
            {
                foreach (LeaguePrizeOptionPrize prize in award.PrizeOption.PrizeOptions)
                {
                    // Copies the parent ID down to each prize, so SelectPrizeOption can find a
                    // prize's award from the prize alone.
                    prize.LeaguePrizeOptionUserAwardID = award.LeaguePrizeOptionUserAwardID;
                }
            }
        }
        catch (Exception)
        {
            // On failure UserAwardsVM keeps its previous value.
            await Microsoft.Maui.Controls.Application.Current.Windows[0].Page.DisplayAlert("Prize options unavailable", "Your prize options could not be loaded. Please try again later.", "OK");
        }
    }

    [RelayCommand]
    private async Task Back()
    {
        // ".." pops back one page in the Shell navigation stack.
        await Shell.Current.GoToAsync("..");
    }

    [RelayCommand]
    private async Task SelectPrizeOption(LeaguePrizeOptionPrize prizeChosen)
    {
        try
        {
            // Acts only on a prize whose SelectedPrize is already true, so clearing a selection
            // changes nothing else.
            if (prizeChosen == null || !prizeChosen.SelectedPrize)
            {
                return;
            }

            // Matches on the ID stamped in AppearingAsync; if no award matches, nothing is
            // cleared.
            LeaguePrizeOptionUserAward? selectedAward = UserAwardsVM.Awards.Find(a => a.LeaguePrizeOptionUserAwardID == prizeChosen.LeaguePrizeOptionUserAwardID);
            if (selectedAward != null)
            {
                int selectedPrizeCount = selectedAward.PrizeOption.PrizeOptions.FindAll(p => p.SelectedPrize).Count;
                // Unselect all other prizes
                foreach (LeaguePrizeOptionPrize prizeOption in selectedAward.PrizeOption.PrizeOptions)
                {
                    // Compares by prize ID, so the chosen prize keeps its selection and every
                    // other prize under the same award is set to false.
                    if (prizeOption.LeaguePrizeOptionPrizeID != prizeChosen.LeaguePrizeOptionPrizeID)
                    {
                        if (prizeOption.SelectedPrize)
                        {
                            prizeOption.SelectedPrize = false;
                        }
                    }
                }
            }
        }
        catch (Exception)
        {
        }
    }

    [RelayCommand]
    private async Task RedeemPrizes()
    {
        string par_AwardsWithSelectedPrizes = string.Empty;

        // Counts the pairs appended so far, and also decides whether a ':' separator goes before
        // the next pair.
        int realAwardCredits = 0;
        string awardsNeedingPrizesMessage = string.Empty;
        // No list has been loaded, so there is nothing to redeem.
        if (UserAwardsVM?.Awards == null)
        {
            return;
        }
        foreach (LeaguePrizeOptionUserAward userAward in UserAwardsVM.Awards)
        {
            int prizeSelectedCount = userAward.PrizeOption.PrizeOptions.FindAll(p => p.SelectedPrize).Count;
            // The loop stops at the first award with no selection and keeps its description for
            // the alert.
            if (prizeSelectedCount == 0)
            {
                awardsNeedingPrizesMessage = userAward.AwardDescription;
                break;
            }
            // More than one selection also stops the loop, but it sets no description.
            if (prizeSelectedCount > 1)
            {
                break;
            }

            LeaguePrizeOptionPrize selectedPrize = userAward.PrizeOption.PrizeOptions.Find(p => p.SelectedPrize);

            //Build the API string to identify the UserAward being redeemed and the Prize
            //being selected, as a concatenation of the UserAwardID and the SelectedAwardID.
            //For redemption of multiple awards, they are separated by ':'.
            string awardsWithSelectedPrizesID = userAward.LeaguePrizeOptionUserAwardID.ToString() + "_" + selectedPrize.LeaguePrizeOptionPrizeID.ToString();
            // Example: award 7 with prize 3, then award 9 with prize 12, gives "7_3:9_12".
            if (realAwardCredits > 0)
            {
                par_AwardsWithSelectedPrizes = par_AwardsWithSelectedPrizes + ":";
            }
            par_AwardsWithSelectedPrizes = par_AwardsWithSelectedPrizes + awardsWithSelectedPrizesID;
            ++realAwardCredits;
        }

        // Any early break leaves the count below the number of awards. An empty award list passes
        // with a count of 0 and sends an empty string.
        if (realAwardCredits != UserAwardsVM.Awards.Count)
        {
            await Microsoft.Maui.Controls.Application.Current.Windows[0].Page.DisplayAlert("Prize not chosen", "You must select a prize for every award. Prize not selected for " + awardsNeedingPrizesMessage + ".", "OK");
        }
        else
        {
            var inpAward = new RedeemPrizesInputModel(SiteSettings.SessionID, par_AwardsWithSelectedPrizes);
            var awardResponse = await calmedorWebService.RedeemPrizes(inpAward);
            // The page goes back only on success; on failure it stays on this page and shows the
            // server's message.
            if (awardResponse.Status)
            {
                await Microsoft.Maui.Controls.Application.Current.Windows[0].Page.DisplayAlert("Success", awardResponse.Message, "OK");
                await Shell.Current.GoToAsync("..");
            }
            else
            {
                await Microsoft.Maui.Controls.Application.Current.Windows[0].Page.DisplayAlert("Prizes could not be redeemed", awardResponse.Message, "OK");
            }
        }
    }
}
