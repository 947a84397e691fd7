/*
 * Declares a sealed Entry type nested in the page's private PageState, with an empty public
 * constructor.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace CALMEDOR.Pages;

public partial class BidGroupsLandingPage : ContentPage
{
    private sealed partial class PageState
    {
        internal sealed partial class Entry
        {
            /// <summary>
            /// Takes no arguments and runs no setup code of its own.
            /// </summary>
            public Entry()
            {
            }
        }
    }
}
