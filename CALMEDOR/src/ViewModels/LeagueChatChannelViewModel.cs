/*
 * A view model for one chat channel page that loads the channel's messages, posts and deletes
 * messages, and polls the web API every five seconds for new messages and deletion events.
 * Appearing loads the full list through Refresh, then starts a timer that calls UpdateChatStatus
 * until Disappearing clears keepRunningTimerFunctions. UpdateChatStatus compares the server's
 * latest message and event IDs with two local high-water marks and fetches only what is newer,
 * appending to or removing from ChatMessages. After each load or update the view's
 * RefreshScrollDown callback is invoked.
 */
using CALMEDOR.Services;
using CALMEDOR.Views;
using CALMEDOR.Shared.Models;
using MvvmHelpers;
using MvvmHelpers.Commands;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using System.Linq;
using System.Threading.Tasks;
using Syncfusion.ListView.XForms;
using Xamarin.Essentials;



namespace CALMEDOR.ViewModels
{
    /// <summary>
    /// Fills ChatChannelID from the Shell navigation query parameter of the same name; every web
    /// API call in this class sends it.
    /// </summary>
    [QueryProperty(nameof(ChatChannelID), nameof(ChatChannelID))]
    public class LeagueChatChannelViewModel : ViewModelBase
    {

        /// <summary>
        /// Supplied by the view to scroll the list to the bottom; it is invoked without a null
        /// check after Refresh and each UI update, so it must be assigned before the page appears.
        /// </summary>
        public Action RefreshScrollDown;
        
        /// <summary>
        /// Starts true and is changed by Connectivity_ConnectivityChanged.
        /// </summary>
        bool networkConnectionFound = true;
        public bool NetworkConnectionFound
        {
            get => networkConnectionFound;
            set => SetProperty(ref networkConnectionFound, value, nameof(NetworkConnectionFound));
        }
        /// <summary>
        /// The timer callback returns this value, so setting it false stops the timer at its next
        /// tick.
        /// </summary>
        bool keepRunningTimerFunctions = false;
        /// <summary>
        /// Guards UpdateChatStatus against re-entry, so overlapping timer ticks or calls from
        /// Refresh and AddMessage do not fetch the same messages or events twice.
        /// </summary>
        bool updatingMessages = false;

        public int ChatChannelID { get; set; }

        string message = string.Empty;
        public string Message
        {
            get => message;
            set => SetProperty(ref message, value, nameof(Message));
        }

        private string validationMessage = string.Empty;
        public string ValidationMessage
        {
            get => validationMessage;
            set => SetProperty(ref validationMessage, value, nameof(ValidationMessage));
        }

        private ChatChannelVM chatChannelVM;
        public ChatChannelVM ChatChannelVM
        {
            get => chatChannelVM;
            set => SetProperty(ref chatChannelVM, value, nameof(ChatChannelVM));
        }

        /// <summary>
        /// High-water marks: the highest message ID shown and the highest event ID processed; both
        /// start at 0, so the first event check takes in all of the channel's events.
        /// </summary>
        private int lastViewedChatMessageID;
        private int lastActionedChatEventID;


        public ObservableRangeCollection<ChatChannelMessage> ChatMessages { get; set; }
        public AsyncCommand PageAppearingCommand { get; }
        public AsyncCommand PageDisappearingCommand { get; }
        public AsyncCommand BackCommand { get; }
        public AsyncCommand AddMessageCommand { get; }
        public AsyncCommand<object> SwipeStartedCommand { get; set; }

        public LeagueChatChannelViewModel()
        {
            Title = "Chat Channel";
            ChatMessages = new ObservableRangeCollection<ChatChannelMessage>();
            PageAppearingCommand = new AsyncCommand(Appearing);
            PageDisappearingCommand = new AsyncCommand(Disappearing);
            BackCommand = new AsyncCommand(Back);
            AddMessageCommand = new AsyncCommand(AddMessage);
            SwipeStartedCommand = new AsyncCommand<object>(OnSwipeStarted);
            
        }

        /// <summary>
        /// Refresh runs before the timer starts so the high-water marks are set before polling
        /// begins.
        /// </summary>
        async Task Appearing()
        {
            await Refresh();
            keepRunningTimerFunctions = true;
            setupTimerFunctions();
        }

