/*
 * Shows one message thread and lets the user reply to it. On its first appearance it fetches the
 * thread for the MessageID passed in by Shell navigation, then shows the opening message and fills
 * Replies. SubmitReply posts MessageBody with the same settings values and, if the post succeeds,
 * clears the box and calls Refresh again.
 */
using CALMEDOR.Communications;
using CALMEDOR.Services;
using System.Collections.Specialized;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System.Diagnostics.CodeAnalysis;


namespace CALMEDOR.ViewModels
{
    [QueryProperty(nameof(MessageID), nameof(MessageID))]
    [ObservableObject]
    public partial class ViewMessageThreadPageViewModel : BaseViewModel
    {
        [ObservableProperty]
        bool isBusy;

        [ObservableProperty]
        string messageBody;

        [ObservableProperty]
        Message openingMessage;

        [ObservableProperty]
        LeagueMessageThreadVM leagueMessageThreadPageVM;
        /// <summary>
        /// Set from the MessageID query parameter by the QueryProperty attribute, so it must arrive
        /// before Appearing triggers the first load.
        /// </summary>
        public int MessageID { get; set; }
        private readonly IFFPCWebService calmedorWebService;

        public ViewMessageThreadPageViewModel(IFFPCWebService calmedorWebService)
        {
            this.calmedorWebService = calmedorWebService;
        }

        private bool firstLoad = true;

        [RelayCommand]
        async Task Appearing()
        {
            // Only the first appearance loads; coming back to the page keeps what is already
            // shown.
            if (!firstLoad)
            {
                return;
            }
            firstLoad = false;

            await Refresh();
        }


        private async Task Refresh()
        {
            var input = new LeagueMessagesInputModel(SiteSettings.LTUID, SiteSettings.SessionID, MessageID);
            
            LeagueMessageThreadPageVM = await this.calmedorWebService.GetLeagueMessageThreadVM(input);

            OpeningMessage = LeagueMessageThreadPageVM.OpeningMessage;

            // Clearing first stops replies from doubling when Refresh runs again after a post.
            Replies.Clear();
            Replies.AddRange(LeagueMessageThreadPageVM.Replies, NotifyCollectionChangedAction.Add);
        }
        [ObservableProperty]
        ObservableRangeCollection<MessageReply> replies = new ObservableRangeCollection<MessageReply>();

        [RelayCommand]
        async Task SubmitReply()
        {

            var input = new LeagueMessagesInputModel(SiteSettings.LTUID, SiteSettings.SessionID, MessageID, MessageBody);

            var result = await this.calmedorWebService.PostReplyOnMessageThread(input);

            // On failure the typed body is kept so the user can retry.
            if (result.Status == false)
            {
                await Microsoft.Maui.Controls.Application.Current.Windows[0].Page.DisplayAlert("The message could not be submitted",result.Message, "OK");
                return;
            }

            DependencyService.Get<IMessage>().ShortAlert("Your message has been successfully posted.");
            MessageBody = string.Empty;
            await Refresh();
        }

        [RelayCommand]
        async Task Back()
        {
            // ".." pops back one level in the Shell navigation stack.
            await Shell.Current.GoToAsync("..");
        }


    }
}
