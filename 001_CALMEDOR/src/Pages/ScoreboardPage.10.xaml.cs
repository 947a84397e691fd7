using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class ScoreboardPage : ContentPage
{
	public ScoreboardPage()
	{
		InitializeComponent();
		
		var viewModel = new ScoreboardPageViewModel();
		// Player taps resolve ShowPlayerCardCommand on this ScoreboardPageViewModel ancestor
		// context.
		BindingContext = viewModel;
	}
}
