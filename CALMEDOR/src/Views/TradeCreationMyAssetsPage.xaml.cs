/*
 * Builds the page in code: a header with a back button, roster and draft-pick lists bound to the
 * view model, and a continue button bound to NextCommand.
 */
namespace CALMEDOR.Pages {
    using CALMEDOR.ViewModels;
    using CommunityToolkit.Maui.Behaviors;
    using Microsoft.Maui.Controls.Internals;
    
    
    [XamlFilePathAttribute("Views\\TradeCreationMyAssetsPage.xaml")]
    [XamlCompilationAttribute(XamlCompilationOptions.Compile)]
    public partial class TradeCreationMyAssetsPage : ContentPage {

        TradeCreationMyAssetsPage CALMEDORTradeCreationMyAssetsPage;
        
        private void InitializeComponent() {
            INameScope nameScope = NameScope.GetNameScope(this);
            if (nameScope == null) {
                nameScope = new NameScope();
            }
            NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("CALMEDORTradeCreationMyAssetsPage", this);
            if (StyleId == null) {
                StyleId = "CALMEDORTradeCreationMyAssetsPage";
            }
            CALMEDORTradeCreationMyAssetsPage = this;

            Shell.SetNavBarIsVisible(this, false);
            Shell.SetTabBarIsVisible(this, true);
            BackgroundColor = (Color)FindResource("Blue3");
            Shell.SetFlyoutBehavior(this, FlyoutBehavior.Disabled);
            Padding = Device.RuntimePlatform == Device.iOS ? new Thickness(0, 40, 0, 0) : new Thickness(0, 0, 0, 0);

            var appearingBehavior = new EventToCommandBehavior { EventName = "Appearing" };
            appearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "AppearingCommand");
            Behaviors.Add(appearingBehavior);
            var disappearingBehavior = new EventToCommandBehavior { EventName = "Disappearing" };
            disappearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "PageDisappearingCommand");
            Behaviors.Add(disappearingBehavior);

            var rootGrid = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
            rootGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            // Header bar
            var headerFrame = new Frame {
                CornerRadius = 0f,
                Background = new LinearGradientBrush {
                    EndPoint = new Point(0, 1),
                    GradientStops = {
                        new GradientStop { Color = (Color)FindResource("Blue3"), Offset = 0.1f },
                        new GradientStop { Color = (Color)FindResource("Blue4"), Offset = 1f },
                    },
                },
            };
            Grid.SetRow(headerFrame, 0);
            rootGrid.Children.Add(headerFrame);

