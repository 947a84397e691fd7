/*
 * Keeps the system back button from leaving the player-one draft room page.
 */
using CALMEDOR.ViewModels;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Controls.Xaml;

namespace CALMEDOR.Pages;

public partial class DraftRoomPlayerOnePage : ContentPage
{
    protected override bool OnBackButtonPressed()
    {
        // Returning true marks the press handled, which cancels the default back navigation.
        return true;
    }
}