        void setupTimerFunctions()
        {
            // The UpdateChatStatus task is not awaited, so a slow call can still be running at the
            // next tick; the updatingMessages flag makes that tick return early.
            Device.StartTimer(TimeSpan.FromSeconds(5), () =>
            {
                UpdateChatStatus();
                return keepRunningTimerFunctions;
            });
        }

        async Task Disappearing()
        {
            Xamarin.Essentials.Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
            keepRunningTimerFunctions = false;
        }

        async Task Back()
        {
            await Shell.Current.GoToAsync("//MyTeamsPage/LeagueChatPage");
        }

        /// <summary>
        /// For an empty channel nothing is set and no scroll happens; the timer's later ticks pick
        /// up messages from ID 0.
        /// </summary>
        async Task Refresh()
        {
            ChatChannelVM = await CALMEDORWebAPIService.GetChatChannelVM(
                new ChatInputModel(App.sessionID, App.ltuid) { ChatChannelID = ChatChannelID });

            if (ChatChannelVM.Messages.Count > 0)
            {
                // Takes the ID of the last element, e.g. messages 10, 11, 14 give 14; setting it
                // before UpdateChatStatus means only messages newer than those loaded are fetched,
                // while the event mark advances past existing events.
                int lastChatChannelMessageID = ChatChannelVM.Messages[ChatChannelVM.Messages.Count - 1].ChatChannelMessageID;
                lastViewedChatMessageID = lastChatChannelMessageID;
                await UpdateChatStatus();   //sets the LastActionedChatEventID

                ChatMessages.ReplaceRange(ChatChannelVM.Messages);

                // set last viewed message
                await CALMEDORWebAPIService.SetLastViewedChatChannelMessage(
                    new ChatInputModel(App.sessionID, App.ltuid) { ChatChannelID = ChatChannelID,
                        ChatMessageID = lastViewedChatMessageID});

                RefreshScrollDown();
            }
        }

        /// <summary>
        /// Clears ValidationMessage first so an old error disappears; null, empty or
        /// whitespace-only text is rejected with a message the page can show.
        /// </summary>
        bool IsValid()
        {
            ValidationMessage = string.Empty;
            bool valid = true;
            if (string.IsNullOrWhiteSpace(Message))
            {
                ValidationMessage = "Message is required.";
                return false;
            }
            return valid;
        }

        /// <summary>
        /// On success the input is cleared and UpdateChatStatus runs with the indicator off, so the
        /// user's own post shows without a new-message separator. If another update holds the
        /// guard, this call returns at once and the post appears on a later tick. On failure the
        /// text stays in Message.
        /// </summary>
        async Task AddMessage()
        {
            if (!IsValid())
                return;

            DependencyService.Get<IKeyboardHelper>().HideKeyboard();

            ResponseModel response = await CALMEDORWebAPIService.AddMessageToChatChannel(
                 new ChatInputModel(App.sessionID, App.ltuid, ChatChannelID, Message));
            if (response.ResultCode == (int)ResponseCode.Success)
            {
                int chatChannelMessageID = Convert.ToInt32(response.Data);
                Message = string.Empty;
                await UpdateChatStatus(false);
            }

        }


        /// <summary>
        /// Removes the item locally only after the user confirms and the server reports success; a
        /// later deletion event for the same message finds nothing and is skipped.
        /// </summary>
        public async Task DeleteMessage(ChatChannelMessage message)
        {
            string deleteMessage = "Are you sure you want to delete this message?\nThis action cannot be undone.";

            if (await Application.Current.MainPage.DisplayAlert("Delete Message", deleteMessage, "Yes", "Cancel"))
            {

                UpdateStatus result = await CALMEDORWebAPIService.DeleteChatChannelMessage(
                    new ChatInputModel(App.sessionID, App.ltuid) { ChatMessageID = message.ChatChannelMessageID });

                if (result.Status == true)
                    ChatMessages.Remove(message);//This will remove the item from the collectionview
            }
        }
       
