/*
 * Clears the players list's selection on a tap when its data source has no selected item, and
 * hides the players list and its enclosing layout about 100 ms after being asked.
 */
using CALMEDOR.Models;
using CALMEDOR.ViewModels;
using CALMEDOR.ViewModels.Base;
using Syncfusion.ListView.XForms;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GlobalBidGroupAddDropPlayersPage : ContentPage
    {
        List<ItemPosition> loadedPositions = new List<ItemPosition>();
        public GlobalBidGroupAddDropPlayersPage()
        {
            InitializeComponent();
            // Hides the navigation back button for this page.
            NavigationPage.SetHasBackButton(this, false);
        }


        void SfListView_ItemTapped(System.Object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            var listView = sender as SfListView;
            // When the data source has no selected item, the view's selection is cleared;
            // otherwise the tap is left alone.
            if (listView == null || listView.DataSource == null || listView.DataSource.SelectedItem == null)
            {
                listView.SelectedItem = null;
                return;
            }
        }

        void HideKeyboardFromListView()
        {
            // The caller returns at once; the hiding happens later on a thread-pool task.
            Task.Run(async () =>
            {
                await Task.Delay(TimeSpan.FromMilliseconds(100));
                // Visibility changes go back to the UI thread because the delay ran off it.
                Device.BeginInvokeOnMainThread(() =>
                {
                    AddPlayersListView.IsVisible = false;
                    SelectPlayersStackLayout.IsVisible = false;
                });
            });
        }
    }
}
