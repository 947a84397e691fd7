/*
 * Builds shared, read-only row templates that lay out a player's per-week stats in columns, with a
 * different set of columns for each position. Each static property passes an ordered list of
 * property names to CreateStatsTemplate, and that order becomes the left-to-right column order.
 * Each template makes a single-row grid with one centred label per name, bound to that name on the
 * row's data.
 */
using Syncfusion.ListView.XForms;
using CALMEDOR.Shared.Models;
using CALMEDOR.Shared.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Services;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlayerCardPage : ContentPage
    {
        /// <summary>
        /// Using nameof keeps these names in step with the model's properties. This quarterback row
        /// has eight equal columns.
        /// </summary>
        public static DataTemplate QuarterbackStatsTemplate { get; } = CreateStatsTemplate(
            nameof(PlayerStatsForMobile.Week),
            nameof(PlayerStatsForMobile.GameOpponent),
            nameof(PlayerStatsForMobile.PassYds),
            nameof(PlayerStatsForMobile.PassTD),
            nameof(PlayerStatsForMobile.PassesIntercepted),
            nameof(PlayerStatsForMobile.RushYds),
            nameof(PlayerStatsForMobile.RushTD),
            nameof(PlayerStatsForMobile.FantasyPoints));

        public static DataTemplate RunningBackStatsTemplate { get; } = CreateStatsTemplate(
            nameof(PlayerStatsForMobile.Week),
            nameof(PlayerStatsForMobile.GameOpponent),
            nameof(PlayerStatsForMobile.RushYds),
            nameof(PlayerStatsForMobile.RushTD),
            nameof(PlayerStatsForMobile.RecpNo),
            nameof(PlayerStatsForMobile.RecpYds),
            nameof(PlayerStatsForMobile.RecpTD),
            nameof(PlayerStatsForMobile.FantasyPoints));

        public static DataTemplate ReceiverStatsTemplate { get; } = CreateStatsTemplate(
            nameof(PlayerStatsForMobile.Week),
            nameof(PlayerStatsForMobile.GameOpponent),
            nameof(PlayerStatsForMobile.RecpNo),
            nameof(PlayerStatsForMobile.RecpYds),
            nameof(PlayerStatsForMobile.RecpTD),
            nameof(PlayerStatsForMobile.RushYds),
            nameof(PlayerStatsForMobile.RushTD),
            nameof(PlayerStatsForMobile.FantasyPoints));

        /// <summary>
        /// Kickers get seven columns, so each is one seventh of the row.
        /// </summary>
        public static DataTemplate KickerStatsTemplate { get; } = CreateStatsTemplate(
            nameof(PlayerStatsForMobile.Week),
            nameof(PlayerStatsForMobile.GameOpponent),
            nameof(PlayerStatsForMobile.FGUnder40),
            nameof(PlayerStatsForMobile.FG40to49),
            nameof(PlayerStatsForMobile.FG50Plus),
            nameof(PlayerStatsForMobile.PAT),
            nameof(PlayerStatsForMobile.FantasyPoints));

        /// <summary>
        /// Defense gets five columns, so each is one fifth of the row.
        /// </summary>
        public static DataTemplate DefenseStatsTemplate { get; } = CreateStatsTemplate(
            nameof(PlayerStatsForMobile.Week),
            nameof(PlayerStatsForMobile.GameOpponent),
            nameof(PlayerStatsForMobile.Sacks),
            nameof(PlayerStatsForMobile.Interceptions),
            nameof(PlayerStatsForMobile.FumblesRecovered));

        /// <summary>
        /// An empty paths array gives a grid with no columns and no labels.
        /// </summary>
        private static DataTemplate CreateStatsTemplate(params string[] paths)
        {
            // The factory runs once for each row the template creates, so rows never share a grid
            // or a label.
            return new DataTemplate(() =>
            {
                var grid = new Grid();
                for (int i = 0; i < paths.Length; i++)
                {
                    // Star widths split the row evenly, so eight paths give each column one eighth
                    // of the width.
                    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                    var label = new Label { HorizontalTextAlignment = TextAlignment.Center };
                    // The binding reads from the row's BindingContext, not from the page.
                    label.SetBinding(Label.TextProperty, paths[i]);
                    // This places the label in column i of the only row.
                    grid.Children.Add(label, i, 0);
                }
                return grid;
            });
        }
    }
}
