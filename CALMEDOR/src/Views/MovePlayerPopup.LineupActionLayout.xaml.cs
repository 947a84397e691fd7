/*
 * Builds, in code, the view for one lineup action, with its data bindings. Paths with no explicit
 * source resolve against the BindingContext that each element inherits, which is expected to be a
 * LineupActionForMobile. The two command bindings use the popup itself as their source, so they
 * read commands from the popup's own BindingContext. Visibility flags on the item decide whether
 * the player details or the open slot details are shown.
 */
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using CALMEDOR.ViewModels;
using Syncfusion.ListView.XForms;
using CALMEDOR.Shared;
using CALMEDOR.Shared.DTO.Request;
using System.Net.Http;
using CALMEDOR.Shared.DTO.Response;
using Xamarin.Forms;
using CALMEDOR.Shared.Models;
using CALMEDOR.Services;
using Newtonsoft.Json;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using CALMEDOR.Shared.DTO.Enums;
using CALMEDOR.Data;
using CALMEDOR.Enums;
using Xamarin.CommunityToolkit.Extensions;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MovePlayerPopup : PopupPage
    {
        // Layout bound against a LineupActionForMobile.
        private View CreateLineupActionLayout()
        {
            var headshot = new Image();
            // The headshot, the name and the next game row are all bound to the same
            // ShowPlayerDetails flag, so they appear or hide together.
            headshot.SetBinding(IsVisibleProperty, nameof(LineupActionForMobile.ShowPlayerDetails));
            headshot.SetBinding(Image.SourceProperty, "TargetPlayer.HeadshotImageUrl");

            var nameLabel = new Label();
            nameLabel.SetBinding(IsVisibleProperty, nameof(LineupActionForMobile.ShowPlayerDetails));
            nameLabel.SetBinding(Label.TextProperty, "TargetPlayer.FirstInitialAndLastName");

            var playerTap = new TapGestureRecognizer();
            // Setting source to this makes the command come from the popup's BindingContext. The
            // parameter binding below has no source, so it still resolves against the item and
            // passes that item's TargetPlayer.
            playerTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.PlayerCardCommand", source: this));
            playerTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, nameof(LineupActionForMobile.TargetPlayer));
            // Only the name label gets the tap recognizer, so tapping the headshot does not run
            // the player card command.
            nameLabel.GestureRecognizers.Add(playerTap);

            var positionLabel = new Label();
            positionLabel.SetBinding(Label.TextProperty, "TargetPlayer.Position");
            // The player model supplies the Style itself, so each position can be colored without
            // code here.
            positionLabel.SetBinding(StyleProperty, "TargetPlayer.PositionColorStyle");

            var teamLabel = new Label();
            teamLabel.SetBinding(Label.TextProperty, "TargetPlayer.NFLTeam");

            var opponentLabel = new Label();
            opponentLabel.SetBinding(Label.TextProperty, "TargetPlayer.NextGameOpponent");

            var kickoffLabel = new Label();
            kickoffLabel.SetBinding(Label.TextProperty, "TargetPlayer.NextGameKickoff");

            var nextGame = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { opponentLabel, kickoffLabel }
            };
            nextGame.SetBinding(IsVisibleProperty, nameof(LineupActionForMobile.ShowPlayerDetails));

            var openSlotLabel = new Label();
            openSlotLabel.SetBinding(Label.TextProperty, nameof(LineupActionForMobile.MoveToOpenSlotLabel));

            var openSlot = new StackLayout
            {
                Children = { openSlotLabel }
            };
            // This section uses a separate flag, ShowOpenSlotDetails, instead of
            // ShowPlayerDetails.
            openSlot.SetBinding(IsVisibleProperty, nameof(LineupActionForMobile.ShowOpenSlotDetails));

            var actionButton = new Button();
            actionButton.SetBinding(Button.TextProperty, nameof(LineupActionForMobile.ActionButtonLabel));
            actionButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.ExecuteLineupActionCommand", source: this));
            // The path "." passes the whole LineupActionForMobile item as the command parameter.
            actionButton.SetBinding(Button.CommandParameterProperty, ".");

            // The children stack vertically in the order listed, with position and team sharing
            // one horizontal row.
            return new StackLayout
            {
                Children =
                {
                    headshot,
                    nameLabel,
                    new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Children = { positionLabel, teamLabel }
                    },
                    nextGame,
                    openSlot,
                    actionButton
                }
            };
        }
    }
}
