/*
 * A Xamarin.Forms page whose layout comes from its compiled XAML, loaded once in the constructor.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CALMEDOR.Models;
using CALMEDOR.ViewModels;
using CALMEDOR.Services;
using MvvmHelpers;
using Xamarin.CommunityToolkit.Extensions;
using CALMEDOR.Controls;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using CALMEDOR.Enums;

namespace CALMEDOR.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class BidGroupsAddPlayerPage : ContentPage
	{
		public BidGroupsAddPlayerPage ()
		{
			// Any exception thrown while loading the XAML is caught and discarded, so the page is
			// still constructed even if its layout failed to load.
			try
			{
				InitializeComponent ();
			}
			catch (Exception)
			{

			}
			
		}
	}
}
