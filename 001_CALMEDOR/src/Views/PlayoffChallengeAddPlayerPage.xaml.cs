using CALMEDOR.ViewModels;
using MvvmHelpers;

namespace CALMEDOR.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlayoffChallengeAddPlayerPage : ContentPage
    {
        /// <summary>
        /// Builds the page from its compiled XAML layout; the constructor does nothing else.
        /// </summary>
        public PlayoffChallengeAddPlayerPage(PlayoffChallengeAddPlayerPageViewModel viewModel)
        {
            // Must run first, before any element from the XAML layout is used.
            InitializeComponent();

            //set binding context
            BindingContext = viewModel;
        }
    }
}
