/*
 * Drives a lobby chat page that polls the site chat every seven seconds while visible and posts
 * new messages as the current site user. It replaces the shown messages only when the newest chat
 * ID changes. Appearing checks network access, subscribes to connectivity changes, loads once and
 * starts the polling timer. Disappearing unsubscribes and lets the timer end at its next tick, and
 * a generation counter keeps only the timer from the latest Appearing polling. After each list
 * replacement the view's RefreshScrollDown callback is invoked to bring the newest messages into
 * view.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CALMEDOR.Services;
using MvvmHelpers;
using MvvmHelpers.Commands;
using Xamarin.Essentials;
using Xamarin.Forms;
using CALMEDOR.Shared.Models;

namespace CALMEDOR.ViewModels
{
    public class LobbyChatViewModel : ViewModelBase
    {
        /// <summary>
        /// Assigned by the view and called after each list replacement; it must be set before the
        /// first Refresh that finds a changed chat ID.
        /// </summary>
        public Action RefreshScrollDown;
        
        /// <summary>
        /// Cleared by Disappearing; the timer callback returns this value, so the timer ends at the
        /// tick after it becomes false.
        /// </summary>
        private bool keepRunningTimerFunctions = true;
        /// <summary>
        /// Incremented for each new timer; a timer whose captured value no longer matches stops
        /// itself.
        /// </summary>
        private int timerGeneration = 0;
        private bool networkConnectionFound = true;
        public bool NetworkConnectionFound
        {
            get => networkConnectionFound;
            set
            {
                SetProperty(ref networkConnectionFound, value);
                OnPropertyChanged(nameof(NetworkConnectionNotFound));
            }
        }
        public bool NetworkConnectionNotFound
        {
            get => !NetworkConnectionFound;
        }

        public string? messageBody;
        public string? MessageBody
        {
            get => messageBody;
            set => SetProperty(ref messageBody, value);
        }
        
        /// <summary>
        /// ChatID of the last message in the most recent load; 0 before any load or after an empty
        /// one.
        /// </summary>
        int lastChatID = 0;

        public ObservableRangeCollection<ChatRoomMessage> LobbyChatMessages { get; set; }
        
        public AsyncCommand PageAppearingCommand { get; }
        public AsyncCommand PageDisappearingCommand { get; }
        public AsyncCommand RefreshCommand { get; }
        public AsyncCommand SubmitMessageCommand { get; }
        public AsyncCommand BackCommand { get; }
        
        public LobbyChatViewModel()
        {
            Title = "Lobby Chat";

            LobbyChatMessages = new ObservableRangeCollection<ChatRoomMessage>();
            
            PageAppearingCommand = new AsyncCommand(Appearing);
            PageDisappearingCommand = new AsyncCommand(Disappearing);
            RefreshCommand = new AsyncCommand(Refresh);
            SubmitMessageCommand = new AsyncCommand(SubmitMessage);
            BackCommand = new AsyncCommand(Back);
        }

        private async Task Appearing()
        {
            NetworkConnectionFound = Connectivity.NetworkAccess == NetworkAccess.Internet;
            Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;

            await Refresh();

            // Reset before the new timer starts, because a previous Disappearing left it false.
            keepRunningTimerFunctions = true;
            // A new timer starts on each Appearing; one left over from an earlier visit stops at
            // its next tick, since only the newest timer keeps running.
            setupTimerFunctions();
        }
        
        private async Task Disappearing()
        {
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
            // Polling stops lazily: the timer keeps its schedule until its next callback returns
            // this false.
            keepRunningTimerFunctions = false;
        }
        
        private void Connectivity_ConnectivityChanged(object? sender, ConnectivityChangedEventArgs e)
        {
            if (e.NetworkAccess == NetworkAccess.Internet)
            {
                NetworkConnectionFound = true;
                Refresh();
            }
            else
            {
                NetworkConnectionFound = false;
            }
        }
        
        void setupTimerFunctions()
        {
            // Example: the first Appearing captures 1; after leaving and returning the counter
            // becomes 2, so the old timer sees 1 != 2 at its next tick and returns false without
            // refreshing.
            var generation = ++timerGeneration;
            Device.StartTimer(TimeSpan.FromSeconds(7), () =>
            {   
                if (generation != timerGeneration)
                {
                    return false;
                }
                // Each tick reloads from the server; Refresh itself skips the request while
                // offline.
                Refresh();
                // Returning false ends the timer; it keeps running as long as the page has not
                // disappeared and no newer timer has started.
                return keepRunningTimerFunctions;
            });
        }

        private async Task Refresh()
        {
            // Offline, neither the list nor lastChatID changes.
            if(!networkConnectionFound)
            {
                return;
            }
            IEnumerable<ChatRoomMessage>? chatMessages = await CALMEDORWebAPIService.GetSiteChatMessages();

            // The last item returned is taken as the newest; if the previous load ended at ChatID
            // 57 and this one ends at 58 the list is rebuilt, while another 57 leaves it alone. An
            // empty result gives 0, which empties the list only if something had been shown.
            var newTopChatID = 0;
            if(chatMessages.Count() > 0)
            {
                var lastMessage = chatMessages.Count() - 1;
                newTopChatID = chatMessages.ToList()[lastMessage].ChatID;
            }

            if(newTopChatID != lastChatID)
            {
                LobbyChatMessages.Clear();
                // The whole list is replaced, not appended to.
                LobbyChatMessages.AddRange(chatMessages);

                lastChatID = newTopChatID;
                RefreshScrollDown();
            }
        }

        private async Task SubmitMessage()
        {
            // Posts the current body under App.siteUserID; the text is sent as it stands.
            ResponseModel response = await CALMEDORWebAPIService.InsertSiteChatMessage(new SiteChatMessagesInputModel(App.siteUserID, MessageBody));

            // On success the input is cleared and Refresh runs at once instead of waiting for the
            // next tick; on failure the server message is shown and the text is kept.
            if (response.Status == true)
            {
                DependencyService.Get<IMessage>().ShortAlert("Your message has been successfully posted.");
                MessageBody = string.Empty;

                await Refresh();
            }
            else
            {
                await Application.Current.MainPage.DisplayAlert("The message could not be submitted", response.Message, "OK");
            }
        }

        private async Task Back()
        {
            // ".." pops one page off the Shell navigation stack.
            await Shell.Current.GoToAsync("..");
        }
    }
}
