/*
 * Code-behind for a chat channel page that shows channel messages in a Syncfusion list, keeps that
 * list scrolled to the newest message, and deletes a swiped message when its delete image is
 * tapped. The constructor installs a scroll callback on the view model. The swipe events record
 * which row is open, and a tap on the delete image uses that index to pick the message to delete.
 */
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;
using Syncfusion.Maui.ListView;
using System;


namespace CALMEDOR.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LeagueChatChannelPage : ContentPage
    {
        /// <summary>
        /// Null when BindingContext is not a LeagueChatChannelPageViewModel; every member below that
        /// goes through it then throws NullReferenceException.
        /// </summary>
        LeagueChatChannelPageViewModel ViewModel => BindingContext as LeagueChatChannelPageViewModel;

        public LeagueChatChannelPage(LeagueChatChannelPageViewModel leagueChatChannelPageViewModel)
        {
            try
            {
                InitializeComponent();
                BindingContext = leagueChatChannelPageViewModel;

                // This only assigns the view model's RefreshScrollDown callback, so no scrolling
                // happens yet. Any exception thrown here, including one from a null view model, is
                // caught and ignored.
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
                // With an empty list, Count - 1 would be -1, so the scroll is skipped.
                if (ViewModel.ChatMessages.Count > 0)
                {
                    // The ScrollTo call runs on the main thread whichever thread invokes
                    // RefreshScrollDown.
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        sflvMessages.ScrollTo(ViewModel.ChatMessages[ViewModel.ChatMessages.Count - 1], ScrollToPosition.End, false);
                    });
                }
            };
        }

        void DeleteMessage()
        {
            // itemIndex is -1 between the start and end of a swipe, so nothing is deleted then;
            // the open swipe is reset in either case.
            if (itemIndex >= 0)
            {
                ChatChannelMessage message = ViewModel.ChatMessages[itemIndex];

                ViewModel.DeleteMessage(message);
            }

            sflvMessages.ResetSwipeItem(false);
        }

        /// <summary>
        /// Index of the row from the last completed swipe, or -1 once a new swipe starts.
        /// </summary>
        private int itemIndex = -1;
        private Image deleteImage;

        void ListView_SwipeStarted(System.Object sender, SwipeStartingEventArgs e)
        {
            // Occurs when swiping starts.
            itemIndex = -1;
        }

        /// <summary>
        /// DeleteMessage later reads ChatMessages at this index.
        /// </summary>
        void ListView_SwipeEnded(System.Object sender, Syncfusion.Maui.ListView.SwipeEndedEventArgs e)
        {
            // Occurs when swiping end and also before swipeoffset animation starts.
            itemIndex = e.Index;
        }

        void deleteImage_BindingContextChanged(object sender, EventArgs e)
        {
            // Only the first image to raise this event is kept, so the tap recognizer is added
            // once, to that image's parent view.
            if (deleteImage == null)
            {
                deleteImage = sender as Image;

                var parent = deleteImage.Parent as View;

                parent.GestureRecognizers.Add(new TapGestureRecognizer()
                {
                    Command = new Command(() => DeleteMessage())
                });
            }
        }

        /// <summary>
        /// One message row: the author's team, the decoded text and how long ago it was posted.
        /// </summary>
        class MessageItemTemplateLoader
        {
            internal object[] parentValues;
            internal LeagueChatChannelPage root;

            /// <summary>
            /// Builds one message row: a bold team name, the decoded body and a 12-point "since
            /// posted" label, each bound by path to the row's item.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var teamLabel = new Label { FontAttributes = FontAttributes.Bold };
                teamLabel.SetBinding(Label.TextProperty, "Author.TeamName");
                var messageLabel = new Label();
                messageLabel.SetBinding(Label.TextProperty, "MessageBodyDecoded");
                var sincePostedLabel = new Label { FontSize = 12 };
                sincePostedLabel.SetBinding(Label.TextProperty, "SincePosted");

                return new VerticalStackLayout { Padding = new Thickness(0, 5, 0, 5), Children = { teamLabel, messageLabel, sincePostedLabel } };
            }
        }
    }
}
