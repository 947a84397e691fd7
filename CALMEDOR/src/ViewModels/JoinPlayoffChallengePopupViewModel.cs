/*
 * Holds the bindable state for a popup where the user picks how many teams to buy in each of two
 * price tiers of a playoff challenge. Each tier has a list of Lookup options, a selected Lookup, a
 * label and a flag deciding whether that tier is displayed. ValidationMessage and
 * ShowValidationMessage are separate properties, each set on its own. Close records the
 * "cancelled" action and removes the topmost popup through MopupService with animation.
 */
using CALMEDOR.Services;
using CALMEDOR.Communications;
using System;
using System.Linq;
using System.Threading.Tasks;
using MvvmHelpers;
using MvvmHelpers.Commands;
using Mopups.Services;

namespace CALMEDOR.ViewModels
{
    public class JoinPlayoffChallengePopupViewModel : MvvmHelpers.BaseViewModel
    {
        /// <summary>
        /// A public field backing the property of the same name. Assigning the field directly skips
        /// the change notification that the property setter raises.
        /// </summary>
        public PlayoffChallengeJoinContestsVM playoffChallengeJoinContestsVMObject;

        public PlayoffChallengeJoinContestsVM PlayoffChallengeJoinContestsVMObject
        {
            get { return playoffChallengeJoinContestsVMObject; }
            set { SetProperty(ref playoffChallengeJoinContestsVMObject, value); }
        }


        private Lookup numberOf200DollarTeamsToPurchase;
        private Lookup numberOf35DollarTeamsToPurchase;
        /// <summary>
        /// Option lists for the two tier pickers. The user's choice from each list is held in the
        /// matching NumberOf...TeamsToPurchase property.
        /// </summary>
        public ObservableRangeCollection<Lookup> NumberOf200DollarTeamsToPurchaseOptions { get; set; }
        public ObservableRangeCollection<Lookup> NumberOf35DollarTeamsToPurchaseOptions { get; set; }


        /// <summary>
        /// Starts as "cancelled", so code that reads PopupAction after the popup closes sees that
        /// value unless something assigns another one.
        /// </summary>
        private string popupAction = "cancelled";
        public string PopupAction
        {
            get { return popupAction; }
            set { SetProperty(ref popupAction, value); }
        }

        private string howMany200DollarTeamsToPurchaseLabel = string.Empty;
        public string HowMany200DollarTeamsToPurchaseLabel
        {
            get { return howMany200DollarTeamsToPurchaseLabel; }
            set { SetProperty(ref howMany200DollarTeamsToPurchaseLabel, value); }
        }

        private string howMany35DollarTeamsToPurchaseLabel = string.Empty;
        public string HowMany35DollarTeamsToPurchaseLabel
        {
            get { return howMany35DollarTeamsToPurchaseLabel; }
            set { SetProperty(ref howMany35DollarTeamsToPurchaseLabel, value); }
        }

        private bool display200DollarTeamsForSaleOption = false;
        public bool Display200DollarTeamsForSaleOption
        {
            get { return display200DollarTeamsForSaleOption; }
            set { SetProperty(ref display200DollarTeamsForSaleOption, value); }
        }

        private bool display35DollarTeamsForSaleOption = false;
        public bool Display35DollarTeamsForSaleOption
        {
            get { return display35DollarTeamsForSaleOption; }
            set { SetProperty(ref display35DollarTeamsForSaleOption, value); }
        }

        private string validationMessage = string.Empty;
        public string ValidationMessage
        {
            get { return validationMessage; }
            set { SetProperty(ref validationMessage, value); }
        }

        /// <summary>
        /// Unlike ShowValidationMessage in the join-league view model, this flag is not derived
        /// from ValidationMessage. Both must be set for a message to appear or disappear.
        /// </summary>
        private bool showValidationMessage = false;
        public bool ShowValidationMessage
        {
            get { return showValidationMessage; }
            set { SetProperty(ref showValidationMessage, value); }
        }

        public Lookup NumberOf200DollarTeamsToPurchase
        {
            get { return numberOf200DollarTeamsToPurchase; }
            set { SetProperty(ref numberOf200DollarTeamsToPurchase, value); }
        }
        public Lookup NumberOf35DollarTeamsToPurchase
        {
            get { return numberOf35DollarTeamsToPurchase; }
            set { SetProperty(ref numberOf35DollarTeamsToPurchase, value); }
        }

        public AsyncCommand PageAppearingCommand { get; }
        public AsyncCommand PageDisappearingCommand { get; }
        public AsyncCommand CloseCommand { get; }
        public AsyncCommand JoinCommand { get; }


        public JoinPlayoffChallengePopupViewModel()
        {
            Title = "Join Playoff Challenge Contest";
            NumberOf200DollarTeamsToPurchaseOptions = new ObservableRangeCollection<Lookup>();
            NumberOf35DollarTeamsToPurchaseOptions = new ObservableRangeCollection<Lookup>();

            PageAppearingCommand = new AsyncCommand(Appearing);
            PageDisappearingCommand = new AsyncCommand(Disappearing);

            CloseCommand = new AsyncCommand(Close);
            JoinCommand = new AsyncCommand(Join);
        }

        private async Task Appearing()
        {
        }
        private async Task Disappearing()
        {

        }

        private async Task Close()
        {
            PopupAction = "cancelled";
            // PopupAction is assigned before popping, so it already reads "cancelled" by the time
            // the popup is removed.
            await MopupService.Instance.PopAsync(true);
        }

        private async Task Join()
        {
        }
    }
}
