using CALMEDOR.ViewModels;
using MvvmHelpers;

namespace CALMEDOR.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlayoffChallengeAddPlayerPage : ContentPage
    {
        /// <summary>
        /// Builds the page in code (InitializeComponent, in PlayoffChallengeAddPlayerPage.PlayerSearchLayout) and binds it to its view model.
        /// </summary>
        public PlayoffChallengeAddPlayerPage(PlayoffChallengeAddPlayerPageViewModel viewModel)
        {
            // Must run first, before any element of the layout is used.
            InitializeComponent();

            //set binding context
            BindingContext = viewModel;
        }
    }
}
