using CALMEDOR.Communications;
using CALMEDOR.ViewModels;
using Microsoft.Maui.Controls.Xaml;
using System.ComponentModel;

namespace CALMEDOR.Pages;

/// <summary>
/// Represents the page that displays the scoreboard for all matchups of a given Draftgroup.
/// </summary>
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ScoreboardChopPage : ContentPage
{
    // ================================================================================================================

    #region Member Functions

    private void UpdatePlayerStatsSummaryPseudoDialogButtonStyles(object sender, PropertyChangedEventArgs e)
    {
    }

    #endregion // END Member Functions
    // ================================================================================================================
}
