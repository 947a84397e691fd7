/*
 * Builds the trade page in code; bindings toggle the opponent picker prompt versus roster,
 * draft-pick and continue sections.
 */
using CALMEDOR.ViewModels;
using Xamarin.CommunityToolkit.Behaviors;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace CALMEDOR.Views
{
    public partial class TradeCreationOtherTeamAssetsPage : ContentPage
    {
        private void InitializeComponent()
        {
            T Resource<T>(string key) => (T)Application.Current.Resources[key];

            var nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("CALMEDORTradeCreationOtherTeamAssetsPage", this);
            if (StyleId == null)
                StyleId = "CALMEDORTradeCreationOtherTeamAssetsPage";
            CALMEDORTradeCreationOtherTeamAssetsPage = this;

            Shell.SetNavBarIsVisible(this, false);
            Shell.SetTabBarIsVisible(this, true);
            BackgroundColor = Resource<Color>("Blue3");
            Shell.SetFlyoutBehavior(this, FlyoutBehavior.Disabled);
            BindingContext = new TradeCreationOtherTeamAssetsViewModel();
            Padding = new OnPlatform<Thickness>
            {
                iOS = new Thickness(0, 40, 0, 0),
                Default = new Thickness(0, 0, 0, 0)
            };

            var appearingBehavior = new EventToCommandBehavior { EventName = "Appearing" };
            appearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "PageAppearingCommand");
            Behaviors.Add(appearingBehavior);

            var disappearingBehavior = new EventToCommandBehavior { EventName = "Disappearing" };
            disappearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "PageDisappearingCommand");
            Behaviors.Add(disappearingBehavior);

            var pageGrid = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            pageGrid.RowDefinitions.Add(new RowDefinition { Height = 50 });
            pageGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            pageGrid.RowDefinitions.Add(new RowDefinition { Height = 40 });
            pageGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            // Header
            var headerBackground = new Frame
            {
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
            Grid.SetRow(headerBackground, 0);
            pageGrid.Children.Add(headerBackground);

            var headerGrid = new Grid { RowSpacing = 0, Padding = new Thickness(10, 0, 10, 0) };
            Grid.SetRow(headerGrid, 0);
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = 60 });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = 60 });

            var backButton = new ImageButton
            {
                Source = "arrow_left_white.png",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                BackgroundColor = Color.Transparent,
                Padding = new Thickness(0, 0, 30, 0)
            };
            backButton.SetBinding(ImageButton.CommandProperty, "BackCommand");
            Grid.SetColumn(backButton, 0);
            headerGrid.Children.Add(backButton);

            var titleLabel = new Label
            {
                Text = "Trade Offer",
                TextColor = Color.White,
                FontSize = 17,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(titleLabel, 1);
            headerGrid.Children.Add(titleLabel);
            pageGrid.Children.Add(headerGrid);

            // Scrollable content
            var scrollView = new ScrollView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Fill,
                Padding = new Thickness(0, 0, 0, 70)
            };
            Grid.SetRow(scrollView, 1);
            scrollView.SetOnAppTheme(VisualElement.BackgroundColorProperty, Resource<object>("SystemGray6Light"), Resource<object>("SystemGray6Dark"));

            var contentStack = new StackLayout
            {
                Spacing = 0,
                HorizontalOptions = LayoutOptions.Fill,
                Padding = new Thickness(0, 0, 0, 20)
            };

            var contentGrid = new Grid();
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var summaryBackground = new Frame
            {
                CornerRadius = 0,
                Background = new LinearGradientBrush
                {
                    EndPoint = new Point(0, 1),
                    GradientStops =
                    {
                        new GradientStop { Color = Color.FromHex("#032A7C"), Offset = 0.1f },
                        new GradientStop { Color = Color.FromHex("#011936"), Offset = 1f }
                    }
                }
            };
            Grid.SetRow(summaryBackground, 0);
            contentGrid.Children.Add(summaryBackground);

            var stepGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(5, 10, 5, 10)
            };
            Grid.SetRow(stepGrid, 0);
            stepGrid.RowDefinitions.Add(new RowDefinition { Height = 40 });
            stepGrid.RowDefinitions.Add(new RowDefinition { Height = 1 });
            stepGrid.RowDefinitions.Add(new RowDefinition { Height = 20 });
            stepGrid.RowDefinitions.Add(new RowDefinition { Height = 40 });
            stepGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = 40 });
            stepGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var stepNumberFrame = new Frame
            {
                BorderColor = Color.FromHex("#0078FA"),
                BackgroundColor = Color.Transparent,
                CornerRadius = 15,
                Margin = new Thickness(5)
            };
            Grid.SetRow(stepNumberFrame, 0);
            Grid.SetColumn(stepNumberFrame, 0);
            stepGrid.Children.Add(stepNumberFrame);

            var stepNumberLabel = new Label
            {
                Text = "1",
                FontSize = 16,
                TextColor = Color.FromHex("#0078FA"),
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Padding = new Thickness(5)
            };
            Grid.SetRow(stepNumberLabel, 0);
            Grid.SetColumn(stepNumberLabel, 0);
            stepGrid.Children.Add(stepNumberLabel);

            var stepDescriptionLabel = new Label
            {
                Text = "To start, select player(s) and/or draft picks from your opponent's roster to include in the trade.",
                TextColor = Color.FromHex("#90FFFFFF"),
                FontSize = 13,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(stepDescriptionLabel, 0);
            Grid.SetColumn(stepDescriptionLabel, 1);
            stepGrid.Children.Add(stepDescriptionLabel);

            var stepSeparator = new Frame
            {
                BackgroundColor = Resource<Color>("Blue6"),
                Opacity = 0.3,
                Margin = new Thickness(-5, 0, -5, 0)
            };
            Grid.SetRow(stepSeparator, 1);
            Grid.SetColumnSpan(stepSeparator, 2);
            stepGrid.Children.Add(stepSeparator);

            var tradeWithLabel = new Label
            {
                Text = "TRADE WITH",
                TextColor = Color.White,
                Margin = new Thickness(5, 0, 0, 0)
            };
            Grid.SetRow(tradeWithLabel, 2);
            Grid.SetColumnSpan(tradeWithLabel, 2);
            stepGrid.Children.Add(tradeWithLabel);

            var tradePartnerFrame = new Frame
            {
                BorderColor = Color.FromHex("#705D88DC"),
                BackgroundColor = Color.Transparent,
                Margin = new Thickness(5, 0, 5, 0)
            };
            Grid.SetRow(tradePartnerFrame, 3);
            Grid.SetColumnSpan(tradePartnerFrame, 2);
            stepGrid.Children.Add(tradePartnerFrame);

            var tradePartnerGrid = new Grid();
            Grid.SetRow(tradePartnerGrid, 3);
            Grid.SetColumnSpan(tradePartnerGrid, 2);
            tradePartnerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            tradePartnerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = 40 });

            var tradePartnerLabel = new Label
            {
                TextColor = Color.White,
                VerticalOptions = LayoutOptions.Center,
                Padding = new Thickness(15, 0, 0, 0)
            };
            Grid.SetColumn(tradePartnerLabel, 0);
            tradePartnerLabel.SetBinding(Label.TextProperty, "OtherTeamInTradeName");
            var tradePartnerTap = new TapGestureRecognizer();
            tradePartnerTap.SetBinding(TapGestureRecognizer.CommandProperty, "ShowLeagueTeamsModalCommand");
            tradePartnerLabel.GestureRecognizers.Add(tradePartnerTap);
            tradePartnerGrid.Children.Add(tradePartnerLabel);

            var tradePartnerButton = new ImageButton
            {
                Source = "arrow_down_blue.png",
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.End,
                Padding = new Thickness(0, 0, 12, 0),
                HeightRequest = 17
            };
            Grid.SetColumn(tradePartnerButton, 1);
            tradePartnerButton.SetBinding(ImageButton.CommandProperty, "ShowLeagueTeamsModalCommand");
            tradePartnerGrid.Children.Add(tradePartnerButton);

            stepGrid.Children.Add(tradePartnerGrid);
            contentGrid.Children.Add(stepGrid);

            // Assets
            var assetsStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Padding = new Thickness(10),
                Spacing = 0
            };
            Grid.SetRow(assetsStack, 1);

            var selectTeamFrame = new Frame { Style = Resource<Style>("CardRounded") };
            selectTeamFrame.SetBinding(VisualElement.IsVisibleProperty, "ShowSelectOtherTeamSection");

            var selectTeamGrid = new Grid
            {
                Padding = new Thickness(10, 40, 10, 50),
                RowSpacing = 0,
                ColumnSpacing = 0
            };
            selectTeamGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var selectTeamImage = new Image
            {
                Source = "trade_landing.png",
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 0, 0, 30),
                WidthRequest = 90,
                VerticalOptions = LayoutOptions.End
            };
            Grid.SetRow(selectTeamImage, 0);
            selectTeamGrid.Children.Add(selectTeamImage);

            var selectTeamLabel = new Label
            {
                Text = "Select an opponent team above to view rosters & draft picks.",
                FontSize = 14,
                Style = Resource<Style>("Gray0Label"),
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };
            Grid.SetRow(selectTeamLabel, 1);
            selectTeamGrid.Children.Add(selectTeamLabel);

            selectTeamFrame.Content = selectTeamGrid;
            assetsStack.Children.Add(selectTeamFrame);

            var rosterTitleLabel = new Label
            {
                Text = "OPPONENT ROSTER",
                Margin = new Thickness(2, 10, 0, 5)
            };
            rosterTitleLabel.SetBinding(VisualElement.IsVisibleProperty, "ShowOtherTeamAssetsSection");
            assetsStack.Children.Add(rosterTitleLabel);

            var rosterFrame = new Frame { Style = Resource<Style>("CardRounded") };
            rosterFrame.SetBinding(VisualElement.IsVisibleProperty, "ShowOtherTeamAssetsSection");

            var rosterStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0
            };

            var rosterHeaderGrid = new Grid
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 1
            };
            rosterHeaderGrid.RowDefinitions.Add(new RowDefinition { Height = 20 });
            rosterHeaderGrid.RowDefinitions.Add(new RowDefinition { Height = 1 });
            rosterHeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = 47 });
            rosterHeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            rosterHeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = 78 });
            rosterHeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = 40 });
            rosterHeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = 56 });

            var playersHeaderLabel = new Label
            {
                Text = "Players",
                Style = Resource<Style>("TableHeader"),
                HorizontalOptions = LayoutOptions.Start,
                Padding = new Thickness(5, 0, 0, 0)
            };
            Grid.SetRow(playersHeaderLabel, 0);
            Grid.SetColumnSpan(playersHeaderLabel, 2);
            rosterHeaderGrid.Children.Add(playersHeaderLabel);

            var opponentHeaderLabel = new Label
            {
                Text = "OPPONENT",
                Style = Resource<Style>("TableHeader"),
                HorizontalOptions = LayoutOptions.Start,
                HorizontalTextAlignment = TextAlignment.Start
            };
            Grid.SetRow(opponentHeaderLabel, 0);
            Grid.SetColumn(opponentHeaderLabel, 2);
            rosterHeaderGrid.Children.Add(opponentHeaderLabel);

            var pointsHeaderLabel = new Label
            {
                Text = "PPG",
                Style = Resource<Style>("TableHeader"),
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };
            Grid.SetRow(pointsHeaderLabel, 0);
            Grid.SetColumn(pointsHeaderLabel, 3);
            rosterHeaderGrid.Children.Add(pointsHeaderLabel);

            var rosterHeaderSeparator = new Frame { Style = Resource<Style>("TableRowSeparator") };
            Grid.SetRow(rosterHeaderSeparator, 1);
            Grid.SetColumn(rosterHeaderSeparator, 0);
            Grid.SetColumnSpan(rosterHeaderSeparator, 5);
            rosterHeaderGrid.Children.Add(rosterHeaderSeparator);

            rosterStack.Children.Add(rosterHeaderGrid);

            var rosterItems = new StackLayout();
            rosterItems.SetBinding(BindableLayout.ItemsSourceProperty, "OtherTeamTradeInfoVM.OtherTeamRoster");
            var rosterTemplate = new DataTemplate();
            var rosterTemplateLoader = new OtherTeamRosterTemplate
            {
                parentValues = new object[]
                {
                    rosterTemplate, rosterItems, rosterStack, rosterFrame, assetsStack,
                    contentGrid, contentStack, scrollView, pageGrid, this
                },
                root = this
            };
            ((IDataTemplate)rosterTemplate).LoadTemplate = rosterTemplateLoader.LoadDataTemplate;
            BindableLayout.SetItemTemplate(rosterItems, rosterTemplate);
            rosterStack.Children.Add(rosterItems);

            rosterFrame.Content = rosterStack;
            assetsStack.Children.Add(rosterFrame);

            var draftPicksTitleLabel = new Label
            {
                Text = "OPPONENT DRAFT PICKS",
                Margin = new Thickness(2, 20, 0, 5)
            };
            draftPicksTitleLabel.SetBinding(VisualElement.IsVisibleProperty, "ShowOtherTeamAssetsSection");
            assetsStack.Children.Add(draftPicksTitleLabel);

            var draftPicksFrame = new Frame { Style = Resource<Style>("CardRounded") };
            draftPicksFrame.SetBinding(VisualElement.IsVisibleProperty, "ShowOtherTeamAssetsSection");

            var draftPicksStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0
            };

            var draftPickItems = new StackLayout();
            draftPickItems.SetBinding(BindableLayout.ItemsSourceProperty, "OtherTeamTradeInfoVM.OtherTeamDraftPicks");
            var draftPicksTemplate = new DataTemplate();
            var draftPicksTemplateLoader = new OtherTeamDraftPicksTemplate
            {
                parentValues = new object[]
                {
                    draftPicksTemplate, draftPickItems, draftPicksStack, draftPicksFrame, assetsStack,
                    contentGrid, contentStack, scrollView, pageGrid, this
                },
                root = this
            };
            ((IDataTemplate)draftPicksTemplate).LoadTemplate = draftPicksTemplateLoader.LoadDataTemplate;
            BindableLayout.SetItemTemplate(draftPickItems, draftPicksTemplate);
            draftPicksStack.Children.Add(draftPickItems);

            draftPicksFrame.Content = draftPicksStack;
            assetsStack.Children.Add(draftPicksFrame);

            contentGrid.Children.Add(assetsStack);
            contentStack.Children.Add(contentGrid);
            scrollView.Content = contentStack;
            pageGrid.Children.Add(scrollView);

            // Footer
            var continueFrame = new Frame
            {
                VerticalOptions = LayoutOptions.End,
                HeightRequest = 40,
                Style = Resource<Style>("LightDarkFrame"),
                Margin = new OnPlatform<Thickness>
                {
                    iOS = new Thickness(0, -30, 0, 30),
                    Android = new Thickness(0, 40, 0, -40),
                    Default = new Thickness(0, 40, 0, -40)
                }
            };
            Grid.SetRow(continueFrame, 1);

            var continueButton = new Button
            {
                Text = "CONTINUE",
                FontSize = 16,
                Style = Resource<Style>("ActionButton"),
                BackgroundColor = Resource<Color>("Green5"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(10, 0, 10, 0)
            };
            continueButton.SetBinding(Button.CommandProperty, "NextCommand");
            continueButton.SetBinding(VisualElement.IsVisibleProperty, "ShowOtherTeamAssetsSection");

            continueFrame.Content = continueButton;
            pageGrid.Children.Add(continueFrame);

            Content = pageGrid;
        }
    }
}
