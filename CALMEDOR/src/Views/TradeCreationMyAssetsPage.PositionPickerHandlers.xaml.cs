/*
 * Code-behind for the page showing the user's own trade assets. The constructor binds a resolved
 * view model, sets a top margin from a setting and restores the edit-mode switch from its saved
 * value. Picking a player's position stores it on that player, updates the player's visuals and
 * refreshes the trade finder. Toggling edit mode saves the choice, then shows or hides position
 * pickers on player assets and the add label.
 */
using CALMEDOR.Models;
using CALMEDOR.Services;
using CALMEDOR.Shared.Models;
using CALMEDOR.Shared.Models.Enums;
using CALMEDOR.ViewModels;
using Humanizer;
using System;
using System.Linq;
using System.Threading.Tasks;
using Syncfusion.XForms.BadgeView;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TradeCreationMyAssetsPage : ContentPage
    {
        public TradeCreationMyAssetsPage()
        {
            InitializeComponent();

            this.BindingContext = DependencyService.Resolve<TradeCreationMyAssetsViewModel>();

            // The top margin is 15 only when the setting equals exactly 1; any other value gives
            // 0.
            this.ContentPageGrid.Margin = new Thickness(0, ORIG.Helpers.Settings.UseMobileMargins == 1 ? 15 : 0, 0, 0);

            this.EditModeSwitch.IsToggled = ORIG.Helpers.Settings.MyRosterEditModeLastToggledValue;
        }

        private void PositionPicker_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            var positionPicker = sender as Picker;

            // A null sender, a cleared selection or a binding context of another type is ignored, so neither
            // the position nor the trade suggestions change.
            if (positionPicker?.BindingContext is IRosteredPlayerForTradeViewModel rostered_player && positionPicker.SelectedItem != null)
            {
                // The item is stored through ToString, so the position is the item's text form.
                rostered_player.Position = positionPicker.SelectedItem.ToString();
                OnPositionPickerUpdated(rostered_player);
            };
        }

        private void OnPositionPickerUpdated(IRosteredPlayerForTradeViewModel rostered_player)
        {
            this.RefreshVisualsForRosteredPlayer(rostered_player);

            this.ViewModel.ForceTradeFinderRefresh();
        }

        private void RefreshVisualsForRosteredPlayer(IRosteredPlayerForTradeViewModel player_roster)
        {
            player_roster.SetStylesBasedOnCurrentPosition();
            player_roster.SetFreeDropVisibility();
        }

        private async void EditModeSwitch_Toggled(object sender, ToggledEventArgs e)
        {
            // The view model flag must be set first, because SetPositionVisibility reads
            // EditModeEnabled rather than the switch; in the other order the pickers would follow
            // the previous state.
            this.ViewModel.EditModeEnabled = this.EditModeSwitch.IsToggled;
            ORIG.Helpers.Settings.MyRosterEditModeLastToggledValue = this.EditModeSwitch.IsToggled;
            await this.SetPositionVisibility();
            this.AddButtonLabel.IsVisible = this.EditModeSwitch.IsToggled;
        }

        private async Task SetPositionVisibility()
        {
            // Only assets of type Player get the flag; other asset types keep their current value.
            foreach (var player in this.ViewModel.TradeAssetsMyTeam.Where(t => t.ITradableAssetType == Shared.TBDModels.TradableAssetTypeEnum.Player))
            {
                player.ShowPositionPicker = this.ViewModel.EditModeEnabled;
            }
        }
    }
}
