/*
 * Sets up the draft room admin page: the injected view model becomes the binding context, and
 * three collection views get item templates from builder methods. The page listens for string
 * messages that ask it to hide the soft keyboard for the chat entry or the search bar. Drag events
 * from the list are passed to the view model, and a tap on the page hides both keyboards.
 */
using CommunityToolkit.Mvvm.Messaging;
using CALMEDOR.ViewModels;
using Syncfusion.Maui.ListView;
namespace CALMEDOR.Pages;

public partial class DraftRoomAdminModePage : ContentPage
{
	/// <summary>
	/// The view model is also kept in a field so event handlers can call it without casting
	/// BindingContext.
	/// </summary>
	private DraftRoomAdminModePageViewModel vm;
	public DraftRoomAdminModePage(DraftRoomAdminModePageViewModel draftRoomAdminModePageViewModel)
	{
		InitializeComponent();
		BindingContext = draftRoomAdminModePageViewModel;
		vm = draftRoomAdminModePageViewModel;
		TeamRosterCollectionView.ItemTemplate = CreateDraftedPlayerTemplate();
		DraftHistoryCollectionView.ItemTemplate = CreateDraftPickTemplate();
		ChatMessagesCollectionView.ItemTemplate = CreateChatMessageTemplate();

        // Codes are lowercased before matching, so "HideKeyboardForChat" also matches, and unknown
        // codes are ignored.
        WeakReferenceMessenger.Default.Register<string>(this, (r, messageCode) =>
        {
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
        TeamsForRostersPicker.Focus();
    }

    private void ListView_ItemDragging(object sender, ItemDraggingEventArgs e)
    {
        var action = e.Action;

        // The view model gets the raw drag event args and decides how to handle each drag action.
        vm.QueueDragging(e);
    }

    public void HideKeyboardForChat()
    {
        if (chatMessageEntry.IsFocused)
        {
            // The hide runs through the dispatcher, so a message sent from another thread still
            // reaches the entry on the UI thread.
            Dispatcher.DispatchAsync(async () => await chatMessageEntry.HideSoftInputAsync(CancellationToken.None));
        }
    }

    public void HideKeyboardForSearch()
    {
        if (searchBar.IsFocused)
        {
            Dispatcher.DispatchAsync(async () => await searchBar.HideSoftInputAsync(CancellationToken.None));
        }
    }

    /// <summary>
    /// Both hide methods check focus first, so a tap closes only the keyboard that is open.
    /// </summary>
    private void TapGestureRecognizer_Tapped(object sender, TappedEventArgs e)
    {
        HideKeyboardForChat();
        HideKeyboardForSearch();
    }
}
