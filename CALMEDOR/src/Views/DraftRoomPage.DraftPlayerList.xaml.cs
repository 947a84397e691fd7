using CALMEDOR.Auth.Web;
using CALMEDOR.Helpers;
using CALMEDOR.Services;
using CALMEDOR.Shared.Models;
using CALMEDOR.Shared.ViewModels;
using CALMEDOR.Shared.Wrappers;
using CALMEDOR.Styles;
using CALMEDOR.ViewModels;
using CALMEDOR.Popups;
using MvvmHelpers;
using Newtonsoft.Json;
using Plugin.GoogleAnalytics;
using Syncfusion.ListView.XForms;
using System;
using System.Linq;
using System.Net.Http;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DraftRoomPage : ContentPage
    {
        public DraftRoomPage()
        {
            InitializeComponent();

            draftPlayerList.ItemTemplate = CreateDraftPlayerTemplate();

            try
            {
                #if DEBUG
                new LogEntry(null, $"OnAppearing() - DraftRoomPage - " + DeviceInfo.Platform + " " + DeviceInfo.Model + " " + DeviceInfo.Version);
                #endif

                //toggle breakdown visibile
                draftPlayerList.AutoFitModeChanged += delegate
                {
                    int highestValue = 0;

                    //set highest breakdown visibile for ALL cells
                    for (int i = 152; i >= 0; i--)
                    {
                        if (DraftPageViewModel.DraftRankedPlayerResults[i].LastSeasonBreakdownVisible == true)
                        {
                            highestValue = i;
                            break;
                        }
                    }

                    for (int i = 0; i <= highestValue; i++)
                    {
                        DraftPageViewModel.DraftRankedPlayerResults[i].LastSeasonBreakdownVisible = false;
                    }

                    for (int i = highestValue; i <= 152; i++)
                    {
                        DraftPageViewModel.DraftRankedPlayerResults[i].LastSeasonBreakdownVisible = true;
                    }

                    //needed for some reason
                    if (draftPlayerList.AutoFitMode == AutoFitMode.DynamicHeight)
                    {
                        draftPlayerList.ItemSize = 200;
                        draftPlayerList.AutoFitMode = AutoFitMode.None;
                        draftPlayerList.AutoFitMode = AutoFitMode.DynamicHeight;
                    }
                };

                //start of list
                DraftPageViewModel.ItemsSourceByIndexCompleted += delegate
                {
                    draftPlayerList.ItemsSource = DraftPageViewModel.DraftRankedPlayerResults;
                    DraftPageViewModel.DraftRankedPlayerResults = DraftPageViewModel.DraftRankedPlayerResults;

                    draftPlayerList.AutoFitMode = AutoFitMode.DynamicHeight;

                    //force update
                    draftPlayerList.SelectItem(DraftPageViewModel.DraftRankedPlayerResults.First(x => x.LastSeasonBreakdownVisible == true));
                    draftPlayerList.ResetSwipe();
                };

                DraftPageViewModel.DraftedPageShowHideExecuted += DraftPageViewModel_DraftedPageShowHideExecuted;
                DraftPageViewModel.QueuePageShowHideExecuted += DraftPageViewModel_QueuePageShowHideExecuted;

                new Views.ChatBubblePage();
            }
            catch (Exception ex)
            {
                new LogEntry(ex, "DraftRoomPage");
            }
        }

        private static DataTemplate CreateDraftPlayerTemplate()
        {
            return new DataTemplate(() =>
            {
                var expandCollapseImage = new Image();
                expandCollapseImage.SetBinding(Image.SourceProperty, "StatsSectionExpandCollapseImageSource");
                var expandCollapseTap = new TapGestureRecognizer();
                expandCollapseTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                expandCollapseTap.Tapped += (sender, e) =>
                {
                    var player = DraftPageViewModel.DraftRankedPlayerResults.FirstOrDefault(x => ReferenceEquals(x, expandCollapseImage.BindingContext));
                    if (player != null)
                        player.ShowPlayerStatsSection = !player.ShowPlayerStatsSection;
                };
                expandCollapseImage.GestureRecognizers.Add(expandCollapseTap);

                var headshotImage = new Image();
                headshotImage.SetBinding(Image.SourceProperty, "HeadshotImageUrl");

                var fullNameLabel = new Label();
                fullNameLabel.SetBinding(Label.TextProperty, "FullName");
                var fullNameTap = new TapGestureRecognizer();
                fullNameTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                fullNameLabel.GestureRecognizers.Add(fullNameTap);

                var injuryStatusLabel = new Label();
                injuryStatusLabel.SetBinding(Label.TextProperty, "InjuryStatus");

                var positionLabel = new Label();
                positionLabel.SetBinding(Label.TextProperty, "PositionLabel");
                positionLabel.SetBinding(Label.StyleProperty, "PositionColor");

                var nflTeamLabel = new Label();
                nflTeamLabel.SetBinding(Label.TextProperty, "NFLTeam");

                var byeWeekLabel = new Label();
                byeWeekLabel.SetBinding(Label.TextProperty, "ByeWeek");

                var adpLabel = new Label();
                adpLabel.SetBinding(Label.TextProperty, "ADP");

                var rankLabel = new Label();
                rankLabel.SetBinding(Label.TextProperty, "Rank");

                var projectedFPLabel = new Label();
                projectedFPLabel.SetBinding(Label.TextProperty, "ProjectedFP");

                var actionButton = new ImageButton();
                actionButton.SetBinding(ImageButton.SourceProperty, "ActionButtonImageUrl");
                actionButton.SetBinding(ImageButton.CommandParameterProperty, ".");

                var playerInfo = new StackLayout
                {
                    Children =
                    {
                        new StackLayout { Orientation = StackOrientation.Horizontal, Children = { fullNameLabel, injuryStatusLabel } },
                        new StackLayout { Orientation = StackOrientation.Horizontal, Children = { positionLabel, nflTeamLabel, byeWeekLabel } }
                    }
                };

                var headerGrid = new Grid();
                headerGrid.Children.Add(expandCollapseImage, 0, 0);
                headerGrid.Children.Add(headshotImage, 1, 0);
                headerGrid.Children.Add(playerInfo, 2, 0);
                headerGrid.Children.Add(adpLabel, 3, 0);
                headerGrid.Children.Add(rankLabel, 4, 0);
                headerGrid.Children.Add(projectedFPLabel, 5, 0);
                headerGrid.Children.Add(actionButton, 6, 0);

                var projectedStatsButton = new Button();
                projectedStatsButton.SetBinding(Button.CommandProperty, "ShowProjectedStatsCommand");
                projectedStatsButton.SetBinding(Button.StyleProperty, "ProjectedStatsButtonStyle");

                var previousSeasonStatsButton = new Button();
                previousSeasonStatsButton.SetBinding(Button.CommandProperty, "ShowPreviousSeasonStatsCommand");
                previousSeasonStatsButton.SetBinding(Button.StyleProperty, "PreviousSeasonStatsButtonStyle");

                var projectedStatsIndicator = new BoxView();
                projectedStatsIndicator.SetBinding(VisualElement.IsVisibleProperty, "ShowProjectedStats");

                var previousSeasonStatsIndicator = new BoxView();
                previousSeasonStatsIndicator.SetBinding(VisualElement.IsVisibleProperty, "ShowPreviousSeasonStats");

                var statsButtonsGrid = new Grid();
                statsButtonsGrid.Children.Add(projectedStatsButton, 0, 0);
                statsButtonsGrid.Children.Add(previousSeasonStatsButton, 1, 0);
                statsButtonsGrid.Children.Add(projectedStatsIndicator, 0, 1);
                statsButtonsGrid.Children.Add(previousSeasonStatsIndicator, 1, 1);

                var statsGrid = new Grid();
                for (int column = 0; column < 6; column++)
                {
                    var statLabel = new Label();
                    statLabel.SetBinding(Label.TextProperty, $"StatsCol{column + 1}Label");
                    statsGrid.Children.Add(statLabel, column, 0);

                    var statValue = new Label();
                    statValue.SetBinding(Label.TextProperty, $"StatsCol{column + 1}Value");
                    statsGrid.Children.Add(statValue, column, 1);
                }

                var statsSection = new StackLayout { Children = { statsButtonsGrid, statsGrid } };
                statsSection.SetBinding(VisualElement.IsVisibleProperty, "ShowPlayerStatsSection");

                return new StackLayout { Children = { headerGrid, statsSection } };
            });
        }

        private void DraftPageViewModel_DraftedPageShowHideExecuted()
        {
            if (draftPlayerList.AutoFitMode == AutoFitMode.DynamicHeight)
            {
                draftPlayerList.ItemSize = 200;
                draftPlayerList.AutoFitMode = AutoFitMode.None;
                draftPlayerList.AutoFitMode = AutoFitMode.DynamicHeight;
            }
        }

        private void DraftPageViewModel_QueuePageShowHideExecuted()
        {
            if (draftPlayerList.AutoFitMode == AutoFitMode.DynamicHeight)
            {
                draftPlayerList.ItemSize = 200;
                draftPlayerList.AutoFitMode = AutoFitMode.None;
                draftPlayerList.AutoFitMode = AutoFitMode.DynamicHeight;
            }
        }

        private async void OnAppearing(object sender, EventArgs e)
        {
            try
            {
                #if DEBUG
                new LogEntry(null, $"OnAppearing() - DraftRoomPage - " + DeviceInfo.Platform + " " + DeviceInfo.Model + " " + DeviceInfo.Version);
                #endif
                await GoogleAnalytics.Current.Analytics.ReportAppScreenAsync("DraftRoomPage");
            }
            catch (Exception ex)
            {
                new LogEntry(ex, "DraftRoomPage");
            }
        }
    }
}
