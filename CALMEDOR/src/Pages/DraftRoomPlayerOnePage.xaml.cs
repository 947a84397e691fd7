/*
 * Code-behind for the player-one draft room page. It makes the injected view model the binding
 * context, sets the available-players item template, and forwards list drag events to the view
 * model. A "hidekeyboardforsearch" string message, or a tap, closes the soft keyboard when the
 * search bar has focus.
 */
using CALMEDOR.ViewModels;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using System;
using System.Threading;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using Syncfusion.Maui.ListView;
using static Microsoft.Maui.ApplicationModel.Permissions;
using Syncfusion.Maui.Core;

namespace CALMEDOR.Pages;

public partial class DraftRoomPlayerOnePage : ContentPage
{
    DraftRoomPlayerOnePageViewModel vm;

    public DraftRoomPlayerOnePage(DraftRoomPlayerOnePageViewModel draftRoomPlayerOnePageViewModel)
	{
        try
        {
            InitializeComponent();

            BindingContext = draftRoomPlayerOnePageViewModel;
            vm = draftRoomPlayerOnePageViewModel;
            AvailablePlayersCollectionView.ItemTemplate = CreateAvailablePlayerItemTemplate();

            // The weak messenger lets the page be collected without unregistering. The code is
            // lowercased before comparing, so "HideKeyboardForSearch" matches too.
            WeakReferenceMessenger.Default.Register<object, string>(this, (r, messageCode) =>
            {
                if (messageCode.ToLower() == "hidekeyboardforsearch")
                    HideKeyboardForSearch();
            });

        }
        catch (Exception e)
        {
            // Startup failures are only written to the console and not rethrown, so the page can
            // still be shown.
            Console.WriteLine("Error initializing DraftRoomPlayerOnePage: " + e.Message);
        }
    }

    private void TeamsForRostersImageButton_Clicked(object sender, EventArgs e)
    {
        TeamsForRostersPicker.Focus();
    }

    private void ListView_ItemDragging(object sender, ItemDraggingEventArgs e)
    {
        var action = e.Action;
        // The full drag arguments are passed on, so the view model decides how each drag action
        // changes the queue.
        vm.QueueDragging(e);
    }

    public void HideKeyboardForSearch()
    {
        if (searchBar.IsFocused)
        {
            // Dispatching puts the hide call on the UI thread even when the messenger handler runs
            // on another thread.
            Dispatcher.DispatchAsync(async () =>
            {
                await searchBar.HideSoftInputAsync(CancellationToken.None);
            });
        }
    }

    private void TapGestureRecognizer_Tapped(object sender, TappedEventArgs e)
    {
        HideKeyboardForSearch();
    }
}
