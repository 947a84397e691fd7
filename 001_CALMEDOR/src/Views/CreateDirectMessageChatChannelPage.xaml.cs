using CALMEDOR.ViewModels;
using Syncfusion.ListView.XForms;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CreateDirectMessageChatChannelPage : ContentPage
	{
		public CreateDirectMessageChatChannelPage ()
		{
			// Also creates the XAML-declared view model, whose commands the page's Appearing event
			// triggers.
			InitializeComponent ();
		}
	}
}
