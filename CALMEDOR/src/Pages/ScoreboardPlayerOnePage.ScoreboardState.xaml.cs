/*
 * Nests an empty private state type inside the scoreboard page's partial class.
 */
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Dispatching;
using Mopups.Services;

namespace CALMEDOR.Pages
{
    public partial class ScoreboardPlayerOnePage : ContentPage
    {
        /// <summary>
        /// Private and sealed, so only code within this page class can create it.
        /// </summary>
        private sealed class ScoreboardState
        {
            public ScoreboardState()
            {
            }
        }
    }
}
