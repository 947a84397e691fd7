/*
 * Builds the XAML-defined page and binds its elements to the supplied view model.
 */
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class TestPage : ContentPage
{
    public TestPage(TestPageViewModel testPageViewModel)
    {
        InitializeComponent();
        BindingContext = testPageViewModel;
    }
}
