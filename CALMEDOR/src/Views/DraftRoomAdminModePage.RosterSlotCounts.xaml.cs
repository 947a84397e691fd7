/*
 * Sets up the draft room admin page. After loading its XAML, it gives the starting roster list a
 * row template built in code, which shows each slot's short label beside its count text, and then
 * calls LoadDraftOrderHeaderButton.
 */
using Syncfusion.Licensing;
using Xamarin.Essentials;
using Xamarin.Forms;
using CALMEDOR.ViewModels;
using Syncfusion.ListView.XForms;
using Plugin.FirebasePushNotification;
using System.Net.Http;
using Xamarin.CommunityToolkit.Core;
using CALMEDOR.Shared.Models;

namespace CALMEDOR.Views
{
    public partial class DraftRoomAdminModePage : ContentPage
    {
        public DraftRoomAdminModePage()
        {
            // This must run first, because it creates the XAML-named StartingRosterCollectionView
            // that the next statement uses.
            InitializeComponent();

            // The factory builds a fresh grid for each item, and both bindings resolve against
            // that item's binding context.
            StartingRosterCollectionView.ItemTemplate = new DataTemplate(() =>
            {
                var grid = new Grid { Padding = new Thickness(0, 0, 6, 0), Margin = new Thickness(0, 0, 0, 6) };
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                // The auto-sized first column fits the slot name, the count gets a fixed 30 units,
                // and the row is 15 units high.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(15) });
                var slotName = new Label { FontAttributes = FontAttributes.Bold, FontSize = 14 };
                Grid.SetColumn(slotName, 0);
                slotName.SetBinding(Label.TextProperty, new Binding("StartingSlotShortLabel"));
                grid.Children.Add(slotName);
                var spaceRequired = new Label { FontSize = 14 };
                Grid.SetColumn(spaceRequired, 1);
                spaceRequired.SetBinding(Label.TextProperty, new Binding("SlotCountInfo"));
                grid.Children.Add(spaceRequired);
                return grid;
            });

            // This is called after the template is assigned, once the page's controls exist.
            LoadDraftOrderHeaderButton();
        }
        /// <summary>
        /// Builds the page through the parameterless constructor; the viewModel argument is not
        /// stored or bound here.
        /// </summary>
        public DraftRoomAdminModePage(DraftRoomMobileVM viewModel) : this()
        {
        }
    }
}
