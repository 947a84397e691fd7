/*
 * A MAUI page that builds its XAML layout, then binds it to the view model passed to its
 * constructor.
 */
using CommunityToolkit.Maui.Behaviors;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class DynastyForSalePurchasePage : ContentPage
{
    public DynastyForSalePurchasePage(DynastyForSalePurchasePageViewModel viewModel)
    {
        InitializeComponent();
        BindingContext = viewModel;
    }
}
