using System;

using CALMEDOR.Communications;
using Microsoft.Maui.Controls;

namespace CALMEDOR.Pages;
public partial class UserVerificationPendingPage : ContentPage
    {
	public UserVerificationPendingPage()
	{
		InitializeComponent();
		// Binds this page's BindingContext to the nearest ancestor ContentPage's context, so the
		// view model is inherited from the host page rather than assigned here.
		this.SetBinding(Microsoft.Maui.Controls.BindableObject.BindingContextProperty, new Binding(nameof(BindingContext), source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestor, typeof(ContentPage))));

    }

    private void StateImageButton_Clicked(object sender, EventArgs e)
    {
        // Focusing the picker opens its list, so the arrow overlay acts like tapping the picker
        // itself.
        StatePicker.Focus();
    }

    private void CountryImageButton_Clicked(object sender, EventArgs e)
    {
        CountryPicker.Focus();
    }


}
