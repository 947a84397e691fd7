/*
 * Builds the league chat page in code: hides the Shell nav bar, binds a new LeagueChatViewModel,
 * and fills a three-row grid with a league navigator, a four-tab menu with Chat marked active, and
 * a scrolling area holding the league channel and direct-message lists. Buttons and taps bind to
 * view-model commands by path name.
 */
using CALMEDOR.ViewModels;
using Syncfusion.ListView.XForms;
using Xamarin.CommunityToolkit.Behaviors;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LeagueChatPage : ContentPage
    {
        private LeagueChatPage CALMEDORLeagueChatPage;
        private SfListView sflvLeagueChannel;
        private DataTemplate LeagueChatChannelRightSwipeTemplate;
        private SfListView sflvDMChannels;
        private DataTemplate RightSwipeTemplate;

        public LeagueChatPage()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            CALMEDORLeagueChatPage = this;

            Shell.SetNavBarIsVisible(this, false);
            Shell.SetTabBarIsVisible(this, true);
            BackgroundColor = Resource<Color>("Blue3");
            Shell.SetFlyoutBehavior(this, FlyoutBehavior.Disabled);
            BindingContext = new LeagueChatViewModel();

            var appearingBehavior = new EventToCommandBehavior { EventName = "Appearing" };
            appearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "PageAppearingCommand");
            Behaviors.Add(appearingBehavior);

            Padding = Device.RuntimePlatform == Device.iOS
                ? new Thickness(0, 40, 0, 0)
                : new Thickness(0, 0, 0, 0);

            var mainGrid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                Padding = new Thickness(5, 0, 5, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Style = Resource<Style>("LightDarkGray6Grid"),
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowDefinitions =
                {
                    new RowDefinition { Height = 56 },
                    new RowDefinition { Height = 40 },
                    new RowDefinition { Height = GridLength.Star }
                }
            };

            // Header background
            var headerBackground = new Frame
            {
                Margin = new Thickness(-5, 0, -10, 6),
                CornerRadius = 0,
                Background = new LinearGradientBrush
                {
                    EndPoint = new Point(0, 1),
                    GradientStops =
                    {
                        new GradientStop { Color = Resource<Color>("Blue3"), Offset = 0.1f },
                        new GradientStop { Color = Resource<Color>("Blue4"), Offset = 1f }
                    }
                }
            };
            mainGrid.Children.Add(headerBackground, 0, 1, 0, 2);

            // League navigator
            var leagueNavigator = new Grid
            {
                RowSpacing = 0,
                Padding = new Thickness(5, 0, 5, 0),
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Star }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = 30 },
                    new ColumnDefinition { Width = 1 },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = 1 },
                    new ColumnDefinition { Width = 30 }
                }
            };

            var previousLeagueButton = new ImageButton
            {
                Source = "arrow_left_white.png",
                WidthRequest = 22,
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            previousLeagueButton.SetBinding(ImageButton.CommandProperty, "ShowPreviousLeagueCommand");
            leagueNavigator.Children.Add(previousLeagueButton, 0, 0);

            var leftDivider = new Frame { BackgroundColor = Resource<Color>("Blue6") };
            AddTapCommand(leftDivider, "ShowLeaguesModalCommand");
            leagueNavigator.Children.Add(leftDivider, 1, 0);

            var leagueDescriptionLabel = new Label
            {
                TextColor = Color.White,
                FontSize = 13,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 0, 20, 0)
            };
            leagueDescriptionLabel.SetBinding(Label.TextProperty, "ViewingLeague.NavLeagueTeamDescription");
            AddTapCommand(leagueDescriptionLabel, "ShowLeaguesModalCommand");
            leagueNavigator.Children.Add(leagueDescriptionLabel, 2, 0);

            var leaguesModalButton = new ImageButton
            {
                Source = "arrow_down_white.png",
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 7, 4, 7)
            };
            leaguesModalButton.SetBinding(ImageButton.CommandProperty, "ShowLeaguesModalCommand");
            leagueNavigator.Children.Add(leaguesModalButton, 2, 0);

            var rightDivider = new Frame { BackgroundColor = Resource<Color>("Blue6") };
            leagueNavigator.Children.Add(rightDivider, 3, 0);

            var nextLeagueButton = new ImageButton
            {
                Source = "arrow_right_white.png",
                WidthRequest = 22,
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            nextLeagueButton.SetBinding(ImageButton.CommandProperty, "ShowNextLeagueCommand");
            leagueNavigator.Children.Add(nextLeagueButton, 4, 0);

            var navigatorInnerFrame = new Frame
            {
                BackgroundColor = Resource<Color>("Blue4"),
                IsClippedToBounds = true,
                CornerRadius = 5,
                HasShadow = false,
                Padding = new Thickness(0),
                Content = leagueNavigator
            };

            var navigatorFrame = new Frame
            {
                BackgroundColor = Resource<Color>("Blue6"),
                CornerRadius = 5,
                Padding = new Thickness(1),
                Margin = new Thickness(15, 10, 15, 10),
                HasShadow = false,
                Content = navigatorInnerFrame
            };
            mainGrid.Children.Add(navigatorFrame, 0, 0);

            // League menu
            var menuGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = 24 },
                    new RowDefinition { Height = 3 }
                }
            };

            menuGrid.Children.Add(CreateMenuLabel("Roster", "LeagueMenuInactive", "ShowRosterCommand"), 0, 0);
            menuGrid.Children.Add(CreateMenuLabel("Scores", "LeagueMenuInactive", "ShowLiveScoringCommand"), 1, 0);
            menuGrid.Children.Add(CreateMenuLabel("Chat", "LeagueMenuActive", null), 2, 0);

            var unreadAlertImage = new Image
            {
                Source = "icon_notification2.png",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(50, 0, 0, 2),
                WidthRequest = 10,
                HeightRequest = 10
            };
            unreadAlertImage.SetBinding(VisualElement.IsVisibleProperty, "ShowUnreadChatMessagesAlert");
            menuGrid.Children.Add(unreadAlertImage, 2, 0);

            menuGrid.Children.Add(CreateMenuLabel("League", "LeagueMenuInactive", "ShowLeagueCommand"), 3, 0);

            menuGrid.Children.Add(new Frame { Style = Resource<Style>("DraftRoomMenuButtonsUnderlineInactive") }, 0, 1);
            menuGrid.Children.Add(new Frame { Style = Resource<Style>("DraftRoomMenuButtonsUnderlineInactive") }, 1, 1);
            menuGrid.Children.Add(new Frame { Style = Resource<Style>("LeagueMenuUnderlineActive") }, 2, 1);
            menuGrid.Children.Add(new Frame { Style = Resource<Style>("DraftRoomMenuButtonsUnderlineInactive") }, 3, 1);

            mainGrid.Children.Add(menuGrid, 0, 1);

            // Channels
            var channelsLayout = new StackLayout
            {
                Padding = new Thickness(0),
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            channelsLayout.SetAppThemeColor(VisualElement.BackgroundColorProperty, Resource<Color>("SystemGray6Light"), Resource<Color>("SystemGray6Dark"));

            channelsLayout.Children.Add(new Label
            {
                Text = "LEAGUE CHANNEL",
                Margin = new Thickness(10, 15, 0, 5),
                Style = Resource<Style>("Gray0Label"),
                FontAttributes = FontAttributes.Bold,
                FontSize = 12,
                VerticalTextAlignment = TextAlignment.Center
            });

            LeagueChatChannelRightSwipeTemplate = new DataTemplate(LoadLeagueChannelSwipeTemplate);
            sflvLeagueChannel = new SfListView
            {
                AllowSwiping = true,
                SwipeOffset = 50,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                Margin = new Thickness(-5, 0, -5, 0),
                Padding = new Thickness(5, 0, 5, 0),
                HeightRequest = 60,
                AutoFitMode = AutoFitMode.Height,
                SelectionMode = Syncfusion.ListView.XForms.SelectionMode.None,
                RightSwipeTemplate = LeagueChatChannelRightSwipeTemplate,
                ItemTemplate = new DataTemplate(LoadLeagueChannelItemTemplate)
            };
            sflvLeagueChannel.SwipeStarted += lvLeagueChannel_SwipeStarted;
            sflvLeagueChannel.SwipeEnded += lvLeagueChannel_SwipeEnded;
            sflvLeagueChannel.SetValue(SfListView.ListViewCachingStrategyProperty, Syncfusion.ListView.XForms.ListViewCachingStrategy.CreateNewTemplate);
            sflvLeagueChannel.SetBinding(SfListView.ItemsSourceProperty, "LeagueChatChannel");
            channelsLayout.Children.Add(sflvLeagueChannel);

            var directMessagesHeader = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(10, 15, 10, 5),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = 80 }
                }
            };
            directMessagesHeader.SetBinding(VisualElement.IsVisibleProperty, "DirectMessagesAllowed");

            directMessagesHeader.Children.Add(new Label
            {
                Text = "DIRECT MESSAGES",
                Style = Resource<Style>("Gray0Label"),
                FontSize = 12,
                FontAttributes = FontAttributes.Bold,
                VerticalTextAlignment = TextAlignment.Center
            }, 0, 0);

            var newMessageLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.EndAndExpand
            };

            var newMessageLabel = new Label
            {
                Text = "NEW",
                TextColor = Color.FromHex("#428CFF"),
                FontSize = 12,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 3, 0, 0)
            };
            AddTapCommand(newMessageLabel, "NewDirectMessageCommand");
            newMessageLayout.Children.Add(newMessageLabel);

            var newMessageButton = new ImageButton
            {
                Source = "icon_edit_blue.png",
                HeightRequest = 25,
                BackgroundColor = Color.Transparent
            };
            newMessageButton.SetBinding(ImageButton.CommandProperty, "NewDirectMessageCommand");
            newMessageLayout.Children.Add(newMessageButton);

            directMessagesHeader.Children.Add(newMessageLayout, 1, 0);
            channelsLayout.Children.Add(directMessagesHeader);

            RightSwipeTemplate = new DataTemplate(LoadDirectMessageSwipeTemplate);
            sflvDMChannels = new SfListView
            {
                AllowSwiping = true,
                SwipeOffset = 100,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Margin = new Thickness(-5, 0, -5, 0),
                Padding = new Thickness(5, 0, 5, 5),
                AutoFitMode = AutoFitMode.Height,
                SelectionMode = Syncfusion.ListView.XForms.SelectionMode.None,
                RightSwipeTemplate = RightSwipeTemplate,
                ItemTemplate = new DataTemplate(LoadDirectMessageItemTemplate)
            };
            sflvDMChannels.SetBinding(VisualElement.IsVisibleProperty, "DirectMessagesAllowed");
            sflvDMChannels.SwipeStarted += lvDMChannel_SwipeStarted;
            sflvDMChannels.SwipeEnded += lvDMChannel_SwipeEnded;
            sflvDMChannels.SetValue(SfListView.ListViewCachingStrategyProperty, Syncfusion.ListView.XForms.ListViewCachingStrategy.CreateNewTemplate);
            sflvDMChannels.SetBinding(SfListView.ItemsSourceProperty, "DirectMessageChannels");
            channelsLayout.Children.Add(sflvDMChannels);

            var channelsScrollView = new ScrollView
            {
                Padding = new Thickness(0),
                Margin = new Thickness(-5, 0, -5, 0),
                VerticalOptions = LayoutOptions.FillAndExpand,
                Content = channelsLayout
            };
            channelsScrollView.SetAppThemeColor(VisualElement.BackgroundColorProperty, Resource<Color>("SystemGray6Light"), Resource<Color>("SystemGray6Dark"));
            mainGrid.Children.Add(channelsScrollView, 0, 2);

            Content = mainGrid;
        }

        private static Label CreateMenuLabel(string text, string styleKey, string commandPath)
        {
            var label = new Label
            {
                Text = text,
                Style = Resource<Style>(styleKey)
            };
            // The active Chat tab passes null, so it gets no tap handler.
            if (commandPath != null)
            {
                AddTapCommand(label, commandPath);
            }
            return label;
        }

        private static void AddTapCommand(View view, string commandPath)
        {
            var tap = new TapGestureRecognizer();
            // The path is resolved against the inherited BindingContext, the view model.
            tap.SetBinding(TapGestureRecognizer.CommandProperty, commandPath);
            view.GestureRecognizers.Add(tap);
        }

        private static T Resource<T>(string key)
        {
            // The key must exist in the application resources, and the cast fails if the stored
            // value has another type.
            return (T)Application.Current.Resources[key];
        }
    }
}
