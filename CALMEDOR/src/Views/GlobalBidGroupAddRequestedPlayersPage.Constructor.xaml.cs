/*
 * Defines the constructor of a XAML-compiled page, which does nothing but build the page's
 * controls from its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using CALMEDOR.Shared;
using CALMEDOR.Shared.Models;
using CALMEDOR.Shared.ViewModels;
using CALMEDOR.Shared.Extensions;
using Humanizer;
using CALMEDOR.Services;
using FFImageLoading.Forms;
using Syncfusion.SfAutoComplete.XForms;
using Rg.Plugins.Popup.Services;
using CALMEDOR.Shared.Services;
using Newtonsoft.Json;
using System.Net.Http;
using CALMEDOR.Views;
using CALMEDOR.Data;

namespace CALMEDOR.Views {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GlobalBidGroupAddRequestedPlayersPage : ContentPage {
        /// <summary>
        /// InitializeComponent creates the elements declared in the XAML, so named controls can
        /// only be used after this call returns.
        /// </summary>
        public GlobalBidGroupAddRequestedPlayersPage() => InitializeComponent();
    }
}
