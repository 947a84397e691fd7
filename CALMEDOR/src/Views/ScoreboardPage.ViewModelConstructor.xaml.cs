/*
 * Builds the scoreboard page around a view model, either passed in or created new, and makes it
 * the page's binding source.
 */
using CALMEDOR.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScoreboardPage : ContentPage
    {
        /// <summary>
        /// Delegates to the other constructor with a new view model, so both paths share one setup.
        /// </summary>
        public ScoreboardPage() : this(new ScoreboardPageViewModel()) { }
        public ScoreboardPage(ScoreboardPageViewModel vm)
        {
            InitializeComponent();
            // OnAppearing reads the view model through ScoreboardPageViewModelInstance.
            ScoreboardPageViewModelInstance = vm;
            // Set after InitializeComponent, so the XAML's bindings resolve against vm.
            BindingContext = vm;
        }
    }
}
