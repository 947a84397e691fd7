/*
 * Builds a template that stacks each chat message's time, team name and text as bound labels for
 * the admin draft room page.
 */
using CALMEDOR.ViewModels;
using CALMEDOR.Models;
using Syncfusion.ListView.XForms;
using CALMEDOR.Shared.Models;
using Newtonsoft.Json.Linq;
using CALMEDOR.Helpers;
using Rg.Plugins.Popup.Services;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class DraftRoomAdminModePage : ContentPage
	{
		public DraftRoomAdminModePage()
		{
			// Loads the XAML layout; must run before any named element of the page is used.
			InitializeComponent();
		}

		private static DataTemplate CreateChatMessageTemplate()
		{
			// The factory runs once per rendered item, so every message gets its own three labels.
			return new DataTemplate(() =>
			{
				var messageTimeLabel = new Label();
				// nameof keeps the binding path matched to the view model's property name.
				messageTimeLabel.SetBinding(Label.TextProperty, nameof(DraftRoomMobileVM_ChatMessage.MessageTime));

				var teamNameLabel = new Label();
				teamNameLabel.SetBinding(Label.TextProperty, nameof(DraftRoomMobileVM_ChatMessage.TeamNameLabel));

				var messageLabel = new Label();
				messageLabel.SetBinding(Label.TextProperty, nameof(DraftRoomMobileVM_ChatMessage.MessageLabel));

				return new StackLayout
				{
					Children = { messageTimeLabel, teamNameLabel, messageLabel }
				};
			});
		}
	}
}
