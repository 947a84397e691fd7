/*
 * Handles taps inside the move-player popup by forwarding a close tap to the bound page model,
 * which performs the actual close.
 */
using System;

using CALMEDOR.Helpers;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MovePlayerPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        private void HandleDatatemplateBindingContextChanged(object sender, EventArgs e)
        {
        }

        private void HandleCloseGestureTapped(object sender, EventArgs e)
        {
            // A binding context that is missing or of any other type makes the tap do nothing.
            if (BindingContext is BasePopupPageModel vm)
            {
                vm?.ProcessPopupCloseAction();
            }
        }

        private void HandleTargetPlayerActionCommand(object sender, EventArgs e)
        {
        }
    }
}
