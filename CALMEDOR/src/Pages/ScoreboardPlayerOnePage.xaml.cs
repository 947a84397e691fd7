/*
 * Shows a scoreboard page bound to the injected view model, builds its content in code, and passes
 * appearing and disappearing events to the view model's async commands.
 */
namespace CALMEDOR.Pages;
using CALMEDOR.ViewModels;
using CALMEDOR.Communications;
using CALMEDOR.Services;
using Microsoft.Maui.Layouts;

public partial class ScoreboardPlayerOnePage : ContentPage
{
    public ScoreboardPlayerOnePage(ScoreboardPlayerOnePageViewModel viewModel)
	{
		InitializeComponent();
		BindingContext = viewModel;
		// Assigning Content here replaces anything InitializeComponent loaded from XAML.
		Content = BuildScoreboardSections();

        // If BindingContext is no longer this view model type, ViewModel is null and the handler
        // awaits a completed task instead.
        this.Appearing += async (sender, e) => await (ViewModel?.AppearingCommand.ExecuteAsync(null) ?? Task.CompletedTask);
        this.Disappearing += async (sender, e) => await (ViewModel?.DisappearingCommand.ExecuteAsync(null) ?? Task.CompletedTask);
    }

    public ScoreboardPlayerOnePageViewModel ViewModel { get { return this.BindingContext as ScoreboardPlayerOnePageViewModel; } }
}
