/*
 * Builds, in code rather than XAML, a horizontal filter bar of six position tiles followed by a
 * search tile. CreateFilterBar asks CreatePositionFilter for each tile and passes it view model
 * property names. Each tile then binds its styles, and through CreateTap its tap commands, to
 * those names. None of these bindings sets a source, so they resolve against the BindingContext
 * the views inherit once placed on the page. The view model therefore decides every tile's look
 * and what a tap does.
 */
using CALMEDOR.Models;
using CALMEDOR.Popups;
using CALMEDOR.ViewModels;
using MvvmHelpers.Commands;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Extensions;
using Syncfusion.ListView.XForms;
using Syncfusion.ListView.XForms.Control;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GlobalBidGroupAddRequestedPlayersPage : ContentPage
    {
        public GlobalBidGroupAddRequestedPlayersPage()
        {
            InitializeComponent();
        }

        #region Filters

        private View CreateFilterBar()
        {
            // Children are laid out left to right in the order added, so the tiles run QB, RB, WR,
            // TE, PK, DF, with search last.
            var bar = new StackLayout { Orientation = StackOrientation.Horizontal };

            // nameof keeps each path string in step with a renamed view model property at compile
            // time, while the binding itself is only resolved at runtime.
            bar.Children.Add(CreatePositionFilter(
                nameof(GlobalBidGroupAddRequestedPlayersViewModel.FilterByQBCommand),
                nameof(GlobalBidGroupAddRequestedPlayersViewModel.QBFrameStyle),
                nameof(GlobalBidGroupAddRequestedPlayersViewModel.QBLabelStyle)));

            bar.Children.Add(CreatePositionFilter(
                nameof(GlobalBidGroupAddRequestedPlayersViewModel.FilterByRBCommand),
                nameof(GlobalBidGroupAddRequestedPlayersViewModel.RBFrameStyle),
                nameof(GlobalBidGroupAddRequestedPlayersViewModel.RBLabelStyle)));

            bar.Children.Add(CreatePositionFilter(
                nameof(GlobalBidGroupAddRequestedPlayersViewModel.FilterByWRCommand),
                nameof(GlobalBidGroupAddRequestedPlayersViewModel.WRFrameStyle),
                nameof(GlobalBidGroupAddRequestedPlayersViewModel.WRLabelStyle)));

            bar.Children.Add(CreatePositionFilter(
                nameof(GlobalBidGroupAddRequestedPlayersViewModel.FilterByTECommand),
                nameof(GlobalBidGroupAddRequestedPlayersViewModel.TEFrameStyle),
                nameof(GlobalBidGroupAddRequestedPlayersViewModel.TELabelStyle)));

            bar.Children.Add(CreatePositionFilter(
                nameof(GlobalBidGroupAddRequestedPlayersViewModel.FilterByPKCommand),
                nameof(GlobalBidGroupAddRequestedPlayersViewModel.PKFrameStyle),
                nameof(GlobalBidGroupAddRequestedPlayersViewModel.PKLabelStyle)));

            bar.Children.Add(CreatePositionFilter(
                nameof(GlobalBidGroupAddRequestedPlayersViewModel.FilterByDFCommand),
                nameof(GlobalBidGroupAddRequestedPlayersViewModel.DFFrameStyle),
                nameof(GlobalBidGroupAddRequestedPlayersViewModel.DFLabelStyle)));

            bar.Children.Add(CreateSearchFilter());

            return bar;
        }

        /// <summary>
        /// Places a frame and a label in the same single grid cell, with the label drawn over the
        /// frame because it is added later. The label sets no Text here, so what it shows is left
        /// to its bound style.
        /// </summary>
        private static View CreatePositionFilter(string commandPath, string frameStylePath, string labelStylePath)
        {
            var frame = new Frame();
            // The frame, the label and the grid each get their own recognizer bound to the same
            // command, so a tap anywhere on the tile runs that one command.
            frame.GestureRecognizers.Add(CreateTap(commandPath));
            // The style is bound rather than set, so the tile's appearance follows whatever style
            // the view model reports for it.
            frame.SetBinding(VisualElement.StyleProperty, frameStylePath);

            var label = new Label();
            label.GestureRecognizers.Add(CreateTap(commandPath));
            label.SetBinding(VisualElement.StyleProperty, labelStylePath);

            var grid = new Grid();
            grid.Children.Add(frame);
            grid.Children.Add(label);
            grid.GestureRecognizers.Add(CreateTap(commandPath));

            return grid;
        }

        #endregion

        #region Search

        private static View CreateSearchFilter()
        {
            var frame = new Frame();
            frame.SetBinding(VisualElement.StyleProperty, nameof(GlobalBidGroupAddRequestedPlayersViewModel.SearchFrameStyle));
            // Both the frame and the icon inside it carry a tap bound to the search command, so
            // tapping either one runs it.
            frame.GestureRecognizers.Add(CreateTap(nameof(GlobalBidGroupAddRequestedPlayersViewModel.FilterBySearchCommand)));

            var icon = new Image();
            icon.GestureRecognizers.Add(CreateTap(nameof(GlobalBidGroupAddRequestedPlayersViewModel.FilterBySearchCommand)));
            icon.SetBinding(VisualElement.StyleProperty, nameof(GlobalBidGroupAddRequestedPlayersViewModel.SearchIconStyle));

            frame.Content = icon;

            return frame;
        }

        #endregion

        /// <summary>
        /// Makes a new recognizer for each call, so its Command path resolves against the
        /// BindingContext of the element it is added to.
        /// </summary>
        private static TapGestureRecognizer CreateTap(string commandPath)
        {
            var tap = new TapGestureRecognizer();
            tap.SetBinding(TapGestureRecognizer.CommandProperty, commandPath);
            return tap;
        }
    }
}
