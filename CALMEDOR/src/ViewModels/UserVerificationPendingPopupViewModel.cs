/*
 * Backs a popup whose only action closes it, by popping the top page from the Rg.Plugins.Popup
 * navigation stack; the constructor sets the title and binds the single close command to that
 * call.
 */
using CALMEDOR.Services;
using CALMEDOR.Views;
using CALMEDOR.Views.Popups;
using MvvmHelpers.Commands;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Services;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace CALMEDOR.ViewModels
{
    public class UserVerificationPendingPopupViewModel : ViewModelBase
    {
        #region Public Commands

        public AsyncCommand CloseCommand { get; }

        #endregion

        #region Constructors

        public UserVerificationPendingPopupViewModel()
        {
            Title = "User Verification Pending";
            CloseCommand = new AsyncCommand(Close);
        }

        #endregion

        #region Private Methods

        private async Task Close()
        {
            await PopupNavigation.Instance.PopAsync();
        }

        #endregion
    }
}
