using CALMEDOR.Communications;
using Microsoft.Maui.Layouts;

namespace CALMEDOR.Pages
{
    /// <summary>
    /// DraftRoomPage - A page for handling a draft room.
    /// </summary>
    public partial class DraftRoomPage : ContentPage
    {
        private DraftRoomMobileVM vm;

        /// <summary>
        /// Creates a new instance of the <see cref="DraftRoomPage"/> class.
        /// </summary>
        public DraftRoomPage()
        {
            InitializeComponent();
            this.vm = new DraftRoomMobileVM();
            // The page binds against the current user rather than the view model, so each list
            // gets its items source set directly below.
            this.BindingContext = vm.User;
            userList.ItemsSource = vm.UsersInDraftRoom;
            playerList.ItemsSource = vm.DraftRoomMobilePlayers;
            draftChatList.ItemsSource = vm.DraftRoomMobileChat;
            // All list sources are assigned before the connection starts, so each list is already
            // attached to its collection when the connection begins.
            teamNamesList.ItemsSource = vm.ReconstructedDraftOrder;

            // Start connection
            _ = vm.Connect();
        }

        /// <summary>
        /// Builds the item layout for a single draft chat message.
        /// </summary>
        private static DataTemplate CreateChatMessageTemplate()
        {
            // The factory runs once for each displayed message, so every item gets its own three
            // labels.
            return new DataTemplate(() =>
            {
                var timeLabel = new Label();
                // Binding paths use nameof, so renaming a chat message property breaks the build
                // instead of silently leaving the label blank.
                timeLabel.SetBinding(Label.TextProperty, nameof(DraftRoomMobileVM_ChatMessage.MessageTime));

                var teamNameLabel = new Label();
                teamNameLabel.SetBinding(Label.TextProperty, nameof(DraftRoomMobileVM_ChatMessage.TeamNameLabel));

                var messageLabel = new Label();
                messageLabel.SetBinding(Label.TextProperty, nameof(DraftRoomMobileVM_ChatMessage.MessageLabel));

                return new VerticalStackLayout
                {
                    Children = { timeLabel, teamNameLabel, messageLabel }
                };
            });
        }
    }
}
