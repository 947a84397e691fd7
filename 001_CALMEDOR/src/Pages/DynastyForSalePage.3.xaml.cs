using CALMEDOR.Services;
using Humanizer;
using Microsoft.Maui.Controls;
using Plugin.Firebase.Core.Platforms.Android;

namespace CALMEDOR.Pages;

public partial class DynastyForSalePage : ContentPage
{
	/// <summary>
	/// Page for dynasty league offers for sale; layout is defined in XAML.
	/// </summary>
	public DynastyForSalePage()
	{
		// Must run first so XAML-declared elements exist before use.
		InitializeComponent();
	}
}
