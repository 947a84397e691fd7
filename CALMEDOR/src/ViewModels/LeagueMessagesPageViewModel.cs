/*
 * Backs a league messages page. On its first appearance it fetches the league's messages from the
 * web service, using the stored site session values, and fills a bindable collection; later
 * appearances do nothing. Users can open a thread by its message ID, post a new thread from the
 * bound subject and body, or navigate back. A successful post shows a toast, clears the fields and
 * calls Refresh, the shared step that replaces the list contents.
 */
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.Services;
using System.Collections.Specialized;

namespace CALMEDOR.ViewModels
{
    [ObservableObject]
    public partial class  LeagueMessagesPageViewModel : BaseViewModel
    {
		private readonly IFFPCWebService calmedorWebService;
        /// <summary>
        /// Guards Appearing so the fetch runs only once per view-model instance; being public,
        /// other code can reset it to force a reload.
        /// </summary>
        public  bool firstLoad = true;


        public LeagueMessagesPageViewModel(IFFPCWebService calmedorWebService) 
        {
            this.calmedorWebService = calmedorWebService;
        }

        [ObservableProperty]
        private bool isBusy;

        [ObservableProperty]
		private ObservableRangeCollection<Message> leagueMessages = new ObservableRangeCollection<Message>();

        [ObservableProperty]
        private string messageSubject;

        [ObservableProperty]
        private string messageBody;

        [ObservableProperty]
        private LeagueMessagesVM leagueMessagesPageVM;



        [RelayCommand]
        private async Task Appearing()
        {
            if (!firstLoad)
                return;

            firstLoad = false;
            await Refresh();
        }




        private async Task Refresh()

        {
            var leagueMessagesInputModel = new LeagueMessagesInputModel(SiteSettings.LTUID, SiteSettings.SessionID);
            // The whole result is kept as a property, and its Messages are then copied into the
            // bound list.
            LeagueMessagesPageVM = await calmedorWebService.GetLeagueMessagesVM(leagueMessagesInputModel);

            // Clearing before AddRange discards items from any earlier load rather than appending
            // to them.
            LeagueMessages.Clear();

            // Any exception thrown while adding is swallowed, which leaves the list cleared and
            // empty.
            try
            {
                LeagueMessages.AddRange(LeagueMessagesPageVM.Messages, notificationMode: NotifyCollectionChangedAction.Add);
            }
            catch (Exception)
            {

            }
        }


        [RelayCommand]
        private async Task ViewMessageThread( Message message)

        { 
            if (message == null)
                return;

            // For example, MessageID 42 gives "viewmessagethreadpage?MessageID=42", passed as a
            // query parameter to that Shell route.
            var route = $"{"viewmessagethreadpage"}?MessageID={message.MessageID}";

            await Shell.Current.GoToAsync(route);
        }


        [RelayCommand]
        private async Task SubmitMessage()
        {
            var leagueMessagesInputModel = new LeagueMessagesInputModel(SiteSettings.LTUID, SiteSettings.SessionID, 0, MessageSubject, MessageBody);
            var submitMessageResult = await calmedorWebService.CreateNewLeagueMessageThread(leagueMessagesInputModel);

            if (submitMessageResult.Status)
            {
                string text = "Your message has been successfully posted.";
                ToastDuration duration = ToastDuration.Short;
                double fontSize = 14;
                var toast = Toast.Make(text, duration, fontSize);

                var cancellationTokenSource = new CancellationTokenSource();

                toast.Show(cancellationTokenSource.Token );

                // The fields are cleared only on success, so text from a failed post stays in
                // place for another attempt.
                MessageSubject = string.Empty;
                MessageBody = string.Empty;
                await Refresh();
            }
            else
            {
                // The alert shows the failure text returned by the service on the first window's
                // page.
                await Application.Current.Windows[0].Page.DisplayAlert("The message could not be submitted", submitMessageResult.Message, "OK");
            }
        }


        [RelayCommand]
        private async Task Back()
        {
            // ".." pops one page off the Shell navigation stack.
            await Shell.Current.GoToAsync("..");
        }

    }
}
