using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.Services;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages
{
    public partial class DynastyForSalePage : ContentPage
    {
        /// <summary>
        /// Builds a filter button bound by property name to the page's BindingContext; the paths
        /// are resolved at runtime, so a wrong name fails silently rather than at compile time.
        /// </summary>
        private static Button CreateFilterButton(string commandPath, string stylePath)
        {
            var button = new Button();
            // A null command path leaves the button with no command, used for the league type
            // button that only shows a style.
            if (commandPath != null)
            {
                button.SetBinding(Button.CommandProperty, commandPath);
            }
            button.SetBinding(Button.StyleProperty, stylePath);
            return button;
        }

        private View CreateForSaleLayout()
        {
            var leagueTypeEmpireButton = CreateFilterButton(null, nameof(DynastyForSalePageViewModel.LeagueTypeFilterEmpireStyle));

            // All price buttons bind the same command; only the style binding tells them apart, so
            // the view model must work out which band was chosen some other way.
            var teamPriceFilters = new HorizontalStackLayout
            {
                CreateFilterButton(nameof(DynastyForSalePageViewModel.SetTeamPriceFilterCommand), nameof(DynastyForSalePageViewModel.TeamPriceFilterAllStyle)),
                CreateFilterButton(nameof(DynastyForSalePageViewModel.SetTeamPriceFilterCommand), nameof(DynastyForSalePageViewModel.TeamPriceFilter77Style)),
                CreateFilterButton(nameof(DynastyForSalePageViewModel.SetTeamPriceFilterCommand), nameof(DynastyForSalePageViewModel.TeamPriceFilter100Style)),
                CreateFilterButton(nameof(DynastyForSalePageViewModel.SetTeamPriceFilterCommand), nameof(DynastyForSalePageViewModel.TeamPriceFilter250Style)),
                CreateFilterButton(nameof(DynastyForSalePageViewModel.SetTeamPriceFilterCommand), nameof(DynastyForSalePageViewModel.TeamPriceFilter500Style)),
                CreateFilterButton(nameof(DynastyForSalePageViewModel.SetTeamPriceFilterCommand), nameof(DynastyForSalePageViewModel.TeamPriceFilter750Style)),
                CreateFilterButton(nameof(DynastyForSalePageViewModel.SetTeamPriceFilterCommand), nameof(DynastyForSalePageViewModel.TeamPriceFilter1250Style)),
                CreateFilterButton(nameof(DynastyForSalePageViewModel.SetTeamPriceFilterCommand), nameof(DynastyForSalePageViewModel.TeamPriceFilter2500Style))
            };

            var otherFilters = new HorizontalStackLayout
            {
                CreateFilterButton(nameof(DynastyForSalePageViewModel.SetOtherFilterCommand), nameof(DynastyForSalePageViewModel.OtherFilterAllStyle)),
                CreateFilterButton(nameof(DynastyForSalePageViewModel.SetOtherFilterCommand), nameof(DynastyForSalePageViewModel.OtherFilterFirstPickStyle)),
                CreateFilterButton(nameof(DynastyForSalePageViewModel.SetOtherFilterCommand), nameof(DynastyForSalePageViewModel.OtherFilterThreePlusR1Picks)),
                CreateFilterButton(nameof(DynastyForSalePageViewModel.SetOtherFilterCommand), nameof(DynastyForSalePageViewModel.OtherFilterDisc50PlusStyle)),
                CreateFilterButton(nameof(DynastyForSalePageViewModel.SetOtherFilterCommand), nameof(DynastyForSalePageViewModel.OtherFilterTop3FinisherStyle))
            };

            var busyIndicator = new ActivityIndicator();
            busyIndicator.SetBinding(ActivityIndicator.IsRunningProperty, nameof(DynastyForSalePageViewModel.IsBusy));
            // Visibility follows IsBusy as well, so the spinner takes no space when idle.
            busyIndicator.SetBinding(VisualElement.IsVisibleProperty, nameof(DynastyForSalePageViewModel.IsBusy));

            var busyGrid = new Grid { busyIndicator };
            // The overlay grid has its own visibility flag, separate from IsBusy, so it can be
            // shown or hidden independently of the spinner.
            busyGrid.SetBinding(VisualElement.IsVisibleProperty, nameof(DynastyForSalePageViewModel.BusyGridIsVisible));

            var teamsList = new CollectionView();
            teamsList.SetBinding(VisualElement.IsVisibleProperty, nameof(DynastyForSalePageViewModel.ShowTeamsForSale));
            teamsList.SetBinding(ItemsView.ItemsSourceProperty, nameof(DynastyForSalePageViewModel.DynastyTeams));

            // Children of a Grid with no rows or columns all share one cell, so busyGrid, added
            // last, draws over the filter stack and list while visible.
            return new Grid
            {
                new VerticalStackLayout { leagueTypeEmpireButton, teamPriceFilters, otherFilters, teamsList },
                busyGrid
            };
        }
    }
}
