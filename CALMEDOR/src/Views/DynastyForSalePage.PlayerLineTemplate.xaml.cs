/*
 * Builds the list template for a rostered player as one label, size 13, bound to the item's
 * FirstInitialLastNamePositionAndTeam text.
 */
using Xamarin.Forms;
using Xamarin.Essentials;
using Xamarin.CommunityToolkit.Extensions;
using CALMEDOR.ViewModels;
using ListCollection = System.Collections.Generic.List<long>;
using CALMEDOR.Shared.Models;
using Rg.Plugins.Popup.Extensions;

namespace CALMEDOR.Views
{
    public partial class DynastyForSalePage : ContentPage
    {
        // Item template for a rostered player line inside a team listing.
        private static DataTemplate CreateRosteredPlayerTemplate()
        {
            // The factory runs whenever the template makes a view, so each row gets its own Label.
            return new DataTemplate(() =>
            {
                var playerLabel = new Label { FontSize = 13 };
                // With nameof, renaming the property also changes this binding path. The binding
                // reads from each row's BindingContext.
                playerLabel.SetBinding(Label.TextProperty, nameof(DynastyForSaleMobile_RosteredPlayer.FirstInitialLastNamePositionAndTeam));
                return playerLabel;
            });
        }
    }
}
