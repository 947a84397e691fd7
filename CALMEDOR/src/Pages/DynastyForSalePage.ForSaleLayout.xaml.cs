/*
 * Builds the page's for-sale view in code: rows of filter buttons above a list of teams, with a
 * busy indicator laid over them. Every control binds by property name to the BindingContext it
 * inherits from the page. The page keeps no filter state of its own: commands receive the chosen
 * filter as a string, and button styles, visibility and list items all come from view model
 * properties.
 */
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
        /// The parameter tells the command which filter was chosen.
        /// </summary>
        private static Button CreateFilterButton(string commandPath, string stylePath, string text, string parameter)
        {
            // CommandParameter is fixed text rather than a binding, so the command gets exactly
            // this string, not the button's label.
            var button = new Button { Text = text, CommandParameter = parameter };
            // A null command path leaves the button with no command.
            if (commandPath != null)
            {
                // With only a path, the binding resolves against the inherited BindingContext,
                // which must expose the named command.
                button.SetBinding(Button.CommandProperty, commandPath);
            }
            // Each button reads its style from its own view model property, so which button looks
            // selected depends only on what those properties return.
            button.SetBinding(Button.StyleProperty, stylePath);
            return button;
        }

        private View CreateForSaleLayout()
        {
            // The league-type row has just this one button, which passes "Empire" to its command.
            var leagueTypeEmpireButton = CreateFilterButton(nameof(DynastyForSalePageViewModel.SetLeagueTypeFilterCommand), nameof(DynastyForSalePageViewModel.LeagueTypeFilterEmpireStyle), "Empire", "Empire");

            // All price buttons bind the same command; each passes its own band as the parameter.
            var teamPriceFilters = new HorizontalStackLayout
            {
                CreateFilterButton(nameof(DynastyForSalePageViewModel.SetTeamPriceFilterCommand), nameof(DynastyForSalePageViewModel.TeamPriceFilterAllStyle), "All", "All"),
                CreateFilterButton(nameof(DynastyForSalePageViewModel.SetTeamPriceFilterCommand), nameof(DynastyForSalePageViewModel.TeamPriceFilter77Style), "$77", "77"),
                CreateFilterButton(nameof(DynastyForSalePageViewModel.SetTeamPriceFilterCommand), nameof(DynastyForSalePageViewModel.TeamPriceFilter100Style), "$100", "100"),
                CreateFilterButton(nameof(DynastyForSalePageViewModel.SetTeamPriceFilterCommand), nameof(DynastyForSalePageViewModel.TeamPriceFilter250Style), "$250", "250"),
                CreateFilterButton(nameof(DynastyForSalePageViewModel.SetTeamPriceFilterCommand), nameof(DynastyForSalePageViewModel.TeamPriceFilter500Style), "$500", "500"),
                CreateFilterButton(nameof(DynastyForSalePageViewModel.SetTeamPriceFilterCommand), nameof(DynastyForSalePageViewModel.TeamPriceFilter750Style), "$750", "750"),
                CreateFilterButton(nameof(DynastyForSalePageViewModel.SetTeamPriceFilterCommand), nameof(DynastyForSalePageViewModel.TeamPriceFilter1250Style), "$1250", "1250"),
                CreateFilterButton(nameof(DynastyForSalePageViewModel.SetTeamPriceFilterCommand), nameof(DynastyForSalePageViewModel.TeamPriceFilter2500Style), "$2500", "2500")
            };

            // Same pattern as the price row: one shared command, with a parameter naming the
            // filter, e.g. "50%+ Off" sends "DiscountedOver50Percent", just as the "$77" price
            // button sends "77".
            var otherFilters = new HorizontalStackLayout
            {
                CreateFilterButton(nameof(DynastyForSalePageViewModel.SetOtherFilterCommand), nameof(DynastyForSalePageViewModel.OtherFilterAllStyle), "All", "All"),
                CreateFilterButton(nameof(DynastyForSalePageViewModel.SetOtherFilterCommand), nameof(DynastyForSalePageViewModel.OtherFilterFirstPickStyle), "Has 1st Pick", "HasFirstPick"),
                CreateFilterButton(nameof(DynastyForSalePageViewModel.SetOtherFilterCommand), nameof(DynastyForSalePageViewModel.OtherFilterThreePlusR1Picks), "3+ 1st Round Picks", "ThreeOrMoreFirstRoundPicks"),
                CreateFilterButton(nameof(DynastyForSalePageViewModel.SetOtherFilterCommand), nameof(DynastyForSalePageViewModel.OtherFilterDisc50PlusStyle), "50%+ Off", "DiscountedOver50Percent"),
                CreateFilterButton(nameof(DynastyForSalePageViewModel.SetOtherFilterCommand), nameof(DynastyForSalePageViewModel.OtherFilterTop3FinisherStyle), "Top 3 Finisher", "Top3Finisher")
            };

            var busyIndicator = new ActivityIndicator();
            // IsRunning and IsVisible both follow IsBusy, so the spinner is hidden as well as
            // stopped when IsBusy is false.
            busyIndicator.SetBinding(ActivityIndicator.IsRunningProperty, nameof(DynastyForSalePageViewModel.IsBusy));
            busyIndicator.SetBinding(VisualElement.IsVisibleProperty, nameof(DynastyForSalePageViewModel.IsBusy));

            var busyGrid = new Grid { busyIndicator };
            // The wrapping grid has its own visibility switch, independent of IsBusy.
            busyGrid.SetBinding(VisualElement.IsVisibleProperty, nameof(DynastyForSalePageViewModel.BusyGridIsVisible));

            var teamsList = new CollectionView { ItemTemplate = CreateTeamForSaleTemplate() };
            // Shown only while ShowTeamsForSale is true; each item in DynastyTeams is drawn by the
            // template from CreateTeamForSaleTemplate.
            teamsList.SetBinding(VisualElement.IsVisibleProperty, nameof(DynastyForSalePageViewModel.ShowTeamsForSale));
            teamsList.SetBinding(ItemsView.ItemsSourceProperty, nameof(DynastyForSalePageViewModel.DynastyTeams));

            // Neither child sets a row or column, so both share the outer grid's single cell, and
            // the busy grid, added second, is drawn over the filters and list.
            return new Grid
            {
                new VerticalStackLayout { leagueTypeEmpireButton, teamPriceFilters, otherFilters, teamsList },
                busyGrid
            };
        }
    }
}
