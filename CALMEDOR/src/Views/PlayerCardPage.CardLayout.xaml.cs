/*
 * Builds the player card page in code, binding its views' colors, text, commands and visibility to
 * the page's binding context.
 */
using CALMEDOR.ViewModels;
using Syncfusion.ListView.XForms;
using Xamarin.CommunityToolkit.Behaviors;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlayerCardPage : ContentPage
    {
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

        }

        /// <summary>
        /// Paths prefixed PlayerCardVM and bare view-model names resolve against the same binding
        /// context, so that context must expose both.
        /// </summary>
        private void InitializeComponent()
        {
            this.SetBinding(BackgroundColorProperty, "PlayerCardVM.NFLTeamPrimaryColor");

            var appearingBehavior = new EventToCommandBehavior { EventName = nameof(Appearing) };
            appearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, nameof(PlayerCardViewModel.PageAppearingCommand));
            Behaviors.Add(appearingBehavior);

            // Header with team logo, player name and close button
            var header = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };
            header.SetBinding(BackgroundColorProperty, "PlayerCardVM.NFLTeamPrimaryColor");

            var teamLogo = new Image { HeightRequest = 40, WidthRequest = 40 };
            teamLogo.SetBinding(Image.SourceProperty, "PlayerCardVM.NFLTeamLogoImageUrl");
            header.Children.Add(teamLogo, 0, 0);

            var headerName = new Label { VerticalOptions = LayoutOptions.Center };
            headerName.SetBinding(Label.TextProperty, "PlayerCardVM.PlayerFullName");
            header.Children.Add(headerName, 1, 0);

            var closeButton = new Button { Text = "X" };
            closeButton.SetBinding(Button.CommandProperty, nameof(PlayerCardViewModel.CloseCommand));
            header.Children.Add(closeButton, 2, 0);

            // Player details
            var details = new StackLayout();
            details.SetBinding(BackgroundColorProperty, "PlayerCardVM.NFLTeamSecondaryColor");

            var headshot = new Image { HeightRequest = 120 };
            headshot.SetBinding(Image.SourceProperty, "PlayerCardVM.HeadshotImageUrl");
            details.Children.Add(headshot);

            var fullName = new Label();
            fullName.SetBinding(Label.TextProperty, "PlayerCardVM.PlayerFullName");
            details.Children.Add(fullName);

            var ownedBy = new Label();
            ownedBy.SetBinding(Label.TextProperty, "PlayerCardVM.OwnedByFantasyTeamName");
            details.Children.Add(ownedBy);

            var ytdAverage = new Label();
            ytdAverage.SetBinding(Label.TextProperty, "PlayerCardVM.YtdAvgFP");
            details.Children.Add(ytdAverage);

            var byeWeek = new Label();
            byeWeek.SetBinding(Label.TextProperty, "PlayerCardVM.ByeWeek");
            details.Children.Add(byeWeek);

            var ownedPercentage = new Label();
            ownedPercentage.SetBinding(Label.TextProperty, "PlayerCardVM.OwnedPercentageFormatted");
            details.Children.Add(ownedPercentage);

            var watchlistButton = new Button();
            watchlistButton.SetBinding(Button.TextProperty, nameof(PlayerCardViewModel.WatchlistText));
            watchlistButton.SetBinding(StyleProperty, nameof(PlayerCardViewModel.WatchlistButtonStyle));
            watchlistButton.SetBinding(Button.CommandProperty, nameof(PlayerCardViewModel.WatchlistCommand));
            details.Children.Add(watchlistButton);

            // Stats / news tabs
            var tabs = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = 2 }
                }
            };

            var statsButton = new Button();
            statsButton.SetBinding(Button.CommandProperty, nameof(PlayerCardViewModel.ShowPlayerStatsCommand));
            statsButton.SetBinding(StyleProperty, nameof(PlayerCardViewModel.StatsButtonStyle));
            tabs.Children.Add(statsButton, 0, 0);

            var newsButton = new Button();
            newsButton.SetBinding(Button.CommandProperty, nameof(PlayerCardViewModel.ShowPlayerNewsCommand));
            newsButton.SetBinding(StyleProperty, nameof(PlayerCardViewModel.NewsButtonStyle));
            tabs.Children.Add(newsButton, 1, 0);

            var statsUnderline = new BoxView();
            statsUnderline.SetBinding(IsVisibleProperty, nameof(PlayerCardViewModel.StatsUnderlineVisible));
            tabs.Children.Add(statsUnderline, 0, 1);

            var newsUnderline = new BoxView();
            newsUnderline.SetBinding(IsVisibleProperty, nameof(PlayerCardViewModel.NewsUnderlineVisible));
            tabs.Children.Add(newsUnderline, 1, 1);

            // Stats section
            var statsSection = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand };
            statsSection.SetBinding(IsVisibleProperty, nameof(PlayerCardViewModel.ShowStats));

            var seasonTabs = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = 2 }
                }
            };

            var currentSeasonButton = new Button();
            currentSeasonButton.SetBinding(Button.CommandProperty, nameof(PlayerCardViewModel.ShowCurrentSeasonStatsCommand));
            currentSeasonButton.SetBinding(StyleProperty, nameof(PlayerCardViewModel.CurrentSeasonStatsButtonStyle));
            seasonTabs.Children.Add(currentSeasonButton, 0, 0);

            var previousSeasonButton = new Button();
            previousSeasonButton.SetBinding(Button.CommandProperty, nameof(PlayerCardViewModel.ShowPreviousSeasonStatsCommand));
            previousSeasonButton.SetBinding(StyleProperty, nameof(PlayerCardViewModel.PreviousSeasonStatsButtonStyle));
            seasonTabs.Children.Add(previousSeasonButton, 1, 0);

            var currentSeasonUnderline = new BoxView();
            currentSeasonUnderline.SetBinding(IsVisibleProperty, nameof(PlayerCardViewModel.CurrentSeasonStatsUnderlineVisible));
            seasonTabs.Children.Add(currentSeasonUnderline, 0, 1);

            var previousSeasonUnderline = new BoxView();
            previousSeasonUnderline.SetBinding(IsVisibleProperty, nameof(PlayerCardViewModel.PreviousSeasonStatsUnderlineVisible));
            seasonTabs.Children.Add(previousSeasonUnderline, 1, 1);

            statsSection.Children.Add(seasonTabs);

            var statsList = new SfListView { VerticalOptions = LayoutOptions.FillAndExpand };
            statsList.SetBinding(SfListView.ItemsSourceProperty, nameof(PlayerCardViewModel.PlayerStats));
            statsSection.Children.Add(statsList);

            // News section
            var newsSection = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand };
            newsSection.SetBinding(IsVisibleProperty, nameof(PlayerCardViewModel.ShowNews));

            var newsList = new SfListView { VerticalOptions = LayoutOptions.FillAndExpand };
            newsList.SetBinding(SfListView.ItemsSourceProperty, "PlayerCardVM.News");
            newsSection.Children.Add(newsList);

            Content = new StackLayout
            {
                Children =
                {
                    header,
                    details,
                    tabs,
                    statsSection,
                    newsSection
                }
            };
        }
    }
}
