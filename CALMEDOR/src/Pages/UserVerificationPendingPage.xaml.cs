/*
 * Page code-behind that binds a view model passed to its constructor, and makes the state and
 * country image buttons open their pickers by focusing them.
 */
using System;

using CALMEDOR.Communications;
using Microsoft.Maui.Controls;

namespace CALMEDOR.Pages;
public partial class UserVerificationPendingPage : ContentPage
    {
	public UserVerificationPendingPage(CALMEDOR.ViewModels.UserVerificationPendingPageViewModel viewModel)
	{
		InitializeComponent();
		BindingContext = viewModel;
    }

    private void StateImageButton_Clicked(object sender, EventArgs e)
    {
        // Focusing a MAUI Picker opens its selection list, so the image button acts as the
        // picker's trigger.
        StatePicker.Focus();
    }

    private void CountryImageButton_Clicked(object sender, EventArgs e)
    {
        CountryPicker.Focus();
    }


}
