namespace CALMEDOR.Views
{
    [Xamarin.Forms.Xaml.XamlFilePathAttribute("Views\\EditLineupMovePlayerPage.xaml")]
    [Xamarin.Forms.Xaml.XamlCompilationAttribute(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class EditLineupMovePlayerPage : Xamarin.Forms.ContentPage
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private Xamarin.Forms.ContentPage CALMEDOREditLineupMovePlayerPage;

        public EditLineupMovePlayerPage()
        {
            InitializeComponent();
        }
    }
}
