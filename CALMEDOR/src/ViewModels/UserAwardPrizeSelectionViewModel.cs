/*
 * Drives a page where the user picks one prize for each award they hold and then redeems all picks
 * in one request. On appearing, it loads the awards and their prize options from the web API
 * service. It also stamps each prize with its parent award's ID, so a selected prize can be traced
 * back to its award. Selecting a prize deselects the other prizes under the same award. Redeeming
 * checks that each award has exactly one selected prize, joins the picks into one string and sends
 * it with the session ID.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CALMEDOR.Services;
using CALMEDOR.Shared.Models;
using MvvmHelpers;
using MvvmHelpers.Commands;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.ViewModels
{
    public class UserAwardPrizeSelectionViewModel : ViewModelBase
    {
        #region Public Properties / Commands

        /// <summary>
        /// Set only by Appearing; SelectPrizeOption and RedeemPrizes both read its Awards and
        /// expect it to be loaded first.
        /// </summary>
        private PrizeConfirmationVM userAwardsVM;
        public PrizeConfirmationVM UserAwardsVM
        {
            get => userAwardsVM;
            set
            {
                SetProperty(ref userAwardsVM, value);
            }
        }

        public AsyncCommand PageAppearingCommand { get; }
        public AsyncCommand BackCommand { get; }
        /// <summary>
        /// Receives a single prize option and acts only when that prize's SelectedPrize is already
        /// true.
        /// </summary>
        public AsyncCommand<LeaguePrizeOptionPrize> SelectPrizeOptionCommand { get; }
        public AsyncCommand RedeemPrizesCommand { get; }

        #endregion

        #region Public Constructors

        public UserAwardPrizeSelectionViewModel()
        {
            Title = "User Award Prize Selection";

            PageAppearingCommand = new AsyncCommand(Appearing);
            BackCommand = new AsyncCommand(Back);
            SelectPrizeOptionCommand = new AsyncCommand<LeaguePrizeOptionPrize>(SelectPrizeOption);
            RedeemPrizesCommand = new AsyncCommand(RedeemPrizes);
        }

        #endregion

        #region Private Methods

        private async Task Appearing()
        {
            // The whole view model is replaced on every appearance, so earlier selections give way
            // to whatever the service returns.
            UserAwardsVM = await CALMEDORWebAPIService.GetUserPrizeOptionsVM(new UserPrizeOptionsInputModel(App.sessionID));

            foreach (LeaguePrizeOptionUserAward item in UserAwardsVM.Awards)
            {
                // SelectPrizeOption receives only the prize, so copying the award ID onto each
                // prize is how it finds the award that owns it.
                foreach (LeaguePrizeOptionPrize prize in item.PrizeOption.PrizeOptions)
                {
                    prize.LeaguePrizeOptionUserAwardID = item.LeaguePrizeOptionUserAwardID;
                }
            }
        }

        private async Task Back()
        {
            await Shell.Current.GoToAsync("..");
        }

        private async Task SelectPrizeOption(LeaguePrizeOptionPrize prizeChosen)
        {
            try
            {
                // A null prize, or one that is not selected, needs no action; deselecting a prize
                // leaves its siblings untouched.
                if (prizeChosen == null)
                {
                    return;
                }

                if (!prizeChosen.SelectedPrize)
                {
                    return;
                }

                // Finds the owning award through the ID stamped during Appearing; if no award
                // matches, nothing is cleared.
                LeaguePrizeOptionUserAward pouaChosen = UserAwardsVM.Awards.Where(a => a.LeaguePrizeOptionUserAwardID == prizeChosen.LeaguePrizeOptionUserAwardID).FirstOrDefault();
                if (pouaChosen != null)
                {
                    foreach (LeaguePrizeOptionPrize prize in pouaChosen.PrizeOption.PrizeOptions)
                    {
                        // Every other prize of the same award is turned off: if A was selected and
                        // B is now picked, only B stays selected.
                        if (prize.LeaguePrizeOptionPrizeID != prizeChosen.LeaguePrizeOptionPrizeID)
                        {
                            if (prize.SelectedPrize)
                            {
                                prize.SelectedPrize = false;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        private async Task RedeemPrizes()
        {
            // prizesChosen collects one "awardID_prizeID" entry per award, joined by colons;
            // awards 12 and 13 with prizes 40 and 41 give "12_40:13_41".
            string prizesChosen = string.Empty;
            int prizesChosenCount = 0;
            string missingPrizeDescription = string.Empty;

            foreach (LeaguePrizeOptionUserAward item in UserAwardsVM.Awards)
            {
                // Zero selections record the award's description for the alert and stop the loop;
                // more than one selection also stops it.
                int prizesSelectedCount = item.PrizeOption.PrizeOptions.Where(p => p.SelectedPrize == true).Count();

                if (prizesSelectedCount == 0)
                {
                    missingPrizeDescription = item.AwardDescription;
                    break;
                }
                else if (prizesSelectedCount == 1)
                {
                    LeaguePrizeOptionPrize lpop = item.PrizeOption.PrizeOptions.Where(p => p.SelectedPrize == true).FirstOrDefault();
                    string prizeChosen = item.LeaguePrizeOptionUserAwardID.ToString() + "_" + lpop.LeaguePrizeOptionPrizeID.ToString();
                    // The colon is added before each entry except the first, so the string has no
                    // leading or trailing separator.
                    if (prizesChosenCount > 0)
                    {
                        prizesChosen += ":";
                    }
                    prizesChosen += prizeChosen;
                    prizesChosenCount++;
                }
                else
                {
                    break;
                }
            }

            // An award is counted only when it has exactly one selected prize, and the loop stops
            // at the first award that does not. A count below the number of awards therefore means
            // some award lacks a single pick.
            if (prizesChosenCount != UserAwardsVM.Awards.Count)
            {
                await Application.Current.MainPage.DisplayAlert("Prize not chosen", "You must select a prize for every award. Prize not selected for " + missingPrizeDescription + ".", "OK");
                return;
            }

            ResponseModel redeemPrizesResponseModel = await CALMEDORWebAPIService.RedeemPrizes(new RedeemPrizesInputModel(App.sessionID, prizesChosen));

            // On success the page is left by a back navigation; on failure the user stays with
            // their selections as they were.
            if (redeemPrizesResponseModel.Status)
            {
                await Application.Current.MainPage.DisplayAlert("Success", redeemPrizesResponseModel.Message, "OK");
                await Shell.Current.GoToAsync("..");
            }
            else
            {
                await Application.Current.MainPage.DisplayAlert("Prizes could not be redeemed", redeemPrizesResponseModel.Message, "OK");
            }
        }

        #endregion
    }
}
