/*
 * Page whose injected view model becomes the binding context and has its appearing and
 * disappearing commands run as the page is shown and hidden.
 */
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.Messaging.Messages;
using CALMEDOR.ViewModels;
using CALMEDOR.Communications;

namespace CALMEDOR.Pages;

public partial class ScoreboardChopPage : ContentPage
{
    /// <summary>
    /// Attaches no binding context or lifecycle handlers.
    /// </summary>
    public ScoreboardChopPage()
    {
        InitializeComponent();
    }

    public ScoreboardChopPage(ScoreboardChopPageViewModel viewModel)
    {
        InitializeComponent();
        BindingContext = viewModel;

        // A null ViewModel awaits a completed task, so the event does nothing.
        this.Appearing += async (sender, e) => await (ViewModel?.AppearingCommand.ExecuteAsync(null) ?? Task.CompletedTask);
        this.Disappearing += async (sender, e) => await (ViewModel?.DisappearingCommand.ExecuteAsync(null) ?? Task.CompletedTask);
    }
}
