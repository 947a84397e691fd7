using CALMEDOR.Shared.Models;
using CALMEDOR.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LobbyChatPage : ContentPage
    {
        /// <summary>
        /// Null whenever BindingContext is not a LobbyChatViewModel; the XAML sets one before
        /// InitializeComponent returns, so the constructor can use it.
        /// </summary>
        LobbyChatViewModel ViewModel => BindingContext as LobbyChatViewModel;
        public LobbyChatPage()
        {
            InitializeComponent();
            
            ScrollToBottomOfChatMessages(this, new EventArgs());
        }

        protected void ScrollToBottomOfChatMessages(object sender, EventArgs e)
        {
            // Only installs the callback; the view model decides when to scroll. Marshalled to the
            // main thread because the callback may run off it. An empty list skips scrolling,
            // avoiding index -1.
            ViewModel.RefreshScrollDown = () =>
            {
                if(ViewModel.LobbyChatMessages.Count > 0)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        sflvMessages.ScrollTo(ViewModel.LobbyChatMessages[ViewModel.LobbyChatMessages.Count - 1], Syncfusion.ListView.XForms.ScrollToPosition.End, false);
                    });
                }

            };
        }
    }
}
