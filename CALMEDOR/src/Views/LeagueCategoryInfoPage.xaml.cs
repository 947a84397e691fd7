/*
 * Code-behind for a compiled XAML content page whose constructor builds its markup-defined UI.
 */
namespace CALMEDOR.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LeagueCategoryInfoPage : ContentPage
    {
        public LeagueCategoryInfoPage()
        {
            InitializeComponent();
        }
    }
}
