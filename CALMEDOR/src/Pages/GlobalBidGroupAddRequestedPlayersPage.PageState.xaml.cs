/*
 * Declares an empty, private sealed state class nested inside this MAUI page.
 */
using Microsoft.Maui.Controls;

namespace CALMEDOR.Pages;

public partial class GlobalBidGroupAddRequestedPlayersPage : ContentPage
{
	private sealed class PageState
	{
		public PageState()
		{
		}
	}
}