        // Monitors for new messages or new chat channel events - edit or delete message events && updates the UI
        private async Task UpdateChatStatus(bool showNewMessageIndicator = true)
        {
            // The finally block resets the flag, so an exception from a web call does not leave
            // updates blocked for good.
            if (updatingMessages == true)
                return;
            updatingMessages = true;
            try
            {

            ChatChannelState ccs = await CALMEDORWebAPIService.GetLatestActivityStateForChatChannel(
                new ChatInputModel(App.sessionID, App.ltuid) { ChatChannelID = ChatChannelID});

            // E.g. server reports 20 while the mark is 17: messages after 17 are fetched, then the
            // mark becomes 20. The mark moves only after the fetch returns, so a failed fetch is
            // retried next tick.
            if (ccs.LastPostedChatChannelMessageID > lastViewedChatMessageID)
            {
                await UpdateUIWithNewMessages(showNewMessageIndicator);
                lastViewedChatMessageID = ccs.LastPostedChatChannelMessageID;
            }
            if (ccs.LastChatChannelEventID > lastActionedChatEventID)
            {
                await UpdateUIWithNewEvents();
                lastActionedChatEventID = ccs.LastChatChannelEventID;
            }
            }
            finally
            {
                updatingMessages = false;
            }
        }
        private async Task UpdateUIWithNewMessages(bool showNewMessageIndicator = true)
        {

            IEnumerable<ChatChannelMessage> ccmssages = await CALMEDORWebAPIService.GetUnviewedChatChannelMessages(
                new ChatInputModel(App.sessionID, App.ltuid) { ChatChannelID = ChatChannelID, ChatMessageID = lastViewedChatMessageID });

            // Only one separator is kept: the old one is removed and, when requested, a new one is
            // placed just above this batch, so it marks the start of the latest unseen messages.
            if (ccmssages.Count() > 0)
            {
                // remove existing `NewMessageSeparator` entry from messages collection
                ChatChannelMessage oldSeparator = ChatMessages.FirstOrDefault(cm => cm.NewMessageSeparator == true);
                if (oldSeparator != null)
                    ChatMessages.Remove(oldSeparator);
               
                // add `NewMessageSeparator` entry to messages collection
                if (showNewMessageIndicator)
                {
                    ChatChannelMessage newseparator = new ChatChannelMessage();
                    newseparator.NewMessageSeparator = true;
                    ChatMessages.Add(newseparator);
                }

                // add messages to messages collection
                int highestMessageID = 0;
                foreach (ChatChannelMessage ccm in ccmssages)
                {
                    ChatMessages.Add(ccm);
                    if (ccm.ChatChannelMessageID > highestMessageID)
                        highestMessageID = ccm.ChatChannelMessageID;
                }
                await CALMEDORWebAPIService.SetLastViewedChatChannelMessage(
                    new ChatInputModel(App.sessionID, App.ltuid)
                    {
                        ChatChannelID = ChatChannelID,
                        ChatMessageID = highestMessageID
                    });
            }

            // Scrolls even when the fetch returned nothing.
            RefreshScrollDown();
        }

        /// <summary>
        /// Fetches events newer than lastActionedChatEventID; only Deletion events change the list,
        /// and removal is by message ID, so a message not shown is ignored.
        /// </summary>
        private async Task UpdateUIWithNewEvents()
        {
            var channelChannelEvents = await CALMEDORWebAPIService.GetChatChannelEvents(
                new ChatInputModel(App.sessionID, App.ltuid) { ChatChannelID = ChatChannelID, ChatEventID = lastActionedChatEventID });

            foreach (ChatChannelEvent newEvent in channelChannelEvents)
            {
                if (newEvent.EventTypeID == (int)ChatChannelEventType.Deletion)
                {
                    // does message exist? yes, remove
                    ChatChannelMessage oldMessage = ChatMessages.FirstOrDefault(m => m.ChatChannelMessageID == newEvent.ChatChannelMessageID);
                    if (oldMessage != null)
                        ChatMessages.Remove(oldMessage);

                }
                //else if event type IsEdit then skip - this allows for event type additions without clients crashing
            }
            RefreshScrollDown();
        }


        /// <summary>
        /// Cancels the swipe on any item whose author is not the current user, so swipe actions
        /// work only on the user's own messages.
        /// </summary>
        private async Task OnSwipeStarted(object obj)
        {
            SwipeStartedEventArgs args = obj as SwipeStartedEventArgs;

            if ((args.ItemData as ChatChannelMessage).AuthorSiteUserID != App.siteUserID)
                args.Cancel = true;
        }
        void Connectivity_ConnectivityChanged(object sender, Xamarin.Essentials.ConnectivityChangedEventArgs e)
        {
            // Internet access counts as connected; every other NetworkAccess state sets the field
            // false.
            if (e.NetworkAccess == NetworkAccess.Internet)
            {
                networkConnectionFound = true;
            }
            else
            {
                networkConnectionFound = false;
            }
        }
    }
}
