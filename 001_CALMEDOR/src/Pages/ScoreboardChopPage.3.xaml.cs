using CALMEDOR.Database;
using CALMEDOR.ViewModels;
using CommunityToolkit.Maui.Alerts;

namespace CALMEDOR.Pages;

public partial class ScoreboardChopPage : ContentPage
{
	/// <summary>
	/// Has no BindingContext, so StartingSlotViewModels must come from an inherited binding
	/// context.
	/// </summary>
	public ScoreboardChopPage()
	{
		// Must run first; it builds the CollectionView and the CeilConverter resource.
		InitializeComponent();
	}
}
