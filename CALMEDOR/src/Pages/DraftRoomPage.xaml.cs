/*
 * Code-behind for a draft room page: it binds the injected view model, sets the queue list's item
 * template and listens on the default messenger for string codes that hide the chat or search
 * keyboard. List drag events go to the view model, and a tap hides both keyboards.
 */
using CALMEDOR.ViewModels;

using CommunityToolkit.Mvvm.Messaging;
using Syncfusion.Maui.ListView;
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Maui.Controls.PlatformConfiguration;

namespace CALMEDOR.Pages;

public partial class DraftRoomPage : ContentPage
{
    /// <summary>
    /// Same object as BindingContext, kept typed so handlers can call the view model directly.
    /// </summary>
    DraftRoomPageViewModel vm;

	public DraftRoomPage(DraftRoomPageViewModel draftRoomPageViewModel)
	{
		InitializeComponent();

        BindingContext = draftRoomPageViewModel;

        vm = draftRoomPageViewModel;

        queueListView.ItemTemplate = queuedPlayerTemplate;

        // Receives messages from the ViewModel.
        WeakReferenceMessenger.Default.Register<string>(this, (r, messageCode) =>
        {
            // Codes are lowercased first, so any casing matches; unknown codes are ignored.
            switch (messageCode.ToLower())
            {
                case "hidekeyboardforchat":
                    HideKeyboardForChat();
                    break;
                case "hidekeyboardforsearch":
                    HideKeyboardForSearch();
                    break;
            }
        });
    }

    private void TeamsForRostersImageButton_Clicked(object sender, EventArgs e)
    {
        // Focusing the picker opens it, so the image button serves as its trigger.
        TeamsForRostersPicker.Focus();
    }

    private void ListView_ItemDragging(object sender, ItemDraggingEventArgs e)
    {
        var action = e.Action;
        vm.QueueDragging(e);
    }

    public void HideKeyboardForChat()
    {
        if (chatMessageEntry.IsFocused)
        {
            // Runs only when the entry has focus, and the dispatch is not awaited, so this returns
            // before the keyboard closes.
            Dispatcher.DispatchAsync(async () =>
            {
                await chatMessageEntry.HideSoftInputAsync(CancellationToken.None);
            });
        }
    }

    public void HideKeyboardForSearch()
    {
        if (searchBar.IsFocused)
        {
            Dispatcher.DispatchAsync(async () =>
            {
                await searchBar.HideSoftInputAsync(CancellationToken.None);
            });
        }
    }

    private void TapGestureRecognizer_Tapped(object sender, TappedEventArgs e)
    {
        // Each helper checks focus itself, so only the focused control's keyboard is hidden.
        HideKeyboardForChat();
        HideKeyboardForSearch();
    }
}
