/*
 * Loads the signed-in user's activity feed from the web service each time the page appears and
 * puts it in a bindable collection. It then stores the highest feed event ID seen in SiteSettings
 * and resets the activity tab icon. Tapping a chat or trade item copies its league, team and LTUID
 * into SiteSettings before the Shell navigation starts.
 */
using System.Collections.Specialized;
using Syncfusion.Maui.ListView;
using CALMEDOR.Services;
using Microsoft.Maui.Controls;
using CALMEDOR.Communications;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace CALMEDOR.ViewModels;

[ObservableObject]
public partial class UserActivityPageViewModel(IFFPCWebService calmedorWebService) : BaseViewModel
{
    [ObservableProperty]
    bool isBusy;
    [ObservableProperty]
    UserActivityFeedVM userActivityFeedVMObject = new UserActivityFeedVM();

    [ObservableProperty]
    ObservableRangeCollection<UserActivityItem> activities = new ObservableRangeCollection<UserActivityItem>();

    [RelayCommand]
    async Task Appearing()
    {        
        await Refresh();
    }

    [RelayCommand]
    async Task ActivityTapped(Syncfusion.Maui.ListView.ItemTappedEventArgs e)
    {
        // Taps on anything other than a UserActivityItem are ignored.
        if (e.DataItem is not UserActivityItem item)
            return;

        int activitytype_id = item.ActivityTypeID;

        // Activity types other than 1 and 2 match no case, so the tap does nothing.
        switch (activitytype_id)
        {
            // Team chat - 1
            // Trade - 2

            case 1:
                {
                    SiteSettings.LTUID = item.LTUID;
                    SiteSettings.LeagueID = item.LeagueID;
                    SiteSettings.TeamID = item.UsersTeamID;
                    // The tapped item's chat channel ID is passed to the channel page as a query
                    // parameter.
                    string navigationRoute = $"//MyTeamsPage/leaguechatpage/leaguechatchannelpage?ChatChannelID={item.ChatChannelID.ToString()}";
                    await Shell.Current.GoToAsync(navigationRoute);
                    break;
                }
            case 2:
                {
                    SiteSettings.LTUID = item.LTUID;
                    SiteSettings.LeagueID = item.LeagueID;
                    SiteSettings.TeamID = item.UsersTeamID;
                    string navigationRoute = $"//MyTeamsPage/setlineuppage/tradeslandingpage";
                    await Shell.Current.GoToAsync(navigationRoute);
                    break;
                }
        }


       
    }

    async Task Refresh()
    {
        IsBusy = true;

        // Clearing first makes a repeat appearance replace the list rather than append to it.
        Activities.Clear();      

        UserActivityFeedVMObject = await calmedorWebService.GetUserActivityFeedVM(new ChatInputModel(SiteSettings.SessionID));

        Activities.AddRange(UserActivityFeedVMObject.UserActivities, NotifyCollectionChangedAction.Add);

        IsBusy = false;

        //Look through the list of returned activities and see if the ActivityFeedEventID is greater than the LatestActivityFeedEventIDViewed
        foreach (UserActivityItem item in Activities)
        {
            // Keeps the running maximum and never lowers it; stored 6 with feed IDs 5, 9, 7 ends
            // at 9.
            if (item.ActivityFeedEventID > SiteSettings.LatestActivityFeedEventIDViewed)
            {
                SiteSettings.LatestActivityFeedEventIDViewed = item.ActivityFeedEventID; 
            }
        }

        if (AppShell.mytabbar.Items.Count == 4)//We only want to mess with the icon if the Week Activity Page is active
        {
            // Index 2 is the only tab whose icon is reset; with any other item count no icon
            // changes.
            AppShell.mytabbar.Items[2].Icon = "icon_activity.png";//If they visit the Activity feed, then remove the ball indicator
        }

    }
}
