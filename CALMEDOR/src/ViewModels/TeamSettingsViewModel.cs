/*
 * Loads and edits the current team's settings. Appearing records network state, subscribes to
 * connectivity changes and fetches a TeamSettingsVM for the session, league and team held in
 * static App fields; a failure shows an alert, and the view is logged to analytics. Saving
 * validates the team name and both co-manager pairs, copies the edited fields into an input model
 * and reports the server's reply in an alert, keeping failure text in ValidationMessage. Changing
 * the logo picks a photo, uploads it, records the returned filename on the server and reloads the
 * settings.
 */
using CALMEDOR.Services;
using CALMEDOR.Shared.Models;
using CALMEDOR.Views;
using MvvmHelpers;
using MvvmHelpers.Commands;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Plugin.GoogleAnalytics;
using Xamarin.CommunityToolkit.Extensions;

namespace CALMEDOR.ViewModels
{
    public class TeamSettingsViewModel : ViewModelBase
    {
        private bool networkConnectionFound = true;

        public bool NetworkConnectionFound
        {
            get => networkConnectionFound;
            set
            {
                SetProperty(ref networkConnectionFound, value);
                // NetworkConnectionNotFound is derived from the same field, so its change is
                // raised here too.
                OnPropertyChanged(nameof(NetworkConnectionNotFound));
            }
        }

        public bool NetworkConnectionNotFound
        {
            get => !networkConnectionFound;
        }

        private TeamSettingsVM teamSettingsVMInstance;
        public TeamSettingsVM TeamSettingsVMInstance
        {
            get => teamSettingsVMInstance;
            set => SetProperty(ref teamSettingsVMInstance, value);
        }

        private string newTeamLogo;

        public string NewTeamLogo
        {
            get => newTeamLogo;
            set => SetProperty(ref newTeamLogo, value);
        }

        private string validationMessage;
        public string ValidationMessage
        {
            get
            {
                return validationMessage;
            }
            set
            {
                SetProperty(ref validationMessage, value);
                // ShowValidationMessage derives from this value, so it is raised as well; any
                // non-empty message makes it true.
                OnPropertyChanged(nameof(ShowValidationMessage));
            }
        }

        public bool ShowValidationMessage
        {
            get => !string.IsNullOrEmpty(ValidationMessage);
        }

        public AsyncCommand PageAppearingCommand { get; }
        public AsyncCommand CloseCommand { get; }
        public AsyncCommand SaveTeamSettingsCommand { get; }
        public AsyncCommand UpdateTeamLogoCommand { get; }

        public TeamSettingsViewModel()
        {
            Title = "Team Settings";
            PageAppearingCommand = new AsyncCommand(Appearing);
            CloseCommand = new AsyncCommand(Close);
            SaveTeamSettingsCommand = new AsyncCommand(SaveTeamSettings);
            UpdateTeamLogoCommand = new AsyncCommand(UpdateTeamLogo);
        }

        private async Task Appearing()
        {
            try
            {
                NetworkConnectionFound = Connectivity.NetworkAccess == NetworkAccess.Internet;
                Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;
                await Refresh();
            }
            catch (Exception ex)
            {
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Operation Failed", ex.Message, "OK");
            }

            // Runs after the try/catch, so the view is logged whether the load succeeded or
            // failed.
            GoogleAnalytics.Current.Tracker.SendView("Mobile - Team Settings");
        }

        private async Task Refresh()
        {
            // While offline the previously loaded TeamSettingsVMInstance is kept as it is.
            if (!networkConnectionFound)
                return;

            TeamSettingsVMInstance = await CALMEDORWebAPIService.GetTeamSettings(new TeamSettingsInputModel(App.sessionID, App.leagueID, App.teamID));
        }

