/*
 * Builds the popup's layout in code: a header with a close button, a sort switch, a player card
 * with an availability switch, then a league list that repeats a template for each entry in the
 * bound map.
 */
using CommunityToolkit.Maui.Behaviors;
using CALMEDOR.ViewModels;
using CALMEDOR.Services;
using Mopups.Animations;
using Mopups.Enums;
using Mopups.Services;

namespace CALMEDOR.Pages
{
    public partial class GlobalBidGroupPlayerRosteredPopup : Mopups.Pages.PopupPage
    {

        private static T GetResource<T>(string key)
        {
            // The cast throws if the resource stored under the key is not a T.
            return (T)Application.Current.Resources[key];
        }

        /// <summary>
        /// Builds the whole popup in code; the binding paths resolve against the view model set as
        /// BindingContext, and the Appearing event is forwarded to its command.
        /// </summary>
        private void InitializeComponent()
        {
            Animation = new ScaleAnimation
            {
                PositionIn = MoveAnimationOptions.Bottom,
                PositionOut = MoveAnimationOptions.Bottom,
                DurationIn = 500,
                DurationOut = 300,
                EasingIn = Easing.SinOut,
                EasingOut = Easing.SinIn,
                HasBackgroundAnimation = true
            };

            var appearingBehavior = new EventToCommandBehavior { EventName = "Appearing" };
            appearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "AppearingCommand");
            Behaviors.Add(appearingBehavior);

