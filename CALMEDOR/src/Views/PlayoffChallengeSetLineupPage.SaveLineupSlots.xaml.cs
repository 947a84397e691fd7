/*
 * Holds two helpers for the lineup page. The first saves the whole starting lineup through the
 * view model inside ApiCallWrapper and returns only the boolean first item of the result. The
 * second builds the cell template for each lineup slot in code. Each cell binds to one slot item.
 * It shows either player details or an empty-slot label, and it sends add and delete taps to
 * commands on the page's view model.
 */
using System;

using System.Threading.Tasks;

using CALMEDOR.Shared;
using CALMEDOR.Shared.Models;
using CALMEDOR.ViewModels;
using CALMEDOR.Services;

using Xamarin.Forms;
using SQLite;
using Rg.Plugins.Popup.Exceptions;
using Rg.Plugins.Popup.Services;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlayoffChallengeSetLineupPage : ContentPage
    {
        private async Task<bool> SaveCompleteLineup()
        {
            // Stays false unless the lambda reaches the assignment below, so that is what the
            // method returns if the lambda never runs or fails before that point.
            bool result = false;
            await ApiCallWrapper<bool>(async (ApiEnvelope<CALMEDORChallengeStartingLineupRequestVM> requestEnvelope) =>
            {
                requestEnvelope.ByPassIsBusy = true;

                // Passes the page's token, so cancelling _cancellationTokenSource also cancels the
                // save.
                var xResult = await _pageViewModel.SaveCompleteLineup(_cancellationTokenSource.Token);
                // The flag is copied out here because the value awaited from ApiCallWrapper is not
                // read. The full tuple is still returned to the wrapper.
                result = xResult.Item1;

                return xResult;
            });

            return result;
        }

        private static DataTemplate CreateStartingLineupSlotTemplate()
        {
            return new DataTemplate(() =>
            {
                var slotButton = new Button();
                // The style and the label both come from the slot item, so each slot button can
                // look different according to its own data.
                slotButton.SetBinding(VisualElement.StyleProperty, "PositionSlotButtonStyle");
                slotButton.SetBinding(Button.TextProperty, "SlotLabel");

                var headshotImage = new Image();
                headshotImage.SetBinding(Image.SourceProperty, "Player.HeadshotImageUrl");
                // Uses the same ShowPlayerInfo flag as playerInfoLayout below, so the headshot and
                // the player text appear and disappear together.
                headshotImage.SetBinding(VisualElement.IsVisibleProperty, "ShowPlayerInfo");

                var playerNameLabel = new Label();
                playerNameLabel.SetBinding(Label.TextProperty, "Player.FirstInitialAndLastName");

                var playerNameTap = new TapGestureRecognizer();
                // "." binds the whole slot item, not just its Player, as the tap's parameter.
                playerNameTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                playerNameLabel.GestureRecognizers.Add(playerNameTap);

                var injuryStatusLabel = new Label();
                injuryStatusLabel.SetBinding(Label.TextProperty, "Player.InjuryStatus");

                var positionLabel = new Label();
                positionLabel.SetBinding(Label.TextProperty, "Player.PositionLabel");
                positionLabel.SetBinding(VisualElement.StyleProperty, "Player.PositionColorStyle");

                var teamLabel = new Label();
                teamLabel.SetBinding(Label.TextProperty, "Player.NFLTeamLabel");

                var emptySlotLabel = new Label();
                emptySlotLabel.SetBinding(VisualElement.IsVisibleProperty, "ShowEmptySlotLabel");

                var playerInfoLayout = new StackLayout
                {
                    Children = { playerNameLabel, injuryStatusLabel, positionLabel, teamLabel }
                };
                playerInfoLayout.SetBinding(VisualElement.IsVisibleProperty, "ShowPlayerInfo");

                var projectedPointsLabel = new Label();
                projectedPointsLabel.SetBinding(Label.TextProperty, "Player.ProjectedFantasyPoints");

                var lockedImage = new Image();
                lockedImage.SetBinding(VisualElement.IsVisibleProperty, "ShowLockedImage");

                var addButton = new Button();
                addButton.SetBinding(VisualElement.IsVisibleProperty, "ShowPCAddButton");
                // The cell's BindingContext is the slot item, which has no AddPlayerCommand.
                // FindAncestorBindingContext walks up the visual tree to the first ancestor whose
                // BindingContext is a PlayoffChallengeSetLineupViewModel and binds to that
                // object's command.
                addButton.SetBinding(Button.CommandProperty, new Binding(nameof(PlayoffChallengeSetLineupViewModel.AddPlayerCommand), source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(PlayoffChallengeSetLineupViewModel))));
                // The add command receives the slot itself, which an empty slot still has.
                addButton.SetBinding(Button.CommandParameterProperty, ".");

                var deleteButton = new Button();
                deleteButton.SetBinding(VisualElement.IsVisibleProperty, "ShowPCDeleteButton");
                deleteButton.SetBinding(Button.CommandProperty, new Binding(nameof(PlayoffChallengeSetLineupViewModel.DeletePlayerCommand), source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(PlayoffChallengeSetLineupViewModel))));
                // The delete command receives only the slot's Player, not the slot.
                deleteButton.SetBinding(Button.CommandParameterProperty, "Player");

                // The children are laid out left to right in the order listed. For example, the
                // slot button always comes first and the delete button last.
                return new ViewCell
                {
                    View = new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Children =
                        {
                            slotButton,
                            headshotImage,
                            playerInfoLayout,
                            emptySlotLabel,
                            projectedPointsLabel,
                            lockedImage,
                            addButton,
                            deleteButton
                        }
                    }
                };
            });
        }
    }
}
