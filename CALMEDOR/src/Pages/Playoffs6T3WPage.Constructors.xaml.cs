/*
 * Builds the page, optionally binding a required view model and executing its appearing command
 * during construction.
 */
using CALMEDOR.ViewModels;
using Microsoft.Maui.Controls;

namespace CALMEDOR.Pages;

public partial class Playoffs6T3WPage : ContentPage
{
    public Playoffs6T3WPage()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Chaining to this() loads the XAML before binding.
    /// </summary>
    public Playoffs6T3WPage(Playoffs6T3WPageViewModel? arg) : this()
    {
        ArgumentNullException.ThrowIfNull(arg, nameof(arg));
        BindingContext = arg;

        arg.AppearingCommand.Execute(arg);
    }
}
