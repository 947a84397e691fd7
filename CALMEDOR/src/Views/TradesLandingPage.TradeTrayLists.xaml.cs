/*
 * Partial of the trades landing page that keeps four tray collections (players and draft picks for
 * the offering and accepting teams) and reacts to messaging-center messages raised from its view
 * model and from trade popups. A scroll message carries a tray index and scrolls the matching list
 * so its last item sits at the bottom. Trade popups can ask for a player-ID popup built from their
 * bound player, or ask for the top popup to be dismissed. All three subscriptions are registered
 * in the constructor after InitializeComponent, so the named list controls already exist when a
 * handler runs.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using CALMEDOR.Shared.Models;
using CALMEDOR.ViewModels;
using Xamarin.Essentials;
using CALMEDOR.Shared.Enums;
using Syncfusion.DataSource.Extensions;
using Syncfusion.Data;
using CALMEDOR.Shared.Services;
using CALMEDOR.Shared.Extensions;
using CALMEDOR.Popups;
using Rg.Plugins.Popup.Extensions;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TradesLandingPage : ContentPage
    {
        /// <summary>
        /// Typed as object, so the player trays are filtered by exact type before scrolling rather
        /// than scrolled to their raw last element.
        /// </summary>
        private ObservableCollection<object> OfferingTeamItems = new ObservableCollection<object>();
        private ObservableCollection<object> OfferingTeamDraftPicks = new ObservableCollection<object>();
        private ObservableCollection<object> AcceptingTeamItems = new ObservableCollection<object>();
        private ObservableCollection<object> AcceptingTeamDraftPicks = new ObservableCollection<object>();

        public TradesLandingPage()
        {
            InitializeComponent();

            // register message center
            MessagingCenter.Subscribe<TradesLandingPageViewModel, int>(this, MessagingKeys.ScrollToBottomTrayItem, (sender, trayItemIndex) =>
              {
                  // scroll to the bottom of our tray
                  switch (trayItemIndex)
                  {
                      // Index 0 to 3 picks the tray; any other value falls through and nothing
                      // scrolls.
                      case 0:
                          // offering team - players
                          OfferingTeamItemsList.ScrollTo(GetLastOrDefaultTransactionItem(OfferingTeamItems), null, ScrollToPosition.End);
                          break;
                      case 1:
                          // offering team - picks
                          OfferingTeamDraftPicksList.ScrollTo(OfferingTeamDraftPicks.LastOrDefault(), null, ScrollToPosition.End);
                          break;
                      case 2:
                          // accepting team - players
                          AcceptingTeamItemsList.ScrollTo(GetLastOrDefaultTransactionItem(AcceptingTeamItems), null, ScrollToPosition.End);
                          break;
                      case 3:
                          // accepting team - picks
                          AcceptingTeamDraftPicksList.ScrollTo(AcceptingTeamDraftPicks.LastOrDefault(), null, ScrollToPosition.End);
                          break;
                  }
              });

            MessagingCenter.Subscribe<TradePopup>(this, MessagingKeys.ShowPlayerIdPopup, (popup) =>
            {
                // The player and team IDs for the new popup come from the sender popup's bound
                // view model.
                var playerViewModel = popup.BindingContext as RosteredPlayerForTradeViewModel;

                // Not awaited, so the handler returns before the popup finishes opening.
                Navigation.PushPopupAsync(new PlayerIdPopup()
                {
                    BindingContext = new PlayerIdPopupViewModel(playerViewModel.PlayerId, playerViewModel.NFLTeamId, true)
                });
            });

            MessagingCenter.Subscribe<TradePopup>(this, MessagingKeys.PopupDismissRequested, async (popup) =>
            {
                // Pops whatever popup is currently on top of the popup stack.
                await Navigation.PopPopupAsync();
            });
        }

        /// <summary>
        /// Returning false leaves the platform's default back navigation in place.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return false;
        }

        /// <summary>
        /// Returns the last element only when its runtime type is exactly TransactionItemViewModel,
        /// so a subclass instance also yields null. An empty list yields null as well.
        /// </summary>
        private TransactionItemViewModel GetLastOrDefaultTransactionItem(ObservableCollection<object> transactionList)
        {
            // declare vars
            object lastOrDefault;

            // get
            lastOrDefault = transactionList.LastOrDefault();

            // check for transactionitemviewmodel
            return lastOrDefault?.GetType() == typeof(TransactionItemViewModel) ? (lastOrDefault as TransactionItemViewModel) : null;

        }
    }
}
