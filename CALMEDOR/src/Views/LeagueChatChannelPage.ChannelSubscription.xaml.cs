/*
 * Ties a chat channel page to one view model at a time. When the page disappears, that view model
 * is unsubscribed from league push notifications and detached from its message event in the
 * background, then dropped.
 */
using System.Threading.Tasks;
using CALMEDOR.Shared.Core.ChatMessageModels;
using CALMEDOR.Shared.Models;
using CALMEDOR.Shared.Models.Firebase;
using CALMEDOR.ViewModels.LeagueSocial;
using CALMEDOR.Views.Partials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LeagueChatChannelPage : ContentPage
    {
        LeagueChatChannelViewModel viewModel;
        readonly ChatChannel chatChannel;
        public LeagueChatChannelPage(ChatChannel chatChannel)
        {
            InitializeComponent();
            this.chatChannel = chatChannel;
            BindingContext = viewModel = new LeagueChatChannelViewModel(Navigation, chatChannel);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (viewModel == null)
                BindingContext = viewModel = new LeagueChatChannelViewModel(Navigation, chatChannel);
        }

        protected override void OnDisappearing()
        {
            if (viewModel == null)
                return;

            // Captured in a local so the background task keeps working on this instance after the
            // field is set to null below.
            var closingViewModel = viewModel;

            // The task is not awaited, so the page clears its state without waiting for the
            // unsubscribe to finish.
            Task.Run(async () =>
            {
                // Unsubscribes only when the view model recorded a subscription and has a league
                // to pass.
                if (closingViewModel.SubscribedChatEvents == true && closingViewModel.ChatChannel != null && closingViewModel.ChatChannel.ChatLeague != null)
                    await FirebasePushNotificationManager.UnsubscribeAsync(closingViewModel.ChatChannel.ChatLeague);

                closingViewModel.OnChatChannelMessageAdded -= closingViewModel.ChatChannelMessageAdded;
                closingViewModel.SubscribedChatEvents = false;

            }).ConfigureAwait(true);

            
            // Clearing the field makes a second OnDisappearing return early instead of
            // unsubscribing twice; OnAppearing then builds a new view model for the page.
            viewModel = null;
            BindingContext = null;
        }
    }

}
