/*
 * Builds the row layout for draft picks shown by the admin draft room page. One method returns a
 * data template whose factory creates a card per row and binds each control to a property of the
 * row's draft pick item. Nothing here attaches the template to a list.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Plugin.GoogleAnalytics;
using Plugin.FirebasePushNotification;


using CALMEDOR.ViewModels;
using CALMEDOR.Shared.Models;
using CALMEDOR.Shared.Services;
using CALMEDOR.Shared.Models.Enums;
using static Xamarin.Essentials.Permissions;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DraftRoomAdminModePage : ContentPage
    {
        public DraftRoomAdminModePage()
        {
        }

        private DataTemplate CreateDraftPickTemplate()
        {
            // The factory runs each time a row is created, so every row gets its own controls
            // instead of sharing one set.
            return new DataTemplate(() =>
            {
                var pickLabel = new Label();
                // Binding paths come from nameof, so renaming a draft pick property updates these
                // paths too.
                pickLabel.SetBinding(Label.TextProperty, nameof(DraftPickForMobile.PickLabel));

                var headshot = new Image();
                headshot.SetBinding(Image.SourceProperty, nameof(DraftPickForMobile.HeadshotImageUrl));

                var fullName = new Label();
                fullName.SetBinding(Label.TextProperty, nameof(DraftPickForMobile.FullName));

                var position = new Label();
                position.SetBinding(Label.TextProperty, nameof(DraftPickForMobile.PositionLabel));
                // Whatever the item's PositionColor holds is applied as this label's Style.
                position.SetBinding(VisualElement.StyleProperty, nameof(DraftPickForMobile.PositionColor));

                var team = new Label();
                team.SetBinding(Label.TextProperty, nameof(DraftPickForMobile.NFLTeam));

                var byeWeek = new Label();
                byeWeek.SetBinding(Label.TextProperty, nameof(DraftPickForMobile.ByeWeek));

                var details = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Children = { position, team, byeWeek }
                };

                var card = new ContentView
                {
                    Content = new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Children =
                        {
                            pickLabel,
                            headshot,
                            new StackLayout { Children = { fullName, details } }
                        }
                    }
                };
                // The path "." binds the card's context to the whole item the cell receives.
                card.SetBinding(BindableObject.BindingContextProperty, ".");

                // The card is wrapped in a ViewCell, since list item templates must produce a
                // cell.
                return new ViewCell { View = card };
            });
        }
    }
}
