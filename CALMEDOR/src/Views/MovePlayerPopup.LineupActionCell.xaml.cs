/*
 * Builds, in code, the visual tree for one row of the move-player popup's lineup-action list.
 * LoadDataTemplate creates a fresh Grid on each call, lays out its children in fixed cells and
 * binds them to the row item's properties. Two helpers resolve lookups by walking parentValues in
 * order: FindStyle looks up styles by key and falls back to application resources, and
 * FindReference finds a named element whose view model supplies the row's commands. Styles are
 * resolved once, when the row is built, so later resource changes do not reach rows that already
 * exist.
 */
using CALMEDOR.ViewModels;
using FFImageLoading.Forms;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
namespace CALMEDOR.Views
{
    public partial class MovePlayerPopup
    {
        private sealed partial class LineupActionRowTemplate
        {
            /// <summary>
            /// Returns a new, unparented Grid on every call, so each row gets its own controls. Row
            /// 0 holds the content and row 1 holds the separator.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var rowGrid = new Grid
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.Start
                };
                // The 41-unit content row matches the 41-unit first column, which holds the
                // 39-unit square button with a little room to spare.
                rowGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(41) });
                rowGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(41) });
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(47) });
                // Only the player column is star-sized, so it takes whatever width the four fixed
                // columns (41 + 47 + 74 + 60 = 222) leave over.
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(74) });
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60) });

                // This button has fixed text and no bound command, so it looks the same on every
                // row.
                var flexButton = new Button
                {
                    Style = FindStyle("LineupMoveFLEXButton"),
                    Text = "BN",
                    HeightRequest = 39.0,
                    WidthRequest = 39.0,
                    Margin = new Thickness(0, 0, 0, 0)
                };
                Grid.SetRow(flexButton, 0);
                Grid.SetColumn(flexButton, 0);
                rowGrid.Children.Add(flexButton);

                // If the bound headshot URL fails to load, the placeholder image is shown instead.
                var headshotImage = new CachedImage
                {
                    Style = FindStyle("PlayerImage"),
                    BackgroundColor = Color.Transparent,
                    ErrorPlaceholder = "anonymous.png"
                };
                Grid.SetRow(headshotImage, 0);
                Grid.SetColumn(headshotImage, 1);
                // The headshot, player block and opponent block all hide together when
                // ShowPlayerDetails is false.
                headshotImage.SetBinding(VisualElement.IsVisibleProperty, "ShowPlayerDetails");
                headshotImage.SetBinding(CachedImage.SourceProperty, "TargetPlayer.HeadshotImageUrl");
                rowGrid.Children.Add(headshotImage);

                var playerGrid = new Grid
                {
                    RowSpacing = 0.0,
                    ColumnSpacing = 0.0,
                    Margin = new Thickness(0, 0, 5, 0)
                };
                Grid.SetRow(playerGrid, 0);
                Grid.SetColumn(playerGrid, 2);
                playerGrid.SetBinding(VisualElement.IsVisibleProperty, "ShowPlayerDetails");
                playerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                playerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                playerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
                playerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(16) });

                var nameLabel = new Label { Style = FindStyle("PlayerCardLink") };
                Grid.SetRow(nameLabel, 0);
                Grid.SetColumn(nameLabel, 0);
                // The span is larger than this inner grid's two columns, so the name is laid out
                // across both columns, above the position and team labels.
                Grid.SetColumnSpan(nameLabel, 4);
                nameLabel.SetBinding(Label.TextProperty, "TargetPlayer.FirstInitialAndLastName");
                var playerCardTap = new TapGestureRecognizer();
                // The command lives on the popup's view model, not on the row item, so it is bound
                // through the element named CALMEDORMovePlayerPopup. If that name is not found,
                // the source is null and tapping the name does nothing.
                playerCardTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.PlayerCardCommand", source: FindReference("CALMEDORMovePlayerPopup")));
                // The tap passes only the row's TargetPlayer to the command, not the whole row
                // item.
                playerCardTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, "TargetPlayer");
                nameLabel.GestureRecognizers.Add(playerCardTap);
                playerGrid.Children.Add(nameLabel);

                var positionLabel = new Label();
                Grid.SetRow(positionLabel, 1);
                Grid.SetColumn(positionLabel, 0);
                positionLabel.SetBinding(Label.TextProperty, "TargetPlayer.Position");
                // The style is bound per item, so each position can be given its own colour style.
                positionLabel.SetBinding(VisualElement.StyleProperty, "TargetPlayer.PositionColorStyle");
                playerGrid.Children.Add(positionLabel);

                var teamLabel = new Label { Style = FindStyle("PlayerTeam") };
                Grid.SetRow(teamLabel, 1);
                Grid.SetColumn(teamLabel, 1);
                teamLabel.SetBinding(Label.TextProperty, "TargetPlayer.NFLTeam");
                playerGrid.Children.Add(teamLabel);
                rowGrid.Children.Add(playerGrid);

                var opponentGrid = new Grid { RowSpacing = 0.0 };
                Grid.SetRow(opponentGrid, 0);
                Grid.SetColumn(opponentGrid, 3);
                opponentGrid.SetBinding(VisualElement.IsVisibleProperty, "ShowPlayerDetails");
                opponentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
                opponentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(16) });

                var opponentLabel = new Label { Style = FindStyle("TableOpponent") };
                Grid.SetRow(opponentLabel, 0);
                opponentLabel.SetBinding(Label.TextProperty, "TargetPlayer.NextGameOpponent");
                opponentGrid.Children.Add(opponentLabel);

                var kickoffLabel = new Label { Style = FindStyle("TableOppDate") };
                Grid.SetRow(kickoffLabel, 1);
                kickoffLabel.SetBinding(Label.TextProperty, "TargetPlayer.NextGameKickoff");
                opponentGrid.Children.Add(kickoffLabel);
                rowGrid.Children.Add(opponentGrid);

                // This label sits in columns 1 to 3, the same cells as the headshot, player and
                // opponent blocks. ShowOpenSlotDetails and ShowPlayerDetails decide which of them
                // is visible.
                var openSlotLabel = new Label
                {
                    Style = FindStyle("TableHeader"),
                    HorizontalOptions = LayoutOptions.Start,
                    Padding = new Thickness(5, 0, 0, 0)
                };
                Grid.SetRow(openSlotLabel, 0);
                Grid.SetColumn(openSlotLabel, 1);
                Grid.SetColumnSpan(openSlotLabel, 3);
                openSlotLabel.SetBinding(VisualElement.IsVisibleProperty, "ShowOpenSlotDetails");
                openSlotLabel.SetBinding(Label.TextProperty, "MoveToOpenSlotLabel");
                rowGrid.Children.Add(openSlotLabel);

                var actionButton = new Button { Style = FindStyle("SetLineupMoveButton") };
                Grid.SetRow(actionButton, 0);
                Grid.SetColumn(actionButton, 4);
                actionButton.SetBinding(Button.TextProperty, "ActionButtonLabel");
                // This binding uses the same named-element lookup as the name tap, so the command
                // comes from the popup's view model.
                actionButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.ExecuteLineupActionCommand", source: FindReference("CALMEDORMovePlayerPopup")));
                // The "." path passes the whole row item as the parameter. The command can then
                // read both the row's target player and its action.
                actionButton.SetBinding(Button.CommandParameterProperty, ".");
                rowGrid.Children.Add(actionButton);

                var separator = new Frame { Style = FindStyle("TableRowSeparator") };
                Grid.SetRow(separator, 1);
                Grid.SetColumn(separator, 0);
                // Spanning all five columns draws the separator across the full width of the row.
                Grid.SetColumnSpan(separator, 5);
                rowGrid.Children.Add(separator);

                return rowGrid;
            }

            /// <summary>
            /// Returns the first match in order: parentValues entries that are VisualElements are
            /// checked first, then application resources. It returns null if no match is found, and
            /// assigning null leaves the control with its default look. A resource found under the
            /// key that is not a Style makes the cast throw.
            /// </summary>
            private Style FindStyle(string key)
            {
                if (parentValues != null)
                {
                    foreach (var value in parentValues)
                    {
                        // Entries that are not VisualElements, or that have no Resources, are
                        // skipped. Because the search stops at the first match, an earlier entry
                        // overrides a later one and the application.
                        if (value is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var resource))
                            return (Style)resource;
                    }
                }
                // Application.Current is checked for null because the row may be built when no
                // application is current.
                if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var appResource))
                    return (Style)appResource;
                return null;
            }

            /// <summary>
            /// Searches the name scope of each BindableObject in parentValues and returns the first
            /// element registered under the given name. If parentValues is null or no scope
            /// contains the name, it returns null.
            /// </summary>
            private object FindReference(string name)
            {
                if (parentValues == null)
                    return null;
                foreach (var value in parentValues)
                {
                    if (value is BindableObject bindable)
                    {
                        // Entries without a name scope give null here and are skipped, so the
                        // search moves on to the next entry.
                        var found = NameScope.GetNameScope(bindable)?.FindByName(name);
                        if (found != null)
                            return found;
                    }
                }
                return null;
            }
        }
    }
}
