using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class ScoreboardPlayerOnePage : ContentPage
{
public ScoreboardPlayerOnePage( ScoreboardPlayerOnePageViewModel viewModel)
{
InitializeComponent();
// Set after InitializeComponent so XAML bindings resolve against this view model.
BindingContext = viewModel;
}
}
