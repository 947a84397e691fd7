using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LeagueMessagesPage : ContentPage
    {
        /// <summary>
        /// Binding context and appearing/disappearing commands are declared in the XAML, not here.
        /// </summary>
        public LeagueMessagesPage ()
        {
            InitializeComponent ();
        }
    }
}
