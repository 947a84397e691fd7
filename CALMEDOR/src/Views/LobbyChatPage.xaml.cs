using CALMEDOR.Communications;
using CALMEDOR.ViewModels;
using CommunityToolkit.Mvvm.Messaging;
using System;

namespace CALMEDOR.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LobbyChatPage : ContentPage
    {
        LobbyChatPageViewModel ViewModel => BindingContext as LobbyChatPageViewModel;
        public LobbyChatPage(LobbyChatPageViewModel lobbyChatPageViewModel)
        {
            InitializeComponent();
            BindingContext = lobbyChatPageViewModel;

            ScrollToBottomOfChatMessages(this, new EventArgs());
        }

        protected void ScrollToBottomOfChatMessages(object sender, EventArgs e)
        {
            // Only installs the callback; the view model decides when to scroll by sending the
            // last message after it replaces the list. Marshalled to the main thread because the
            // callback may run off it. An empty list skips scrolling, avoiding index -1.
            WeakReferenceMessenger.Default.Register<ChatRoomMessage>(this, (r, m) =>
            {
                if(ViewModel.LobbyChatMessages.Count > 0)
                {
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        sflvMessages.ScrollTo(ViewModel.LobbyChatMessages[ViewModel.LobbyChatMessages.Count - 1], ScrollToPosition.End, false);
                    });
                }

            });
        }
    }
}
