/*
 * Declares one nullable timer field on the page's partial class.
 */
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class GlobalBidGroupAddRequestedPlayersPage : ContentPage
{
    /// <summary>
    /// Starts out null until a timer is assigned.
    /// </summary>
    private Timer? _addPlayerDebounceTimer;
}
