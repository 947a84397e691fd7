/*
 * Builds the page's visual tree in code: a close button, a title, a card describing the player
 * being moved, and three action sections for starters, bench and injured reserve. Each displayed
 * value comes from a binding against the page's BindingContext. The binding paths name members of
 * EditLineupMovePlayerViewModel and of its LineupSwapVM and ActionPlayer properties, and nothing
 * here sets that context. BuildLayout assigns Content, so whatever the page showed before is
 * replaced. CreateActionSection builds each section as a labelled stack whose visibility and items
 * are both bound.
 */
using MvvmHelpers.Commands;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using CALMEDOR.ViewModels;
using CALMEDOR.Shared.Models;

namespace CALMEDOR.Views
{
    public partial class EditLineupMovePlayerPage : ContentPage
    {
        private void BuildLayout()
        {
            var closeButton = new Button { Text = "Close", HorizontalOptions = LayoutOptions.End };
            // The path comes from nameof, so renaming CloseCommand in the view model keeps this
            // binding in step. The string paths used elsewhere get no such check.
            closeButton.SetBinding(Button.CommandProperty, nameof(EditLineupMovePlayerViewModel.CloseCommand));

            var titleLabel = new Label { FontAttributes = FontAttributes.Bold };
            // Nested path: the title is read through the LineupSwapVM property rather than from
            // the page's view model itself.
            titleLabel.SetBinding(Label.TextProperty, "LineupSwapVM.ActionPlayerMoveTitle");

            var slotButton = new Button();
            // The slot button takes both its style and its text from LineupSwapVM, so its look
            // follows the slot state held there.
            slotButton.SetBinding(VisualElement.StyleProperty, "LineupSwapVM.StartingSlotButtonStyle");
            slotButton.SetBinding(Button.TextProperty, "LineupSwapVM.RosterSlotLabel");

            var headshot = new Image { WidthRequest = 48, HeightRequest = 48 };
            headshot.SetBinding(Image.SourceProperty, "ActionPlayer.HeadshotImageUrl");

            var nameLabel = new Label { FontAttributes = FontAttributes.Bold };
            nameLabel.SetBinding(Label.TextProperty, "ActionPlayer.FirstInitialAndLastName");

            // The slot button's CommandParameter is the whole ActionPlayer object, not one of its
            // properties.
            slotButton.SetBinding(Button.CommandParameterProperty, nameof(EditLineupMovePlayerViewModel.ActionPlayer), BindingMode.TwoWay);

            var injuryLabel = new Label();
            injuryLabel.SetBinding(Label.TextProperty, "ActionPlayer.InjuryStatus", BindingMode.TwoWay);

            var positionLabel = new Label();
            positionLabel.SetBinding(Label.TextProperty, "ActionPlayer.Position", BindingMode.TwoWay);
            // Text and style are both bound from the player, so the label's look follows the
            // player's position.
            positionLabel.SetBinding(VisualElement.StyleProperty, "ActionPlayer.PositionColorStyle");

            var teamLabel = new Label();
            teamLabel.SetBinding(Label.TextProperty, "ActionPlayer.NFLTeam", BindingMode.TwoWay);

            var opponentLabel = new Label();
            opponentLabel.SetBinding(Label.TextProperty, "ActionPlayer.NextGameOpponent", BindingMode.TwoWay);

            var kickoffLabel = new Label();
            kickoffLabel.SetBinding(Label.TextProperty, "ActionPlayer.NextGameKickoff", BindingMode.TwoWay);

            // Card layout: the slot button and headshot sit on the left, then three rows of paired
            // labels: name and injury, position and team, opponent and kickoff.
            var playerCard = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    slotButton,
                    headshot,
                    new StackLayout
                    {
                        Spacing = 2,
                        Children =
                        {
                            new StackLayout { Orientation = StackOrientation.Horizontal, Children = { nameLabel, injuryLabel } },
                            new StackLayout { Orientation = StackOrientation.Horizontal, Children = { positionLabel, teamLabel } },
                            new StackLayout { Orientation = StackOrientation.Horizontal, Children = { opponentLabel, kickoffLabel } }
                        }
                    }
                }
            };

            // Sections appear in this fixed order. Each one takes the name of a visibility
            // property and the name of a collection property on the view model.
            var startersSection = CreateActionSection("Starters",
                nameof(EditLineupMovePlayerViewModel.ShowStartersSection),
                nameof(EditLineupMovePlayerViewModel.StartingLineupActions));
            var benchSection = CreateActionSection("Bench",
                nameof(EditLineupMovePlayerViewModel.ShowBenchSection),
                nameof(EditLineupMovePlayerViewModel.BenchActions));
            var irSection = CreateActionSection("Injured Reserve",
                nameof(EditLineupMovePlayerViewModel.ShowIRSection),
                nameof(EditLineupMovePlayerViewModel.IRActions));

            // The ScrollView lets the whole column scroll when the action lists are longer than
            // the screen.
            Content = new ScrollView
            {
                Content = new StackLayout
                {
                    Padding = 16,
                    Children =
                    {
                        closeButton,
                        titleLabel,
                        playerCard,
                        startersSection,
                        benchSection,
                        irSection
                    }
                }
            };
        }

        /// <summary>
        /// The header is literal text, while visibilityPath and actionsPath are binding paths
        /// resolved against the BindingContext the section inherits. The method is static and reads
        /// no page state.
        /// </summary>
        private static View CreateActionSection(string header, string visibilityPath, string actionsPath)
        {
            var actions = new StackLayout { Spacing = 4 };
            // BindableLayout.ItemsSource makes the stack create one child for each item in the
            // bound collection.
            actions.SetBinding(BindableLayout.ItemsSourceProperty, actionsPath, BindingMode.TwoWay);

            var section = new StackLayout
            {
                Children =
                {
                    new Label { Text = header, FontAttributes = FontAttributes.Bold },
                    actions
                }
            };
            // Visibility is bound on the outer stack, so the header and its items hide together
            // when the flag is false.
            section.SetBinding(VisualElement.IsVisibleProperty, visibilityPath, BindingMode.TwoWay);
            return section;
        }
    }
}
