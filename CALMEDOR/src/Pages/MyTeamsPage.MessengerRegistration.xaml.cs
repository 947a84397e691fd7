/*
 * Builds the page, runs the view model's appearing command, and subscribes the page to two
 * messages on the shared weak-reference messenger. One message copies layout row heights into the
 * view model; the other sets the available-credits flag and then shows the unclaimed-prizes panel.
 */
using System;
using CALMEDOR.Communications;
using CALMEDOR.Components;
using CALMEDOR.ViewModels;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Mopups.Services;
using CommunityToolkit.Mvvm.Messaging;
using CALMEDOR.Services.Abstractions;
using CALMEDOR.Components.Toasts;

namespace CALMEDOR.Pages;

public partial class MyTeamsPage : ContentPage
{
	public MyTeamsPage()
	{
		// Runs before the binding context is read below, so a context assigned in the XAML is
		// already in place.
		InitializeComponent();

		(BindingContext as MyTeamsPageViewModel)?.AppearingCommand.Execute(null);

		// Each height is cast to int, so a fractional value such as 120.7 becomes 120.
		WeakReferenceMessenger.Default.Register<TP_YPL_RowHeightChanged>(this, (r, m) =>
		{
			((MyTeamsPageViewModel)BindingContext).CarouselSectionHeight = (int)m.Value.CarouselSection;
			((MyTeamsPageViewModel)BindingContext).CarouselPositionIndicatorHeight = (int)m.Value.CarouselPositionIndicator;
			((MyTeamsPageViewModel)BindingContext).PendingWithdrawalRequestsPanelRowHeight = (int)m.Value.PendingWithdrawalRequestsPanelRow;
			((MyTeamsPageViewModel)BindingContext).UserHasUnclaimedPrizesPanelRowHeight = (int)m.Value.UserHasUnclaimedPrizesPanelRow;
			((MyTeamsPageViewModel)BindingContext).UserHasDynastyTeamsForRenewalRowHeight = (int)m.Value.UserHasDynastyTeamsForRenewalRow;
			((MyTeamsPageViewModel)BindingContext).IncompletePurchasesRowHeight = (int)m.Value.IncompletePurchasesRow;
			((MyTeamsPageViewModel)BindingContext).NonIRPlayersOnIRWarningRowHeight = (int)m.Value.NonIRPlayersOnIRWarningRow;
		});

		// The flag is set before the command runs, so the command sees the new value.
		WeakReferenceMessenger.Default.Register<MP_ShowUserHasAvailableCreditsMessage>(this, async (r, message) =>
		{
			((MyTeamsPageViewModel)BindingContext).MyTeamsVMObject.UserHasAvailableCredits = message.Value.UserHasAvailableCredits;
			((MyTeamsPageViewModel)BindingContext).ShowUserHasUnclaimedPrizesPanelCommand.Execute(null);
		});
	}

    private void CarouselView_BindingContextChanged(object sender, EventArgs e)
    {
	}
}
