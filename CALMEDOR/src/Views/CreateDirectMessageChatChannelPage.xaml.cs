using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CreateDirectMessageChatChannelPage : ContentPage
	{
		public CreateDirectMessageChatChannelPage (CreateDirectMessageChatChannelPageViewModel createDirectMessageChatChannelPageViewModel)
		{
			// The view model's commands are triggered by the page's Appearing event.
			InitializeComponent ();
			BindingContext = createDirectMessageChatChannelPageViewModel;
		}
	}
}
