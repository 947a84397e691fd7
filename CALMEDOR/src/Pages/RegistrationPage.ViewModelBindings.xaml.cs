/*
 * Connects the registration page's named controls to its view model when the page is built. The
 * constructor loads the XAML, sets the view model as the binding context, and then binds each
 * control property to a view model property by name, giving the view model as the explicit source.
 */
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class RegistrationPage : ContentPage
{
    /// <summary>
    /// A constructor for the RegistrationPage class. This class is the code behind to the RegistrationPage.xaml.
    /// </summary>
    public RegistrationPage(RegistrationPageViewModel viewModel)
    {
        // Must run first, because it creates the named controls that the bindings below use.
        InitializeComponent();
        // Serves the bindings in the XAML. The bindings in code name their own source, so they do
        // not depend on this.
        BindingContext = viewModel;

        HelpFlyoutNoToggleButton.SetBinding(RadioButton.IsCheckedProperty,
                        new Binding(path: nameof(viewModel.DisqualifiedIfDiscovered),
                                    source: viewModel));

        BusyGrid.SetBinding(VisualElement.IsVisibleProperty,
                        new Binding(path: nameof(viewModel.BusyGridIsVisible),
                                    source: viewModel));

        // IsBusy drives both running and visibility, so the indicator is hidden whenever it stops.
        BusyIndicator.SetBinding(ActivityIndicator.IsRunningProperty,
                        new Binding(path: nameof(viewModel.IsBusy),
                                    source: viewModel));

        BusyIndicator.SetBinding(VisualElement.IsVisibleProperty,
                        new Binding(path: nameof(viewModel.IsBusy),
                                    source: viewModel));

        CreateAccountButton.SetBinding(Button.CommandProperty,
                        new Binding(path: nameof(viewModel.CreateAccountCommand),
                                    source: viewModel));

        // These two views show or hide according to separate view model flags.
        RegistrationFormPageThreeView.SetBinding(VisualElement.IsVisibleProperty,
                        new Binding(path: nameof(viewModel.ShowRegistrationFormPageOne),
                                    source: viewModel));

        DoneButton.SetBinding(Button.CommandProperty,
                        new Binding(path: nameof(viewModel.SaveAccountDetailsCommand),
                                    source: viewModel));

        RegistrationFormPageFourView.SetBinding(VisualElement.IsVisibleProperty,
                        new Binding(path: nameof(viewModel.ShowRegistrationFormPageTwo),
                                    source: viewModel));

        ValidationMessageLabel.SetBinding(Label.TextProperty,
                        new Binding(path: nameof(viewModel.ValidationMessage),
                                    source: viewModel));
    }


}
