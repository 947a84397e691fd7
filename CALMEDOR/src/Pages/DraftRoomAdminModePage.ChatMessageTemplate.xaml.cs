/*
 * Builds the DataTemplate that shows each chat message as three stacked labels bound to the
 * message's time, team name and text.
 */
using CALMEDOR.Communications;
using Microsoft.Maui.Controls;

namespace CALMEDOR.Pages
{
    public partial class DraftRoomAdminModePage : ContentPage
    {
        // Row layout for one chat message: time, team name, message text
        private static DataTemplate CreateChatMessageTemplate()
        {
            // The factory lambda runs for each templated item, so every message row gets its own
            // new label instances.
            return new DataTemplate(() =>
            {
                var lbl_MessageTime = new Label();
                // The binding reads from the row's BindingContext, which must be a
                // DraftRoomMobileVM_ChatMessage; the typed lambda stands in for a string property
                // path.
                lbl_MessageTime.SetBinding(Label.TextProperty, static (DraftRoomMobileVM_ChatMessage msg) => msg.MessageTime);

                var lbl_TeamNameLabel = new Label();
                lbl_TeamNameLabel.SetBinding(Label.TextProperty, static (DraftRoomMobileVM_ChatMessage msg) => msg.TeamNameLabel);

                var lbl_MessageLabel = new Label();
                lbl_MessageLabel.SetBinding(Label.TextProperty, static (DraftRoomMobileVM_ChatMessage msg) => msg.MessageLabel);

                return new VerticalStackLayout
                {
                    Children =
                    {
                        lbl_MessageTime,
                        lbl_TeamNameLabel,
                        lbl_MessageLabel
                    }
                };
            });
        }
    }
}
