/*
 * Infers keyboard visibility from page height shrinking below 80% of App.Height, flips the shared
 * App.KeyboardVisible flag and sends "KeyboardToggle" only when the state changes.
 */
using CommunityToolkit.Maui.Views;
using Microsoft.Maui.Controls;
using Syncfusion.Maui.ListView;
using Syncfusion.Maui.Inputs;
using Microsoft.Maui;

namespace CALMEDOR.Pages
{
    public partial class DynastyForSalePage : ContentPage
    {
        private void CheckKeyboard()
        {
            // A zero height is skipped in both branches, so nothing is sent before the page has a
            // size.
            if (this.Height != 0 && !App.KeyboardVisible)
            {
                // With App.Height 1000 the threshold is 800: a height of 700 counts as keyboard
                // shown. A height of exactly 800 changes neither state.
                if (this.Height < (App.Height * .8))
                {
                    App.KeyboardVisible = true;
                    MessagingCenter.Send(this, "KeyboardToggle");
                }
            }
            else if (this.Height != 0 && App.KeyboardVisible)
            {
                if (this.Height > (App.Height * .8))
                {
                    App.KeyboardVisible = false;
                    MessagingCenter.Send(this, "KeyboardToggle");
                }
            }
        }
    }
}
