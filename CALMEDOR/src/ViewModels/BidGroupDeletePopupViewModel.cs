/*
 * Loads delete details for one bid group from the web service and lets the user cancel, delete
 * just that bid group, or delete the global bid group it came from. Appearing fetches the details
 * for BidGroupID and sets the flags and labels the popup binds to. Each delete command sends a
 * request, shows the server message if it fails, and otherwise records the outcome in PopupAction
 * and closes the popup.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Mopups.Services;
using System.Threading.Tasks;
using CALMEDOR.Communications;

namespace CALMEDOR.ViewModels
{
    [INotifyPropertyChanged]
    public partial class BidGroupDeletePopupViewModel : BaseViewModel
    {
        private readonly IFFPCWebService calmedorWebService;

        /// <summary>
        /// Every request reads this field, so it must be set before Appearing runs; an unset value
        /// sends 0.
        /// </summary>
        public int BidGroupID;

        [ObservableProperty]
        private DeleteBidGroupVM deleteBidGroupVMObject;
        [ObservableProperty]
        private bool globalContent;
        [ObservableProperty]
        private bool nonGlobalContent;
        [ObservableProperty]
        private string bidGroupsCreatedFromGlobalBidGroupInfo = string.Empty;
        [ObservableProperty]
        private string deleteSingleBidGroupButtonLabel = string.Empty;
        [ObservableProperty]
        private string deleteAllBidGroupsFromGlobalButtonLabel = string.Empty;
        /// <summary>
        /// Starts as "cancelled", so closing the popup without a successful delete leaves that
        /// value in place.
        /// </summary>
        [ObservableProperty]
        private string popupAction = "cancelled";

        public BidGroupDeletePopupViewModel(IFFPCWebService calmedorWebService)
        {
            this.calmedorWebService = calmedorWebService;
        }

        [RelayCommand]
        async Task Appearing()
        {
            var InputData = new FAABBidGroupInputModel(SiteSettings.SessionID, BidGroupID);
            // If this call throws, none of the assignments below run and the labels stay empty.
            DeleteBidGroupVMObject = await calmedorWebService.GetDeleteBidGroupVM(InputData);
            // These two flags are always opposite, so only one of the two content sets applies.
            GlobalContent = DeleteBidGroupVMObject.CreatedFromGlobalBidGroup;
            NonGlobalContent = !DeleteBidGroupVMObject.CreatedFromGlobalBidGroup;
            // The count goes into an HTML string, so 3 linked groups gives "...including all
            // <strong>3</strong> bid groups...".
            BidGroupsCreatedFromGlobalBidGroupInfo = "Did you want to only delete this bid group or did you want to delete the global bid group including all <strong>" + DeleteBidGroupVMObject.NumberOfLeagueBidGroupsLinkedToGlobalBidGroup + "</strong> bid groups that were created from it?";
            DeleteSingleBidGroupButtonLabel = DeleteBidGroupVMObject.CreatedFromGlobalBidGroup ? "Delete this bid group only" : "Delete";
            DeleteAllBidGroupsFromGlobalButtonLabel = "Delete all " + DeleteBidGroupVMObject.NumberOfLeagueBidGroupsLinkedToGlobalBidGroup + " bid groups";
        }

        [RelayCommand]
        async Task Close()
        {
            PopupAction = "cancelled";
            await MopupService.Instance.PopAsync(true);
        }

        [RelayCommand]
        async Task DeleteSingleBidGroup()
        {
            // Only this request also sends LTUID; the other two send just the session and bid
            // group.
            var InputData = new FAABBidGroupInputModel(SiteSettings.SessionID, SiteSettings.LTUID, BidGroupID);
            ResponseModel response = await calmedorWebService.DeleteBidGroup(InputData);
            // This is set only after the server accepts the delete. If that call throws or the
            // server refuses, the action stays unchanged and the popup remains open.
            if (!response.Status)
            {
                await Application.Current.Windows[0].Page.DisplayAlert("Delete Failed", response.Message, "OK");
                return;
            }
            PopupAction = "singlebidgroupdeleted";
            await MopupService.Instance.PopAsync(true);
        }

        [RelayCommand]
        async Task DeleteGlobalBidGroup()
        {
            var InputData = new FAABBidGroupInputModel(SiteSettings.SessionID, BidGroupID);
            ResponseModel response = await calmedorWebService.DeleteGlobalBidGroup(InputData);
            // A failure works as in the single delete: the alert shows, the popup stays open and
            // PopupAction is unchanged.
            if (!response.Status)
            {
                await Application.Current.Windows[0].Page.DisplayAlert("Delete Failed", response.Message, "OK");
                return;
            }
            PopupAction = "globalbidgroupdeleted";
            await MopupService.Instance.PopAsync(true);
        }
    }
}
