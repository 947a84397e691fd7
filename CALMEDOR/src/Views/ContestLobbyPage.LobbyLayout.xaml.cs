/*
 * Builds the contest lobby screen in code and installs it as the page's content. Each control
 * binds by path to the page's inherited binding context, and the member names come from
 * ContestLobbyViewModel. Nothing here sets that context, so the bindings stay empty until it is
 * assigned. A header row, an open-teams row, a busy spinner and the leagues list are stacked in
 * one grid column.
 */
using CALMEDOR.ViewModels;
using System.ComponentModel;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;


namespace CALMEDOR.Views
{
    public partial class ContestLobbyPage : ContentPage
    {
        public ContestLobbyPage()
        {
            InitializeComponent();
            // Runs after InitializeComponent, so this grid replaces any content the XAML set.
            Content = BuildLobbyLayout();
        }

        private View BuildLobbyLayout()
        {
            var backButton = new ImageButton { BackgroundColor = Color.Transparent };
            backButton.SetBinding(ImageButton.CommandProperty, nameof(ContestLobbyViewModel.BackCommand));

            var titleImage = new Image { Aspect = Aspect.AspectFit, HorizontalOptions = LayoutOptions.CenterAndExpand };
            // A literal nested path, so unlike the nameof paths a rename of Category or its
            // property is not caught at compile time.
            titleImage.SetBinding(Image.SourceProperty, "Category.LeagueTypeCategoryLobbyTitleImageUrl");

            var balanceLabel = new Label { VerticalTextAlignment = TextAlignment.Center };
            balanceLabel.SetBinding(Label.TextProperty, nameof(ContestLobbyViewModel.AccountBalance));

            var addFundsButton = new ImageButton { BackgroundColor = Color.Transparent };
            addFundsButton.SetBinding(ImageButton.CommandProperty, nameof(ContestLobbyViewModel.AddFundsCommand));

            var header = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { backButton, titleImage, balanceLabel, addFundsButton }
            };

            var openTeamsLabel = new Label();
            openTeamsLabel.SetBinding(Label.TextProperty, "Category.OpenTeamsCount");

            var openTeamsSection = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { openTeamsLabel }
            };
            // Hides the whole row, and its Auto-height row then takes no space.
            openTeamsSection.SetBinding(VisualElement.IsVisibleProperty, nameof(ContestLobbyViewModel.ShowOpenTeamsCountSection));

            var busyIndicator = new ActivityIndicator { HorizontalOptions = LayoutOptions.Center };
            busyIndicator.SetBinding(ActivityIndicator.IsRunningProperty, nameof(ContestLobbyViewModel.IsBusy));

            var leaguesView = new CollectionView();
            leaguesView.SetBinding(ItemsView.ItemsSourceProperty, nameof(ContestLobbyViewModel.LobbyLeagues));

            // The three Auto rows size to their content, and the Star row gives all remaining
            // height to the leagues list.
            var grid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Star }
                }
            };
            // The arguments are the view, then the column, then the row, all in column 0.
            grid.Children.Add(header, 0, 0);
            grid.Children.Add(openTeamsSection, 0, 1);
            grid.Children.Add(busyIndicator, 0, 2);
            grid.Children.Add(leaguesView, 0, 3);

            return grid;
        }
    }
}
