/*
 * Backs a league message board page. On first appearance it loads the league's messages from the
 * web API into a bindable list, and it tracks network access so the page can show an offline
 * state. It also lets the user post a new thread with a subject and body, open a single thread, or
 * go back. Appearing subscribes to connectivity changes and Disappearing unsubscribes, so the two
 * must stay paired, and a regained connection reloads the list. Refresh is gated on the network
 * flag, and a successful post clears the inputs and reloads.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CALMEDOR.Services;
using CALMEDOR.Shared.Models;
using MvvmHelpers;
using MvvmHelpers.Commands;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace CALMEDOR.ViewModels
{
    public class LeagueMessagesViewModel : ViewModelBase
    {
        /// <summary>
        /// Limits the automatic load to the first Appearing; later appearances keep the loaded list
        /// and reload only on reconnection, an explicit refresh or a successful post.
        /// </summary>
        public bool firstLoad = true; 
        private bool networkConnectionFound = true;
        public bool NetworkConnectionFound
        {
            get => networkConnectionFound;
            set
            {
                SetProperty(ref networkConnectionFound, value);
                // NetworkConnectionNotFound is computed from the same field and has no setter, so
                // its change must be announced here each time the field is set.
                OnPropertyChanged(nameof(NetworkConnectionNotFound));
            }
        }
        public bool NetworkConnectionNotFound
        {
            get => !networkConnectionFound;
        }

        public string messageSubject;
        public string MessageSubject
        {
            get => messageSubject;
            set => SetProperty(ref messageSubject, value);
        }

        public string messageBody;
        public string MessageBody
        {
            get => messageBody;
            set => SetProperty(ref messageBody, value);
        }

        /// <summary>
        /// Refilled in place by Refresh with Clear then AddRange, so views bound to this collection
        /// instance keep working.
        /// </summary>
        public ObservableRangeCollection<Message> LeagueMessages { get; set; }

        private LeagueMessagesVM? leagueMessagesPageVM;
        public LeagueMessagesVM? LeagueMessagesPageVM
        {
            get => leagueMessagesPageVM;
            set => SetProperty(ref leagueMessagesPageVM, value);
        }

        public AsyncCommand PageAppearingCommand { get; }
        public AsyncCommand PageDisappearingCommand { get; }
        public AsyncCommand RefreshCommand { get; }
        public AsyncCommand<Message> ViewMessageThreadCommand { get; }
        public AsyncCommand SubmitMessageCommand { get; }
        public AsyncCommand BackCommand { get; }
        
        public LeagueMessagesViewModel()
        {
            Title = "League Messages";

            LeagueMessages = new ObservableRangeCollection<Message>();
            
            PageAppearingCommand = new AsyncCommand(Appearing);
            PageDisappearingCommand = new AsyncCommand(Disappearing);
            RefreshCommand = new AsyncCommand(Refresh);
            ViewMessageThreadCommand = new AsyncCommand<Message>(ViewMessageThread);
            SubmitMessageCommand = new AsyncCommand(SubmitMessage);
            BackCommand = new AsyncCommand(Back);
        }

        private async Task Appearing()
        {
            // Goes through the property, so bindings on NetworkConnectionFound and
            // NetworkConnectionNotFound are notified by this check.
            NetworkConnectionFound = Connectivity.NetworkAccess == NetworkAccess.Internet;
            // Added on every Appearing and removed in Disappearing; the matching removal keeps the
            // handler from being attached once per visit.
            Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;

            // Later appearances stop here after updating the network state, skipping the reload.
            if (!firstLoad)
            {
                return;
            }

            firstLoad = false;
            await Refresh();
        }

        private async Task Disappearing()
        {
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
        }

        private void Connectivity_ConnectivityChanged(object? sender, ConnectivityChangedEventArgs e)
        {
            // Any access level other than full Internet, such as local or constrained access, is
            // treated as offline.
            if (e.NetworkAccess == NetworkAccess.Internet)
            {
                NetworkConnectionFound = true;
                // Reloads as soon as access returns, so messages missed while offline appear
                // without user action.
                Refresh();
            }
            else
            {
                NetworkConnectionFound = false;
            }
        }

        private async Task Refresh()
        {
            // While offline no request is made and the current list is left as it is.
            if (!networkConnectionFound)
            {
                return;
            }
            
            // The request carries the league user id and session id held on App; the result
            // replaces the page-level object before the list is rebuilt.
            LeagueMessagesPageVM = await CALMEDORWebAPIService.GetLeagueMessagesVM(new LeagueMessagesInputModel(App.ltuid, App.sessionID));

            // The list is cleared first, so an exception while copying, such as from a null
            // result, is swallowed below and leaves the list empty.
            LeagueMessages.Clear();
            try
            {
            LeagueMessages.AddRange(LeagueMessagesPageVM.Messages);
            }
            catch (Exception)
            {
            }
            
        }
        
        private async Task ViewMessageThread(Message? message)
        {
            // A command invoked without a parameter passes null, which does nothing.
            if (message == null)
            {
                return;
            }
            // A Shell query parameter on a relative route, pushed onto the current stack;
            // MessageID 42 gives "ViewMessageThreadPage?MessageID=42".
            var route = $"ViewMessageThreadPage?MessageID={message.MessageID}";
            await Shell.Current.GoToAsync(route);
        }

        private async Task SubmitMessage()
        {
            // Creates a new thread from the current subject and body as they stand; no validation
            // happens here, so empty values are sent unchanged.
            ResponseModel response = await CALMEDORWebAPIService.CreateNewLeagueMessageThread(new LeagueMessagesInputModel(App.ltuid, App.sessionID, 0, MessageSubject, MessageBody));

            // On success the inputs are cleared and the list reloaded so the new thread shows; on
            // failure the server's message is shown and the inputs are kept for another try.
            if (response.Status == true)
            {
                DependencyService.Get<IMessage>().ShortAlert("Your message has been successfully posted.");
                MessageSubject = string.Empty;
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
