using CALMEDOR.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    /// <summary>
    /// Page for adding a player to a Playoff Challenge
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlayoffChallengeAddPlayerPage : ContentPage
    {
        //constructor
        public PlayoffChallengeAddPlayerPage()
        {
            // InitializeComponent must run first: it creates the XAML-named element
            // CALMEDORPlayoffChallengeAddPlayerPage, which is null until then.
            InitializeComponent();

            //set binding context
            CALMEDORPlayoffChallengeAddPlayerPage.BindingContext = new PlayoffChallengeAddPlayerViewModel();
        }
    }
}
