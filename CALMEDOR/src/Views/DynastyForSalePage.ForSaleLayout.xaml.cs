/*
 * Builds the for-sale screen in code: a horizontal row of price filter buttons, a busy area, and a
 * team list, stacked top to bottom. Every element binds by property name to
 * DynastyForSaleViewModel members through the inherited BindingContext. Each filter button passes
 * its amount to one shared command and takes its look from its own style property, so the view
 * model decides which filter appears selected.
 */
using System;

using Xamarin.CommunityToolkit.Effects;
using Xamarin.CommunityToolkit.UI.Views.Options;


using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using CALMEDOR.Controls;
using CALMEDOR.Shared.ViewModels;
using CALMEDOR.Services;
using CALMEDOR.ViewModels;

using Uri = System.Uri;


namespace CALMEDOR.Views
{
    public partial class DynastyForSalePage : ContentPage
    {
        private View CreateForSaleLayout()
        {
            // Buttons show left to right in the order added; a new price needs both a call here
            // and a matching style property on the view model.
            var filterBar = new StackLayout { Orientation = StackOrientation.Horizontal };
            filterBar.Children.Add(CreateTeamPriceFilterButton("77", nameof(DynastyForSaleViewModel.TeamPriceFilter77Style)));
            filterBar.Children.Add(CreateTeamPriceFilterButton("100", nameof(DynastyForSaleViewModel.TeamPriceFilter100Style)));
            filterBar.Children.Add(CreateTeamPriceFilterButton("250", nameof(DynastyForSaleViewModel.TeamPriceFilter250Style)));
            filterBar.Children.Add(CreateTeamPriceFilterButton("500", nameof(DynastyForSaleViewModel.TeamPriceFilter500Style)));
            filterBar.Children.Add(CreateTeamPriceFilterButton("750", nameof(DynastyForSaleViewModel.TeamPriceFilter750Style)));
            filterBar.Children.Add(CreateTeamPriceFilterButton("1250", nameof(DynastyForSaleViewModel.TeamPriceFilter1250Style)));
            filterBar.Children.Add(CreateTeamPriceFilterButton("2500", nameof(DynastyForSaleViewModel.TeamPriceFilter2500Style)));

            var busyIndicator = new ActivityIndicator();
            // Binding both properties to IsBusy makes the indicator spin and show only while busy.
            busyIndicator.SetBinding(ActivityIndicator.IsRunningProperty, nameof(DynastyForSaleViewModel.IsBusy));
            busyIndicator.SetBinding(VisualElement.IsVisibleProperty, nameof(DynastyForSaleViewModel.IsBusy));

            var busyGrid = new Grid();
            // The grid's visibility comes from its own flag, so it can be hidden even while IsBusy
            // is true.
            busyGrid.SetBinding(VisualElement.IsVisibleProperty, nameof(DynastyForSaleViewModel.BusyGridIsVisible));
            busyGrid.Children.Add(busyIndicator);

            var teamsList = new CollectionView();
            teamsList.SetBinding(VisualElement.IsVisibleProperty, nameof(DynastyForSaleViewModel.ShowTeamsForSale));
            teamsList.SetBinding(ItemsView.ItemsSourceProperty, nameof(DynastyForSaleViewModel.DynastyTeams));

            var layout = new StackLayout();
            layout.Children.Add(filterBar);
            layout.Children.Add(busyGrid);
            layout.Children.Add(teamsList);
            return layout;
        }

        private static Button CreateTeamPriceFilterButton(string amount, string stylePath)
        {
            // Display text carries the dollar sign while the parameter stays bare, so "250" shows
            // "$250" and sends "250".
            var button = new Button { Text = "$" + amount, CommandParameter = amount };
            button.SetBinding(Button.StyleProperty, stylePath);
            button.SetBinding(Button.CommandProperty, nameof(DynastyForSaleViewModel.SetTeamPriceFilterCommand));
            return button;
        }
    }
}
