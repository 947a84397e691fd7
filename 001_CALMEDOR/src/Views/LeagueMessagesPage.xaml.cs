using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CALMEDOR.Shared;
using CALMEDOR.ViewModels;
using CALMEDOR.Views.Popups;
using CALMEDOR.Helpers;
using Rg.Plugins.Popup.Extensions;
using Syncfusion.SfAutoComplete.XForms;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LeagueMessagesPage : ContentPage
    {

        /// <summary>
        /// Layout is defined in XAML and compiled ahead of time, so markup errors surface at build.
        /// </summary>
        public LeagueMessagesPage()
        {
            // Must run first, or the named XAML elements stay null.
            InitializeComponent();
        }
    }
}
