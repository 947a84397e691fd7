/*
 * Builds the for-sale page's six player lists and keeps the page scrolled to the top when it is
 * shown. The constructor reads the view model's AllPlayers and keeps the players of one position
 * at a time (XW, WR, RB, TE, IDP, then QB). It groups each subset by position and binds it to its
 * own list, flowListView1 through flowListView6. OnAppearing posts an animated scroll of
 * ScrollViewForSale back to the origin. A static helper makes a row template that shows each
 * player's name, position and team in a label.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using CALMEDOR.ViewModels;
using System.Threading.Tasks;
using Syncfusion.SfAutoComplete.XForms;
using System.Linq;
using System;
using CALMEDOR.Shared.Models;
using Xamarin.Essentials;
using Syncfusion.ListView.XForms;
using CALMEDOR.Shared.ViewModels;
using CALMEDOR.Common.CustomControls;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DynastyForSalePage : ContentPage
    {
        /// <summary>
        /// All list data is built once here, so players added to AllPlayers after construction do
        /// not appear in these lists.
        /// </summary>
        public DynastyForSalePage()
        {
            // This must run first, because the flowListView fields and the BindingContext that is
            // read next only exist once the XAML has been loaded.
            InitializeComponent();

            #region Initialize Grouped Listview (Non-QB positions)
            //XW
            DynastyForSalePageViewModel viewModel = BindingContext as DynastyForSalePageViewModel;
            
            // ToList takes the filtered players once. For example, if AllPlayers holds 3 XW and 2
            // WR players, this list has 3 entries and the grouping below reads that same snapshot.
            var XWPlayers = viewModel.AllPlayers.Where(t => t.Position == PlayerPositions.XW).ToList();
            //Querying Position Group
            var XWQueryWR = from record in XWPlayers
                                 group record by record.Position into g
                                 select new Position() { Name = PlayerPositions.XW, FirstInitialLastNamePositionAndTeam = "" };

            // Grouping the players by position gives one group keyed by the position, holding
            // every matching player. With no matching players there are no groups, so the list shows
            // nothing.
            var XWGrouping = XWPlayers.GroupBy(o => o.Position);
            // Each group is added as its own element of the collection.
            var XWdataSource = new ListCollection<object>();
            // The subset was already filtered to one position, so this adds at most one element.
            // Three XW players become one group of three.
            foreach (var positionGroup in XWGrouping) XWdataSource.Add(positionGroup);
            this.flowListView1.ItemsSource = XWdataSource;

            //WR
            var WRPlayers = viewModel.AllPlayers.Where(t => t.Position == PlayerPositions.WR).ToList();
            //Querying Position Group
            var WRQueryWR = from record in WRPlayers
                               group record by record.Position into g
                               select new Position() { Name = PlayerPositions.WR, FirstInitialLastNamePositionAndTeam = "" };

            // The filter, group and bind steps for XW repeat here: WR goes to flowListView2, RB to
            // flowListView3, TE to flowListView4 and IDP to flowListView5.
            var WRGrouping = WRPlayers.GroupBy(o => o.Position);
            var WRdataSource = new ListCollection<object>();
            foreach (var positionGroup in WRGrouping) WRdataSource.Add(positionGroup);
            this.flowListView2.ItemsSource = WRdataSource;

            //RB 
            var RBPlayers = viewModel.AllPlayers.Where(t => t.Position == PlayerPositions.RB).ToList();
            //Querying Position Group
            var RBQueryWR = from record in RBPlayers
                               group record by record.Position into g
                               select new Position() { Name = PlayerPositions.RB, FirstInitialLastNamePositionAndTeam = "" };

            var RBGrouping = RBPlayers.GroupBy(o => o.Position);
            var RBdataSource = new ListCollection<object>();
            foreach (var positionGroup in RBGrouping) RBdataSource.Add(positionGroup);
            this.flowListView3.ItemsSource = RBdataSource;

            //TE 
            var TEPlayers = viewModel.AllPlayers.Where(t => t.Position == PlayerPositions.TE).ToList();
            //Querying Position Group
            var TEQueryWR = from record in TEPlayers
                               group record by record.Position into g
                               select new Position() { Name = PlayerPositions.TE, FirstInitialLastNamePositionAndTeam = "" };

            var TEGrouping = TEPlayers.GroupBy(o => o.Position);
            var TEdataSource = new ListCollection<object>();
            foreach (var positionGroup in TEGrouping) TEdataSource.Add(positionGroup);
            this.flowListView4.ItemsSource = TEdataSource;

            //IDP
            var IDPPlayers = viewModel.AllPlayers.Where(t => t.Position == PlayerPositions.IDP).ToList();
            //Querying Position Group
            var IDPQueryWR = from record in IDPPlayers
                            group record by record.Position into g
                            select new Position() { Name = PlayerPositions.IDP, FirstInitialLastNamePositionAndTeam = "" };

            var IDPGrouping = IDPPlayers.GroupBy(o => o.Position);
            var IDPdataSource = new ListCollection<object>();
            foreach (var positionGroup in IDPGrouping) IDPdataSource.Add(positionGroup);
            this.flowListView5.ItemsSource = IDPdataSource;
            #endregion

            #region Initialize Grouped Listview (QBs)
            // QBs go through the same steps in their own region and are bound to flowListView6.
            var QBPlayers = viewModel.AllPlayers.Where(t => t.Position == PlayerPositions.QB).ToList();
            //Querying Position Group
            var QBQueryQB = from record in QBPlayers
                           group record by record.Position into g
                           select new Position() { Name = PlayerPositions.QB, FirstInitialLastNamePositionAndTeam = "" };

            var QBGrouping = QBPlayers.GroupBy(o => o.Position);
            var QBdataSource = new ListCollection<object>();
            foreach (var positionGroup in QBGrouping) QBdataSource.Add(positionGroup);
            this.flowListView6.ItemsSource = QBdataSource;
            #endregion
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();

            // The work is queued on the main thread and not awaited, so OnAppearing returns before
            // the scroll runs. The page resets to the top every time it appears.
            Device.BeginInvokeOnMainThread(async () =>
            {
                // Waits 100 ms before scrolling, which also places the scroll after the current
                // appearing pass has finished.
                await Task.Delay(TimeSpan.FromMilliseconds(100));
                // Scrolls to x 0, y 0 with animation enabled.
                await ScrollViewForSale.ScrollToAsync(0, 0, true);
            });
        }

        // Row template of the player lists: the player's name, position and team in a small label.
        private static DataTemplate CreateRosteredPlayerTemplate()
        {
            // The factory lambda runs once for each row the list creates, so each row gets its own
            // Label.
            return new DataTemplate(() =>
            {
                var label = new Label();
                // The binding path comes from nameof, so renaming that property also changes the
                // path when the code is compiled.
                label.SetBinding(Label.TextProperty, nameof(DynastyForSaleMobile_RosteredPlayer.FirstInitialLastNamePositionAndTeam));
                label.FontSize = 13;
                return label;
            });
        }
    }
}
