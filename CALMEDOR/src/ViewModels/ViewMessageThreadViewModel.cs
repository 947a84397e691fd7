/*
 * Shows one message thread, chosen by a MessageID query value, with its opening message and
 * replies, and lets the user post a reply. Only the first appearance loads the thread from the web
 * API service; later appearances just refresh the connectivity flag and its handler. The handler
 * tracks whether the device has internet and reloads the thread when access returns. Posting a
 * reply clears the entry and reloads the thread on success.
 */
using CALMEDOR.Services;
using CALMEDOR.Shared.Models;
using MvvmHelpers;
using MvvmHelpers.Commands;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace CALMEDOR.ViewModels
{
    [QueryProperty(nameof(MessageID), nameof(MessageID))]
    public class ViewMessageThreadViewModel : ViewModelBase
    {
        #region Private Members

        /// <summary>
        /// Makes only the first Appearing load the thread, so returning to the page keeps what is
        /// already shown.
        /// </summary>
        public bool firstLoad = true;
        public string messageBody;
        /// <summary>
        /// Assumed connected until Appearing reads the current access; Refresh does nothing while
        /// this is false.
        /// </summary>
        private bool networkConnectionFound = true;
        private Message openingMessage;
        private LeagueMessageThreadVM leagueMessageThreadPageVM;
        #endregion

        #region Public Properties / Commands

        public int MessageID { get; set; }
        /// <summary>
        /// The setter also raises a change for NetworkConnectionNotFound, since that property is
        /// derived from the same field.
        /// </summary>
        public bool NetworkConnectionFound
        {
            get => networkConnectionFound;
            set
            {
                SetProperty(ref networkConnectionFound, value);
                OnPropertyChanged("NetworkConnectionNotFound");
            }
        }
        public bool NetworkConnectionNotFound
        {
            get => !networkConnectionFound;
        }
        public string MessageBody
        {
            get => messageBody;
            set
            {
                SetProperty(ref messageBody, value);
            }
        }

        public ObservableRangeCollection<MessageReply> Replies { get; set; }

        public LeagueMessageThreadVM LeagueMessageThreadPageVM
        {
            get => leagueMessageThreadPageVM;
            set
            {
                SetProperty(ref leagueMessageThreadPageVM, value);
            }
        }

        public Message OpeningMessage
        {
            get => openingMessage;
            set
            {
                SetProperty(ref openingMessage, value);
            }
        }

        public AsyncCommand PageAppearingCommand { get; }
        public AsyncCommand RefreshCommand { get; }
        public AsyncCommand SubmitReplyCommand { get; }
        public AsyncCommand BackCommand { get; }

        #endregion

        #region Public Constructors

        public ViewMessageThreadViewModel()
        {
            Title = "View Message";

            Replies = new ObservableRangeCollection<MessageReply>();

            PageAppearingCommand = new AsyncCommand(Appearing);
            RefreshCommand = new AsyncCommand(Refresh);
            SubmitReplyCommand = new AsyncCommand(SubmitReply);
            BackCommand = new AsyncCommand(Back);
        }

        #endregion

        #region Private Methods

        private async Task Appearing()
        {
            networkConnectionFound = (Connectivity.NetworkAccess == NetworkAccess.Internet);

            // Removing the handler before adding it keeps a single subscription however often the
            // page appears, so each connectivity change triggers one refresh.
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
            Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;

            if (firstLoad)
            {
                firstLoad = false;

                await Refresh();
            }
        }

        private async Task Refresh()
        {
            if (!networkConnectionFound)
            {
                return;
            }
            
            // Sends the app-wide ltuid and session ID with MessageID; the result replaces both the
            // thread and the opening message.
            LeagueMessageThreadPageVM = await CALMEDORWebAPIService.GetLeagueMessageThreadVM(new LeagueMessagesInputModel(App.ltuid, App.sessionID, MessageID));
            OpeningMessage = LeagueMessageThreadPageVM.OpeningMessage;

            // Replies are replaced rather than merged, so the list always matches the latest
            // server response.
            Replies.Clear();
            Replies.AddRange(LeagueMessageThreadPageVM.Replies);

        }

        private async Task SubmitReply()
        {
            // Posts MessageBody to this thread; the entry is cleared only on success, so a failed
            // post keeps the text for another try.
            ResponseModel submitResponseModel = await CALMEDORWebAPIService.PostReplyOnMessageThread(new LeagueMessagesInputModel(App.ltuid, App.sessionID, MessageID, MessageBody));

            if (submitResponseModel.Status)
            {
                // Display a toast alert
                DependencyService.Get<IMessage>().ShortAlert("Your message has been successfully posted.");

                MessageBody = string.Empty;
                await Refresh();
            }
            else
            {
                await Application.Current.MainPage.DisplayAlert("The message could not be submitted", submitResponseModel.Message, "OK");
            }
        }

        /// <summary>
        /// Only the Internet access level counts as connected; any other level, such as constrained
        /// or local access, marks the page offline.
        /// </summary>
        private void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            if (e.NetworkAccess == NetworkAccess.Internet)
            {
                networkConnectionFound = true;
                Refresh();
            }
            else
            {
                networkConnectionFound = false;
            }
        }

        private async Task Back()
        {
            await Shell.Current.GoToAsync("..");
        }

        #endregion
    }
}
