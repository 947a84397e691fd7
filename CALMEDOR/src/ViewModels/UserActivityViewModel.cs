/*
 * Shows the user's activity feed and routes a tapped item into the matching league screen.
 * Appearing records connectivity, subscribes to connectivity changes and calls Refresh. Refresh
 * replaces Activities from the web API, raises App.latestActivityFeedEventIDViewed to the newest
 * event seen, restores the activity tab icon and, on iOS, clears the app icon badge. Tapping a
 * chat or trade item sets the app-wide league, league-team and team IDs before navigating.
 */
using CALMEDOR.Services;
using CALMEDOR.Shared.Models;
using MvvmHelpers.Commands;
using Syncfusion.ListView.XForms;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace CALMEDOR.ViewModels
{
    public class UserActivityViewModel : ViewModelBase
    {
        #region Private Members

        private bool networkConnectionFound = true;
        private UserActivityFeedVM userActivityFeedVMObject;

        #endregion Private Members

        #region Public Properties

        public bool NetworkConnectionFound { get => networkConnectionFound; set { SetProperty(ref networkConnectionFound, value); OnPropertyChanged("NetworkConnectionNotFound"); } }
        public bool NetworkConnectionNotFound { get => !networkConnectionFound; }

        public UserActivityFeedVM UserActivityFeedVMObject { get => userActivityFeedVMObject; set => SetProperty(ref userActivityFeedVMObject, value); }

        public MvvmHelpers.ObservableRangeCollection<UserActivityItem> Activities { get; set; }

        #endregion Public Properties

        #region Commands

        public AsyncCommand PageAppearingCommand { get; }
        public AsyncCommand PageDisappearingCommand { get; }
        public AsyncCommand<ItemTappedEventArgs> ActivityTappedCommand { get; }

        #endregion Commands

        #region Constructor

        public UserActivityViewModel()
        {
            this.Title = "User Activity";

            Activities = new MvvmHelpers.ObservableRangeCollection<UserActivityItem>();

            PageAppearingCommand = new AsyncCommand(Appearing);
            PageDisappearingCommand = new AsyncCommand(Disappearing);
            ActivityTappedCommand = new AsyncCommand<ItemTappedEventArgs>(ActivityTapped);

        }

        #endregion Constructor

        #region Private Methods

        private async Task Appearing()
        {
            // Sets the property rather than the field, so bindings to NetworkConnectionNotFound
            // are notified too.
            NetworkConnectionFound = Xamarin.Essentials.Connectivity.NetworkAccess == Xamarin.Essentials.NetworkAccess.Internet ? true : false;

            Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;

            await Refresh();
        }

        private async Task Disappearing()
        {
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
        }

        /// <summary>
        /// Ignored offline or when the tapped data is not a UserActivityItem. Only type 1 (chat)
        /// and type 2 (trade) navigate; any other type does nothing.
        /// </summary>
        private async Task ActivityTapped(ItemTappedEventArgs e)
        {
            if (!networkConnectionFound)
                return;

            var tappedActivity = e.ItemData as UserActivityItem;


            if (tappedActivity == null)
                return;

            switch (tappedActivity.ActivityTypeID)
            {
                case 1: // League chat
                    // The route below passes only the chat channel ID, so the league and team
                    // context is set in these App fields first.
                    App.ltuid = tappedActivity.LTUID;
                    App.leagueID = tappedActivity.LeagueID;
                    App.teamID = tappedActivity.UsersTeamID;
                    await Shell.Current.GoToAsync($"//MyTeamsPage/LeagueChatPage/LeagueChatChannelPage?ChatChannelID=" + tappedActivity.ChatChannelID);
                    break;
                case 2: // Trade
                    App.ltuid = tappedActivity.LTUID;
                    App.leagueID = tappedActivity.LeagueID;
                    App.teamID = tappedActivity.UsersTeamID;
                    // Same App context as the chat case, then navigates to the trades landing page
                    // under the lineup page.
                    await Shell.Current.GoToAsync($"//MyTeamsPage/SetLineupPage/TradesLandingPage");
                    break;

            }
        }

        private void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            if (e.NetworkAccess == NetworkAccess.Internet)
                this.NetworkConnectionFound = true;
            else
                this.NetworkConnectionFound = false;
        }

        /// <summary>
        /// Returns without change when offline. Otherwise it clears the list, loads the feed and
        /// appends its items. After clearing IsBusy it marks the feed as read, resets the third
        /// tab's icon when the tab bar has four items, and on iOS sets the app icon badge to 0.
        /// </summary>
        private async Task Refresh()
        {
            if (!networkConnectionFound)
                return;

            IsBusy = true;
            Activities?.Clear();

            // Get Activity events for this user
            UserActivityFeedVMObject = await CALMEDORWebAPIService.GetUserActivityFeedVM(new ChatInputModel(App.sessionID));
            Activities.AddRange(UserActivityFeedVMObject.UserActivities);

            IsBusy = false;

            // Keeps the highest event ID seen, so the value only ever rises. For example, a stored
            // 10 with items 8 and 12 becomes 12, while items 3 and 7 leave it at 10.
            foreach (var item in Activities)
            {
                if (item.ActivityFeedEventID > App.latestActivityFeedEventIDViewed)
                    App.latestActivityFeedEventIDViewed = item.ActivityFeedEventID;
            }

            // Remove mark for unread items
            
            if (AppShell.mytabbar.Items.Count == 4)
                AppShell.mytabbar.Items[2].Icon = "icon_activity.png";

            
            
            // clear the app icon badge
            if (Device.RuntimePlatform == "iOS")
                DependencyService.Get<IAppIconServices>().SetBadgeCount(0);


        }

        #endregion Private Methods
    }
}
