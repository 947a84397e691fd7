/*
 * Loads the page's compiled XAML and binds it to a view model passed in through the constructor.
 */
using System.Runtime.CompilerServices;
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;
namespace CALMEDOR.Pages;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class FutureDraftPicksPage
{
    public FutureDraftPicksPage(FutureDraftPicksPageViewModel futureDraftPicksPageViewModel)
    {
        InitializeComponent();

        // Bindings declared in the XAML read their paths from this view model.
        this.BindingContext = futureDraftPicksPageViewModel;
    }
}
