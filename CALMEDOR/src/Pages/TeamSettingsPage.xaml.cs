/*
 * Page that shows a constructor-supplied view model through data binding.
 */
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class TeamSettingsPage : ContentPage
	{
		public TeamSettingsPage(TeamSettingsPageViewModel teamSettingsPageViewModel)
		{
			InitializeComponent();
			// Set after InitializeComponent, so the XAML bindings resolve against this view model.
			BindingContext = teamSettingsPageViewModel;
		}
	}
