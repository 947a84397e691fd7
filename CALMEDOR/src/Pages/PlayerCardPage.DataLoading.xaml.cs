/*
 * Loads a player's card data away from the UI thread and reveals the page in stages. RefreshData
 * starts this load and HighlightKeyPlayers without awaiting either, so the two run at the same
 * time and the caller never sees their results or exceptions. PopulateAllDataAsync fetches
 * everything for _currentPlayer in one call, binds the header, current, analytics and historical
 * sections on the main thread, then makes the cards visible one after another with short delays,
 * and finally replaces the loading overlay with the content.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Maui.Views;
using CALMEDOR.Communications;
using System.Text.Json;
using Microsoft.Maui.Graphics;
using CALMEDOR;
using Mopups;
using Mopups.Enums;
using CALMEDOR.Constants;

namespace CALMEDOR.Pages
{
	public partial class PlayerCardPage : ContentPage
    {
        /// <summary>
        /// Returns at once, so callers cannot tell when the load has finished.
        /// </summary>
        public void RefreshData()
        {
            _ = PopulateAllDataAsync();
            _ = HighlightKeyPlayers();
        }

        private async Task PopulateAllDataAsync()
        {
            // Task.Run moves the fetch off the calling thread, and every control change below goes
            // back through MainThread because controls may only be touched on the main thread.
            await Task.Run(async () =>
            {
                var dataTask = _dataService.GetPlayerCardDataAsync(_currentPlayer);

                try
                {
                    var data = await dataTask;

                    // Every list source is assigned in this one main-thread pass, before any card
                    // becomes visible, so no card appears with its lists still unset.
                    await MainThread.InvokeOnMainThreadAsync(async () =>
                    {
                        // Header
                        PlayerImage.Source = data.Header.PlayerImageUrl;
                        PlayerName.Text = data.Header.PlayerName;
                        Position.Text = data.Header.Position;
                        PlayerPosition.Text = $"Position: {data.Header.PlayerPosition}";

                        // Current
                        NewsList.ItemsSource = data.Current.News;
                        UpcomingMatchupList.ItemsSource = data.Current.UpcomingMatchup;
                        InjuryList.ItemsSource = data.Current.Injuries;

                        // Analytics
                        VarsList.ItemsSource = data.Analytics.Vars;
                        AdjustedWarList.ItemsSource = data.Analytics.AdjustedWar;
                        ForecastingList.ItemsSource = data.Analytics.Forecasting;

                        // Historical
                        maxWeek = data.Historical.MaxWeek;
                        lastWeek = data.Historical.LastWeek;
                        MaxWeek = data.Historical.MaxWeek;
                        StatsList.ItemsSource = data.Historical.Stats;
                    });

                    // The reveal is staggered: 100 ms after binding for header and current, 25 ms
                    // each for performance and analytics, then 100 ms for history and 25 ms more
                    // before the overlay is hidden.
                    await Task.Delay(100);
                    await MainThread.InvokeOnMainThreadAsync(async () =>
                    {
                        // Records in the shared load-state tracker that the data under the key
                        // "PlayerData" has loaded.
                        DataLoadStateManager.MarkDataLoaded("PlayerData");
                        // Each card is made visible once its data is in place.
                        HeaderCard.IsVisible = true;

                        CurrentCard.IsVisible = true;

                    });

                    await Task.Delay(25);

                    await MainThread.InvokeOnMainThreadAsync(async () =>
                    {
                        PerformanceCard.IsVisible = true;
                    });

                    await Task.Delay(25);

                    await MainThread.InvokeOnMainThreadAsync(async () =>
                    {
                        AdvAnalyticsCard.IsVisible = true;

                        var stopWatch = System.Diagnostics.Stopwatch.GetTimestamp();
                        await Task.Delay(100);
                        await MainThread.InvokeOnMainThreadAsync(async () =>
                        {
                            HistoryCard.IsVisible = true;
                        });
                        await Task.Delay(25);

                        await MainThread.InvokeOnMainThreadAsync(async () =>
                        {
                            // The content is shown and the overlay hidden once the data has loaded.
                            ContentContainer.IsVisible = true;
                            LoadingOverlay.IsVisible = false;
                            // _isLoading is cleared only here, after the content is visible.
                            _isLoading = false;
                        });
                    });
                }
                catch (Exception ex)
                {
                    // A failure in the fetch or in any UI step is only logged, so the overlay
                    // stays visible and _isLoading keeps its value.
                    Console.WriteLine($"Error in PlayerCard: {ex}");
                }
            });
        }

        private DataService _dataService;
    }
}
