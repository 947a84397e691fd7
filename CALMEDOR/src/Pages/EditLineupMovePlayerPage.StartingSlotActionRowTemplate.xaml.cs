using CALMEDOR.ViewModels;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace CALMEDOR.Pages {
    public partial class EditLineupMovePlayerPage : global::Microsoft.Maui.Controls.ContentPage {
        private sealed partial class StartingSlotActionRowTemplate {
            /// <summary>
            /// Returns one action row as a Grid: a 41-unit content row over a 1-unit separator row.
            /// The fixed columns take 41 + 47 + 84 + 60 = 232 units and the star column gets the
            /// rest, so a 360-unit-wide row leaves 128 for the player info.
            /// </summary>
            internal object LoadDataTemplate() {
                var rsLayout2 = new Grid();
                // Start keeps the row at its 42 units (41 + 1) instead of stretching to the height
                // it is offered.
                rsLayout2.VerticalOptions = LayoutOptions.Start;
                rsLayout2.HorizontalOptions = LayoutOptions.Fill;
                rsLayout2.RowDefinitions.Add(new RowDefinition { Height = new GridLength(41) });
                rsLayout2.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
                rsLayout2.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(41) });
                rsLayout2.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(47) });
                rsLayout2.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                rsLayout2.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(84) });
                rsLayout2.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60) });

                // Target starting slot
                var playerOutButton = new Button();
                Grid.SetRow(playerOutButton, 0);
                Grid.SetColumn(playerOutButton, 0);
                playerOutButton.SetBinding(VisualElement.StyleProperty, "TargetStartingSlot.StartingSlotButtonStyle");
                playerOutButton.SetBinding(Button.TextProperty, "TargetStartingSlot.SlotLabelFormatted");
                // A 1-unit margin on each side leaves a 39 x 39 button inside the 41 x 41 cell.
                playerOutButton.Margin = new Thickness(1, 1, 1, 1);
                rsLayout2.Children.Add(playerOutButton);

                // Player headshot
                var headshotImage = new global::FFImageLoading.Maui.CachedImage();
                Grid.SetRow(headshotImage, 0);
                Grid.SetColumn(headshotImage, 1);
                headshotImage.SetBinding(VisualElement.IsVisibleProperty, "ShowPlayerDetails");
                headshotImage.SetBinding(global::FFImageLoading.Maui.CachedImage.SourceProperty, "TargetPlayer.HeadshotImageUrl");
                // A dynamic resource follows later changes to the "PlayerImage" entry. If the key
                // is absent, no style is applied and no error is raised.
                headshotImage.SetDynamicResource(VisualElement.StyleProperty, "PlayerImage");
                headshotImage.BackgroundColor = Colors.Transparent;
                // Shown when the headshot URL fails to load. The FFImageLoading converter turns
                // the file name into its own image source type.
                headshotImage.SetValue(global::FFImageLoading.Maui.CachedImage.ErrorPlaceholderProperty, ((global::System.ComponentModel.TypeConverter)new global::FFImageLoading.Maui.ImageSourceConverter()).ConvertFromInvariantString("anonymous_player.png"));
                rsLayout2.Children.Add(headshotImage);

                // Player name, injury, position and team
                var infoLayout = new Grid();
                Grid.SetRow(infoLayout, 0);
                Grid.SetColumn(infoLayout, 2);
                infoLayout.SetBinding(VisualElement.IsVisibleProperty, "ShowPlayerDetails");
                infoLayout.RowSpacing = 0;
                infoLayout.ColumnSpacing = 0;
                infoLayout.Margin = new Thickness(0, 0, 5, 0);
                // Info rows of 20 + 16 = 36 units fit inside the 41-unit row, with the rest left
                // below.
                infoLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                infoLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                infoLayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
                infoLayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(16) });

                var linkLayout = new StackLayout();
                Grid.SetRow(linkLayout, 0);
                Grid.SetColumnSpan(linkLayout, 4);
                linkLayout.Orientation = StackOrientation.Horizontal;
                linkLayout.Spacing = 0;
                linkLayout.HorizontalOptions = LayoutOptions.Fill;

                var firstInitialAndLastNameLabel = new Label();
                Grid.SetRow(firstInitialAndLastNameLabel, 0);
                Grid.SetColumn(firstInitialAndLastNameLabel, 0);
                Grid.SetColumnSpan(firstInitialAndLastNameLabel, 4);
                firstInitialAndLastNameLabel.SetBinding(Label.TextProperty, "TargetPlayer.FirstInitialAndLastName");
                firstInitialAndLastNameLabel.SetDynamicResource(VisualElement.StyleProperty, "PlayerCardLink");
                firstInitialAndLastNameLabel.HorizontalOptions = LayoutOptions.Start;
                var playerCardTap = new TapGestureRecognizer();
                // The row's BindingContext is the action item, so the command is found on the
                // nearest ancestor whose BindingContext is the page view model. Without one the
                // command stays null.
                playerCardTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ShowPlayerCardCommand",
                    source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(EditLineupMovePlayerPageViewModel))));
                // The player card receives only TargetPlayer, while the move button receives the
                // whole row.
                playerCardTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, "TargetPlayer");
                firstInitialAndLastNameLabel.GestureRecognizers.Add(playerCardTap);
                linkLayout.Children.Add(firstInitialAndLastNameLabel);

                var injuryStatusLabel = new Label();
                injuryStatusLabel.SetBinding(Label.TextProperty, "TargetPlayer.InjuryStatus");
                injuryStatusLabel.TextColor = Colors.Red;
                injuryStatusLabel.FontSize = 12;
                injuryStatusLabel.Margin = new Thickness(2, 3, 0, 0);
                injuryStatusLabel.HorizontalOptions = LayoutOptions.Start;
                linkLayout.Children.Add(injuryStatusLabel);
                infoLayout.Children.Add(linkLayout);

                var positionLayout = new StackLayout();
                // The second info row, 16 units high, holds the position and team under the name.
                Grid.SetRow(positionLayout, 1);
                Grid.SetColumnSpan(positionLayout, 2);
                positionLayout.Orientation = StackOrientation.Horizontal;
                positionLayout.HorizontalOptions = LayoutOptions.Fill;
                positionLayout.Spacing = 0;

                var positionLabel = new Label();
                positionLabel.SetBinding(Label.TextProperty, "TargetPlayer.Position");
                positionLabel.SetBinding(VisualElement.StyleProperty, "TargetPlayer.PositionColorStyle");
                positionLabel.Margin = new Thickness(4, 0, 0, 0);
                positionLayout.Children.Add(positionLabel);

                var nflTeamLabel = new Label();
                nflTeamLabel.SetBinding(Label.TextProperty, "TargetPlayer.NFLTeam");
                nflTeamLabel.SetDynamicResource(VisualElement.StyleProperty, "PlayerTeam");
                positionLayout.Children.Add(nflTeamLabel);
                infoLayout.Children.Add(positionLayout);
                rsLayout2.Children.Add(infoLayout);

                // Next game
                var nextGameLayout = new Grid();
                // The next-game block fills the 84-unit column and follows the same
                // ShowPlayerDetails flag as the headshot and info blocks.
                Grid.SetRow(nextGameLayout, 0);
                Grid.SetColumn(nextGameLayout, 3);
                nextGameLayout.SetBinding(VisualElement.IsVisibleProperty, "ShowPlayerDetails");
                nextGameLayout.RowSpacing = 0;
                nextGameLayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
                nextGameLayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(16) });

                var nextGameOpponentLabel = new Label();
                Grid.SetRow(nextGameOpponentLabel, 0);
                nextGameOpponentLabel.SetBinding(Label.TextProperty, "TargetPlayer.NextGameOpponent");
                nextGameOpponentLabel.SetDynamicResource(VisualElement.StyleProperty, "TableOpponent");
                nextGameOpponentLabel.Margin = new Thickness(0, 1, 0, 0);
                nextGameLayout.Children.Add(nextGameOpponentLabel);

                var nextGameKickoffLabel = new Label();
                Grid.SetRow(nextGameKickoffLabel, 1);
                nextGameKickoffLabel.SetBinding(Label.TextProperty, "TargetPlayer.NextGameKickoff");
                nextGameKickoffLabel.SetDynamicResource(VisualElement.StyleProperty, "TableOppDate");
                nextGameLayout.Children.Add(nextGameKickoffLabel);
                rsLayout2.Children.Add(nextGameLayout);

                // Open slot label
                var playerOutStaticLabel = new Label();
                Grid.SetRow(playerOutStaticLabel, 0);
                Grid.SetColumn(playerOutStaticLabel, 1);
                // Spans columns 1 to 3, the same cells as the headshot, info and next-game blocks.
                // It only reads cleanly when ShowOpenSlotDetails and ShowPlayerDetails are not
                // both true.
                Grid.SetColumnSpan(playerOutStaticLabel, 3);
                playerOutStaticLabel.SetBinding(VisualElement.IsVisibleProperty, "ShowOpenSlotDetails");
                playerOutStaticLabel.SetBinding(Label.TextProperty, "MoveToOpenSlotLabel");
                playerOutStaticLabel.SetDynamicResource(VisualElement.StyleProperty, "TableHeader");
                playerOutStaticLabel.HorizontalOptions = LayoutOptions.Start;
                playerOutStaticLabel.Padding = new Thickness(5, 0, 0, 0);
                rsLayout2.Children.Add(playerOutStaticLabel);

                // Execute move
                var executeMoveButton = new Button();
                Grid.SetRow(executeMoveButton, 0);
                // The last column is 60 units wide, which bounds the action label's width.
                Grid.SetColumn(executeMoveButton, 4);
                executeMoveButton.SetBinding(Button.TextProperty, "ActionButtonLabel");
                executeMoveButton.SetDynamicResource(VisualElement.StyleProperty, "SetLineupMoveButton");
                executeMoveButton.SetBinding(Button.CommandProperty, new Binding("ExecuteLineupActionCommand",
                    source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(EditLineupMovePlayerPageViewModel))));
                // "." passes the row's own BindingContext, the whole action item, as the command
                // parameter.
                executeMoveButton.SetBinding(Button.CommandParameterProperty, ".");
                rsLayout2.Children.Add(executeMoveButton);

                // Row separator
                var separatorLine = new Border();
                Grid.SetRow(separatorLine, 1);
                Grid.SetColumn(separatorLine, 0);
                // The separator spans all five columns of the 1-unit bottom row.
                Grid.SetColumnSpan(separatorLine, 5);
                separatorLine.SetDynamicResource(VisualElement.StyleProperty, "TableRowSeparator");
                rsLayout2.Children.Add(separatorLine);

                return rsLayout2;
            }
        }
    }
}
