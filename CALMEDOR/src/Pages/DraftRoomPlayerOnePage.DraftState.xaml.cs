/*
 * Adds a private nested DraftState type with no members to the partial page class.
 */
using Microsoft.Maui.Controls;
using CALMEDOR.Services;
using Plugin.Maui.Audio;

using Debug = System.Diagnostics.Debug;
using System.Runtime.CompilerServices;
using System.Timers;

namespace CALMEDOR.Pages
{
    public partial class DraftRoomPlayerOnePage : ContentPage
    {
        /// <summary>
        /// Private, so only DraftRoomPlayerOnePage code can use it; sealed prevents subclassing.
        /// </summary>
        private sealed class DraftState
        {

        }
    }
}
