using System.ComponentModel;
using System.Diagnostics;
using System.Text.Json;
using System.Text.Json.Nodes;
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Maui.Services;
using CALMEDOR.Communications;
using Newtonsoft.Json;
using CALMEDOR.DataClasses;
using CALMEDOR.DataClasses.Enums;
using CALMEDOR.Marshaling;
using CALMEDOR.Services;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Layouts;
using Mopups.Services;
using NotificationRequest = CALMEDOR.Communications.NotificationRequest;

namespace CALMEDOR.Pages;

public partial class DraftRoomPage : ContentPage
{
    public DraftRoomPage()
    {
        // CRITICAL: Initialize IDraftDataService first to ensure clean state
        // This ensures no stale data from previous sessions
        var draftDataService = Microsoft.Maui.Controls.Application.Current?.Handler?.MauiContext?.Services?.GetService<IDraftDataService>();
        if (draftDataService != null)
        {
            Debug.WriteLine($"[DraftRoomPage] IDraftDataService instance: {draftDataService.GetInstanceId()}");
        }

        // CRITICAL: Initialize IDraftStateManager FIRST before any data binding
        // This ensures the slot assignment cache is pre-populated before AllTeams is accessed
        draftState = Microsoft.Maui.Controls.Application.Current?.Handler?.MauiContext?.Services?.GetService<IDraftStateManager>();
        
        // CRITICAL: Subscribe to state manager property changes so UI updates when data changes
        if (draftState != null)
        {
            draftState.PropertyChanged += DraftState_PropertyChanged;
        }
        
        InitializeComponent();
        LeagueService = IPlatformApplication.Current!.Services.GetService<ILeagueService>()!;
        SportSpecificDataManager = IPlatformApplication.Current!.Services.GetService<ISportSpecificDataManager>()!;
        ToolkitMarshalingService = IPlatformApplication.Current!.Services.GetService<CALMEDOR.Marshaling.IToolkitMarshalingService>()!;
        
        // Create instance-based converters instead of using StaticResource
        // StaticResource creates shared converter instances across all pages, causing
        // competition when multiple pages bind to the same converter properties simultaneously
        SetupInstanceBasedConverters();
        ((INotifyPropertyChanged)rosterListView).PropertyChanged += propertyChanged;

        // Listen to SignalR connection state changes to re-register when reconnected
        var signalRClientService = IPlatformApplication.Current!.Services.GetService<ISignalRClientService>();
        if (signalRClientService != null)
        {
            signalRClientService.ConnectionStateChanged += SignalRClientService_ConnectionStateChanged;
        }

        var isAuctionDraft = false;
        // Without a positive LeagueSeasonId there is no league to look up, so isAuctionDraft stays
        // false.
        if (LeagueManager != null && LeagueManager.LeagueSeasonId > 0)
        {
            // Runs the async league lookup off the UI thread without blocking the constructor; the
            // lookup only runs when a LeagueManager is present with a positive LeagueSeasonId.
            var leagueSeasonId = LeagueManager.LeagueSeasonId;
            _ = Task.Run(async () =>
            {
                var league = await IPlatformApplication.Current!.Services.GetService<ILeagueService>()!
                    .GetLeagueSeasonByIdAsync(leagueSeasonId);

                isAuctionDraft = league?.LeagueDraftMode == LeagueDraftMode.Auction;
            });
        }
    }

    /// <summary>
    /// Re-syncs all context-dependent state from IDraftContextService (or LeagueManager fallback).
    /// </summary>
    private void RefreshContextDependentState()
    {
        var draftContextService = IPlatformApplication.Current!.Services.GetService<IDraftContextService>();

        // Context service values win; LeagueManager is the fallback only when the service is not
        // registered.
        var newLeagueSeasonId = draftContextService?.LeagueSeasonId ?? LeagueManager.LeagueSeasonId;
        var newDraftingRosterId = draftContextService?.RosterId ?? LeagueManager.RosterId;

        // Compare before overwriting LeagueSeasonId and RosterId below, otherwise a league or
        // roster switch would never be detected and the banner would keep the old context.
        if (newLeagueSeasonId != LeagueSeasonId || newDraftingRosterId != RosterId)
        {
            Debug.WriteLine($"[DraftRoomPage.RefreshContextDependentState] Context changed - league {LeagueSeasonId} -> {newLeagueSeasonId}, roster {RosterId} -> {newDraftingRosterId}");

            if (InvitationBanner != null)
            {
                InvitationBanner.ResetBanner();
            }
            Debug.WriteLine($"[DraftRoomPage.RefreshContextDependentState] ✓ Invitation banner reset for new context");
        }

        LeagueSeasonId = newLeagueSeasonId;
        RosterId = newDraftingRosterId;

        rosterOwnerDtos = LeagueManager.RosterOwners;
        TradeDeadlineExpired = LeagueManager.TradeDeadlineExpired;
        TradeInProgressId = LeagueManager.TradeInProgressId;
        sportsPositionLimits = LeagueManager.SportsPositionLimits;
        DraftPopulationDetails = LeagueManager.DraftPopulationInfo ?? [];

        TeamNameLabel.Text = LeagueManager.CurrentDraftPickWhosPickName;

        // CRITICAL: Load localStorage data to restore pre-pick state
        _ = LoadFavoritesFromLocalStorageAsync();
        _ = InitializeExcludedPlayersFromLocalStorageAsync();
    }

