/*
 * Builds the lineup-editing page entirely in code. The layout pass sets the Shell chrome, binds a
 * new EditLineupViewModel, and forwards the Appearing and Disappearing events to view-model
 * commands. A fixed 46-unit header row holds a hidden back arrow and a Done label, both bound to
 * CloseCommand. Below it, a scroll view stacks three section frames: starters, bench and injured
 * reserves. Each section is built from the same helpers, a five-column header grid followed by a
 * bindable item list. Styles and colors come from the application resource dictionary, so those
 * keys must be present before the page is constructed.
 */
using CALMEDOR.ViewModels;
using Xamarin.CommunityToolkit.Behaviors;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditLineupPage : ContentPage
    {
        public EditLineupPage()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Shell.SetNavBarIsVisible(this, false);
            Shell.SetTabBarIsVisible(this, true);
            BackgroundColor = GetResource<Color>("Blue3");
            Shell.SetFlyoutBehavior(this, FlyoutBehavior.Disabled);
            BindingContext = new EditLineupViewModel();

            var appearingBehavior = new EventToCommandBehavior { EventName = "Appearing" };
            appearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "PageAppearingCommand");
            Behaviors.Add(appearingBehavior);

            var disappearingBehavior = new EventToCommandBehavior { EventName = "Disappearing" };
            disappearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "PageDisappearingCommand");
            Behaviors.Add(disappearingBehavior);

            Padding = Device.RuntimePlatform == Device.iOS ? new Thickness(0, 40, 0, 0) : new Thickness(0);

            var rootLayout = new RelativeLayout { Style = GetResource<Style>("DraftRoomOffClock") };

            var mainGrid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                Padding = new Thickness(5, 0, 5, 0)
            };
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(46) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            // Header background
            var headerBrush = new LinearGradientBrush { EndPoint = new Point(0, 1) };
            headerBrush.GradientStops.Add(new GradientStop { Color = GetResource<Color>("Blue3"), Offset = 0.1f });
            headerBrush.GradientStops.Add(new GradientStop { Color = GetResource<Color>("Blue4"), Offset = 1f });

            var headerBackground = new Frame
            {
                Margin = new Thickness(-5, 0, -10, 6),
                CornerRadius = 0,
                Background = headerBrush
            };
            Grid.SetRow(headerBackground, 0);
            mainGrid.Children.Add(headerBackground);

            // Header bar
            var headerGrid = new Grid
            {
                RowSpacing = 0,
                Padding = new Thickness(5, 0, 5, 0)
            };
            Grid.SetRow(headerGrid, 0);
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var backImage = new Image
            {
                Source = "arrow_left_white.png",
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 6, 0, 6),
                HorizontalOptions = LayoutOptions.Start,
                IsVisible = false
            };
            Grid.SetColumn(backImage, 0);
            var backTap = new TapGestureRecognizer();
            backTap.SetBinding(TapGestureRecognizer.CommandProperty, "CloseCommand");
            backImage.GestureRecognizers.Add(backTap);
            headerGrid.Children.Add(backImage);

            var doneLabel = new Label
            {
                Text = "Done",
                TextColor = Color.White,
                FontSize = 16,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(doneLabel, 1);
            var doneTap = new TapGestureRecognizer();
            doneTap.SetBinding(TapGestureRecognizer.CommandProperty, "CloseCommand");
            doneLabel.GestureRecognizers.Add(doneTap);
            headerGrid.Children.Add(doneLabel);

            mainGrid.Children.Add(headerGrid);

            // Lineup sections
            var scrollView = new ScrollView
            {
                Padding = new Thickness(10, 10, 10, 0),
                Margin = new Thickness(-5, -7, -5, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(scrollView, 1);
            Grid.SetColumn(scrollView, 0);

            var sectionsLayout = new StackLayout();

            // Starters
            var startersFrame = CreateSectionFrame(0);
            startersFrame.SetAppThemeColor(VisualElement.BackgroundColorProperty,
                GetResource<Color>("BackgroundColorLight"),
                GetResource<Color>("BackgroundColorDark"));

            var startersLayout = new StackLayout { Spacing = 0, Padding = new Thickness(5, 5, 5, 0) };
            var startersGrid = CreateSectionGrid(LayoutOptions.Start, 42);
            startersGrid.Children.Add(CreateSectionTitle("Starters"));
            startersGrid.Children.Add(CreateColumnHeader("OPPONENT", 3));
            startersGrid.Children.Add(CreateColumnHeader("PROJ", 4));
            startersGrid.Children.Add(CreateRowSeparator());
            startersLayout.Children.Add(startersGrid);
            startersLayout.Children.Add(CreateItemList("StartingLineup", new DataTemplate(CreateStartingLineupSlotView)));
            startersFrame.Content = startersLayout;
            sectionsLayout.Children.Add(startersFrame);

            // Bench
            var benchFrame = CreateSectionFrame(1);
            benchFrame.Style = GetResource<Style>("LightDarkFrame");

            var benchLayout = new StackLayout { Spacing = 0, Padding = new Thickness(5, 5, 5, 0) };
            var benchGrid = CreateSectionGrid(LayoutOptions.FillAndExpand, 42);
            benchGrid.Children.Add(CreateSectionTitle("Bench"));
            benchGrid.Children.Add(CreateColumnHeader("OPPONENT", 3));
            benchGrid.Children.Add(CreateColumnHeader("PROJ", 4));
            benchGrid.Children.Add(CreateRowSeparator());
            benchLayout.Children.Add(benchGrid);
            benchLayout.Children.Add(CreateItemList("Bench", new DataTemplate(CreateBenchPlayerView)));
            benchFrame.Content = benchLayout;
            sectionsLayout.Children.Add(benchFrame);

            // Injured reserves
            var injuredFrame = CreateSectionFrame(2);
            injuredFrame.SetBinding(VisualElement.IsVisibleProperty, "ShowIRSection");
            injuredFrame.SetAppThemeColor(VisualElement.BackgroundColorProperty,
                GetResource<Color>("BackgroundColorLight"),
                GetResource<Color>("BackgroundColorDark"));

            var injuredLayout = new StackLayout { Spacing = 0, Padding = new Thickness(5, 5, 5, 0) };
            var injuredGrid = CreateSectionGrid(LayoutOptions.FillAndExpand, 60);
            injuredGrid.Children.Add(CreateSectionTitle("Injured Reserves"));
            injuredGrid.Children.Add(CreateColumnHeader("OPPONENT", 3));
            injuredGrid.Children.Add(CreateRowSeparator());
            injuredLayout.Children.Add(injuredGrid);
            injuredLayout.Children.Add(CreateItemList("InjuredReserves", new DataTemplate(CreateInjuredReservePlayerView)));
            injuredFrame.Content = injuredLayout;
            sectionsLayout.Children.Add(injuredFrame);

            scrollView.Content = sectionsLayout;
            mainGrid.Children.Add(scrollView);

            rootLayout.Children.Add(mainGrid, widthConstraint: Constraint.RelativeToParent(parent => parent.Width));

            Content = rootLayout;
        }

        /// <summary>
        /// Looks up the key in the app-wide resource dictionary and casts the result, so the key
        /// must exist and hold a value of type T.
        /// </summary>
        private static T GetResource<T>(string key)
        {
            return (T)Application.Current.Resources[key];
        }

        private static Frame CreateSectionFrame(int row)
        {
            var frame = new Frame
            {
                CornerRadius = 5,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 5, 0, 5),
                Padding = new Thickness(5, 6, 5, 15),
                HasShadow = false
            };
            Grid.SetRow(frame, row);
            return frame;
        }

        private static Grid CreateSectionGrid(LayoutOptions horizontalOptions, double lastColumnWidth)
        {
            var grid = new Grid
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = horizontalOptions,
                RowSpacing = 1
            };
            // Row 0 is 20 units tall and holds the title and column headers. Row 1 is 1 unit tall
            // and holds the separator line.
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(41) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(47) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(84) });
            // The last width comes from the caller: 42 for starters and bench, 60 for injured
            // reserves.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(lastColumnWidth) });
            return grid;
        }

        private static Label CreateSectionTitle(string text)
        {
            var label = new Label
            {
                Text = text,
                Style = GetResource<Style>("TableHeader"),
                HorizontalOptions = LayoutOptions.Start,
                Padding = new Thickness(5, 0, 0, 0)
            };
            Grid.SetRow(label, 0);
            // Spans the 41, 47 and star columns, so the title stays clear of the headers in
            // columns 3 and 4.
            Grid.SetColumnSpan(label, 3);
            return label;
        }

        private static Label CreateColumnHeader(string text, int column)
        {
            var label = new Label
            {
                Text = text,
                Style = GetResource<Style>("TableHeader"),
                HorizontalOptions = LayoutOptions.Start,
                HorizontalTextAlignment = TextAlignment.Start
            };
            Grid.SetRow(label, 0);
            Grid.SetColumn(label, column);
            return label;
        }

        private static Frame CreateRowSeparator()
        {
            var separator = new Frame { Style = GetResource<Style>("TableRowSeparator") };
            Grid.SetRow(separator, 1);
            Grid.SetColumn(separator, 0);
            // Spans all five columns, so the line runs across the full section width.
            Grid.SetColumnSpan(separator, 5);
            return separator;
        }

        private static StackLayout CreateItemList(string itemsSourcePath, DataTemplate itemTemplate)
        {
            var list = new StackLayout();
            // The path resolves against the inherited BindingContext, so it names a collection on
            // the page's view model.
            list.SetBinding(BindableLayout.ItemsSourceProperty, itemsSourcePath);
            BindableLayout.SetItemTemplate(list, itemTemplate);
            return list;
        }
    }
}
