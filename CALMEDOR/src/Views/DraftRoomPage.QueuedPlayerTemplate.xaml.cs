/*
 * Builds, in code, the row template for players in the draft queue, with each row bound to one
 * QueuedPlayerForMobile item. Labels and the headshot read item properties directly. The name tap
 * and both buttons resolve their commands from the page's binding context and pass the row's whole
 * item as the command parameter.
 */
namespace CALMEDOR.Views;

using System.Runtime.CompilerServices;
using CALMEDOR.Shared.Models;
using Humanizer;
using MvvmHelpers;
using MvvmHelpers.Commands;
using Syncfusion.ListView.XForms;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

/// <summary>
/// This class represents a page for managing a draft room.
/// </summary>
/// <seealso cref="Xamarin.Forms.ContentPage"/>
public partial class DraftRoomPage : ContentPage
{
    /// <summary>
    /// Builds the row layout for a player in the draft queue.
    /// </summary>
    private DataTemplate CreateQueuedPlayerTemplate()
    {
        // The factory runs once for each row the template creates, so every row gets its own fresh
        // set of views and none are shared between rows.
        return new DataTemplate(() =>
        {
            var headshot = new Image();
            headshot.SetBinding(Image.SourceProperty, nameof(QueuedPlayerForMobile.HeadshotImageUrl));

            var fullName = new Label();
            fullName.SetBinding(Label.TextProperty, nameof(QueuedPlayerForMobile.FullName));

            // The command binding uses the page itself as its source, so "BindingContext." reaches
            // the page's view model rather than the row item, which is the row's own binding
            // context.
            var nameTap = new TapGestureRecognizer();
            // Path "." passes the whole queued player as the parameter, not one property.
            nameTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.PlayerCardFromQueueCommand", source: this));
            nameTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            fullName.GestureRecognizers.Add(nameTap);

            var position = new Label();
            position.SetBinding(Label.TextProperty, nameof(QueuedPlayerForMobile.PositionLabel));
            // The value of PositionColor is applied as the label's Style, not as a color.
            position.SetBinding(Label.StyleProperty, nameof(QueuedPlayerForMobile.PositionColor));

            var team = new Label();
            team.SetBinding(Label.TextProperty, nameof(QueuedPlayerForMobile.NFLTeam));

            var byeWeek = new Label();
            byeWeek.SetBinding(Label.TextProperty, nameof(QueuedPlayerForMobile.ByeWeek));

            var adp = new Label();
            adp.SetBinding(Label.TextProperty, nameof(QueuedPlayerForMobile.ADP));

            var projectedPoints = new Label();
            projectedPoints.SetBinding(Label.TextProperty, nameof(QueuedPlayerForMobile.ProjectedFantasyPoints));

            var removeButton = new Button { Text = "Remove" };
            // Each row shows or hides this button from its own item's flag, while the command
            // comes from the page view model, as with the name tap.
            removeButton.SetBinding(IsVisibleProperty, nameof(QueuedPlayerForMobile.ShowRemoveButton));
            removeButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.RemovePlayerFromQueueCommand", source: this));
            removeButton.SetBinding(Button.CommandParameterProperty, ".");

            var draftButton = new Button { Text = "Draft" };
            // Visibility is set per row independently of the Remove button, so a row may show
            // both, either or neither.
            draftButton.SetBinding(IsVisibleProperty, nameof(QueuedPlayerForMobile.ShowDraftButton));
            draftButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.DraftPlayerFromQueueCommand", source: this));
            draftButton.SetBinding(Button.CommandParameterProperty, ".");

            // The detail labels sit side by side beneath the player's name.
            var details = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { position, team, byeWeek, adp, projectedPoints }
            };

            var info = new StackLayout
            {
                Children = { fullName, details }
            };

            // The row places the headshot first, then the name and details stacked, with the
            // buttons at the end.
            return new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { headshot, info, removeButton, draftButton }
            };
        });
    }
}
