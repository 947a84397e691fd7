using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CALMEDOR.ViewModels;
using CALMEDOR.Shared.Models;
using Rg.Plugins.Popup.Services;
using System.Collections.ObjectModel;
using System.Diagnostics;
using Xamarin.Essentials;

namespace CALMEDOR.Views
{
    /// <summary>
    /// Update 20250912: Implemented improved edit lineup move player page with Shared project ViewModel management
    /// Provides visual player movement display with button-based interactions
    /// Shows current player slot with position-colored border and available players for selected position
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditLineupMovePlayerPage : ContentPage
    {
        // Update 20250912: Player selection and action management
        private RosteredPlayerViewModel selectedAvailablePlayer = null;
        /// <summary>
        /// If no player is found for the id, this stays null, and the names built from it in
        /// CreateMoveAction come out blank instead of throwing.
        /// </summary>
        private RosteredPlayerViewModel movingPlayer = null;
        /// <summary>
        /// This stays "" until a player is found in the lineup. Every action built by
        /// CreateMoveAction copies this value into all three target position fields.
        /// </summary>
        private string targetPosition = "";

        public EditLineupMovePlayerPage(LineupViewModel lineupVM, string playerId, string position)
        {
            // This must run before BindingContext is set and before the setup below, because it
            // creates named elements such as CurrentPlayerBorder.
            InitializeComponent();

            // Update 20250912: Use Shared project ViewModels for improved management
            BindingContext = new LineupViewModel
            {
                Week = lineupVM.Week,
                SelectedWeek = lineupVM.SelectedWeek,
                AvailablePlayerGroups = lineupVM.AvailablePlayerGroups,
                // Clone lineup actions from existing VM to avoid reference issues
                LineupActions = new ObservableCollection<LineupActionForMobile>(lineupVM.LineupActions)
            };

            // Update 20250912: Initialize UI with current player and open slot information
            InitializeMovePlayerInterface(playerId, position);
        }

        #region Update 20250912: Move Player Interface Setup

        /// <summary>
        /// Update 20250912: Initialize the player movement interface with current player and open slot details
        /// Updated September 26, 2025: Changed from position-based to playerId-based matching for injury status updates
        /// </summary>
        /// <param name="playerId">ID of the player to move (injured player being replaced)</param>
        /// <param name="position">Target position (RB, WR, TE, etc.) for available players</param>
        private void InitializeMovePlayerInterface(string playerId, string position)
        {
            // Update 20250930: Debug logging to track parameter values
            Debug.WriteLine($"[EditLineupMovePlayerPage] InitializeMovePlayerInterface called with playerId: '{playerId}', position: '{position}'");

            // Update 20250912: Find the player to move (current player in this lineup slot)
            movingPlayer = FindPlayerInLineup(playerId);

            // The available players below are still shown when no player matches, so the page
            // stays usable for the position alone.
            if (movingPlayer != null)
            {
                Debug.WriteLine($"[EditLineupMovePlayerPage] Found player: {movingPlayer.FirstInitialAndLastName} ({movingPlayer.Position})");

                // Update 20250912: Display current player with position-colored border
                var currentPlayer = ((LineupViewModel)BindingContext).LineupActions
                    .FirstOrDefault(a => a.TargetPlayer?.PlayerId == playerId);

                // This runs the same id match as FindPlayerInLineup, so it only comes out null
                // here when a null action came before the match.
                if (currentPlayer != null)
                {
                    // The border color comes from the position argument, not from
                    // movingPlayer.Position, so the slot is colored for the target position.
                    // Matching is exact and case-sensitive, and any other string, such as "",
                    // gives White.
                    CurrentPlayerBorder.BackgroundColor = position switch
                    {
                        "QB" => Color.FromHex("#DC3545"),    // Red
                        "RB" => Color.FromHex("#00A86B"),    // Green
                        "WR" => Color.FromHex("#007BFF"),    // Blue
                        "TE" => Color.FromHex("#FF8C00"),    // Orange
                        "W/R/T" => Color.FromHex("#9370DB"), // Purple
                        "FLX" => Color.FromHex("#6F42C1"),   // Dark violet - combined W/R/T/QB position
                        "D/ST" => Color.FromHex("#8B4513"),  // Brown
                        "K" => Color.FromHex("#20B2AA"),     // Teal
                        "UTIL" => Color.FromHex("#CB0000"),  // Red
                        _ => Color.White
                    };
                    Debug.WriteLine($"[EditLineupMovePlayerPage] Current player border set to position: {position}");
                }

                // Update 20250930: Set target position for available players
                targetPosition = position;
                // Later actions copy this value, so it has to be set before any move is staged.
                Debug.WriteLine($"[EditLineupMovePlayerPage] Target position for open slots filtering: '{targetPosition}'");
            }
            else
            {
                Debug.WriteLine($"[EditLineupMovePlayerPage] WARNING: No player found for playerId: '{playerId}'");
            }

            // Update 20250912: Show available players for the specific position
            ShowAvailablePlayersForPosition(position);
        }

        /// <summary>
        /// Update 20250924: Find player in current lineup by PlayerId with enhanced error handling
        /// Replaces position-based searching with direct PlayerId matching
        /// </summary>
        /// <param name="playerId">PlayerId of the player to find</param>
        /// <returns>Player if found, null otherwise</returns>
        private RosteredPlayerViewModel FindPlayerInLineup(string playerId)
        {
            try
            {
                // Update 20250924: Validate inputs first
                if (string.IsNullOrEmpty(playerId))
                {
                    Debug.WriteLine($"ERROR in FindPlayerInLineup: PlayerId is null or empty");
                    // A null or empty id returns before the lineup is scanned, so the page opens
                    // with no moving player.
                    return null;
                }

                // A BindingContext that is not a LineupViewModel makes this cast throw. The catch
                // below turns that into a null result.
                var lineupVM = (LineupViewModel)BindingContext;
                if (lineupVM?.LineupActions == null)
                {
                    Debug.WriteLine($"ERROR in FindPlayerInLineup: LineupActions collection is null for PlayerId: {playerId}");
                    return null;
                }

                // Update 20250924: Enhanced PlayerId-based matching with validation
                var foundAction = lineupVM.LineupActions
                    .FirstOrDefault(a => a?.TargetPlayer?.PlayerId == playerId);

                if (foundAction != null)
                {
                    Debug.WriteLine($"Found player in lineup - PlayerId: {foundAction.TargetPlayer.PlayerId}, Position: {foundAction.TargetPlayer.Position}");
                    return foundAction.TargetPlayer;
                }

                Debug.WriteLine($"No player found with PlayerId: {playerId}");
                return null;
            }
            catch (Exception ex)
            {
                Debug.WriteLine($"ERROR in FindPlayerInLineup for PlayerId '{playerId}': {ex.Message}");
                return null;
            }
        }

        /// <summary>
        /// Update 20250930: Show available players for the specific target position - cached filtering
        /// Updated to improve performance and prevent incorrect position match issues
        /// </summary>
        /// <param name="position">Target position to filter available players</param>
        private void ShowAvailablePlayersForPosition(string position)
        {
            // Unlike FindPlayerInLineup, this cast is not inside a try, so a wrong BindingContext
            // type throws here.
            var lineupVM = (LineupViewModel)BindingContext;

            // Update 20250930: Log position to verify correct value
            Debug.WriteLine($"[EditLineupMovePlayerPage] ShowAvailablePlayersForPosition called with position: '{position}'");

            // Update 20250930: Check if we need to refresh filtered players
            if (_needsInitialFiltering || _lastFilteredPosition != position)
            {
                // Get fresh filtered players
                var filteredPlayers = GetFilteredPlayersForPosition(position);

                // Update 20250930: Log filtered players for debugging
                Debug.WriteLine($"[EditLineupMovePlayerPage] Filtered players for position '{position}': {string.Join(", ", filteredPlayers.Select(p => p.FirstInitialAndLastName + " (" + p.Position + ")"))}");

                // Update 20250930: Only update if position has changed
                if (_lastFilteredPosition != position)
                {
                    // The bound list is replaced only when the position differs from the last one
                    // filtered, so repeat calls for the same position leave the on-screen list and
                    // the selection as they are.
                    lineupVM.AvailablePlayersByPosition = filteredPlayers;

                    // Update 20250912: Reset selected player when changing positions
                    if (selectedAvailablePlayer == null || !filteredPlayers.Contains(selectedAvailablePlayer))
                    {
                        // If the previous selection is not in the new list, the first filtered
                        // player becomes the default. An empty list leaves the selection null, and
                        // a staged move then has no available player to use.
                        selectedAvailablePlayer = filteredPlayers.FirstOrDefault();
                        Debug.WriteLine($"[EditLineupMovePlayerPage] Selected default player: {selectedAvailablePlayer?.FirstInitialAndLastName ?? "None"}");
                    }
                }

                // Update 20250930: Reset the initial filtering flag
                _needsInitialFiltering = false;
            }
            else
            {
                // The filtered list was already applied for this position, so nothing is
                // recomputed and the current selection is kept.
                Debug.WriteLine($"[EditLineupMovePlayerPage] Using cached filtered players for position: '{position}'");
            }
        }

        #endregion

        #region Lineup Action Item Layout

        /// <summary>
        /// Builds the item layout for a staged lineup action: player headshot, name, injury status,
        /// position, team, next game details, open slot button and action button
        /// </summary>
        private DataTemplate CreateLineupActionTemplate()
        {
            // The factory runs once for each displayed item, so every row gets its own views and
            // bindings.
            return new DataTemplate(() =>
            {
                var headshotImage = new Image
                {
                    WidthRequest = 48,
                    HeightRequest = 48,
                    Aspect = Aspect.AspectFill
                };
                // ShowPlayerDetails and ShowOpenSlotDetails are set as opposites in
                // CreateMoveAction, so a row shows either the player details or the status button,
                // never both.
                headshotImage.SetBinding(VisualElement.IsVisibleProperty, nameof(LineupActionForMobile.ShowPlayerDetails));
                headshotImage.SetBinding(Image.SourceProperty, "TargetPlayer.HeadshotImageUrl");

                var playerDetailsLayout = new StackLayout { Spacing = 2 };
                playerDetailsLayout.SetBinding(VisualElement.IsVisibleProperty, nameof(LineupActionForMobile.ShowPlayerDetails));

                var nameLabel = new Label { FontAttributes = FontAttributes.Bold };
                nameLabel.SetBinding(Label.TextProperty, "TargetPlayer.FirstInitialAndLastName");
                var playerTap = new TapGestureRecognizer();
                playerTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.PlayerCardCommand", source: this));
                playerTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, nameof(LineupActionForMobile.TargetPlayer));
                nameLabel.GestureRecognizers.Add(playerTap);

                var injuryStatusLabel = new Label { FontSize = 12 };
                injuryStatusLabel.SetBinding(Label.TextProperty, "TargetPlayer.InjuryStatus");

                var positionLabel = new Label { FontSize = 12 };
                positionLabel.SetBinding(Label.TextProperty, "TargetPlayer.Position");
                // The label style is bound per player, so the position text is colored the same
                // way as the data supplies it.
                positionLabel.SetBinding(Label.StyleProperty, "TargetPlayer.PositionColorStyle");

                var teamLabel = new Label { FontSize = 12 };
                teamLabel.SetBinding(Label.TextProperty, "TargetPlayer.NFLTeam");

                playerDetailsLayout.Children.Add(nameLabel);
                playerDetailsLayout.Children.Add(injuryStatusLabel);
                playerDetailsLayout.Children.Add(new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Children = { positionLabel, teamLabel }
                });

                var nextGameLayout = new StackLayout { Spacing = 2 };
                nextGameLayout.SetBinding(VisualElement.IsVisibleProperty, nameof(LineupActionForMobile.ShowPlayerDetails));

                var opponentLabel = new Label { FontSize = 12 };
                opponentLabel.SetBinding(Label.TextProperty, "TargetPlayer.NextGameOpponent");

                var kickoffLabel = new Label { FontSize = 12 };
                kickoffLabel.SetBinding(Label.TextProperty, "TargetPlayer.NextGameKickoff");

                nextGameLayout.Children.Add(opponentLabel);
                nextGameLayout.Children.Add(kickoffLabel);

                var openSlotLayout = new StackLayout();
                openSlotLayout.SetBinding(VisualElement.IsVisibleProperty, nameof(LineupActionForMobile.ShowOpenSlotDetails));

                var moveToOpenSlotButton = new Button();
                moveToOpenSlotButton.SetBinding(Button.TextProperty, nameof(LineupActionForMobile.MoveToOpenSlotLabel));
                moveToOpenSlotButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.ExecuteLineupActionCommand", source: this));
                moveToOpenSlotButton.SetBinding(Button.CommandParameterProperty, ".");
                openSlotLayout.Children.Add(moveToOpenSlotButton);

                var actionButton = new Button();
                actionButton.SetBinding(Button.TextProperty, nameof(LineupActionForMobile.ActionButtonLabel));
                actionButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.ExecuteLineupActionCommand", source: this));
                // The "." path passes the whole LineupActionForMobile item as the button's
                // parameter, not just one property.
                actionButton.SetBinding(Button.CommandParameterProperty, ".");

                return new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Padding = new Thickness(8),
                    Children =
                    {
                        headshotImage,
                        playerDetailsLayout,
                        nextGameLayout,
                        openSlotLayout,
                        actionButton
                    }
                };
            });
        }

        #endregion

        #region Update 20250912: Action Button Methods

        /// <summary>
        /// Update 20250916: Create LineupActionForMobile objects for move operations
        /// Updated with comprehensive property setting to prevent IndexOutOfRange errors
        /// </summary>
        private LineupActionForMobile CreateMoveAction(RosteredPlayerViewModel player, string actionType)
        {
            // This uses local device time. The seconds count is measured from local midnight, for
            // example 14:30:15 gives 52215.
            var now = DateTime.Now;
            var currentTime = now.TimeOfDay.TotalSeconds;
            
            // The action keeps both the player object and its id. The display name is also copied
            // here, so the text is fixed at the moment the action is created.
            return new LineupActionForMobile
            {
                // Core action identification properties
                ActionDate = now,
                CurrentTimeInSeconds = currentTime,
                ActionType = actionType,
                
                // Player-related properties with proper names
                TargetPlayerId = player.PlayerId,
                TargetPlayer = player,
                TargetPlayerNameDisplay = player.FirstInitialAndLastName,
                
                // Target position properties
                TargetPosition = targetPosition,
                TargetPositionForAction = targetPosition,
                TargetPositionToMoveTo = targetPosition,
                
                // Add display properties
                NameToDisplay = $"{movingPlayer?.FirstName} {movingPlayer?.LastName} ⇄ {player.FirstName} {player.LastName}",
                DisplayText = actionType switch 
                {
                    "MoveToStarter" => $"Move {movingPlayer?.FirstName} {movingPlayer?.LastName} to Starter",
                    "UpdateInjuryStatus" => $"Update {player.FirstInitialAndLastName} status to {player.InjuryStatus}",
                    "MoveToBench" => $"Move {selectedAvailablePlayer?.FirstInitialAndLastName ?? player.FirstInitialAndLastName} to Bench",
                    _ => $"Move {player.FirstName} {player.LastName} to {targetPosition}"
                },
                
                // UI state properties
                ShowPlayerDetails = actionType != "UpdateInjuryStatus",
                ShowOpenSlotDetails = actionType == "UpdateInjuryStatus",
                
                // Button properties
                ActionButtonLabel = "Stage Move",
                MoveToOpenSlotLabel = "Update Status"
            };
        }

        #endregion
    }
}
