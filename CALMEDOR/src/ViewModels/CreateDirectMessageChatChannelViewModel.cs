/*
 * Lets the user pick league members and opens a direct-message chat channel with them. When the
 * page appears, the league's members are loaded from the web API, the signed-in user is dropped,
 * and the rest fill LeagueMembers. The view marks the chosen entries through each member's
 * AddToChannel flag. Creating the channel reads those flags and sends a colon-joined ID list with
 * the current user first; on success it navigates to the new channel's page. Session, team-link
 * and user IDs are read from static App fields, so these must be set before the page appears.
 */
namespace CALMEDOR.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Xamarin.Forms;
    using CALMEDOR.Shared.Models;
    using MvvmHelpers;
    using Xamarin.Essentials;
    using System.Net;
    using CALMEDOR.Services;
    using CALMEDOR.Views;
    using MvvmHelpers.Commands;

    public class CreateDirectMessageChatChannelViewModel : ViewModelBase
    {
        private string validationMessage;

        public bool NetworkConnectionFound
        {
            get => networkConnectionFound;
            set
            {
                _ = SetProperty(ref networkConnectionFound, value);
            }
        }

        public string ValidationMessage
        {
            get => validationMessage;
            set => SetProperty(ref validationMessage, value);
        }

        /// <summary>
        /// Bound list of selectable members; CreateChannel reads AddToChannel on whatever objects
        /// are in this list at the moment it runs.
        /// </summary>
        public ObservableRangeCollection<ChatLeagueMember> LeagueMembers { get; set; }

        public AsyncCommand PageAppearingCommand { get; }
        public AsyncCommand PageDisappearingCommand { get; }
        public AsyncCommand BackCommand { get; }
        public AsyncCommand CreateChannelCommand { get; }
        public AsyncCommand<object> SelectUserToIncludeInChannelCommand { get; }
        private bool networkConnectionFound = true;

        public CreateDirectMessageChatChannelViewModel()
        {
            // Set Title
            Title = "Create Direct Message Chat Channel";

            LeagueMembers = new ObservableRangeCollection<ChatLeagueMember>();

            PageAppearingCommand = new AsyncCommand(Appearing);
            PageDisappearingCommand = new AsyncCommand(Disappearing);
            BackCommand = new AsyncCommand(Back);
            CreateChannelCommand = new AsyncCommand(CreateChannel);
            SelectUserToIncludeInChannelCommand = new AsyncCommand<object>(SelectUserToIncludeInChannel);
        }

        private async Task Appearing()
        {
            await Refresh();
        }

        private async Task Disappearing()
        {
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
        }

        private async Task Back()
        {
            await Shell.Current.GoToAsync("..");
        }

        private async Task Refresh()
        {

            // Both the request and the member filter rely on App.sessionID, App.ltuid and
            // App.siteUserID being set for the current session and team.
            var leagueVM = await CALMEDORWebAPIService.GetCreateLeagueDirectMessageChannelVM(new ChatInputModel(App.sessionID, App.ltuid));
            var excludeCurUser = leagueVM.LeagueMembers.FindAll(u => u.SiteUserID != App.siteUserID); // Exclude the current user from the list
            LeagueMembers.ReplaceRange(excludeCurUser);
        }

        /// <summary>
        /// Clears any earlier message and accepts every input, so the empty-selection check in
        /// CreateChannel is the only gate before the API call.
        /// </summary>
        private bool IsValid()
        {
            ValidationMessage = string.Empty;
            return true;
        }

        private async Task CreateChannel()
        {
            if (!IsValid()) return;

            var mSiteUserIDList = string.Empty;

            // Copies to a List so FindAll can be used; only members marked AddToChannel are kept.
            var chatLeagueMembers = LeagueMembers.ToList().FindAll(x => x.AddToChannel);

            if (chatLeagueMembers.Count < 1)
            {
                await Application.Current.MainPage.DisplayAlert("Add Recipients", "Select at least one user to add to the direct message channel", "OK");
                return;
            }

            // Add each chat member users siteUserID to list

            // Add current users siteUserID to list first
            mSiteUserIDList += App.siteUserID.ToString() + ":";

            foreach (var user in chatLeagueMembers)
            {
                mSiteUserIDList += user.SiteUserID.ToString();
                mSiteUserIDList += ":";
            }
            // Drops the trailing colon. Example: current user 7 with members 12 and 30 gives "7:",
            // then "7:12:30:", then "7:12:30". The count check above guarantees at least one
            // member, so the string is never empty here.
            mSiteUserIDList = mSiteUserIDList.Remove(mSiteUserIDList.Length - 1);
            //Create chat channel
            var resultResponse = await CALMEDORWebAPIService.CreateLeagueDirectMessageChatChannel(new ChatInputModel(App.sessionID, App.ltuid) { ChatParticipantsSiteUserIDList = mSiteUserIDList });
            // Only result code 1 counts as success; any other code ends the command without
            // showing the user anything.
            if (resultResponse.ResultCode == 1)
            {
                // The new channel ID comes back in Data and is converted to int to build the route
                // query string; a non-numeric value would throw here.
                var newChatChannelID = Convert.ToInt32(resultResponse.Data);
                var pushModalUrl = $"{nameof(LeagueChatChannelPage)}?ChatChannelID={newChatChannelID}";
                await Shell.Current.GoToAsync(pushModalUrl);
            }
        }


        async Task SelectUserToIncludeInChannel(object leagueMember)
        {

            if (leagueMember != null)
            {
                try
                {
                    var chkBx = leagueMember as CheckedChangedEventArgs;
                    if (chkBx != null) return;

                    var chatChannelMember = leagueMember as ChatLeagueMember;
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Keeps networkConnectionFound in step with the device's internet access; Disappearing
        /// removes this handler.
        /// </summary>
        private void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            if (e.NetworkAccess == NetworkAccess.Internet)
            {
                // Connection to internet is available
                networkConnectionFound = true;
            }
            else
            {
                // Connection to internet is not available
                networkConnectionFound = false;
            }
        }

    }
}
