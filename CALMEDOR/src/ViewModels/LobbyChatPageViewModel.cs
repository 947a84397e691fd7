/*
 * Keeps the lobby chat list in step with the web service. On appearing it loads messages and
 * starts a seven-second timer, held in the shared SiteSettings field, that reloads them; on
 * disappearing it disposes that timer. Refresh fetches every message and compares the last ChatID
 * with the stored one. Only on a change does it replace the list on the main thread and broadcast
 * the newest message. Submitting posts the text, then refreshes on success or shows an alert on
 * failure.
 */
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.Services;
using CommunityToolkit.Mvvm.Messaging;

namespace CALMEDOR.ViewModels;

[ObservableObject]
public partial class LobbyChatPageViewModel : BaseViewModel
{
    [ObservableProperty]
    bool isBusy;

    readonly IFFPCWebService calmedorWebService;

    [ObservableProperty]
    string messageBody;

    /// <summary>
    /// ChatID of the newest message shown so far; Refresh uses it to skip redrawing an unchanged
    /// list.
    /// </summary>
    int lastChatID;

    /// <summary>
    /// Read by each timer tick: while true, a tick refreshes; once false, the tick marks the timer
    /// as stopped.
    /// </summary>
    bool keepRunningTimerFunctions = true;
    /// <summary>
    /// Starts true so the first setupTimerFunctions call creates a timer.
    /// </summary>
    bool timerFunctionsStopped = true;

    [ObservableProperty]
    ObservableRangeCollection<ChatRoomMessage> lobbyChatMessages = new();

    public LobbyChatPageViewModel(IFFPCWebService calmedorWebService)
    {
        this.calmedorWebService = calmedorWebService;
    }

    [RelayCommand]
    async Task AppearingAsync()
    {
        await Refresh();

        // Set after the awaited load, so ticks refresh only once the page has its initial list.
        keepRunningTimerFunctions = true;
        setupTimerFunctions();
    }

    [RelayCommand]
    async Task DisappearingAsync()
    {
        try
        {

            keepRunningTimerFunctions = false;
            timerFunctionsStopped = true;
            // Disposing the shared timer ends the periodic refresh.
            SiteSettings._refreshLobbyChatTimer?.Dispose();
        }
        catch (Exception ex)
        {

        }
    }

    void setupTimerFunctions()
    {
        try
        {
            // Guards against creating a second timer while one is running.
            if (timerFunctionsStopped)
            {
                // A due time of zero fires the first tick at once, then every seven seconds.
                SiteSettings._refreshLobbyChatTimer = new Timer((s) =>
                {
                    if (keepRunningTimerFunctions)
                    {
                        Refresh();
                    }

                    if (!keepRunningTimerFunctions)
                    {
                        timerFunctionsStopped = true;
                    }

                }, null, TimeSpan.Zero, TimeSpan.FromSeconds(7));

                timerFunctionsStopped = false;
            }
        }
        catch (Exception ex)
        {

        }
    }

    public async void restartTimerFunctions()
    {
        try
        {
            // Unlike setupTimerFunctions, creates the timer without checking
            // timerFunctionsStopped.
            SiteSettings._refreshLobbyChatTimer = new Timer((s) =>
            {
                if (keepRunningTimerFunctions)
                {
                    Refresh();
                }

                if (!keepRunningTimerFunctions)
                {
                    timerFunctionsStopped = true;
                }

            }, null, TimeSpan.Zero, TimeSpan.FromSeconds(7));

            timerFunctionsStopped = false;

        }
        catch (Exception ex)
        {

        }
    }

    async Task Refresh()
    {
        var chatMessages = await calmedorWebService.GetSiteChatMessages();

        // Stays 0 when the service returns no messages.
        int lastestLastChatMessageID = 0;

        if (chatMessages.Count() > 0)
        {
            var lastItemIndex = chatMessages.Count() - 1;

            lastestLastChatMessageID = chatMessages.ToList()[lastItemIndex].ChatID;
        }

        // For example, a stored ID of 40 and a fetched last ID of 42 reloads the list; 42 and 42
        // does nothing.
        if (lastestLastChatMessageID != lastChatID)
        {



            MainThread.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    LobbyChatMessages.Clear();
                    LobbyChatMessages.AddRange(chatMessages);

                    // Updated inside the main-thread action, after the collection has been
                    // replaced.
                    lastChatID = lastestLastChatMessageID;

                    WeakReferenceMessenger.Default.Send<ChatRoomMessage>(chatMessages.Last());
                }
                catch (Exception ex)
                {


                }
            });
        }
    }

    [RelayCommand]
    async Task SubmitMessage()
    {
        // Posts as the current site user with the bound input text.
        SiteChatMessagesInputModel msg = new SiteChatMessagesInputModel(SiteSettings.SiteUserID, MessageBody);

        ResponseModel messageResponse = await calmedorWebService.InsertSiteChatMessage(msg);

        if (messageResponse.Status == true)
        {

            var text = "Your message has been successfully posted.";
            var cancellationTokenSource = new CancellationTokenSource();

            var toast = Toast.Make(text);

            toast.Show(cancellationTokenSource.Token);

            // Clearing the bound property empties the input box.
            MessageBody = string.Empty;

            await Refresh();
        }
        else
        {
            await Microsoft.Maui.Controls.Application.Current.Windows[0].Page.DisplayAlert("The message could not be submitted", messageResponse.Message, "OK");
        }
    }


    [RelayCommand]

    async Task Back()
    {
        await Shell.Current.GoToAsync("..");
    }
}
