/*
 * Builds the lineup editor's row template in code and moves players between lineup slots when a
 * row's move button is tapped or a row is swiped. Both move handlers follow the same path: reject
 * empty, locked or already-moving slots, mark the slot as moving, persist pending view model edits
 * through Save, reassign the player between slot view models, then write the rostered player and
 * slot collections to settings under league-scoped keys. The page's EditLineupViewModel is the
 * shared state: it backs the bindings, holds StartingLineupCollection and receives ShowContent as
 * a callback. The back button leaves edit mode before it navigates.
 */
namespace CALMEDOR.Views
{
    using CALMEDOR.Shared.Models;
    using CALMEDOR.Shared.Services;
    using Rg.Plugins.Popup.Extensions;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Syncfusion.ListView.XForms;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditLineupPage : ContentPage
    {
        /// <summary>
        /// Used as the page's BindingContext, so page bindings and the row template's
        /// PlayerCardCommand binding resolve against it.
        /// </summary>
        public EditLineupViewModel ViewModel { get; set; }

        public EditLineupPage()
        {
            this.InitializeComponent();
            // InitializeComponent must run first, because ShowContent touches DataContent and
            // SetLayout touches startingLineupList, both named elements that it assigns.
            this.ViewModel = new EditLineupViewModel(ShowContent);
            this.BindingContext = this.ViewModel;

            SetLayout();
        }

        public EditLineupPage(MyLineup lineup)
        {
            this.InitializeComponent();
            // Same setup as the parameterless constructor, with the lineup to edit handed to the
            // view model.
            this.ViewModel = new EditLineupViewModel(lineup, ShowContent);
            this.BindingContext = this.ViewModel;

            SetLayout();
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the press. In edit mode the first back press only turns edit
            // mode off and the page stays; the next press navigates normally.
            if (this.ViewModel.InEditMode)
            {
                this.ViewModel.InEditMode = false;
                return true;
            }

            return base.OnBackButtonPressed();
        }

        /// <summary>
        /// The row template is built in code. Each binding path but the player card command, which
        /// comes from the page's BindingContext, is resolved against the row's item, so "Player.X"
        /// paths need the slot to expose a Player.
        /// </summary>
        void SetLayout()
        {
            // The factory runs once per row, so each call builds a fresh set of views whose
            // bindings resolve against that row's slot view model.
            this.startingLineupList.ItemTemplate = new DataTemplate(() =>
            {
                Button slotButton = new Button();
                slotButton.SetBinding(VisualElement.StyleProperty, "StartingSlotButtonStyle");
                slotButton.SetBinding(Button.TextProperty, "SlotLabelFormatted");

                Button moveButton = new Button();
                moveButton.SetBinding(VisualElement.IsVisibleProperty, "Player.ShowMoveButton");
                moveButton.SetBinding(Button.CommandParameterProperty, "Player");
                // The handler reads the slot from the button's BindingContext, which the button
                // inherits from the row.
                moveButton.Clicked += this.OnSlotTapMove;

                Image lockedImage = new Image();
                lockedImage.SetBinding(VisualElement.IsVisibleProperty, "ShowLockedImage");

                Image headshotImage = new Image();
                headshotImage.SetBinding(Image.SourceProperty, "Player.HeadshotImageUrl");

                Label nameLabel = new Label();
                nameLabel.SetBinding(Label.TextProperty, "Player.FirstInitialAndLastName");

                TapGestureRecognizer playerTap = new TapGestureRecognizer();
                // With source set to the page, the path goes through the page's BindingContext, so
                // the command follows whatever view model the page holds rather than the row item.
                playerTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.PlayerCardCommand", source: this));
                playerTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, "Player");

                Label injuryLabel = new Label();
                injuryLabel.SetBinding(Label.TextProperty, "Player.InjuryStatus");

                Label positionLabel = new Label();
                positionLabel.SetBinding(Label.TextProperty, "Player.Position");
                positionLabel.SetBinding(VisualElement.StyleProperty, "Player.PositionColorStyle");

                Label teamLabel = new Label();
                teamLabel.SetBinding(Label.TextProperty, "Player.NFLTeam");

                Label opponentLabel = new Label();
                opponentLabel.SetBinding(Label.TextProperty, "Player.NextGameOpponent");

                Label kickoffLabel = new Label();
                kickoffLabel.SetBinding(Label.TextProperty, "Player.NextGameKickoff");

                Label projectionLabel = new Label();
                projectionLabel.SetBinding(Label.TextProperty, "Player.ProjectedFantasyPointsLabel");

                StackLayout playerDetails = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Children = { positionLabel, teamLabel, opponentLabel, kickoffLabel }
                };

                StackLayout playerInfo = new StackLayout
                {
                    Children = { nameLabel, injuryLabel, playerDetails }
                };
                playerInfo.GestureRecognizers.Add(playerTap);

                // There are five columns: slot button, image, player info, projection and move
                // button. Only column 2 is Star and takes the leftover width; the others size to
                // their content.
                Grid slotGrid = new Grid
                {
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = GridLength.Star },
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = GridLength.Auto }
                    }
                };
                slotGrid.Children.Add(slotButton, 0, 0);
                slotGrid.Children.Add(lockedImage, 1, 0);
                // This shares column 1 with lockedImage. Because it is added later, the headshot
                // is layered above the lock image.
                slotGrid.Children.Add(headshotImage, 1, 0);
                slotGrid.Children.Add(playerInfo, 2, 0);
                slotGrid.Children.Add(projectionLabel, 3, 0);
                slotGrid.Children.Add(moveButton, 4, 0);

                return slotGrid;
            });
        }

        private void ShowContent()
        {
            // Passed to the view model as its callback. It makes the lineup content visible.
            this.DataContent.IsVisible = true;
        }

        private void OnFABTapped(object sender, EventArgs e)
        {
            this.FAB.IsActive = true;
        }

        private void OnHoldToMove(object sender, EventArgs e)
        {
        }

        private async void OnSlotSwipeMove(object sender, EventArgs e)
        {
            // The slot comes from the SwipeView's BindingContext. If that context is not a slot
            // view model, viewModel is null and the handler does nothing.
            SwipeView swipeView = sender as SwipeView;
            StartingLineupSlotViewModel viewModel = swipeView.BindingContext as StartingLineupSlotViewModel;

            if (viewModel != null)
            {
                // IsPlayerMoving blocks a second move on the same slot while the awaited Save
                // below is still running. Empty slots and locked players are never moved.
                if (viewModel.Player == null || viewModel.IsPlayerMoving || !viewModel.Player.IsUnlocked)
                {
                    return;
                }

                // The flag is set before the await, so a second swipe that arrives while Save is
                // running hits the guard above.
                viewModel.IsPlayerMoving = true;
                // The close is queued on the main thread, so the swipe UI collapses without
                // waiting for the save.
                Device.BeginInvokeOnMainThread(() => swipeView.Close());

                if (this.ViewModel.IsDirty)
                {
                    // Outstanding edits are persisted before the move is applied to the
                    // collections below.
                    await this.ViewModel.Save();
                }

                // A starter moves to the bench. The player goes into the first entry of
                // StartingLineupCollection, and the swiped slot is relabelled BENCH and emptied.
                if (viewModel.AssignedPosition != Position.BENCH)
                {
                    this.ViewModel.StartingLineupCollection[0].Player = viewModel.Player;
                    this.ViewModel.StartingLineupCollection[0].Player.StartingSlotViewModel = this.ViewModel.StartingLineupCollection[0];

                    this.ViewModel.StartingLineupCollection[0].ShowLockedImage = false;
                    this.ViewModel.StartingLineupCollection[0].ProjectionCaptionVisibility = false;
                    this.ViewModel.StartingLineupCollection[0].PlayerFirstInitialAndLast = viewModel.PlayerFirstInitialAndLast;

                    viewModel.AssignedPosition = Position.BENCH;
                    viewModel.Player = null;
                    viewModel.ShowLockedImage = false;
                    viewModel.PlayerFirstInitialAndLast = null;
                }
                else
                {
                    // A benched player fills the first empty matching slot in collection order. An
                    // exact position match counts, and a FLEX player also matches RB, WR and TE
                    // slots. For example, a FLEX player whose RB slot is full and WR slot empty
                    // lands in WR. If no slot matches, nothing moves, but the settings below are
                    // still written.
                    foreach (StartingLineupSlotViewModel slot in this.ViewModel.StartingLineupCollection)
                    {
                        if (slot.AssignedPosition == viewModel.Player.Position || (viewModel.Player.Position == Position.FLEX && (slot.AssignedPosition == Position.RB || slot.AssignedPosition == Position.WR ||
                            slot.AssignedPosition == Position.TE)))
                        {
                            if (slot.Player == null)
                            {
                                slot.Player = viewModel.Player;
                                slot.Player.StartingSlotViewModel = slot;

                                slot.ShowLockedImage = false;
                                slot.ProjectionCaptionVisibility = false;
                                slot.PlayerFirstInitialAndLast = viewModel.PlayerFirstInitialAndLast;

                                // The source slot takes the target slot's position and is emptied,
                                // so the player now lives only in the target slot.
                                viewModel.AssignedPosition = slot.AssignedPosition;
                                viewModel.Player = null;
                                viewModel.ShowLockedImage = false;
                                viewModel.PlayerFirstInitialAndLast = null;

                                AnalyticsService.TrackEvent("EditLineupFABTap");

                                break;
                            }
                        }
                    }
                }

                // Each key combines App.CurrentLeagueId with the setting name, and the slot key
                // also appends League.CurrentYear, so each league and each year keep separate
                // stored lists.
                DependencyService.Get<ISettingsHelper>().Save<List<RosteredPlayerViewModel>>($"{App.CurrentLeagueId}_{Settings.RosteredPlayerViewModels}", this.ViewModel.RosteredPlayerCollection.ToList());
                DependencyService.Get<ISettingsHelper>().Save<List<StartingLineupSlotViewModel>>($"{App.CurrentLeagueId}_{Settings.StartingLineupSlotViewModels}_{this.ViewModel.League.CurrentYear}", this.ViewModel.StartingLineupCollection.ToList());

                // The flag is cleared only at the end, so the slot accepts a new move once both
                // collections have been written.
                viewModel.IsPlayerMoving = false;
            }
        }

        private async void OnSlotTapMove(object sender, EventArgs e)
        {
            Button button = sender as Button;
            // Same flow as OnSlotSwipeMove, minus closing a swipe view. The button's
            // BindingContext is the row's slot view model.
            StartingLineupSlotViewModel viewModel = button.BindingContext as StartingLineupSlotViewModel;

            if (viewModel != null)
            {
                if (viewModel.Player == null || viewModel.IsPlayerMoving || !viewModel.Player.IsUnlocked)
                {
                    return;
                }

                // This blocks repeated taps on the same slot while Save below is awaited.
                viewModel.IsPlayerMoving = true;

                if(this.ViewModel.IsDirty)
                {
                    await this.ViewModel.Save();
                }

                // If moving player out of starting slot onto bench, need to remove from starting slot and move to bench Roster slot
                if(viewModel.AssignedPosition != Position.BENCH)
                {
                    this.ViewModel.StartingLineupCollection[0].Player = viewModel.Player;
                    this.ViewModel.StartingLineupCollection[0].Player.StartingSlotViewModel = this.ViewModel.StartingLineupCollection[0];

                    this.ViewModel.StartingLineupCollection[0].ShowLockedImage = false;
                    this.ViewModel.StartingLineupCollection[0].ProjectionCaptionVisibility = false;
                    this.ViewModel.StartingLineupCollection[0].PlayerFirstInitialAndLast = viewModel.PlayerFirstInitialAndLast;

                    viewModel.AssignedPosition = Position.BENCH;
                    viewModel.Player = null;
                    viewModel.ShowLockedImage = false;
                    viewModel.PlayerFirstInitialAndLast = null;
                }
                else
                {
                    foreach (StartingLineupSlotViewModel slot in this.ViewModel.StartingLineupCollection)
                    {
                        // Same matching rule as the swipe path: an exact position, or a FLEX
                        // player into an RB, WR or TE slot. The first empty match wins.
                        if (slot.AssignedPosition == viewModel.Player.Position || (viewModel.Player.Position == Position.FLEX && (slot.AssignedPosition == Position.RB || slot.AssignedPosition == Position.WR ||
                            slot.AssignedPosition == Position.TE)))
                        {
                            if (slot.Player == null)
                            {
                                slot.Player = viewModel.Player;
                                slot.Player.StartingSlotViewModel = slot;

                                slot.ShowLockedImage = false;
                                slot.ProjectionCaptionVisibility = false;
                                slot.PlayerFirstInitialAndLast = viewModel.PlayerFirstInitialAndLast;

                                viewModel.AssignedPosition = slot.AssignedPosition;
                                viewModel.Player = null;
                                viewModel.ShowLockedImage = false;
                                viewModel.PlayerFirstInitialAndLast = null;

                                AnalyticsService.TrackEvent("EditLineupFABTap");

                                break;
                            }
                        }
                    }
                }

                // These are the same league-scoped keys as in the swipe handler, so both paths
                // overwrite the same stored lists.
                DependencyService.Get<ISettingsHelper>().Save<List<RosteredPlayerViewModel>>($"{App.CurrentLeagueId}_{Settings.RosteredPlayerViewModels}", this.ViewModel.RosteredPlayerCollection.ToList());
                DependencyService.Get<ISettingsHelper>().Save<List<StartingLineupSlotViewModel>>($"{App.CurrentLeagueId}_{Settings.StartingLineupSlotViewModels}_{this.ViewModel.League.CurrentYear}", this.ViewModel.StartingLineupCollection.ToList());

                viewModel.IsPlayerMoving = false;
            }
        }
    }
}