            var headerGrid = new Grid { RowSpacing = 0, Padding = new Thickness(10, 0, 10, 0) };
            Grid.SetRow(headerGrid, 0);
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60) });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60) });

            var backButton = new ImageButton {
                Source = ImageSource.FromFile("arrow_left_white.png"),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                BackgroundColor = Colors.Transparent,
                Padding = new Thickness(0, 0, 30, 0),
            };
            Grid.SetColumn(backButton, 0);
            backButton.SetBinding(ImageButton.CommandProperty, "BackCommand");
            headerGrid.Children.Add(backButton);

            var titleLabel = new Label {
                Text = "Trade Offer",
                TextColor = Colors.White,
                FontSize = 17,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
            };
            Grid.SetColumn(titleLabel, 1);
            headerGrid.Children.Add(titleLabel);
            rootGrid.Children.Add(headerGrid);

            // Scrollable content
            var scrollView = new ScrollView {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                Padding = new Thickness(0, 0, 0, 70),
            };
            Grid.SetRow(scrollView, 1);
            scrollView.SetAppThemeColor(VisualElement.BackgroundColorProperty, (Color)FindResource("SystemGray6Light"), (Color)FindResource("SystemGray6Dark"));

            var contentStack = new StackLayout {
                Spacing = 0,
                HorizontalOptions = LayoutOptions.Fill,
                Padding = new Thickness(0, 0, 0, 20),
            };

            var contentGrid = new Grid();
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var stepFrame = new Frame {
                CornerRadius = 0f,
                Background = new LinearGradientBrush {
                    EndPoint = new Point(0, 1),
                    GradientStops = {
                        new GradientStop { Color = Color.FromArgb("#032A7C"), Offset = 0.1f },
                        new GradientStop { Color = Color.FromArgb("#011936"), Offset = 1f },
                    },
                },
            };
            Grid.SetRow(stepFrame, 0);
            contentGrid.Children.Add(stepFrame);

            var stepGrid = new Grid {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(5, 10, 5, 10),
            };
            Grid.SetRow(stepGrid, 0);
            stepGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
            stepGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40) });
            stepGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var stepCircle = new Frame {
                BorderColor = Color.FromArgb("#0078FA"),
                BackgroundColor = Colors.Transparent,
                CornerRadius = 15f,
                Margin = new Thickness(5),
            };
            Grid.SetRow(stepCircle, 0);
            Grid.SetColumn(stepCircle, 0);
            stepGrid.Children.Add(stepCircle);

            var stepNumberLabel = new Label {
                Text = "2",
                FontSize = 16,
                TextColor = Color.FromArgb("#0078FA"),
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Padding = new Thickness(5),
            };
            Grid.SetRow(stepNumberLabel, 0);
            Grid.SetColumn(stepNumberLabel, 0);
            stepGrid.Children.Add(stepNumberLabel);

            var stepTextLabel = new Label {
                Text = "Next, select your players and/or draft picks to include in the trade.",
                TextColor = Color.FromArgb("#90FFFFFF"),
                FontSize = 13,
                VerticalOptions = LayoutOptions.Center,
            };
            Grid.SetRow(stepTextLabel, 0);
            Grid.SetColumn(stepTextLabel, 1);
            stepGrid.Children.Add(stepTextLabel);
            contentGrid.Children.Add(stepGrid);

            var assetsStack = new StackLayout {
                Orientation = StackOrientation.Vertical,
                Padding = new Thickness(10),
                Spacing = 0,
            };
            Grid.SetRow(assetsStack, 1);

            var rosterTitleLabel = new Label {
                Text = "YOUR ROSTER",
                FontAttributes = FontAttributes.Bold,
                Margin = new Thickness(2, 10, 0, 5),
            };
            rosterTitleLabel.SetAppThemeColor(Label.TextColorProperty, (Color)FindResource("SystemBlueLight"), (Color)FindResource("SystemBlueDark"));
            assetsStack.Children.Add(rosterTitleLabel);

            var rosterCard = new Frame { Style = (Style)FindResource("CardRounded") };
            var rosterCardStack = new StackLayout {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
            };

            var rosterHeaderGrid = new Grid {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 1,
            };
            rosterHeaderGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            rosterHeaderGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
            rosterHeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(47) });
            rosterHeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            rosterHeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(78) });
            rosterHeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40) });
            rosterHeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(56) });

            var playersHeader = new Label {
                Text = "Players",
                Style = (Style)FindResource("TableHeader"),
                HorizontalOptions = LayoutOptions.Start,
                Padding = new Thickness(5, 0, 0, 0),
            };
            Grid.SetRow(playersHeader, 0);
            Grid.SetColumnSpan(playersHeader, 2);
            rosterHeaderGrid.Children.Add(playersHeader);

            var opponentHeader = new Label {
                Text = "OPPONENT",
                Style = (Style)FindResource("TableHeader"),
                HorizontalOptions = LayoutOptions.Start,
                HorizontalTextAlignment = TextAlignment.Start,
            };
            Grid.SetRow(opponentHeader, 0);
            Grid.SetColumn(opponentHeader, 2);
            rosterHeaderGrid.Children.Add(opponentHeader);

            var ppgHeader = new Label {
                Text = "PPG",
                Style = (Style)FindResource("TableHeader"),
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
            };
            Grid.SetRow(ppgHeader, 0);
            Grid.SetColumn(ppgHeader, 3);
            rosterHeaderGrid.Children.Add(ppgHeader);

            var rosterSeparator = new Frame { Style = (Style)FindResource("TableRowSeparator") };
            Grid.SetRow(rosterSeparator, 1);
            Grid.SetColumn(rosterSeparator, 0);
            Grid.SetColumnSpan(rosterSeparator, 5);
            rosterHeaderGrid.Children.Add(rosterSeparator);
            rosterCardStack.Children.Add(rosterHeaderGrid);

            var rosterList = new StackLayout();
            rosterList.SetBinding(BindableLayout.ItemsSourceProperty, "MyTradeInfoVM.InitiatingTeamRoster");
            var rosterTemplateLoader = new TradeCreationMyAssetsPage.RosteredPlayerRowTemplate();
            var rosterTemplate = new DataTemplate(rosterTemplateLoader.LoadDataTemplate);
            rosterTemplateLoader.parentValues = new object[] {
                rosterTemplate,
                rosterList,
                rosterCardStack,
                rosterCard,
                assetsStack,
                contentGrid,
                contentStack,
                scrollView,
                rootGrid,
                this,
            };
            rosterTemplateLoader.root = this;
            BindableLayout.SetItemTemplate(rosterList, rosterTemplate);
            rosterCardStack.Children.Add(rosterList);
            rosterCard.Content = rosterCardStack;
            assetsStack.Children.Add(rosterCard);

            var draftPicksTitleLabel = new Label {
                Text = "MY DRAFT PICKS",
                TextColor = Color.FromArgb("#082D79"),
                FontAttributes = FontAttributes.Bold,
                Margin = new Thickness(2, 20, 0, 5),
            };
            assetsStack.Children.Add(draftPicksTitleLabel);

            var draftPicksCard = new Frame { Style = (Style)FindResource("CardRounded") };
            var draftPicksCardStack = new StackLayout {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
            };

            var draftPicksList = new StackLayout();
            draftPicksList.SetBinding(BindableLayout.ItemsSourceProperty, "MyTradeInfoVM.InitiatingTeamDraftPicks");
            var draftPicksTemplate = LoadDataTemplate();
            BindableLayout.SetItemTemplate(draftPicksList, draftPicksTemplate);
            draftPicksCardStack.Children.Add(draftPicksList);
            draftPicksCard.Content = draftPicksCardStack;
            assetsStack.Children.Add(draftPicksCard);

            contentGrid.Children.Add(assetsStack);
            contentStack.Children.Add(contentGrid);
            scrollView.Content = contentStack;
            rootGrid.Children.Add(scrollView);

            // Bottom action bar
            var footerFrame = new Frame {
                VerticalOptions = LayoutOptions.End,
                HeightRequest = 40,
                Style = (Style)FindResource("LightDarkFrame"),
            };
            Grid.SetRow(footerFrame, 1);
            switch (Device.RuntimePlatform) {
                case Device.iOS:
                    footerFrame.Margin = new Thickness(0, -30, 0, 30);
                    break;
                default:
                    footerFrame.Margin = new Thickness(0, 40, 0, -40);
                    break;
            }

            var continueButton = new Button {
                Text = "CONTINUE",
                FontSize = 16,
                Style = (Style)FindResource("ActionButton"),
                BackgroundColor = (Color)FindResource("Green5"),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(10, 0, 10, 0),
            };
            continueButton.SetBinding(Button.CommandProperty, "NextCommand");
            footerFrame.Content = continueButton;
            rootGrid.Children.Add(footerFrame);

            Content = rootGrid;
        }

        private object FindResource(string key) {
            if (Resources != null && Resources.TryGetValue(key, out object value)) {
                return value;
            }
            // Page resources take precedence over application ones; a key missing from both makes
            // this indexer throw.
            return Application.Current.Resources[key];
        }
    }
}
