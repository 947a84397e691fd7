/*
 * Lets the signed-in user pick league members and open a direct-message chat channel with them.
 * Each time the page appears, the member list is fetched from the web service using the session
 * and league-team IDs, the current user is dropped from it, and the bound collection is replaced.
 * Picked members carry an AddToChannel flag. Creating the channel joins the current user's ID and
 * the flagged members' IDs into one colon-separated string, sends it, and on success navigates to
 * the new channel's page.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.Services;

namespace CALMEDOR.ViewModels
{
    [ObservableObject]
    public partial class CreateDirectMessageChatChannelPageViewModel : BaseViewModel
    {

        #region Fields
        /// <summary>
        /// Web service used both to load the member list and to create the channel.
        /// </summary>
        private readonly IFFPCWebService _calmedorWebService;
        #endregion

        #region Properties
        [ObservableProperty]
        private ObservableRangeCollection<ChatLeagueMember> leagueMembers = new ObservableRangeCollection<ChatLeagueMember>();

        [ObservableProperty]
        bool isBusy;

        [ObservableProperty]
        private string validationMessage;

        #endregion

        #region Constructor(s)
        public CreateDirectMessageChatChannelPageViewModel(IFFPCWebService calmedorWebService)
        {
            _calmedorWebService = calmedorWebService;
        }
        #endregion

        #region RelayCommands
        [RelayCommand]
        async Task Appearing()
        {
            await Refresh();
        }

        [RelayCommand]
        async Task Back()
        {
            // ".." pops back to the previous page in the Shell navigation stack.
            await Shell.Current.GoToAsync("..");
        }
        #endregion

        private async Task Refresh()
        {
            var chatInputModel = new ChatInputModel(SiteSettings.SessionID, SiteSettings.LTUID);
            var result = await _calmedorWebService.GetCreateLeagueDirectMessageChannelVM(chatInputModel);

            // The current user is left out because CreateChannel always puts them first in the
            // participant list, and clearing before adding keeps repeated appearances from
            // duplicating members.
            var filteredLeagueMembers = result.LeagueMembers.FindAll(u => u.SiteUserID != SiteSettings.SiteUserID);
            LeagueMembers.Clear();
            LeagueMembers.AddRange(filteredLeagueMembers);
        }

        private bool IsValid()
        {
            ValidationMessage = string.Empty;

            return true;
        }

        [RelayCommand]
        async Task CreateChannel()
        {
            if (!IsValid())
                return;

            string chatParticipantsSiteUserIDList = string.Empty;

            var selectedLeagueMembers = LeagueMembers.ToList().FindAll(x => x.AddToChannel == true);

            // With no member flagged, the user is asked to pick someone and no request is sent.
            if (selectedLeagueMembers.Count < 1)
            {
                await Application.Current.Windows[0].Page.DisplayAlert("Add Recipients", "Select at least one user to add to the direct message channel", "OK");
                return;
            }

            // Example: current user 5 with members 12 and 40 flagged builds "5:12:40:", and
            // trimming the final colon leaves "5:12:40".
            chatParticipantsSiteUserIDList += SiteSettings.SiteUserID.ToString() + ":";

            foreach(var selectedLeagueMember in selectedLeagueMembers)
            {
                chatParticipantsSiteUserIDList += selectedLeagueMember.SiteUserID.ToString();
                chatParticipantsSiteUserIDList += ":";
            }
            //  remove the last colon at the end of the string
            chatParticipantsSiteUserIDList = chatParticipantsSiteUserIDList.Remove(chatParticipantsSiteUserIDList.Length - 1);

            var chatInputModel = new ChatInputModel(SiteSettings.SessionID, SiteSettings.LTUID);
            chatInputModel.ChatParticipantsSiteUserIDList = chatParticipantsSiteUserIDList;
            var responseModel = await _calmedorWebService.CreateLeagueDirectMessageChatChannel(chatInputModel);

            // Only result code 1 moves on, and any other code leaves the user on this page with no
            // message; the new channel ID is read from Data and passed as a query parameter.
            if(responseModel.ResultCode == 1)
            {
                int chatChannelID = Utilities.GetIntValueFromJsonKindObjectValue(responseModel.Data);

                string url = $"leaguechatchannelpage?ChatChannelID={chatChannelID}";
                await Shell.Current.GoToAsync(url);
            }
        }

        #region Command Execution
        [RelayCommand]
        async Task SelectUserToIncludeInChannel(object leagueMember)
        {
            var isSwitchMember = (leagueMember is CheckedChangedEventArgs);
            try
            {
                var lMember = leagueMember as ChatLeagueMember;

                if (isSwitchMember) lMember.AddToChannel = !lMember.AddToChannel;
            }
            catch(Exception ex)
            {

            }
        }
        #endregion
    }
}
