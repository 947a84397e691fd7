/*
 * Shows a page whose view model, passed to the constructor, becomes its binding context.
 */
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class PlayoffsVP6T3WPage : ContentPage
{
    public PlayoffsVP6T3WPage(PlayoffsVP6T3WPageViewModel playoffsVP6T3WPageViewModel)
	{
		InitializeComponent();
        this.BindingContext = playoffsVP6T3WPageViewModel;
    }
}
