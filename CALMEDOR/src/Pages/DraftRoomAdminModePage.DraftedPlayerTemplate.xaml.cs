/*
 * Builds the item template for rows of drafted players. Each row is a horizontal strip of labels,
 * a headshot image and a position badge, all bound to a DraftRoomMobileVM_DraftedPlayer item. A
 * tap on the row runs a command that lives on the page's view model, with the tapped item as its
 * parameter.
 */
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;
using Microsoft.Extensions.DependencyInjection;
using Syncfusion.Maui.ListView;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Layouts;
using System.Timers;
using Microsoft.Maui.ApplicationModel;
using CALMEDOR.Services;



namespace CALMEDOR.Pages;

public partial class DraftRoomAdminModePage : ContentPage
{
    private static DataTemplate CreateDraftedPlayerTemplate()
    {
        // The factory lambda runs once for each row the host creates, so every row gets its own
        // controls, and the typed bindings need each row's binding context to be a
        // DraftRoomMobileVM_DraftedPlayer.
        return new DataTemplate(() =>
        {
            var pickLabel = new Label();
            pickLabel.SetBinding(Label.TextProperty, static (DraftRoomMobileVM_DraftedPlayer p) => p.PickLabel);

            var headshotImage = new Image();
            headshotImage.SetBinding(Image.SourceProperty, static (DraftRoomMobileVM_DraftedPlayer p) => p.HeadshotImageUrl);

            var fullNameLabel = new Label();
            fullNameLabel.SetBinding(Label.TextProperty, static (DraftRoomMobileVM_DraftedPlayer p) => p.FullName);

            var positionLabel = new Label();
            positionLabel.SetBinding(Label.TextProperty, static (DraftRoomMobileVM_DraftedPlayer p) => p.PositionLabel);

            var positionBadge = new Border { Content = positionLabel };
            // PositionColor is bound to the Style property, so it must yield a Style, not a Color,
            // for the badge to change its look.
            positionBadge.SetBinding(VisualElement.StyleProperty, static (DraftRoomMobileVM_DraftedPlayer p) => p.PositionColor);

            var nflTeamLabel = new Label();
            nflTeamLabel.SetBinding(Label.TextProperty, static (DraftRoomMobileVM_DraftedPlayer p) => p.NFLTeam);

            var byeWeekLabel = new Label();
            byeWeekLabel.SetBinding(Label.TextProperty, static (DraftRoomMobileVM_DraftedPlayer p) => p.ByeWeek);

            var byeWeekValueLabel = new Label();
            byeWeekValueLabel.SetBinding(Label.TextProperty, static (DraftRoomMobileVM_DraftedPlayer p) => p.ByeWeek);

            var tap = new TapGestureRecognizer();
            // The command is on DraftRoomAdminModePageViewModel, not on the item, so the binding
            // searches up for the nearest ancestor with that binding context; without the relative
            // source it would look for the command on the drafted player.
            tap.SetBinding(
                TapGestureRecognizer.CommandProperty,
                new Binding(nameof(DraftRoomAdminModePageViewModel.ShowPlayerCardForDraftedPlayerCommand),
                    source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(DraftRoomAdminModePageViewModel))));
            // Passing the item itself tells the command which drafted player was tapped.
            tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, static (DraftRoomMobileVM_DraftedPlayer p) => p);

            var row = new HorizontalStackLayout
            {
                pickLabel,
                headshotImage,
                fullNameLabel,
                positionBadge,
                nflTeamLabel,
                byeWeekLabel,
                byeWeekValueLabel
            };
            // Putting the recognizer on the row makes the whole row tappable, not just one child.
            row.GestureRecognizers.Add(tap);

            return row;
        });
    }
}
