/*
 * Backs a chat channel page: it loads the channel, keeps the message list current by polling the
 * web service, and lets the user post, delete and swipe messages. Appearing runs Refresh for a
 * full load and then starts a timer whose ticks run UpdateChatStatus on the main thread every 5
 * seconds. UpdateChatStatus compares the server's latest message and event IDs with the last ones
 * handled here, appends unviewed messages below a "new" separator and removes messages named by
 * events of type 1. After each batch the server is told the highest message ID seen, so later
 * polls only return newer messages.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.Services;
using Plugin.Maui.Audio;
using Syncfusion.Maui.ListView;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace CALMEDOR.ViewModels
{
    [QueryProperty(nameof(ChatChannelID), "ChatChannelID")]
    [ObservableObject]
    public partial class LeagueChatChannelPageViewModel : BaseViewModel
    {
        readonly IFFPCWebService calmedorWebService;

        [ObservableProperty]
        bool isBusy;

        /// <summary>
        /// Shell fills this from the "ChatChannelID" query parameter, and every request below is
        /// scoped to it, so it must be set before Appearing runs.
        /// </summary>
        public int ChatChannelID { get; set; }

        /// <summary>
        /// Checked on each timer tick; when false, the tick posts no update to the main thread.
        /// </summary>
        bool keepRunningTimerFunctions = true;
        /// <summary>
        /// Starts true so the first Appearing creates a timer; setupTimerFunctions clears it once a
        /// timer exists, which stops a second Appearing from creating a duplicate timer.
        /// </summary>
        bool timerFunctionsStopped = true;

        /// <summary>
        /// Reentrancy guard for UpdateChatStatus: ticks can arrive while an earlier call is still
        /// awaiting the web service, and a call that finds this set returns at once instead of
        /// fetching and appending the same messages twice.
        /// </summary>
        bool updatingMessages = false;

        [ObservableProperty]
        string message;

        [ObservableProperty]
        string validationMessage;

        [ObservableProperty]
        ChatChannelVM chatChannelVMObject;

        [ObservableProperty] 
        ObservableRangeCollection<ChatChannelMessage> chatMessages = 
            new ObservableRangeCollection<ChatChannelMessage>();

        /// <summary>
        /// Assigned by the view and invoked without a null check after list updates, so it must be
        /// set before Appearing runs.
        /// </summary>
        public Action RefreshScrollDown;
        
        /// <summary>
        /// Highest message ID already shown and reported as viewed; polls treat only IDs above it
        /// as new.
        /// </summary>
        int lastViewedChatMessageID;
        /// <summary>
        /// Highest event ID already applied; it starts at 0, so the first poll requests events from
        /// the beginning.
        /// </summary>
        int lastActionedChatEventID;

        Timer _refreshUpdateChatStatusTimer;

        public LeagueChatChannelPageViewModel(IFFPCWebService calmedorWebService)
        {
            this.calmedorWebService = calmedorWebService;
        }

        [RelayCommand]
        async Task Appearing()
        {
            await Refresh();
            keepRunningTimerFunctions = true;
            this.setupTimerFunctions();
        }

        /// <summary>
        /// Clears the run flag so a tick still firing posts nothing, then disposes the timer, which
        /// only exists once Appearing has run.
        /// </summary>
        async Task Disappearing()
        {
            keepRunningTimerFunctions = false;
            _refreshUpdateChatStatusTimer.Dispose();
            timerFunctionsStopped = true;
        }
        
        [RelayCommand]
        async Task Back()
        {
            await Shell.Current.GoToAsync("//MyTeamsPage/leaguechatpage");
        }
        
        void setupTimerFunctions()
        {
            if (timerFunctionsStopped)
            {
                // The callback fires at once and then every 5 seconds on a thread-pool thread and
                // posts UpdateChatStatus to the main thread without awaiting it, so each tick
                // returns before its web calls finish.
                _refreshUpdateChatStatusTimer = new Timer(_ =>
                {
                    // Each tick reads this flag afresh, so clearing it stops further updates even
                    // before the timer is disposed.
                    if (keepRunningTimerFunctions)
                    {
                        MainThread.BeginInvokeOnMainThread(async () =>
                        {
                            try
                            {
                                await UpdateChatStatus();
                            }
                            catch (Exception ex)
                            {
                                System.Diagnostics.Debug.WriteLine(ex);
                            }
                        });
                    }
                    
                    if (!keepRunningTimerFunctions)

                    {
                        // A tick that sees keepRunningTimerFunctions cleared sets this flag, as does Disappearing,
                        // and setupTimerFunctions builds a new timer only while it is true.
                        timerFunctionsStopped = true;
                    }
                }, null, TimeSpan.Zero,
                    TimeSpan.FromSeconds(5));
                
                // Cleared only after the timer is built, so a second call to setupTimerFunctions
                // before any stop leaves this single timer running.
                timerFunctionsStopped = false;
            }
        }

        private async Task Refresh()
        {
            var icm = new ChatInputModel(SiteSettings.SessionID, SiteSettings.LTUID);
            icm.ChatChannelID = ChatChannelID;
            // Snapshot of the channel including its message history; the list below is rebuilt
            // from it.
            ChatChannelVMObject = await calmedorWebService.GetChatChannelVM(icm);

            // With an empty channel nothing below runs: the list is not replaced, no viewed ID is
            // sent and the view is not scrolled.
            if (ChatChannelVMObject.Messages.Count > 0)
            {
                var lastViewedChatMessageID = 
                    ChatChannelVMObject.Messages[ChatChannelVMObject.Messages.Count - 1].ChatChannelMessageID;
                
                this.lastViewedChatMessageID = lastViewedChatMessageID;

                // lastViewedChatMessageID already equals the snapshot's final ID here, so only
                // messages posted after the snapshot count as new in this check.
                await UpdateChatStatus();
                
                // update the messages list

                ChatMessages.ReplaceRange(ChatChannelVMObject.Messages);

                // update backend database that the messages were viewed - that way timer functions will only update new messages          

                var icmNewMessages = new ChatInputModel(SiteSettings.SessionID, SiteSettings.LTUID);
                icmNewMessages.ChatChannelID = ChatChannelID;
                // this means everything up to this ID has all been marked as viewed server side
                icmNewMessages.ChatMessageID = this.lastViewedChatMessageID; 
                
                // Recording the snapshot's final ID server side means
                // GetUnviewedChatChannelMessages later returns only messages after it.
                await calmedorWebService.SetLastViewedChatChannelMessage(icmNewMessages);

                RefreshScrollDown();
            }

           
        }
        
        private bool IsValid()
        {
            // Cleared first so an error from an earlier attempt disappears once the input is
            // valid.
            ValidationMessage = string.Empty;
            bool validState = true;

            // Whitespace-only input counts as empty and is rejected.
            if (string.IsNullOrWhiteSpace(Message))
            {
                ValidationMessage = "Message is required.";
                return false;
            }

            return validState;
        }

        [RelayCommand]
        async Task AddMessage()
        {
            if (!IsValid())
            {
                return;
            }

            var icm = new ChatInputModel(SiteSettings.SessionID, SiteSettings.LTUID, ChatChannelID, Message);

            var postMsgResult = await calmedorWebService.AddMessageToChatChannel(icm);

            // Only ResultCode 1 clears the input and refreshes; any other code leaves the typed
            // text in place with no message shown.
            if (postMsgResult.ResultCode == 1)
            {
                var newMsgID = Utilities.GetIntValueFromJsonKindObjectValue(postMsgResult.Data);
                Message = string.Empty;
                
                // Passing false skips the "new" separator so the user's own post is appended
                // without it; if a poll is already running, this call returns at once and the post
                // arrives on a later tick with the separator.
                await UpdateChatStatus(false);
            }

           
        }

        [RelayCommand]
        public async Task DeleteMessage(ChatChannelMessage message)
        {
            string msg = "Are you sure you want to delete this message?\nThis action cannot be undone.";
            // The confirmation is shown on the first window's page; nothing is sent unless the
            // user picks "Yes".
            bool answer = await Application.Current.Windows[0].Page.DisplayAlert("Delete Message", msg, "Yes", "Cancel");

            if (answer)
            {
                var icm = new ChatInputModel(SiteSettings.SessionID, SiteSettings.LTUID);
                icm.ChatMessageID = message.ChatChannelMessageID;
                var delResult = await calmedorWebService.DeleteChatChannelMessage(icm);

                // The local list changes only when the server reports success, so a failed delete
                // leaves the message visible.
                if (delResult.Status)
                {
                    ChatMessages.Remove(message);
                }
            }

        }



        private async Task UpdateChatStatus(bool showNewMessageIndicator = true)
        {
            if (updatingMessages)
            {
                return;
            }
            
            updatingMessages = true;
            try
            {

            ChatInputModel icm = new ChatInputModel(SiteSettings.SessionID, SiteSettings.LTUID);
            icm.ChatChannelID = ChatChannelID;

            // Example: with lastViewedChatMessageID 40 and a reported last posted ID of 43,
            // messages after 40 are fetched and appended, then 43 becomes the new mark.
            ChatChannelState ccs = await calmedorWebService.GetLatestActivityStateForChatChannel(icm);
            
            // compare to the last posted info and update accordingly
            
            // are there now new messages?
            if (ccs.LastPostedChatChannelMessageID > lastViewedChatMessageID)
            {
                await UpdateUIWithNewMessages(showNewMessageIndicator);
                // update the latest number we have seen
                lastViewedChatMessageID = ccs.LastPostedChatChannelMessageID;
            }

            // Events are handled separately from messages, so one poll can both append messages
            // and remove others.
            if (ccs.LastChatChannelEventID > lastActionedChatEventID)
            {
                await UpdateUIWithNewEvents();
                lastActionedChatEventID = ccs.LastChatChannelEventID;
            }          
            
            }
            finally
            {
                // Reset in finally so a failed web call does not leave every later poll returning
                // early.
                updatingMessages = false;
            }
        }

        private async Task UpdateUIWithNewMessages(bool showNewMessageIndicator = true)
        {
            var icm = new ChatInputModel(SiteSettings.SessionID, SiteSettings.LTUID);
            icm.ChatChannelID = ChatChannelID;
            icm.ChatMessageID = this.lastViewedChatMessageID;
            // Queried with the mark from before this batch; UpdateChatStatus moves the mark only
            // after this method returns.
            var newMsgs = await calmedorWebService.GetUnviewedChatChannelMessages(icm);

            if (newMsgs.Count() > 0)
            {
                // first remove the "new" mark on old message

                var oldNewMsgSep = ChatMessages.FirstOrDefault(cm => cm.NewMessageSeparator);
                // Removing the old separator before adding a new one keeps at most one separator
                // in the list.
                if(oldNewMsgSep != null)
                {
                    this.ChatMessages.Remove(oldNewMsgSep);
                }

                // Example: the list holds a separator before 41 and 42; new messages 43 and 44
                // arrive, so the old separator is dropped, a new one appended, then 43 and 44.
                if (showNewMessageIndicator)
                {
                    // add the "new" messages separator
                    var newMessageSeparator = new ChatChannelMessage();
                    newMessageSeparator.NewMessageSeparator = true;

                    this.ChatMessages.Add(newMessageSeparator);
                }
              
                // add the new messages

                var latestMsgID = 0;

                // latestMsgID tracks the highest ID returned, regardless of order, and is what the
                // server records as viewed.
                foreach (var msg in newMsgs)
                {
                    this.ChatMessages.Add(msg);

                    if(msg.ChatChannelMessageID > latestMsgID)
                    {
                        latestMsgID = msg.ChatChannelMessageID;
                    }
                }

                var icmNewMessages = new ChatInputModel(SiteSettings.SessionID, SiteSettings.LTUID);
                icmNewMessages.ChatChannelID = ChatChannelID;
                icmNewMessages.ChatMessageID = latestMsgID;

                // Skipped when nothing new came back, so an empty result sends no viewed ID.
                await calmedorWebService.SetLastViewedChatChannelMessage(icmNewMessages);
            }

            // Runs even when no messages were returned.
            RefreshScrollDown();
        }
        
        private async Task UpdateUIWithNewEvents()
        {
            var icm = new ChatInputModel(SiteSettings.SessionID, SiteSettings.LTUID);
            icm.ChatChannelID = ChatChannelID;
            icm.ChatEventID = lastActionedChatEventID;
            var newChatEvents = await calmedorWebService.GetChatChannelEvents(icm);

            foreach (var newEvent in newChatEvents)
            {
                // Only type 1 events change the list, by removing the matching message; other
                // types and IDs not in the list are ignored.
                if (newEvent.EventTypeID == 1)
                {
                    var cchMsg = ChatMessages.FirstOrDefault(m => m.ChatChannelMessageID == newEvent.ChatChannelMessageID);
                    if(cchMsg != null)
                    {
                        ChatMessages.Remove(cchMsg);
                    }
                }
            }

            RefreshScrollDown();
        }
        
        [RelayCommand]
        private async Task OnSwipeStarted(object obj)
        {
            SwipeStartingEventArgs swipeStartingEventArgs = obj as SwipeStartingEventArgs;

            // Cancels the swipe for any message whose author is not the signed-in user, so swipe
            // actions are only available on the user's own messages.
            if ((swipeStartingEventArgs.DataItem as ChatChannelMessage).AuthorSiteUserID  !=
                SiteSettings.SiteUserID)
            {
                swipeStartingEventArgs.Cancel = true;
            }
        }
    }
}
