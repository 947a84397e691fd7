/*
 * Code-behind for a page that lists a pool of players and lets the user add one, with each row
 * built in code rather than markup. The constructor builds the page and sets its view model as the
 * binding context. CreatePlayerPoolCell produces one list row whose labels bind by property name
 * to the row's own item. Its two actions, opening the player card and adding the player, bind to
 * commands read from the page's view model. Each action passes the row's item as the command
 * parameter.
 */
using CALMEDOR.ViewModels;
using FFImageLoading.Maui;

namespace CALMEDOR.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WeeklyGameAddPlayerPage : ContentPage
    {
        /// <summary>
        /// Used as the Source of the row command bindings, so those paths go through this page's
        /// BindingContext rather than through the row item.
        /// </summary>
        WeeklyGameAddPlayerPage CALMEDORWeeklyGameAddPlayerPage;

        /// <summary>
        /// Builds the page in code (InitializeComponent, in WeeklyGameAddPlayerPage.AddPlayerLayout) and binds it to its view model.
        /// </summary>
        public WeeklyGameAddPlayerPage(WeeklyChallengeAddPlayerPageViewModel viewModel)
        {
            // Builds the controls; named elements are null before this.
            InitializeComponent();
            // The row cells reach AddPlayerCommand and ShowPlayerCardCommand through the
            // BindingContext path, so this view model must expose both commands.
            BindingContext = viewModel;
        }

        /// <summary>
        /// One row of the player pool: headshot, name (opens the player card), position and team,
        /// next opponent, projection, and ADD or the padlock.
        /// </summary>
        object CreatePlayerPoolCell()
        {
            // The row has five columns: 47, star, 84, 46 and 56 wide. The four fixed columns total
            // 233, so a 375-wide row with no column spacing leaves 142 for the star column that
            // holds name, position and team.
            var rowGrid = new Grid { VerticalOptions = LayoutOptions.Start, HorizontalOptions = LayoutOptions.FillAndExpand, RowSpacing = 1 };
            rowGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(41) });
            rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(47) });
            rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(84) });
            rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(46) });
            rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(56) });

            // If the headshot URL fails to load, FFImageLoading shows anonymous_player.png
            // instead.
            var headshot = new CachedImage { Style = (Style)Application.Current.Resources["PlayerImage"], BackgroundColor = Colors.Transparent, ErrorPlaceholder = ImageSource.FromFile("anonymous_player.png") };
            // String paths like this one resolve against each row's item, so the item type must
            // provide every property named in this method.
            headshot.SetBinding(CachedImage.SourceProperty, "HeadshotImageUrl");
            rowGrid.Add(headshot, 0, 0);

            var playerGrid = new Grid { ColumnSpacing = 0, RowSpacing = 0, Margin = new Thickness(0, 0, 5, 0), VerticalOptions = LayoutOptions.Center };
            playerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            playerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            playerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            playerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(16) });
            var nameLabel = new Label { Style = (Style)Application.Current.Resources["PlayerCardLink"] };
            nameLabel.SetBinding(Label.TextProperty, "FirstInitialAndLastName");
            // The name sits on the top line and the position and team labels share the line below.
            Grid.SetColumnSpan(nameLabel, 4);
            var playerCardTap = new TapGestureRecognizer();
            // The command comes from the page's view model, not from the row item.
            playerCardTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ShowPlayerCardCommand", source: CALMEDORWeeklyGameAddPlayerPage));
            // "." passes the whole row item to the command, so it knows which player was tapped.
            playerCardTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            nameLabel.GestureRecognizers.Add(playerCardTap);
            playerGrid.Add(nameLabel, 0, 0);
            var positionLabel = new Label();
            positionLabel.SetBinding(Label.TextProperty, "PositionLabel");
            positionLabel.SetBinding(VisualElement.StyleProperty, "PositionColorStyle");
            playerGrid.Add(positionLabel, 0, 1);
            var teamLabel = new Label { Style = (Style)Application.Current.Resources["PlayerTeam"] };
            teamLabel.SetBinding(Label.TextProperty, "NFLTeamLabel");
            playerGrid.Add(teamLabel, 1, 1);
            rowGrid.Add(playerGrid, 1, 0);

            // Stacks the next opponent above the match info in the same 20 and 16 row heights as
            // the player block, so the two lines align across columns.
            var opponentGrid = new Grid { RowSpacing = 0, VerticalOptions = LayoutOptions.Center };
            opponentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            opponentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(16) });
            var opponentLabel = new Label { Style = (Style)Application.Current.Resources["TableOpponent"], Margin = new Thickness(0, 2, 0, 0) };
            opponentLabel.SetBinding(Label.TextProperty, "NextOpponent");
            opponentGrid.Add(opponentLabel, 0, 0);
            var matchLabel = new Label { Style = (Style)Application.Current.Resources["TableOppDate"] };
            matchLabel.SetBinding(Label.TextProperty, "NextMatch");
            opponentGrid.Add(matchLabel, 0, 1);
            rowGrid.Add(opponentGrid, 2, 0);

            var pointsLabel = new Label { Style = (Style)Application.Current.Resources["TableData"] };
            pointsLabel.SetBinding(Label.TextProperty, "ProjectedFantasyPoints");
            rowGrid.Add(pointsLabel, 3, 0);

            // The ADD button and the padlock share column 4. The item's ShowAddButton and
            // ShowLockedImage flags decide which one is visible.
            var addButton = new Button { Text = "ADD", Style = (Style)Application.Current.Resources["SetLineupMoveButton"] };
            addButton.SetBinding(VisualElement.IsVisibleProperty, "ShowAddButton");
            addButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.AddPlayerCommand", source: CALMEDORWeeklyGameAddPlayerPage));
            addButton.SetBinding(Button.CommandParameterProperty, ".");
            rowGrid.Add(addButton, 4, 0);

            var lockedImage = new Image { Source = "padlock.png", HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, Margin = new Thickness(8, 8, 8, 8) };
            lockedImage.SetBinding(VisualElement.IsVisibleProperty, "ShowLockedImage");
            rowGrid.Add(lockedImage, 4, 0);

            var cellStack = new StackLayout();
            cellStack.Children.Add(rowGrid);
            // A separator frame under the grid draws the line between rows.
            cellStack.Children.Add(new Frame { Style = (Style)Application.Current.Resources["TableRowSeparatorDark"] });
            // The object return type matches the Func<object> that a DataTemplate constructor
            // accepts, and a ViewCell is what list templates expect.
            return new ViewCell { View = cellStack };
        }
    }
}
