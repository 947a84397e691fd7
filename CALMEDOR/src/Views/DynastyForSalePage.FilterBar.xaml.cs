/*
 * Builds the dynasty for-sale page's view-model wiring and, in code, a filter bar whose buttons
 * take their look and actions from bindings. The constructor sets the view model as
 * BindingContext, so the path-only bindings here, including the Appearing command and the
 * autocomplete's selected item, resolve against it. CreateFilterBar stacks a back button, an
 * All/Watchlist tab grid with underlines, league filter toggles, league type buttons and team
 * price buttons. CreateFilterButton supplies the shared style-plus-command binding for most of
 * these, so the view model's style properties decide which button looks active.
 */
using CALMEDOR.ViewModels;
using Syncfusion.SfAutoComplete.XForms;
using Xamarin.CommunityToolkit.Behaviors;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DynastyForSalePage : ContentPage
    {
        /// <summary>
        /// The field initializer runs before the constructor body, so the view model already exists
        /// when it becomes the BindingContext.
        /// </summary>
        DynastyForSaleViewModel viewModel = new DynastyForSaleViewModel();


        public DynastyForSalePage()
        {
            InitializeComponent();
            BindingContext = viewModel;
            // The data source is assigned directly rather than bound, so it holds whatever
            // collection instance RosteredPlayers returns at construction time.
            autoComplete.DataSource = viewModel.RosteredPlayers;

            // Routing the Appearing event through a behaviour lets the view model's
            // PageAppearingCommand run each time the page appears, with no handler in this class.
            var appearingBehavior = new EventToCommandBehavior { EventName = nameof(Appearing) };
            appearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, nameof(DynastyForSaleViewModel.PageAppearingCommand));
            Behaviors.Add(appearingBehavior);

            // Two-way mode means picking a player writes SelectedSearchPlayer, and setting that
            // property in the view model updates the control's selection.
            autoComplete.SetBinding(SfAutoComplete.SelectedItemProperty, nameof(DynastyForSaleViewModel.SelectedSearchPlayer), BindingMode.TwoWay);
        }

        /// <summary>
        /// Every binding created here has only a path, so it takes effect against the view model
        /// once the returned view joins this page's visual tree.
        /// </summary>
        private View CreateFilterBar()
        {
            var backButton = new ImageButton();
            backButton.SetBinding(ImageButton.CommandProperty, nameof(DynastyForSaleViewModel.BackCommand));

            // Each tab's style binding lets the view model show which of All or Watchlist is
            // active; the underlines below do the same per column.
            var allTab = CreateFilterButton(nameof(DynastyForSaleViewModel.TeamsAllFilterStyle), nameof(DynastyForSaleViewModel.TeamsAllFilterCommand));
            var watchlistTab = CreateFilterButton(nameof(DynastyForSaleViewModel.TeamsWatchlistFilterStyle), nameof(DynastyForSaleViewModel.TeamsWatchlistFilterCommand));

            var allUnderline = new BoxView();
            allUnderline.SetBinding(BoxView.StyleProperty, nameof(DynastyForSaleViewModel.TeamsAllFilterUnderlineStyle));
            var watchlistUnderline = new BoxView();
            watchlistUnderline.SetBinding(BoxView.StyleProperty, nameof(DynastyForSaleViewModel.TeamsWatchlistFilterUnderlineStyle));

            var leagueFiltersHeader = new StackLayout { Orientation = StackOrientation.Horizontal };
            // The three toggles share one command and set no parameter, so pressing any of them
            // runs ShowHideLeagueFiltersCommand the same way.
            for (int i = 0; i < 3; i++)
            {
                var toggle = new Button();
                toggle.SetBinding(Button.CommandProperty, nameof(DynastyForSaleViewModel.ShowHideLeagueFiltersCommand));
                leagueFiltersHeader.Children.Add(toggle);
            }

            // All eight buttons share SetLeagueTypeFilterCommand, and only the CommandParameter
            // set below tells them apart.
            var leagueTypeFilters = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    CreateFilterButton(nameof(DynastyForSaleViewModel.LeagueTypeFilterAllStyle), nameof(DynastyForSaleViewModel.SetLeagueTypeFilterCommand)),
                    CreateFilterButton(nameof(DynastyForSaleViewModel.LeagueTypeFilterStandardStyle), nameof(DynastyForSaleViewModel.SetLeagueTypeFilterCommand)),
                    CreateFilterButton(nameof(DynastyForSaleViewModel.LeagueTypeFilterBestBallStyle), nameof(DynastyForSaleViewModel.SetLeagueTypeFilterCommand)),
                    CreateFilterButton(nameof(DynastyForSaleViewModel.LeagueTypeFilterSuperflexStyle), nameof(DynastyForSaleViewModel.SetLeagueTypeFilterCommand)),
                    CreateFilterButton(nameof(DynastyForSaleViewModel.LeagueTypeFilterSuperflexBBStyle), nameof(DynastyForSaleViewModel.SetLeagueTypeFilterCommand)),
                    CreateFilterButton(nameof(DynastyForSaleViewModel.LeagueTypeFilterRotovizStyle), nameof(DynastyForSaleViewModel.SetLeagueTypeFilterCommand)),
                    CreateFilterButton(nameof(DynastyForSaleViewModel.LeagueTypeFilterRotovizBBStyle), nameof(DynastyForSaleViewModel.SetLeagueTypeFilterCommand)),
                    CreateFilterButton(nameof(DynastyForSaleViewModel.LeagueTypeFilterEmpireStyle), nameof(DynastyForSaleViewModel.SetLeagueTypeFilterCommand))
                }
            };

            // Parameters are matched to buttons by index, so this array must keep the same order
            // and count as the Children list above; for example, index 3 gives "Superflex" to the
            // button styled by LeagueTypeFilterSuperflexStyle.
            string[] leagueTypes = { "All", "Standard", "BestBall", "Superflex", "SuperflexBestBall", "Rotoviz", "RotovizBestBall", "Empire" };
            for (int i = 0; i < leagueTypes.Length; i++)
                ((Button)leagueTypeFilters.Children[i]).CommandParameter = leagueTypes[i];

            var teamPriceAll = CreateFilterButton(nameof(DynastyForSaleViewModel.TeamPriceFilterAllStyle), nameof(DynastyForSaleViewModel.SetTeamPriceFilterCommand));
            teamPriceAll.CommandParameter = "All";
            // This button gets no style binding and passes its parameter string to
            // SetTeamPriceFilterCommand unchanged.
            var teamPriceNext = new Button { CommandParameter = "77" };
            teamPriceNext.SetBinding(Button.CommandProperty, nameof(DynastyForSaleViewModel.SetTeamPriceFilterCommand));

            // The Grid rows put the tabs in row 0 and their underlines in row 1, each pair in one
            // star-sized column so both halves get equal width.
            return new StackLayout
            {
                Children =
                {
                    backButton,
                    new Grid
                    {
                        ColumnDefinitions =
                        {
                            new ColumnDefinition { Width = GridLength.Star },
                            new ColumnDefinition { Width = GridLength.Star }
                        },
                        Children =
                        {
                            { allTab, 0, 0 },
                            { watchlistTab, 1, 0 },
                            { allUnderline, 0, 1 },
                            { watchlistUnderline, 1, 1 }
                        }
                    },
                    leagueFiltersHeader,
                    leagueTypeFilters,
                    new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Children = { teamPriceAll, teamPriceNext }
                    }
                }
            };
        }

        /// <summary>
        /// Both bindings take only a path, so they are resolved against whatever binding context
        /// the button inherits.
        /// </summary>
        private static Button CreateFilterButton(string stylePath, string commandPath)
        {
            var button = new Button();
            button.SetBinding(Button.StyleProperty, stylePath);
            button.SetBinding(Button.CommandProperty, commandPath);
            return button;
        }
    }
}
