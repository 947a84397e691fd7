/*
 * Defines a Xamarin.Forms content page whose layout comes from compiled XAML, loaded when the
 * constructor runs.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class BidGroupsReportPage : ContentPage
	{
		public BidGroupsReportPage ()
		{
			try
            {
				InitializeComponent();
            }
            catch (Exception)
            {
			}
		}
	}
}
