/*
 * Builds the chat page's view tree in code: a gradient header, a swipeable message list, and a
 * message entry overlaid on the list's bottom row.
 */
using Microsoft.Maui.Controls.Internals;
using CommunityToolkit.Maui.Behaviors;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages
{
    public partial class LeagueChatChannelPage : ContentPage
    {
        LeagueChatChannelPage CALMEDORLeagueChatChannelPage;
        Syncfusion.Maui.ListView.SfListView sflvMessages;
        DataTemplate RightSwipeTemplate;

        /// <summary>
        /// Registering names in the page's name scope lets FindByName locate the page, the list and
        /// the swipe template.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = Application.Current.Resources;

            var rootGrid = new Grid();
            var messagesList = new Syncfusion.Maui.ListView.SfListView();
            var rightSwipeTemplate = new DataTemplate();
            var messageTemplate = new DataTemplate();
            var contentGrid = new Grid();
            var contentFrame = new Frame();

            INameScope nameScope = NameScope.GetNameScope(this);
            if (nameScope == null)
            {
                nameScope = new NameScope();
            }
            NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("CALMEDORLeagueChatChannelPage", this);
            if (StyleId == null)
            {
                StyleId = "CALMEDORLeagueChatChannelPage";
            }
            nameScope.RegisterName("sflvMessages", messagesList);
            if (messagesList.StyleId == null)
            {
                messagesList.StyleId = "sflvMessages";
            }
            nameScope.RegisterName("RightSwipeTemplate", rightSwipeTemplate);
            CALMEDORLeagueChatChannelPage = this;
            sflvMessages = messagesList;
            RightSwipeTemplate = rightSwipeTemplate;

            Shell.SetNavBarIsVisible(this, false);
            Shell.SetTabBarIsVisible(this, true);
            BackgroundColor = (Color)resources["Blue3"];
            Shell.SetFlyoutBehavior(this, FlyoutBehavior.Disabled);

            var appearingBehavior = new EventToCommandBehavior();
            appearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "AppearingCommand");
            appearingBehavior.EventName = "Appearing";
            Behaviors.Add(appearingBehavior);

            Padding = Device.RuntimePlatform == Device.iOS ? new Thickness(0, 40, 0, 0) : new Thickness(0, 0, 0, 0);

            rootGrid.RowSpacing = 0;
            rootGrid.ColumnSpacing = 0;
            rootGrid.Style = (Style)resources["Gray"];
            rootGrid.Padding = new Thickness(0, 0, 0, 0);
            rootGrid.VerticalOptions = LayoutOptions.FillAndExpand;
            rootGrid.HorizontalOptions = LayoutOptions.FillAndExpand;
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            rootGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            // Header background
            var headerFrame = new Frame();
            Grid.SetRow(headerFrame, 0);
            headerFrame.CornerRadius = 0;
            var headerBrush = new LinearGradientBrush { EndPoint = new Point(0, 1) };
            headerBrush.GradientStops.Add(new GradientStop((Color)resources["Blue3"], 0.1f));
            headerBrush.GradientStops.Add(new GradientStop((Color)resources["Blue4"], 1f));
            headerFrame.Background = headerBrush;
            rootGrid.Children.Add(headerFrame);

            // Header content
            var headerGrid = new Grid();
            Grid.SetRow(headerGrid, 0);
            headerGrid.RowSpacing = 0;
            headerGrid.Padding = new Thickness(10, 0, 10, 0);
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60) });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60) });

            var backButton = new ImageButton();
            Grid.SetColumn(backButton, 0);
            backButton.SetBinding(ImageButton.CommandProperty, "BackCommand");
            backButton.Source = "arrow_left_white.png";
            backButton.VerticalOptions = LayoutOptions.Center;
            backButton.HorizontalOptions = LayoutOptions.Start;
            backButton.BackgroundColor = Colors.Transparent;
            backButton.Padding = new Thickness(0, 0, 30, 0);
            headerGrid.Children.Add(backButton);

            var titleLabel = new Label();
            Grid.SetColumn(titleLabel, 1);
            titleLabel.SetBinding(Label.TextProperty, "ChatChannelVMObject.Title");
            titleLabel.TextColor = Colors.White;
            titleLabel.FontSize = 17;
            titleLabel.FontAttributes = FontAttributes.Bold;
            titleLabel.HorizontalOptions = LayoutOptions.Center;
            titleLabel.VerticalOptions = LayoutOptions.Center;
            headerGrid.Children.Add(titleLabel);

            rootGrid.Children.Add(headerGrid);

            // Messages
            Grid.SetRow(contentFrame, 1);
            contentFrame.Padding = new Thickness(0, 0, 0, 0);
            contentFrame.Style = (Style)resources["LightDarkGray6Frame"];
            contentFrame.Margin = new Thickness(0, 0, 0, 0);

            contentGrid.Style = (Style)resources["LightDarkGrid"];
            contentGrid.RowSpacing = 0;
            contentGrid.ColumnSpacing = 0;
            contentGrid.Padding = new Thickness(5, 0, 5, 0);
            contentGrid.HorizontalOptions = LayoutOptions.FillAndExpand;
            contentGrid.VerticalOptions = LayoutOptions.FillAndExpand;
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(74) });

            Grid.SetRow(messagesList, 0);
            messagesList.AllowSwiping = true;
            messagesList.SwipeStarting += ListView_SwipeStarted;
            messagesList.SwipeEnded += ListView_SwipeEnded;
            messagesList.HorizontalOptions = LayoutOptions.FillAndExpand;
            messagesList.VerticalOptions = LayoutOptions.StartAndExpand;
            messagesList.Margin = new Thickness(0, 10, 0, 0);
            messagesList.SetValue(Syncfusion.Maui.ListView.SfListView.PaddingProperty, new Thickness(10, 10, 10, 5));
            messagesList.AutoFitMode = Syncfusion.Maui.ListView.AutoFitMode.DynamicHeight;
            messagesList.SetBinding(Syncfusion.Maui.ListView.SfListView.ItemsSourceProperty, "ChatMessages");
            messagesList.SelectionMode = Syncfusion.Maui.ListView.SelectionMode.Multiple;
            messagesList.SetValue(Syncfusion.Maui.ListView.SfListView.CachingStrategyProperty, Syncfusion.Maui.ListView.CachingStrategy.CreateNewTemplate);

            var swipeStartedBehavior = new EventToCommandBehavior();
            swipeStartedBehavior.EventName = "SwipeStarting";
            swipeStartedBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "SwipeStartedCommand");
            messagesList.Behaviors.Add(swipeStartedBehavior);

            rightSwipeTemplate.LoadTemplate = LoadDataTemplate;
            messagesList.EndSwipeTemplate = rightSwipeTemplate;

            var messageLoader = new MessageItemTemplateLoader();
            messageLoader.parentValues = new object[] { messageTemplate, messagesList, contentGrid, contentFrame, rootGrid, this };
            messageLoader.root = this;
            messageTemplate.LoadTemplate = messageLoader.LoadDataTemplate;
            messagesList.ItemTemplate = messageTemplate;

            contentGrid.Children.Add(messagesList);
            contentFrame.Content = contentGrid;
            rootGrid.Children.Add(contentFrame);

            // Message input
            var inputGrid = new Grid();
            Grid.SetRow(inputGrid, 1);
            inputGrid.RowSpacing = 0;
            inputGrid.ColumnSpacing = 0;
            inputGrid.Padding = new Thickness(0, 0, 0, 0);
            inputGrid.HorizontalOptions = LayoutOptions.FillAndExpand;
            inputGrid.VerticalOptions = LayoutOptions.EndAndExpand;
            inputGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(3) });
            inputGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            inputGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            inputGrid.Margin = Device.RuntimePlatform == Device.iOS ? new Thickness(0, 0, 0, 74) : new Thickness(0, 0, 0, 0);

            var inputFrame = new Frame();
            Grid.SetRow(inputFrame, 1);
            Grid.SetColumn(inputFrame, 0);
            inputFrame.SetAppThemeColor(Microsoft.Maui.Controls.Frame.BorderColorProperty, (Color)resources["SystemGray4Light"], (Color)resources["SystemGray4Dark"]);
            inputFrame.CornerRadius = 18;
            inputFrame.Margin = new Thickness(5, 12, 5, 16);
            inputFrame.Padding = new Thickness(3, 3, 3, 3);

            var inputInnerGrid = new Grid();
            inputInnerGrid.ColumnSpacing = 0;
            inputInnerGrid.HorizontalOptions = LayoutOptions.FillAndExpand;
            inputInnerGrid.VerticalOptions = LayoutOptions.FillAndExpand;
            inputInnerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            inputInnerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30) });

            var messageEntry = new Entry();
            Grid.SetColumn(messageEntry, 0);
            messageEntry.SetBinding(Entry.TextProperty, "Message");
            messageEntry.FontSize = 15;
            messageEntry.Placeholder = "Start typing...";
            messageEntry.BackgroundColor = Colors.Transparent;
            messageEntry.SetAppThemeColor(Entry.PlaceholderColorProperty, (Color)resources["SystemGray6Light"], (Color)resources["SystemGray6Dark"]);
            messageEntry.VerticalOptions = LayoutOptions.Center;
            messageEntry.HorizontalOptions = LayoutOptions.FillAndExpand;
            inputInnerGrid.Children.Add(messageEntry);

            var sendButton = new ImageButton();
            sendButton.SetValue(Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific.VisualElement.CanBecomeFirstResponderProperty, true);
            sendButton.SetBinding(ImageButton.CommandProperty, "AddMessageCommand");
            sendButton.Source = "icon_sendmessage.png";
            Grid.SetColumn(sendButton, 1);
            sendButton.BackgroundColor = Colors.Transparent;
            sendButton.Margin = new Thickness(0, 0, 5, 0);
            sendButton.VerticalOptions = LayoutOptions.Center;
            sendButton.HorizontalOptions = LayoutOptions.End;
            inputInnerGrid.Children.Add(sendButton);

            inputFrame.Content = inputInnerGrid;
            inputGrid.Children.Add(inputFrame);
            rootGrid.Children.Add(inputGrid);

            Content = rootGrid;
        }
    }
}
