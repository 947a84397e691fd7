/*
 * Code-behind for a lineup editing page that binds a new EditLineupPageViewModel and turns taps
 * and button clicks into calls to that view model's static modal helpers. The constructor creates
 * two tap recognizers and wires one to player details and the other to the help popup. A player
 * tap first records the tapped view model on the page's view model, then opens either the
 * empty-slot modal or the full player information modal. The instructions popup reads the
 * "HasShownLineupEditInstructions" setting and records a setting when first shown, so it opens
 * automatically only until that setting holds "true".
 */
#region Using Directives

using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;

using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.ObjectModel;
using CALMEDOR.ViewModels;
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.Graphics;

using CALMEDOR.Services;
using CALMEDOR.Shared.Models;
using CALMEDOR.Shared.Enums;

using Syncfusion.SfAutoComplete.XForms;
using System.ComponentModel;
using CALMEDOR.Constants;
using CALMEDOR.Custom_Controls;
using CALMEDOR.Shared.Dtos;
using Rg.Plugins.Popup.Services;
using CALMEDOR.ModalPages;

#endregion

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditLineupPage : ContentPage
    {
        // creating these objects has to be done on the UI thread or it hangs on iOS
        TapGestureRecognizer PlayerClickedGestureRecognizer = new TapGestureRecognizer();
        TapGestureRecognizer HelpGestureRecognizer = new TapGestureRecognizer();

        public EditLineupPage()
        {
            // creating these objects has to be done on the UI thread or it hangs on iOS
            PlayerClickedGestureRecognizer = new TapGestureRecognizer();
            // The constructor replaces the instances made by the field initializers, so the Tapped
            // handlers below are attached to these new objects.
            HelpGestureRecognizer = new TapGestureRecognizer();


            InitializeComponent();
            // Set after InitializeComponent; every later cast of BindingContext to
            // EditLineupPageViewModel depends on this assignment.
            BindingContext = new EditLineupPageViewModel();
            PlayerClickedGestureRecognizer.Tapped += (s, e) =>
            {
                // The original sender is forwarded because PlayerTapped finds the tapped view
                // through it and ignores the event arguments.
                PlayerTapped(s, new EventArgs());
            };
            HelpGestureRecognizer.Tapped += (s, e) =>
            {
                ShowInstructionsHelp();
            };

            // Any value other than "true" opens the instructions during construction, before the
            // page has appeared.
            if (EditLineupPageViewModel.Settings["HasShownLineupEditInstructions"] != "true")
            {
                ShowInstructionsHelp();
            }
        }

        protected override void OnAppearing()
        {
            // I thought putting this here would fix the styles not binding early, 
            // but android still has a delay in showing the styles under powered up mode
            // that's why powered up mode is special for this page ;-(
            if (((EditLineupPageViewModel)BindingContext).MyLineup == null)
            {
                // While no lineup is loaded the base appearing logic is skipped; it runs on a
                // later appearance once MyLineup is set.
                return;
            }
            base.OnAppearing();
        }

        public async void PlayerTapped(object sender, EventArgs e)
        {
            // set the ClickedPlayer property to the clicked player
            Frame grid = sender as Frame;
            RosteredPlayerViewModel tempViewModel;

            if (grid == null)
            {
                // A sender that is not a Frame is ignored and ClickedPlayer keeps its previous
                // value.
                return;
            }

            // get the View Model of the clicked player
            tempViewModel = grid.BindingContext as RosteredPlayerViewModel;
            ((EditLineupPageViewModel)BindingContext).ClickedPlayer = tempViewModel;

            // show the information page for free agent
            if (tempViewModel == null || tempViewModel.RosteredPlayer == null)
            {
                // ClickedPlayer has already been assigned, possibly to null. A missing view model,
                // a missing RosteredPlayer, and a PlayerId of null or 0 all count as an empty
                // slot; for example, PlayerId 0 falls to the third branch and opens the same empty
                // modal.
                await EditLineupPageViewModel.ShowEmptyPlayerInformationModal((int)XamarinHelpers.GetNavStackRootPageX());
            }
            else if (tempViewModel.RosteredPlayer.PlayerId == null)
            {
                await EditLineupPageViewModel.ShowEmptyPlayerInformationModal((int)XamarinHelpers.GetNavStackRootPageX());
            }

            else if (tempViewModel.RosteredPlayer.PlayerId == 0)
            {
                await EditLineupPageViewModel.ShowEmptyPlayerInformationModal((int)XamarinHelpers.GetNavStackRootPageX());
            }
            else
            {
                // Only a nonzero PlayerId reaches here; the view model is passed along with true
                // and the root page's X value cast to int.
                await EditLineupPageViewModel.ShowPlayerInformationModal(tempViewModel, true, (int)XamarinHelpers.GetNavStackRootPageX());
            }
        }

        private async void SwapBenchPlayersButtonClicked(object sender, EventArgs e)
        {
            // The reserve modal takes no arguments, so the button's binding context is not read.
            await EditLineupPageViewModel.ShowReserveModal();
        }

        private async void ShowPlayersToSwapClicked(object sender, EventArgs e)
        {
            // marry up the sender to a view model
            Button theButton = sender as Button;
            if (theButton == null)
            {

                // bad data
                await EditLineupPageViewModel.ShowPlayerSwapFailureModal();
                // Both failure paths show the same modal and return before any swap lookup.
                return;
            }

            // The pattern match checks the type and declares theRosteredPlayerViewModel for the
            // call below; a null binding context fails it.
            if (!(theButton.BindingContext is RosteredPlayerViewModel theRosteredPlayerViewModel))
            {
                // bad button data, no bindind context
                await EditLineupPageViewModel.ShowPlayerSwapFailureModal();
                return;
            }

            // call the common function to show player swap options modal
            await EditLineupPageViewModel.GetAvailablePlayerSwapsAndDisplayModal(theRosteredPlayerViewModel);
        }

        private async void SettingsClicked(object sender, EventArgs e)
        {
            // Opens the options page as a templated popup labeled "Edit Lineup" with a scale
            // multiplier of .25.
            await ShowViewTemplatedPopupAsync(
                popupToShow: new Pages_ModalPages_LeagueAndLineupOptionsPage("Edit Lineup"),
                scaleMultiplier: .25);
        }

        private void ShowInstructionsHelp()
        {
            // Also reached from the help tap recognizer, so the instructions can be reopened at
            // any time. Passing this setting constant makes ShowHidePopupWithMessage record that
            // they were seen.
            ShowHidePopupWithMessage("Overview \u300B Full FAAB allowance. Bid any amount. Winning bid gets dropped player (or RosterSpot Reserve).\n\nLineup Editor \u300B You have 3 modes to fill your free roster spot.  In the new FAAB mode, you can practice controlling of your free roster spot or not by adding and dropping.\n\nPowered-up \u300B Player swaps up to the max allowed per week. The TE Premium mode (top right) adds an extra swap.  You can swap a player with anyone that's free to ACTIVE OR RESERVE. Reserved players only score if their injury situation improves by kickoff time Sunday.  Only one player reserved during the study period.\n\nWeekly mode \u300B All players must remain in this week's original lineup positions (QB, RB,RB,WR,WR,WR,TE,Flex).  Players can be swapped with free agents up to the max allowed.\n\nData \u300B NFL roster based on Tankathon.com team records and draft order and current stats, injury situation, and projected fantasy points from FantasyPros.  "
                , showHideSetting: ApplicationSettingsConstants.HashShownLineupEditInstructions);
        }

        private void ShowHidePopupWithMessage(string message, string showHideSetting)
        {
            // Only this constant gets seen-tracking; any other setting name just shows the popup.
            if (showHideSetting == ApplicationSettingsConstants.HashShownLineupEditInstructions)
            {
                if (EditLineupPageViewModel.Settings["HasShownLineupEditInstructions"] == "true")
                {
                    // Already seen: the popup still opens, but the setting is left unchanged.
                    PopupNavigation.Instance.PushAsync(new SimpleMessageModal(message, 16, true));
                    return;
                }

                PopupNavigation.Instance.PushAsync(new SimpleMessageModal(message, 16, true));
                // First showing: "true" is stored under the constant's setting name right after
                // the push, which is not awaited, so the write can happen while the popup is still
                // opening.
                EditLineupPageViewModel.SetOrUpdateApplicationSetting(showHideSetting, "true");
                return;
            }

            // Every branch builds the same SimpleMessageModal with 16 and true.
            PopupNavigation.Instance.PushAsync(new SimpleMessageModal(message, 16, true));
        }

    }

}