    /// <summary>
    /// Handle IDraftStateManager property changes.
    /// When AllTeams or any other property changes, update UI accordingly.
    /// </summary>
    private void DraftState_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        Debug.WriteLine($"[DraftRoomPage.DraftState_PropertyChanged] Property {e.PropertyName} changed");
        
        // When AllTeams changes, refresh its display
        if (e.PropertyName == nameof(IDraftStateManager.AllTeams) && allTeams != null)
        {
            Debug.WriteLine($"[DraftRoomPage.DraftState_PropertyChanged] ✓ AllTeams updated, refreshing AllTeamsLabel");
            AllTeamsLabel.Text = allTeams;
        }
    }

    protected override async void OnAppearing()
    {
        base.OnAppearing();

        // CRITICAL: Check if we have an active pick alert that should be displayed
        // This handles the case where EntryRightScreenService.BackButtonPressed() returned us to this page
        var draftStateManager = IPlatformApplication.Current!.Services.GetService<IDraftStateManager>();
        // The saved params survive leaving the page, so coming back re-pushes the same alert
        // instead of losing it.
        if (draftStateManager != null && draftStateManager.CurrentPickAlertParams != null)
        {
            Debug.WriteLine($"[DraftRoomPage.OnAppearing] Active pick alert detected - re-showing PickAlertPage with saved params");
            var alertPage = new PickAlertPage(draftStateManager.CurrentPickAlertParams);
            _ = MopupService.Instance.PushAsync(alertPage);
        }
        
        Debug.WriteLine($"[DraftRoomPage.OnAppearing] Explicitly reacquiring IConnectionId for online drafter");
        // Registration runs on every appearance, not just the first, so the hub gets the current
        // connection id after the page was left and reopened.
        await LeagueHubLogic.RegisterApplicationAsync();
        
        var service = IPlatformApplication.Current!.Services.GetRequiredService<INotificationReportingService>();
        service.StartNotificationsTimer(includePlayerRequests: false);
        
        CommonLogic.EmailAddress = Preferences.Get(PreferenceConstants.LoginEmail, null as string);
        CommonLogic.Password = Preferences.Get(PreferenceConstants.LoginPassword, null as string);

        await BusyAction(async () =>
            {
                await using (var tmp = await showTimer.WhileAsyncDisposable(true))
                {
                    // The timer overlay is disposed as soon as the player lists arrive, before the
                    // max bid calculation below.
                    await signalrHubLogic.GetCurrentPlayerLists(rosterId: RosterId);
                }

                // One as-of time is fetched once and shared by every team, so all max bids in this
                // pass are computed against the same moment.
                var asOfTime = await LeagueManager.GetAsOfAuctionTime();

                foreach (var item in RosterPositionDrafteds)
                {
                    // Slots with no team are skipped; they have no bid limit to refresh.
                    if (item.Team != null)
                    {
                        item.Team.MaxBidPerSlot = LeagueManager.CalculateMaxBidPerSlot(
                            team: item.Team,
                            asOfTime: asOfTime
                        );
                    }
                }
            }
        );

        // A new 60000 ms (one minute) repeating timer is created on every appearance.
        timerForNotifications = new System.Timers.Timer
        {
            Interval = 60000,
            AutoReset = true,
            Enabled = true
        };
        // Elapsed fires on a thread pool thread, so the label is read and written on the main
        // thread.
        timerForNotifications.Elapsed += async (sender, e) =>
        {
            await MainThread.InvokeOnMainThreadAsync(async () =>
                {
                    // The count is only fetched while the label still shows the placeholder; once
                    // it holds a count, later ticks leave it unchanged.
                    if (NotificationsLabel.Text == "\u2022\u2022\u2022")
                    {
                        NotificationsLabel.Text = await CommonLogic.GetWarningCountAsync(RosterSlotAction.Notifications) + "!";
                    }
                }
            );
        };

        // Queued rather than awaited, so saving the layout position runs after OnAppearing yields
        // and does not delay the steps below.
        MainThread.BeginInvokeOnMainThread(async () =>
            {
                await CommonLogic.SaveMaxPlayersPosition(
                    layout: MainGrid,
                    pageName: nameof(DraftRoomPage),
                    maxPlayersPosition: MaxPlayersPosition
                );
            }
        );

        // CRITICAL: Restore toolbar if it was hidden
        if (LeagueManager != null)
        {
            await LeagueManager.ShowTopToolbar();
        }

        // CRITICAL: Refresh slot assignments and update lineupDividingLabel
        // Ensures formation header labels are reassigned according to current formation
        // This handles the case where we returned from the search page
        await RefreshSlotAssignmentsAndDividingLabelAsync();

        // CRITICAL: Show pre-pick message AFTER restoring toolbar
        // ShowPrePickMessageIfThere() will call HidePrePickMessage() internally
        ShowPrePickMessageIfThere();
    }

    private void SignalRClientService_ConnectionStateChanged(object? sender, HubConnectionState e)
    {
        // Only the Connected state triggers re-registration; Reconnecting and Disconnected are
        // ignored.
        if (e == HubConnectionState.Connected)
        {
            Debug.WriteLine($"[DraftRoomPage.SignalRClientService_ConnectionStateChanged] SignalR reconnected - re-registering for notifications");
            // Fire-and-forget because this handler is synchronous; a failed registration is not
            // observed here.
            _ = LeagueHubLogic.RegisterApplicationAsync();
        }
    }
}
