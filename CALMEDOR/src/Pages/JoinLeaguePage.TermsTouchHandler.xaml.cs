/*
 * Adds an event handler to JoinLeaguePage; the handler takes no action when called.
 */
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class JoinLeaguePage : ContentPage
{
    private void TermsControl_Touch(object sender, EventArgs e)
    {
    }
}
