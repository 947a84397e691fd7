/*
 * Builds a binding that resolves a named command on the nearest ancestor whose binding context is
 * this page's view model, whatever the bound element's own context.
 */
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;
using Microsoft.Maui.Controls.Platform;
using Mopups.Services;
using System.Runtime.CompilerServices;

namespace CALMEDOR.Pages;

public partial class GlobalBidGroupAddRequestedPlayersPage : ContentPage
{
    private static Binding PageCommandBinding(string commandName)
    {
        // The command name is the binding path, so it must match a property name on that view
        // model.
        return new Binding(
            commandName,
            source: new RelativeBindingSource(
                RelativeBindingSourceMode.FindAncestorBindingContext,
                typeof(GlobalBidGroupAddRequestedPlayersPageViewModel)));
    }
}
