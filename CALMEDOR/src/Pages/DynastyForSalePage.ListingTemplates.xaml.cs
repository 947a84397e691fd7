/*
 * Builds, in code, the item templates for the page's listings of teams for sale.
 * CreateTeamForSaleTemplate lays out one listing as a vertical stack of labels bound to a
 * DynastyTeamForSaleMobile item, six player lists whose rows come from
 * CreateRosteredPlayerTemplate, a purchase button and a watchlist area. Commands are not read from
 * the item. PageViewModelBinding fetches them from the nearest ancestor whose binding context is a
 * DynastyForSalePageViewModel, and the item itself is passed as the command parameter. The methods
 * are static and share no state, and each call returns a new DataTemplate.
 */
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;
using Microsoft.Maui.Controls;

namespace CALMEDOR.Pages;

public partial class DynastyForSalePage : ContentPage
{
    /// <summary>
    /// Builds a binding whose source is the binding context of the nearest ancestor of type
    /// DynastyForSalePageViewModel. Elements inside an item template have the listed team as their
    /// own context, so this is how they reach page-level commands. The source is looked up once the
    /// element sits in the visual tree.
    /// </summary>
    private static Binding PageViewModelBinding(string path)
    {
        return new Binding(path, source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(DynastyForSalePageViewModel)));
    }

    private static DataTemplate CreateTeamForSaleTemplate()
    {
        // The factory runs for each realized item, so every listing gets its own controls. Plain
        // string paths below resolve against that item.
        return new DataTemplate(() =>
        {
            var leagueNameLabel = new Label();
            leagueNameLabel.SetBinding(Label.TextProperty, nameof(DynastyTeamForSaleMobile.LeagueName));

            var empirePotLabel = new Label();
            empirePotLabel.SetBinding(Label.TextProperty, nameof(DynastyTeamForSaleMobile.EmpirePotValue));

            var empireLayout = new HorizontalStackLayout { Children = { empirePotLabel } };
            // The row holding the empire pot is shown only while IsEmpireLeague is true. Its label
            // stays bound either way.
            empireLayout.SetBinding(VisualElement.IsVisibleProperty, nameof(DynastyTeamForSaleMobile.IsEmpireLeague));

            var quarterbacksLayout = new VerticalStackLayout();
            BindableLayout.SetItemsSource(quarterbacksLayout, null);
            quarterbacksLayout.SetBinding(BindableLayout.ItemsSourceProperty, nameof(DynastyTeamForSaleMobile.RosteredQBs));

            var runningBacksLayout = new VerticalStackLayout();
            runningBacksLayout.SetBinding(BindableLayout.ItemsSourceProperty, nameof(DynastyTeamForSaleMobile.RosteredRBs));

            var kickersLayout = new VerticalStackLayout();
            kickersLayout.SetBinding(BindableLayout.ItemsSourceProperty, nameof(DynastyTeamForSaleMobile.RosteredKs));

            var wideReceiversLayout = new VerticalStackLayout();
            wideReceiversLayout.SetBinding(BindableLayout.ItemsSourceProperty, nameof(DynastyTeamForSaleMobile.RosteredWRs));

            var tightEndsLayout = new VerticalStackLayout();
            tightEndsLayout.SetBinding(BindableLayout.ItemsSourceProperty, nameof(DynastyTeamForSaleMobile.RosteredTEs));

            var defensesLayout = new VerticalStackLayout();
            defensesLayout.SetBinding(BindableLayout.ItemsSourceProperty, nameof(DynastyTeamForSaleMobile.RosteredDSTs));

            // Each list gets its own template from a separate call. One row is generated per
            // element of the bound collection, so an empty collection leaves that stack without
            // children.
            foreach (var rosterLayout in new[] { quarterbacksLayout, runningBacksLayout, kickersLayout, wideReceiversLayout, tightEndsLayout, defensesLayout })
            {
                BindableLayout.SetItemTemplate(rosterLayout, CreateRosteredPlayerTemplate());
            }

            var draftPicksLabel = new Label();
            draftPicksLabel.SetBinding(Label.TextProperty, nameof(DynastyTeamForSaleMobile.DraftPicksSummary));

            var salePriceLabel = new Label();
            salePriceLabel.SetBinding(Label.TextProperty, nameof(DynastyTeamForSaleMobile.SalePrice));

            var listingDateLabel = new Label();
            listingDateLabel.SetBinding(Label.TextProperty, nameof(DynastyTeamForSaleMobile.ListingDate));

            var purchaseButton = new Button { Text = "Purchase" };
            purchaseButton.SetBinding(Button.CommandProperty, PageViewModelBinding(nameof(DynastyForSalePageViewModel.PurchaseCommand)));
            // The path "." binds the whole DynastyTeamForSaleMobile item, so PurchaseCommand
            // receives the listing shown rather than one of its fields.
            purchaseButton.SetBinding(Button.CommandParameterProperty, ".");

            // Tapping the border, the image button or the label all invoke the same
            // WatchlistCommand with the same item as parameter.
            var watchlistTap = new TapGestureRecognizer();
            watchlistTap.SetBinding(TapGestureRecognizer.CommandProperty, PageViewModelBinding(nameof(DynastyForSalePageViewModel.WatchlistCommand)));
            watchlistTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");

            var watchlistImageButton = new ImageButton();
            watchlistImageButton.SetBinding(ImageButton.CommandProperty, PageViewModelBinding(nameof(DynastyForSalePageViewModel.WatchlistCommand)));
            watchlistImageButton.SetBinding(ImageButton.CommandParameterProperty, ".");
            // The icon here and the two styles below come from the item. The item's properties
            // therefore decide how its watchlist state looks.
            watchlistImageButton.SetBinding(ImageButton.SourceProperty, nameof(DynastyTeamForSaleMobile.WatchlistImageButtonSource));

            var watchlistTextTap = new TapGestureRecognizer();
            watchlistTextTap.SetBinding(TapGestureRecognizer.CommandProperty, PageViewModelBinding(nameof(DynastyForSalePageViewModel.WatchlistCommand)));
            watchlistTextTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");

            var watchlistLabel = new Label { Text = "Watchlist" };
            watchlistLabel.SetBinding(VisualElement.StyleProperty, nameof(DynastyTeamForSaleMobile.WatchlistTextStyle));
            watchlistLabel.GestureRecognizers.Add(watchlistTextTap);

            var watchlistBorder = new Border
            {
                Content = new HorizontalStackLayout { Children = { watchlistImageButton, watchlistLabel } }
            };
            watchlistBorder.SetBinding(VisualElement.StyleProperty, nameof(DynastyTeamForSaleMobile.WatchlistStyle));
            watchlistBorder.GestureRecognizers.Add(watchlistTap);

            // The order of these children is the on-screen order, from top to bottom.
            return new VerticalStackLayout
            {
                Children =
                {
                    leagueNameLabel,
                    empireLayout,
                    quarterbacksLayout,
                    runningBacksLayout,
                    kickersLayout,
                    wideReceiversLayout,
                    tightEndsLayout,
                    defensesLayout,
                    draftPicksLabel,
                    salePriceLabel,
                    listingDateLabel,
                    purchaseButton,
                    watchlistBorder
                }
            };
        });
    }

    // Row template of the player lists: the player's name, position and team in a small label.
    private static DataTemplate CreateRosteredPlayerTemplate()
    {
        return new DataTemplate(() =>
        {
            var playerLabel = new Label { FontSize = 13 };
            // Each row's context is one element of a bound position collection. The displayed text
            // is taken ready-made from this property.
            playerLabel.SetBinding(Label.TextProperty, nameof(DynastyForSaleMobile_RosteredPlayer.FirstInitialLastNamePositionAndTeam));
            return playerLabel;
        });
    }
}
