/*
 * Fills the popup with one user's team data. It sets the binding context to the view model and
 * stores the team record. When the record is present, it pushes the record's name, availability
 * styles, image and balance into named controls, queuing each update to the main thread.
 */
using CALMEDOR.Shared.Enums;
using CALMEDOR.Shared.Models;
using Xamarin.CommunityToolkit;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GlobalBidGroupPlayerRosteredPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        public CreateGlobalBidGroupVM_UsersTeam GlobalBidGroupPlayerRosteredForUsersTeam { get; set; }

        public void LoadGlobalBidGroupPlayerRosteredData(CreateGlobalBidGroupVM createGlobalBidGroupVM, CreateGlobalBidGroupVM_UsersTeam globalBidGroupPlayerRosteredForUsersTeam)
        {
            BindingContext = createGlobalBidGroupVM;

            GlobalBidGroupPlayerRosteredForUsersTeam = globalBidGroupPlayerRosteredForUsersTeam;

            // The binding context is set even when no team is given, but the controls then keep
            // whatever they showed before.
            if (GlobalBidGroupPlayerRosteredForUsersTeam == null)
                return;

            // Each queued lambda reads the property when it runs, so a reassignment before then
            // changes what is shown.
            Device.BeginInvokeOnMainThread(() => LeagueTeamOwnerNameEntry.Text = GlobalBidGroupPlayerRosteredForUsersTeam.LeagueAndTeamName);

            Device.BeginInvokeOnMainThread(() => CheckPlayerAvailabilityFrame.Style = GlobalBidGroupPlayerRosteredForUsersTeam.LeaguePlayerAvailabilityFrameStyle);
            Device.BeginInvokeOnMainThread(() => CheckPlayerAvailabilityLabel.Style = GlobalBidGroupPlayerRosteredForUsersTeam.LeaguePlayerAvailabilityLabelStyle);
            Device.BeginInvokeOnMainThread(() => CheckPlayerAvailabilityImage.Source = GlobalBidGroupPlayerRosteredForUsersTeam.LeaguePlayerAvailabilityImageSourceFilename);

            // The balance entry takes the availability label style, so it matches the availability
            // label.
            Device.BeginInvokeOnMainThread(() => FAABBalanceEntry.Style = GlobalBidGroupPlayerRosteredForUsersTeam.LeaguePlayerAvailabilityLabelStyle);

            // A balance of 25 is shown as "$ 25".
            Device.BeginInvokeOnMainThread(() => FAABBalanceEntry.Text = "$ " + GlobalBidGroupPlayerRosteredForUsersTeam.FAABBalance);
        }
    }
}
