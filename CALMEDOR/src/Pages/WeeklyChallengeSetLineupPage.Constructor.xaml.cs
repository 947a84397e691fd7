/*
 * Builds the page from its XAML, then binds it to the supplied view model when one is given.
 */
using CALMEDOR.ViewModels;
using CALMEDOR.Communications;
using Syncfusion.Maui.Inputs;
using Mopups.Pages;
using Mopups.Services;
using CALMEDOR.Services;

namespace CALMEDOR.Pages;

public partial class WeeklyChallengeSetLineupPage : ContentPage
{
    WeeklyChallengeSetLineupPageViewModel vm;

	public WeeklyChallengeSetLineupPage(WeeklyChallengeSetLineupPageViewModel vm)
	{
		InitializeComponent();
        // A null view model leaves BindingContext untouched rather than clearing it.
        if(vm != null)
        {
            this.BindingContext = vm;
        }
    }
}
