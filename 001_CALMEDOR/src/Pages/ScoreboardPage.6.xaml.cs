using CommunityToolkit.Maui.Core.Extensions;
using CALMEDOR.Mvx.Helper;
using CALMEDOR.Mvx.ViewModel;
using CALMEDOR.Services;

namespace CALMEDOR.Pages;

/// <summary>
/// Represents the page displaying the scoreboard.
/// </summary>
public partial class ScoreboardPage : ContentPage
{
	/// <summary>
	/// Initializes a new instance of the ScoreboardPage class.
	/// </summary>
	public ScoreboardPage()
	{
		InitializeComponent();
		// A fresh view model per page instance; set after InitializeComponent so XAML bindings
		// resolve against it.
		BindingContext = new ScoreboardViewModel();
	}
}
