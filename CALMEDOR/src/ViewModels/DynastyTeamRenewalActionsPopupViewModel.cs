/*
 * Popup view model that lets a dynasty team owner orphan or unorphan the team and request an
 * extension of its renewal deadline. Each command asks for confirmation in an alert on the first
 * window's page. It then sends a DynastyRenewalsInputModel built from SiteSettings.SessionID and
 * TeamInfo to the injected web service. When the ResultCode is 1, it updates the same TeamInfo
 * object in place and sets TeamStateChanged. TeamInfo and
 * DynastyRenewalDeadlineDateTimeAfterExtension are never assigned in this class, so the caller
 * sets them before the commands run.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using Humanizer;
using Mopups.Services;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;

namespace CALMEDOR.ViewModels
{
    public partial class DynastyTeamRenewalActionsPopupViewModel : ObservableObject
    {
        private readonly IFFPCWebService calmedorWebService;

        /// <summary>
        /// The commands change fields on this object and never replace it.
        /// </summary>
        [ObservableProperty]
        [NotNull] private DynastyTeamRenewalInfo teamInfo;
        /// <summary>
        /// Set to true after every server-confirmed change and never set back to false here, so it
        /// stays true once anything has changed.
        /// </summary>
        [ObservableProperty] private bool teamStateChanged;
        /// <summary>
        /// Plain public field, not observable. It only supplies the date shown in the extension
        /// confirmation text; the stored deadline comes from the server response instead.
        /// </summary>
        public DateTime DynastyRenewalDeadlineDateTimeAfterExtension;

        public DynastyTeamRenewalActionsPopupViewModel(IFFPCWebService calmedorWebService)
        {
            this.calmedorWebService = calmedorWebService;
        }

        [RelayCommand]
        async Task Close()
        {
            // Removes the topmost popup from the Mopups stack.
            await MopupService.Instance.PopAsync();
        }

        [RelayCommand]
        async Task OrphanUnorphan()
        {
            // A DynastyTeamForSaleID of 0 means there is no sale listing yet. Any other value is
            // the listing id and sends control to the unorphan branch.
            if (TeamInfo.DynastyTeamForSaleID == 0) //orphan is not yet open, open it
            {
                string title = "Orphan Team";
                string message = "Thank you for orphaning your team. CALMEDOR will now take over ownership and we are responsible for finding a new owner. " +
                    "ALL prior deposits (initial and future 1st, if applicable) will be forfeited. Do you still want to orphan your team?";
                string[] buttons = { "Confirm", "Cancel" };
                // With two buttons, DisplayAlert returns true only when "Confirm" is tapped; on
                // Cancel nothing is sent.
                bool result = await Application.Current.Windows[0].Page.DisplayAlert(title, message, buttons[0], buttons[1]);
                if (result)
                {
                    DynastyRenewalsInputModel renewalsInputModel = new DynastyRenewalsInputModel(SiteSettings.SessionID);
                    renewalsInputModel.LeagueID = TeamInfo.LeagueID;
                    renewalsInputModel.TeamID = TeamInfo.TeamID;
                    // The team's entry fee is sent as the sale price.
                    renewalsInputModel.SalePrice = TeamInfo.EntryFee;

                    ResponseModel responseModel = await calmedorWebService.OrphanDynastyTeam(renewalsInputModel);
                    // Any ResultCode other than 1 ends the command with no alert shown.
                    if (responseModel.ResultCode == 1)
                    {
                        // The string form of Data is parsed as the new listing id, and a
                        // non-numeric value throws FormatException. A zero means the server did
                        // not create the listing.
                        int dynastyTeamForSaleID= Int32.Parse(responseModel.Data.ToString());
                        if (dynastyTeamForSaleID != 0)
                        {
                            // Storing the listing id makes the next OrphanUnorphan call take the
                            // unorphan branch.
                            TeamInfo.DynastyTeamForSaleID = dynastyTeamForSaleID;
                            TeamInfo.ListedForSale = true;
                            TeamStateChanged = true;
                        }
                        else 
                        {
                            string title1 = "Orphan Team";
                            string message1 = "Team could not be orphaned. Please contact CALMEDOR support";
                            string button = "OK";
                            await Application.Current.Windows[0].Page.DisplayAlert(title1, message1, button);
                        }
                    }
                }
            }
            else //team is already open for sale, so unorphan it
            {
                string title = "Unorphan Team";
                string message = "Are you sure you want to unorphan your team?";
                string[] buttons = { "Confirm", "Cancel" };
                bool result = await Application.Current.Windows[0].Page.DisplayAlert(title, message, buttons[0], buttons[1]);
                if (result)
                {
                    DynastyRenewalsInputModel renewalsInputModel = new DynastyRenewalsInputModel(SiteSettings.SessionID);
                    // The request is identified only by the listing id; league and team ids are
                    // not sent.
                    renewalsInputModel.DynastyTeamForSaleID = TeamInfo.DynastyTeamForSaleID;

                    ResponseModel responseModel = await calmedorWebService.UnorphanDynastyTeam(renewalsInputModel);
                    if (responseModel.ResultCode == 1)
                    {
                        int result1 = Int32.Parse(responseModel.Data.ToString());
                        // A parsed value of 1 means success. Any other integer means the team can
                        // no longer be unorphaned.
                        if (result1 == 1)
                        {
                            // Resetting the id to 0 sends the next OrphanUnorphan call back to the
                            // orphan branch.
                            TeamInfo.DynastyTeamForSaleID = 0;
                            TeamInfo.ListedForSale = false;
                            TeamStateChanged = true;
                        }
                        else
                        {
                            string title1 = "Unorphan Team";
                            string message1 = "You can no longer unorphan this team. Please contact CALMEDOR support";
                            string button = "OK";
                            await Application.Current.Windows[0].Page.DisplayAlert(title1, message1, button);
                        }
                    }
                }
            }
        }

        [RelayCommand]
        async Task RequestRenewalExtension()
        {
            // Month name plus an ordinalized day, using the current culture. For example, March 3
            // becomes "March 3rd" and March 22 becomes "March 22nd".
            string NewDynastyRenewalDeadlineDateOrdinalized = $"{DynastyRenewalDeadlineDateTimeAfterExtension:MMMM} " + DynastyRenewalDeadlineDateTimeAfterExtension.Day.Ordinalize();
            string title = "Renewal Extension";
            string message = "Thank you for requesting an extension to your team renewal. " +
                "Your request will extend the renewal deadline to " + NewDynastyRenewalDeadlineDateOrdinalized + ". Please confirm?";
            string[] buttons = { "Confirm", "Cancel" };
            bool result = await Application.Current.Windows[0].Page.DisplayAlert(title, message, buttons[0], buttons[1]);
            if (result)
            {
                DynastyRenewalsInputModel renewalsInputModel = new DynastyRenewalsInputModel(SiteSettings.SessionID);
                renewalsInputModel.LeagueID = TeamInfo.LeagueID;
                renewalsInputModel.TeamID = TeamInfo.TeamID;

                ResponseModel responseModel = await calmedorWebService.RequestRenewalExtensionForDynastyTeam(renewalsInputModel);
                if (responseModel.ResultCode == 1)
                {
                    // Data is cast to JsonElement and deserialized again. The new deadline is
                    // taken from the response, not from
                    // DynastyRenewalDeadlineDateTimeAfterExtension.
                    DynastyTeamRenewalExtensionRequest request = JsonSerializer.Deserialize<DynastyTeamRenewalExtensionRequest>((JsonElement)responseModel.Data);
                    TeamInfo.RenewalExtensionRequested = true;
                    TeamInfo.RenewalDeadlineDate = request.NewRenewalDeadlineDate;
                    TeamStateChanged = true;
                    string title1 = "Renewal Extension";
                    string message1 = "Renewal extension successful";
                    string button = "OK";
                    await Application.Current.Windows[0].Page.DisplayAlert(title1, message1, button);
                }
                else
                {
                    // Unlike the orphan and unorphan paths, a failed ResultCode here shows an
                    // alert to the user.
                    string title1 = "Renewal Extension";
                    string message1 = "Renewal deadline could not be extended. Please contact CALMEDOR support";
                    string button = "OK";
                    await Application.Current.Windows[0].Page.DisplayAlert(title1, message1, button);
                }

            }
        }
    }
}