            // Page grid
            var mainGrid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Style = GetResource<Style>("LightDarkGray6Grid")
            };
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(5) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            // Header
            var headerGrid = new Grid
            {
                BackgroundColor = Colors.White,
                RowSpacing = 0,
                Padding = new Thickness(10, 0, 10, 0)
            };
            Grid.SetRow(headerGrid, 0);
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(80) });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(80) });

            var closeButton = new Button
            {
                Text = "Close",
                TextColor = GetResource<Color>("Blue7"),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                BackgroundColor = Colors.Transparent,
                Padding = new Thickness(0, 0, 30, 0)
            };
            Grid.SetColumn(closeButton, 0);
            closeButton.SetBinding(Button.CommandProperty, "CloseCommand");
            headerGrid.Children.Add(closeButton);

            var titleLabel = new Label
            {
                Text = "Player Availability",
                Style = GetResource<Style>("Gray0Label"),
                FontSize = 16,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(titleLabel, 1);
            headerGrid.Children.Add(titleLabel);

            mainGrid.Children.Add(headerGrid);

            // Header separator
            var headerSeparator = new Frame
            {
                Style = GetResource<Style>("LightDarkGray5Frame"),
                Margin = new Thickness(0, 2, 0, 2),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HasShadow = false,
                CornerRadius = 0
            };
            Grid.SetRow(headerSeparator, 1);
            mainGrid.Children.Add(headerSeparator);

            // Content
            var scrollView = new ScrollView
            {
                HorizontalOptions = LayoutOptions.Fill
            };
            Grid.SetRow(scrollView, 2);

            var contentStack = new StackLayout
            {
                Spacing = 0,
                HorizontalOptions = LayoutOptions.Fill,
                Padding = new Thickness(0, 0, 0, 20)
            };

            // Custom sort order
            var sortOrderFrame = new Frame
            {
                CornerRadius = 0,
                Style = GetResource<Style>("LightDarkFrame"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(10, 8, 10, 8)
            };
            var sortOrderGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0)
            };
            sortOrderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            sortOrderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60) });

            var sortOrderLabel = new Label
            {
                Text = "Use Custom Sort Order",
                FontSize = 14,
                Style = GetResource<Style>("Gray0Label"),
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(sortOrderLabel, 0);
            sortOrderGrid.Children.Add(sortOrderLabel);

            var sortOrderSwitch = new Switch
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End
            };
            Grid.SetColumn(sortOrderSwitch, 1);
            sortOrderSwitch.SetBinding(Switch.IsToggledProperty, "OrderTeamsByUsersSortOrder");
            sortOrderGrid.Children.Add(sortOrderSwitch);

            sortOrderFrame.Content = sortOrderGrid;
            contentStack.Children.Add(sortOrderFrame);

            var infoLabel = new Label
            {
                Text = "Below are all of your currently active leagues and available FAAB funds.",
                FontSize = 15,
                Style = GetResource<Style>("GrayLabel"),
                VerticalOptions = LayoutOptions.Center,
                Padding = new Thickness(10, 10, 10, 10)
            };
            contentStack.Children.Add(infoLabel);

            // Player card
            var playerCardFrame = new Frame
            {
                Style = GetResource<Style>("CardRounded"),
                Padding = new Thickness(0),
                HasShadow = false,
                Margin = new Thickness(10, 0, 10, 0)
            };
            var playerCardStack = new StackLayout
            {
                Spacing = 5,
                Padding = new Thickness(1, 5, 1, 0),
                VerticalOptions = LayoutOptions.Start
            };

            var playerGrid = new Grid
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5, 0, 5, 0),
                RowSpacing = 0
            };
            playerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            playerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(41) });
            playerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(37) });
            playerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var rosteredHeaderFrame = new Frame
            {
                Style = GetResource<Style>("LightDarkGray6Frame"),
                CornerRadius = 0,
                Margin = new Thickness(-8, -5, -7, -5),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(rosteredHeaderFrame, 0);
            Grid.SetColumnSpan(rosteredHeaderFrame, 3);
            playerGrid.Children.Add(rosteredHeaderFrame);

            var rosteredHeaderLabel = new Label
            {
                Text = "Rostered Leagues",
                FontAttributes = FontAttributes.Bold,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(rosteredHeaderLabel, 0);
            Grid.SetColumnSpan(rosteredHeaderLabel, 3);
            playerGrid.Children.Add(rosteredHeaderLabel);

            var headshotImage = new Image
            {
                Style = GetResource<Style>("PlayerImage"),
                BackgroundColor = Colors.Transparent,
                Aspect = Aspect.AspectFit,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.EndAndExpand,
                Margin = new Thickness(0, 5, 0, 0)
            };
            Grid.SetRow(headshotImage, 1);
            Grid.SetColumn(headshotImage, 0);
            headshotImage.SetBinding(Image.SourceProperty, "TargetPlayer.HeadshotImageUrl");
            playerGrid.Children.Add(headshotImage);

            var playerInfoStack = new StackLayout
            {
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 5, 0, 0)
            };
            Grid.SetRow(playerInfoStack, 1);
            Grid.SetColumn(playerInfoStack, 1);

            var playerNameLabel = new Label
            {
                Style = GetResource<Style>("PlayerCardLink"),
                FontSize = 15
            };
            playerNameLabel.SetBinding(Label.TextProperty, "TargetPlayer.PlayerName");
            playerInfoStack.Children.Add(playerNameLabel);

            var positionTeamStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            var positionLabel = new Label
            {
                Style = GetResource<Style>("PosColorQB"),
                FontSize = 14,
                Margin = new Thickness(0, -2, 0, 0)
            };
            positionLabel.SetBinding(Label.TextProperty, "TargetPlayer.PositionCode");
            positionTeamStack.Children.Add(positionLabel);

            var teamLabel = new Label
            {
                Style = GetResource<Style>("PlayerTeam"),
                FontSize = 14,
                Margin = new Thickness(2, -2, 0, 0)
            };
            teamLabel.SetBinding(Label.TextProperty, "TargetPlayer.NFLTeam");
            positionTeamStack.Children.Add(teamLabel);

            playerInfoStack.Children.Add(positionTeamStack);
            playerGrid.Children.Add(playerInfoStack);
            playerCardStack.Children.Add(playerGrid);

            var rowSeparator = new Frame
            {
                Style = GetResource<Style>("TableRowSeparatorDarkest"),
                HeightRequest = 1,
                Margin = new Thickness(-8, 0, -7, 0)
            };
            playerCardStack.Children.Add(rowSeparator);

            // Availability filter
            var filterGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(6, 5, 0, 5)
            };
            filterGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            filterGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60) });

            var filterLabel = new Label
            {
                Text = "Show only leagues where player is available",
                FontSize = 14,
                Style = GetResource<Style>("Gray0Label"),
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(filterLabel, 0);
            filterGrid.Children.Add(filterLabel);

            var filterSwitch = new Switch
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End
            };
            Grid.SetColumn(filterSwitch, 1);
            filterSwitch.SetBinding(Switch.IsToggledProperty, "ShowOnlyLeaguesWherePlayerIsRostered");
            filterGrid.Children.Add(filterSwitch);

            playerCardStack.Children.Add(filterGrid);
            playerCardFrame.Content = playerCardStack;
            contentStack.Children.Add(playerCardFrame);

            // Leagues
            var leaguesStack = new StackLayout
            {
                Spacing = 0
            };
            leaguesStack.SetBinding(BindableLayout.ItemsSourceProperty, "UsersTeamsAndAvailabilityMap");
            BindableLayout.SetItemTemplate(leaguesStack, CreateLeagueTypeGroupTemplate());
            contentStack.Children.Add(leaguesStack);

            scrollView.Content = contentStack;
            mainGrid.Children.Add(scrollView);

            Content = mainGrid;
        }
    }
}
