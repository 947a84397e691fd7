/*
 * Backs a popup that displays a title and an HTML message, both held as observable properties that
 * start empty. Close pops the top popup from MopupService.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using Mopups.Services;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;

namespace CALMEDOR.ViewModels
{
    public partial class HTMLMessagePopupViewModel : ObservableObject
    {
        #region Injectables
        private readonly IFFPCWebService calmedorWebService;
        #endregion

        #region Partial Properties
        [ObservableProperty]
        string popupTitle = string.Empty;

        [ObservableProperty]
        string messageHTML = string.Empty;
        #endregion

        #region Constructor(s)
        public HTMLMessagePopupViewModel(IFFPCWebService calmedorWebService)
        {
            this.calmedorWebService = calmedorWebService;
        }
        #endregion

        #region Relay Commands
        /// <summary>
        /// The body is empty, so binding this command has no effect on either property.
        /// </summary>
        [RelayCommand]
        async Task Appearing()
        {
        }

        [RelayCommand]
        async Task Close()
        {
            // Passing true animates the pop. Neither property is cleared, so both keep their
            // values if this instance is shown again.
            await MopupService.Instance.PopAsync(true);
        }
        #endregion
    }
}
