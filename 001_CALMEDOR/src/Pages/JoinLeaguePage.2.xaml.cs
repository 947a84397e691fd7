using CALMEDOR.ViewModels.Interfaces;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class JoinLeaguePage : ContentPage
{
    #region Constructor
    public JoinLeaguePage(JoinLeaguePageViewModel vm)
    {
        InitializeComponent();
        // The view model comes from the constructor parameter, so page bindings resolve against
        // the injected instance.
        BindingContext = vm;
    }
    #endregion

    private void TermsControl_Touch(object sender, EventArgs e)
    {
    }
}