        private async Task SaveTeamSettings()
        {
            // Nothing is sent before settings have loaded; IsValid also sets ValidationMessage so
            // the page can show why a save stopped.
            if (TeamSettingsVMInstance == null || !IsValid())
                return;

            var teamSettingsInput = new TeamSettingsInputModel(App.sessionID, App.leagueID, App.teamID);
            teamSettingsInput.TeamName = TeamSettingsVMInstance.TeamName;
            teamSettingsInput.HideEmail = TeamSettingsVMInstance.HideEmail;

            // logic to enable / disable the co-manager
            if (!String.IsNullOrEmpty(TeamSettingsVMInstance.CoManagerName) || !String.IsNullOrEmpty(TeamSettingsVMInstance.CoManagerEmailAddress))
            {
                teamSettingsInput.CoManager = true;
            }
            else
            {
                teamSettingsInput.CoManager = false;
            }
            teamSettingsInput.CoManagerName = TeamSettingsVMInstance.CoManagerName;
            teamSettingsInput.CoManagerEmailAddress = TeamSettingsVMInstance.CoManagerEmailAddress;

            // logic to enable / disable the second co-manager
            if (!String.IsNullOrEmpty(TeamSettingsVMInstance.SecondCoManagerName) || !String.IsNullOrEmpty(TeamSettingsVMInstance.SecondCoManagerEmailAddress))
            {
                teamSettingsInput.SecondCoManager = true;
            }
            else
            {
                teamSettingsInput.SecondCoManager = false;
            }
            teamSettingsInput.SecondCoManagerName = TeamSettingsVMInstance.SecondCoManagerName;
            teamSettingsInput.SecondCoManagerEmailAddress = TeamSettingsVMInstance.SecondCoManagerEmailAddress;

            teamSettingsInput.NotifyTrade = TeamSettingsVMInstance.NotifyTrade;
            teamSettingsInput.NotifyTradeBlock = TeamSettingsVMInstance.NotifyTradeBlock;
            teamSettingsInput.NotifyMessages = TeamSettingsVMInstance.NotifyMessages;
            teamSettingsInput.DisableSlowDraftPickEmails = TeamSettingsVMInstance.DisableSlowDraftPickEmails;
            teamSettingsInput.DisableAllChatNotifications = TeamSettingsVMInstance.DisableAllChatNotifications;

            var updateResponse = await CALMEDORWebAPIService.UpdateTeamSettings2022(teamSettingsInput);

            if (updateResponse.Status)
            {
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("TeamSettings Updated", updateResponse.Message, "OK");
            }
            else
            {
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Operation Failed", updateResponse.Message, "OK");

                // Only failures leave text on the page; after a success ValidationMessage stays
                // empty, as IsValid cleared it.
                ValidationMessage = updateResponse.Message;
            }
        }

        private async Task UpdateTeamLogo()
        {
            var image = await MediaPicker.PickPhotoAsync();

            // A null result means the picker was cancelled, so nothing is uploaded.
            if (image == null)
                return;

            var uploadAttempt = await CALMEDORWebAPIService.UploadTeamLogo(image);
            if (uploadAttempt.Status)
            {
                // save uploaded reference
                var responseFilename = uploadAttempt.Data.ToString();
                // On success the upload reply's Data holds the stored filename, which is passed to
                // SetTeamLogoPictureFilename with the session id and App.ltuid; Refresh then
                // reloads the settings.
                await CALMEDORWebAPIService.SetTeamLogoPictureFilename(new TeamSettingsInputModel(App.sessionID, App.ltuid, responseFilename));

                // redisplay info
                await Refresh();
            }
            else
            {
                var errMsg = uploadAttempt.Message;
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Upload failed", errMsg, "OK");
            }
        }

        /// <summary>
        /// Checks run in order (team name, co-manager, second co-manager) and return at the first
        /// failure, so only one message shows at a time.
        /// </summary>
        private bool IsValid()
        {
            bool valid = true;

            // clear validation message
            ValidationMessage = string.Empty;

            // Whitespace-only names fail here, while the co-manager checks below use
            // IsNullOrEmpty, so a lone space there counts as filled in.
            if (string.IsNullOrWhiteSpace(TeamSettingsVMInstance.TeamName))
            {
                ValidationMessage = "Team Name is required.";
                return false;
            }

            // && binds tighter than ||, so this is true exactly when one of name and email is set
            // and the other is empty; e.g. a name with an empty email fails, while both empty
            // passes.
            if (!String.IsNullOrEmpty(TeamSettingsVMInstance.CoManagerName) && String.IsNullOrEmpty(TeamSettingsVMInstance.CoManagerEmailAddress) ||
                (String.IsNullOrEmpty(TeamSettingsVMInstance.CoManagerName) && !String.IsNullOrEmpty(TeamSettingsVMInstance.CoManagerEmailAddress)))
            {
                ValidationMessage = "You must set both the name and email to when setting a co-Manager. Leave both blank to delete the co-manager.";
                return false;
            }

            if (!String.IsNullOrEmpty(TeamSettingsVMInstance.SecondCoManagerName) && String.IsNullOrEmpty(TeamSettingsVMInstance.SecondCoManagerEmailAddress) ||
                (String.IsNullOrEmpty(TeamSettingsVMInstance.SecondCoManagerName) && !String.IsNullOrEmpty(TeamSettingsVMInstance.SecondCoManagerEmailAddress)))
            {
                ValidationMessage = "You must set both the name and email to when setting a second co-Manager. Leave both blank to delete the second co-manager.";
                return false;
            }

            return valid;
        }

        private async Task Close()
        {
            var route = "..";
            // ".." goes back one page in the Shell navigation stack.
            await Shell.Current.GoToAsync(route);
        }

        private async Task Disappearing()
        {
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
        }

        /// <summary>
        /// Only updates the connection flags; Refresh is not rerun when Internet access returns.
        /// </summary>
        private void Connectivity_ConnectivityChanged(System.Object sender, Xamarin.Essentials.ConnectivityChangedEventArgs e)
        {
            if (e.NetworkAccess == NetworkAccess.Internet)
            {
                NetworkConnectionFound = true;
            }
            else
            {
                NetworkConnectionFound = false;
            }
        }
    }
}
