using CALMEDOR.Shared.Models;
using CALMEDOR.ViewModels;
using CALMEDOR.Views.TemplateSelectors;
using Syncfusion.ListView.XForms;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LeagueChatChannelPage : ContentPage
    {
        /// <summary>
        /// Null when BindingContext is not a LeagueChatChannelViewModel; every member below that
        /// goes through it then throws NullReferenceException.
        /// </summary>
        LeagueChatChannelViewModel ViewModel => BindingContext as LeagueChatChannelViewModel;

        public LeagueChatChannelPage()
        {
            try
            {
                InitializeComponent();

                // Only stores the scroll callback on the view model; nothing scrolls until the
                // view model invokes RefreshScrollDown.
                ScrollToBottomOfChatMessages(this, new EventArgs());
            }
            catch (Exception)
            {

            }

        }

        protected void ScrollToBottomOfChatMessages(object sender, EventArgs e)
        {
            ViewModel.RefreshScrollDown = () =>
            {
                if (ViewModel.ChatMessages.Count > 0)
                {
                    // Posted to the main thread so the callback can be invoked from any thread,
                    // and the scroll runs after the pending list update.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        sflvMessages.ScrollTo(ViewModel.ChatMessages[ViewModel.ChatMessages.Count - 1], Syncfusion.ListView.XForms.ScrollToPosition.End, false);
                    });
                }
            };
        }

        void DeleteMessage()
        {
            // Stays -1 when no swipe has ended since the last one started, so a tap then deletes
            // nothing but still resets the swipe.
            if (itemIndex >= 0)
            {
                ChatChannelMessage message = ViewModel.ChatMessages[itemIndex];

                ViewModel.DeleteMessage(message);
            }

            sflvMessages.ResetSwipe(false);
        }

        private int itemIndex = -1;
        private Image deleteImage;

        void ListView_SwipeStarted(System.Object sender, Syncfusion.ListView.XForms.SwipeStartedEventArgs e)
        {
            // Occurs when swiping starts.
            itemIndex = -1;
        }

        void ListView_SwipeEnded(System.Object sender, Syncfusion.ListView.XForms.SwipeEndedEventArgs e)
        {
            // Occurs when swiping end and also before swipeoffset animation starts.
            itemIndex = e.ItemIndex;
        }

        void deleteImage_BindingContextChanged(object sender, EventArgs e)
        {
            // Only the first image that gets a binding context has the tap recognizer added to its
            // parent, and only once.
            if (deleteImage == null)
            {
                deleteImage = sender as Image;

                var parent = deleteImage.Parent as Xamarin.Forms.View;

                parent.GestureRecognizers.Add(new TapGestureRecognizer()
                {
                    Command = new Command(() => DeleteMessage())
                });
            }
        }
    }
}
