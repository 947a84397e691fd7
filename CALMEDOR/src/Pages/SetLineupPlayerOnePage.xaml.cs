/*
 * Creates the page's XAML controls and binds them to the injected view model, logging instead of
 * rethrowing any failure.
 */
using System;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace CALMEDOR.Pages
{
	public partial class SetLineupPlayerOnePage : global::Microsoft.Maui.Controls.ContentPage
	{
		public SetLineupPlayerOnePage(CALMEDOR.ViewModels.SetLineupPlayerOnePageViewModel setLineupPlayerOnePageViewModel)
		{
			try
			{	
				InitializeComponent();
				BindingContext = setLineupPlayerOnePageViewModel;
			}
			catch (Exception ex)
			{
				// On failure the page is still constructed, possibly without its controls or
				// binding context.
				Console.WriteLine("Error initializing SetLineupPlayerOnePage: " + ex.Message);
			}
		}
	}
}
