/*
 * Drives the league chat page. On Appearing it loads the user's team list, then the league that
 * SiteSettings.LTUID picks, fills the league channel and the visible direct-message channels, and
 * starts a 5-second poll. The poll compares each channel's last posted message ID on the server
 * with the IDs kept in ChatChannelReadState. When an ID differs, it fetches that message, stores
 * it on the matching channel and raises the unread alert. Previous, next and popup selection
 * rewrite SiteSettings.LeagueID, TeamID and LTUID and then reload, because every web call here
 * builds its input from SiteSettings. Disappearing stops the poll, and the other commands navigate
 * through Shell routes or change one channel's mute or hidden state on the server.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.Pages;
using CALMEDOR.Services;
using Mopups.Services;
using System.Collections.Specialized;

namespace CALMEDOR.ViewModels;

[ObservableObject]
public partial class LeagueChatPageViewModel : BaseViewModel
{
    /// <summary>
    /// Injected service behind every server call in this class; it is also handed to the popup view
    /// models.
    /// </summary>
    private readonly IFFPCWebService calmedorWebService;

    [ObservableProperty]
    private bool isBusy;

    /// <summary>
    /// Set from ReadByUser on each load, and set true by the poll whenever a tracked channel's last
    /// message ID changes.
    /// </summary>
    [ObservableProperty]
    private bool showUnreadChatMessagesAlert;

    /// <summary>
    /// Ordered list that previous and next walk with wrap-around, and that every selection looks up
    /// by LTUID.
    /// </summary>
    [ObservableProperty]
    private List<TeamSummaryItemForMobile> usersTeamsForNav;

    [ObservableProperty]
    private TeamSummaryItemForMobile viewingLeague;

    [ObservableProperty]
    private LeagueDetailsVMForMobile viewingLeagueDetails;

    [ObservableProperty]
    private LeagueDetailsVMForMobileTeamInfo viewingLeagueTeamDetails;

    /// <summary>
    /// Holds every channel, hidden direct-message channels included; the poll updates its channel
    /// objects in place.
    /// </summary>
    [ObservableProperty]
    private LeagueChatVM leagueChatVMObject;

    /// <summary>
    /// Copied from the league's DynastyLeague flag on each load.
    /// </summary>
    [ObservableProperty]
    bool directMessagesAllowed;

    /// <summary>
    /// After a load it holds exactly the one league channel.
    /// </summary>
    [ObservableProperty]
    private ObservableRangeCollection<ChatChannel> leagueChatChannel = new ObservableRangeCollection<ChatChannel>();

    /// <summary>
    /// Only channels with ChannelHidden false; HideChannel removes entries one at a time.
    /// </summary>
    [ObservableProperty]
    private ObservableRangeCollection<ChatChannel> directMessageChannels = new ObservableRangeCollection<ChatChannel>();

    /// <summary>
    /// Null until the first Appearing; disposed on Disappearing.
    /// </summary>
    private Timer? _updateChatStatusTimer;
    bool timerFunctionsStopped = true;
    /// <summary>
    /// Cleared by Disappearing and checked by the timer callback on each tick.
    /// </summary>
    bool keepRunningTimerFunctions;
    /// <summary>
    /// Guards against overlapping UpdateChatStatus runs. It is reset at the end of a run, or by the
    /// callback's catch when a run throws.
    /// </summary>
    bool updatingChatStatus = false;
    /// <summary>
    /// Maps a channel ID to the last message ID seen for it. Only channels that had a last posted
    /// message at load time get an entry.
    /// </summary>
    List<ChatChannelState> ChatChannelReadState = new List<ChatChannelState>();

    public LeagueChatPageViewModel(IFFPCWebService calmedorWebService)
    {
        this.calmedorWebService = calmedorWebService;
    }

    [RelayCommand]
    async Task Appearing()
    {
        // The team list must load first, because updateViewForSelectedLeague finds ViewingLeague
        // in it. The timer starts only after that load, so ChatChannelReadState is filled before
        // the first poll compares against it.
        try
        {
            IsBusy = true;

            UsersTeamsForNav = (await calmedorWebService.GetUsersTeamsForNav(new SessVarsInputModel(SiteSettings.SessionID))).ToList();
            await updateViewForSelectedLeague();

            // Set before setup because the first tick fires at once and must see the flag true.
            keepRunningTimerFunctions = true;
            setupTimerFunctions();
        }
        catch (Exception err)
        {

        }

        IsBusy = false;
    }

    [RelayCommand]
    async Task DisappearingAsync()
    {
        // Cleared first so any tick that still runs skips the poll.
        keepRunningTimerFunctions = false;

        try
        {
            if (_updateChatStatusTimer != null)
            {
                // Disposing stops further ticks, and resetting the flag lets the next Appearing
                // build a new timer.
                _updateChatStatusTimer.Dispose();
                timerFunctionsStopped = true;
            }
        }
        catch (Exception ex)
        {

        }
    }

    /// <summary>
    /// Creates a timer only while timerFunctionsStopped is true. The flag starts true, and is set back
    /// to true when the timer is disposed, or by the callback after it sees keepRunningTimerFunctions is false.
    /// </summary>
    void setupTimerFunctions()
    {
        try
        {
            if (timerFunctionsStopped)
            {
                // The callback runs on a thread-pool thread, once at once (TimeSpan.Zero) and then
                // every 5 seconds. UpdateChatStatus is started on the main thread but not awaited by
                // the callback, so a slow poll can still be running when the next tick fires.
                _updateChatStatusTimer = new Timer(e =>
                {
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
                                updatingChatStatus = false;
                            }
                        });
                    }

                    if (!keepRunningTimerFunctions)
                    {
                        timerFunctionsStopped = true;
                    }
                }, null, TimeSpan.Zero, TimeSpan.FromSeconds(5));

                timerFunctionsStopped = false;
            }
        }
        catch (Exception ex)
        {

        }
    }

    /// <summary>
    /// Rebuilds the view for the league that SiteSettings.LTUID names; ViewingLeague is null when
    /// no entry in UsersTeamsForNav matches.
    /// </summary>
    async Task updateViewForSelectedLeague()
    {
        ViewingLeague = UsersTeamsForNav.Find(x => x.LTUID == SiteSettings.LTUID);

        ViewingLeagueDetails = await calmedorWebService.GetLeagueDetailsVMForMobile(new LeagueDetailsInputModel(SiteSettings.SessionID, SiteSettings.LTUID));

        // Selects the user's own team in the league, using SiteSettings.TeamID.
        ViewingLeagueTeamDetails = ViewingLeagueDetails.Teams.Find(x => x.TeamID == SiteSettings.TeamID);

        await updateViewForSelectedLeagueTeam();
    }

    async Task updateViewForSelectedLeagueTeam()
    {
        IsBusy = true;

        // Weekly and playoff challenge leagues load no chat: the absolute route replaces the
        // navigation stack, and the method returns before any chat data is fetched.
        if (ViewingLeagueDetails.WeeklyChallengeLeague)
        {
            string pageRoute = "//MyTeamsPage/weeklychallengesetlineuppage";
            await Shell.Current.GoToAsync(pageRoute);
            return;
        }
        if (ViewingLeagueDetails.PlayoffChallengeLeague)
        {
            string pageRoute = "//MyTeamsPage/playoffchallengesetlineuppage";
            await Shell.Current.GoToAsync(pageRoute);
            return;
        }

        DirectMessagesAllowed = ViewingLeagueDetails.DynastyLeague;

        bool unreadMessages = false;

        LeagueChatVMObject = await calmedorWebService.GetLeagueChatVM(new ChatInputModel(SiteSettings.SessionID, SiteSettings.LTUID));
        // Cleared so each load records every channel once, with the read state just fetched.
        ChatChannelReadState.Clear();

        // A league channel with no posted message gets no read-state entry, so the poll ignores it
        // until the next load.
        if (LeagueChatVMObject.LeagueChatChannel.LastPostedMessage != null)
        {
            ChatChannelReadState.Add(new ChatChannelState(LeagueChatVMObject.LeagueChatChannel.ChatChannelID, LeagueChatVMObject.LeagueChatChannel.LastPostedMessage.ChatChannelMessageID));

            if (LeagueChatVMObject.LeagueChatChannel.LastPostedMessage.ReadByUser == false)
            {
                unreadMessages = true;
            }
        }

        // Hidden channels are recorded too, so the poll still tracks them and can raise the alert
        // for them.
        foreach (var dmChannel in LeagueChatVMObject.DirectMessageChannels)
        {
            if (dmChannel.LastPostedMessage != null)
            {
                ChatChannelReadState.Add(new ChatChannelState(dmChannel.ChatChannelID, dmChannel.LastPostedMessage.ChatChannelMessageID));

                if (dmChannel.LastPostedMessage.ReadByUser == false)
                {
                    unreadMessages = true;
                }
            }
        }

        LeagueChatChannel.Clear();
        LeagueChatChannel.Add(LeagueChatVMObject.LeagueChatChannel);

        DirectMessageChannels.Clear();
        // Hidden channels are left out of the bound list but stay in LeagueChatVMObject.
        var visibleChatChannels = LeagueChatVMObject.DirectMessageChannels.FindAll(x => x.ChannelHidden == false);
        DirectMessageChannels.AddRange(visibleChatChannels, NotifyCollectionChangedAction.Add);

        ShowUnreadChatMessagesAlert = unreadMessages;

        IsBusy = false;
    }

    [RelayCommand]
    async Task ShowPreviousLeague()
    {
        // No match for the current LTUID leaves settings and view unchanged.
        var selectedLeague = UsersTeamsForNav.Find(x => x.LTUID == SiteSettings.LTUID);

        if (selectedLeague != null)
        {            
            int nextLeagueIndex = 0;
            var currentLeagueIndex = UsersTeamsForNav.IndexOf(selectedLeague);
            // Wraps around: with 3 leagues, index 0 goes to 2, and index 2 goes to 1.
            if (currentLeagueIndex == 0)
            {
                // go to end of list
                nextLeagueIndex = UsersTeamsForNav.Count - 1;
            }
            else
            {
                // go to previous

                nextLeagueIndex = currentLeagueIndex - 1;
            }

            // All three settings are written before the reload, because the reload reads them.
            SiteSettings.LeagueID = UsersTeamsForNav[nextLeagueIndex].LeagueID;
            SiteSettings.TeamID = UsersTeamsForNav[nextLeagueIndex].UsersTeamID;
            SiteSettings.LTUID = UsersTeamsForNav[nextLeagueIndex].LTUID;

            await updateViewForSelectedLeague();
        }
    }

    [RelayCommand]
    async Task ShowNextLeague()
    {
        var selectedLeague = UsersTeamsForNav.Find(x => x.LTUID == SiteSettings.LTUID);

        if (selectedLeague != null)
        {
            int nextLeagueIndex = 0;
            var currentLeagueIndex = UsersTeamsForNav.IndexOf(selectedLeague);
            // Wraps around: with 3 leagues, index 2 goes to 0, and index 0 goes to 1.
            if (currentLeagueIndex >= UsersTeamsForNav.Count - 1)
            {
                // go to beginning of list
                nextLeagueIndex = 0;
            }
            else
            {
                // go to next

                nextLeagueIndex = currentLeagueIndex + 1;
            }

            SiteSettings.LeagueID = UsersTeamsForNav[nextLeagueIndex].LeagueID;
            SiteSettings.TeamID = UsersTeamsForNav[nextLeagueIndex].UsersTeamID;
            SiteSettings.LTUID = UsersTeamsForNav[nextLeagueIndex].LTUID;

            await updateViewForSelectedLeague();
        }
    }

    [RelayCommand]
    async Task ShowLeaguesModal()
    {
        TeamSelectorPopupViewModel pvm = new TeamSelectorPopupViewModel(this.calmedorWebService);
        TeamSelectorPopup modalPage = new TeamSelectorPopup(pvm);

        await MopupService.Instance.PushAsync(modalPage);

        // Waits until the popup closes and hands back the chosen LTUID.
        string selectedLTUID = await modalPage.PopupClosedTask;

        // If the returned LTUID matches no entry, settings and view stay as they were.
        var selectedLeague = UsersTeamsForNav.Find(x => x.LTUID == selectedLTUID);

        if (selectedLeague != null)
        {
            SiteSettings.LeagueID = selectedLeague.LeagueID;
            SiteSettings.TeamID = selectedLeague.UsersTeamID;
            SiteSettings.LTUID = selectedLeague.LTUID;

            await updateViewForSelectedLeague();
        }
    }

    [RelayCommand]
    async Task ShowLeagueTeamsModal()
    {
        LeagueTeamSelectorPopupViewModel pvm = new LeagueTeamSelectorPopupViewModel(this.calmedorWebService);
        LeagueTeamSelectorPopup modalPage = new LeagueTeamSelectorPopup(pvm);

        await MopupService.Instance.PushAsync(modalPage);

        int selectedTeamID = await modalPage.PopupClosedTask;

        var selectedLeagueTeam = ViewingLeagueDetails.Teams.Find(x => x.TeamID == selectedTeamID);

        // Reloads only when a different team of the same league is picked. That reload fetches
        // chat again for the current SiteSettings.LTUID.
        if (selectedLeagueTeam != null && selectedLeagueTeam.TeamID != ViewingLeagueTeamDetails.TeamID)
        {
            ViewingLeagueTeamDetails = ViewingLeagueDetails.Teams.Find(x => x.TeamID == selectedLeagueTeam.TeamID);

            await updateViewForSelectedLeagueTeam();
        }
    }

    [RelayCommand]
    async Task ShowLiveScoring()
    {

        // Chop is checked before PlayerOne, so a league with both flags opens the chop scoreboard.
        // These routes are relative and push onto the current stack.
        if (ViewingLeagueDetails.ChopLeague)
        {
            string pageRoute = "scoreboardchoppage";
            await Shell.Current.GoToAsync(pageRoute);
        }
        else if (ViewingLeagueDetails.PlayerOneLeague)
        {
            string pageRoute = "scoreboardplayeronepage";
            await Shell.Current.GoToAsync(pageRoute);
        }
        else
        {
            string pageRoute = "scoreboardpage";
            await Shell.Current.GoToAsync(pageRoute);
        }
        
    }

    [RelayCommand]
    async Task ShowRoster()
    {

        // Same ordering as live scoring: weekly challenge wins over playoff challenge, and any
        // other league opens the standard lineup page.
        if (ViewingLeagueDetails.WeeklyChallengeLeague)
        {
            string pageRoute = "weeklychallengesetlineuppage";
            await Shell.Current.GoToAsync(pageRoute);
        }
        else if (ViewingLeagueDetails.PlayoffChallengeLeague)
        {
            string pageRoute = "playoffchallengesetlineuppage";
            await Shell.Current.GoToAsync(pageRoute);
        }
        else
        {
            string pageRoute = "setlineuppage";
            await Shell.Current.GoToAsync(pageRoute);
        }

    }

    [RelayCommand]
    async Task ShowLeague()
    {
        string pageRoute = "leaguemenupage";
        await Shell.Current.GoToAsync(pageRoute);
    }

    [RelayCommand]
    async Task OpenLeagueChatChannel(int chatChannelID)
    {
        // The channel ID travels to the channel page as a query parameter.
        string pageRoute = $"leaguechatchannelpage?ChatChannelID={chatChannelID}";
        await Shell.Current.GoToAsync(pageRoute);
    }

    [RelayCommand]
    async Task NewDirectMessage()
    {
        string pageRoute = "createdirectmessagechatchannelpage";
        await Shell.Current.GoToAsync(pageRoute);
    }

    async Task UpdateChatStatus()
    {
        // Returns at once while an earlier run has not finished.
        if(updatingChatStatus)
        {
            return;
        }

        updatingChatStatus = true;

        bool dmChannelUpdated = false;

        var sessVars = new ChatInputModel(SiteSettings.SessionID, SiteSettings.LTUID);

        // The server returns one entry per chat channel of the user, each carrying its last posted
        // message ID.
        var chatChannelStatesOnServer = (await calmedorWebService.GetLastPostedMessageForUsersChatChannels(sessVars)).ToList();

        foreach (var serverCCS in chatChannelStatesOnServer)
        {
            var localCCS = ChatChannelReadState.Find(x => x.ChatChannelID == serverCCS.ChatChannelID);
            // Channels with no local entry are skipped until the next full load. These are
            // channels added since the load, or channels that had no message at the time of the
            // load.
            if (localCCS != null)
            {
                // Any difference triggers a fetch, not only a higher ID.
                if (serverCCS.LastPostedChatChannelMessageID != localCCS.LastReadChatChannelMessageID)
                {
                    var messageInput = new ChatInputModel(SiteSettings.SessionID, SiteSettings.LTUID);
                    messageInput.ChatMessageID = serverCCS.LastPostedChatChannelMessageID;
                    var newMessage = await calmedorWebService.GetChatChannelMessage(messageInput);

                    if (serverCCS.LeagueChannel)
                    {
                        LeagueChatVMObject.LeagueChatChannel.LastPostedMessage = newMessage;
                        // Changing a nested property raises no notification by itself, so the
                        // change is announced for the whole object.
                        OnPropertyChanged(nameof(LeagueChatVMObject));
                    }
                    else
                    {
                        var dmCC = LeagueChatVMObject.DirectMessageChannels.FirstOrDefault(x => x.ChatChannelID == serverCCS.ChatChannelID);
                        if (dmCC != null)
                        {
                            dmCC.LastPostedMessage = newMessage;
                            dmChannelUpdated = true;
                            
                        }
                    }

                    // Recording the new ID means each new message triggers the fetch and the alert
                    // only once.
                    localCCS.LastReadChatChannelMessageID = serverCCS.LastPostedChatChannelMessageID;
                    ShowUnreadChatMessagesAlert = true;
                }
            }
            
        }

        
        if(dmChannelUpdated)
        {
            // Rebuilds the shown list from LeagueChatVMObject, in its order, keeping only channels
            // already shown. Bound rows then pick up the new LastPostedMessage, while hidden or
            // removed channels stay out.
            DirectMessageChannels.ReplaceRange(LeagueChatVMObject.DirectMessageChannels.FindAll(x => DirectMessageChannels.Contains(x)));
        }

        // Not reached when a call above throws; the timer callback's catch resets the flag in that
        // case.
        updatingChatStatus = false;
    }

    [RelayCommand]
    public async Task ChangeChannelNotificationsState(ChatChannel channel)
    {
        // The target channel's ID is sent together with the session and LTUID.
        var sessVars = new ChatInputModel(SiteSettings.SessionID, SiteSettings.LTUID);
        sessVars.ChatChannelID = channel.ChatChannelID;

        // The local flag changes only when the server reports success. If the call throws or
        // is refused, the toggle stays as it was.
        if(channel.ChannelMuted)
        {
            if ((await calmedorWebService.UnmuteChatChannelNotifications(sessVars)).Status)
                channel.ChannelMuted = false;
        }
        else
        {
            if ((await calmedorWebService.MuteChatChannelNotifications(sessVars)).Status)
                channel.ChannelMuted = true;
        }
    }

    [RelayCommand]
    public async Task HideChannel(ChatChannel channel)
    {
        string responseText = "Are you sure you want to hide this channel?\nThis action cannot be undone.";
        // The confirmation is shown on the page of the app's first window.
        bool userResp = await App.Current.Windows[0].Page.DisplayAlert("Hide Channel", responseText, "Yes", "Cancel");

        if (userResp)
        {
            var sessVars = new ChatInputModel(SiteSettings.SessionID, SiteSettings.LTUID);
            sessVars.ChatChannelID = channel.ChatChannelID;
            var apiResponse = await calmedorWebService.HideChatChannel(sessVars);

            if (apiResponse.Status)
            {
                // The channel is removed only from the shown list. LeagueChatVMObject and
                // ChatChannelReadState keep it until the next load, so the poll still tracks it.
                DirectMessageChannels.Remove(channel);
            }

        }
    }
}
