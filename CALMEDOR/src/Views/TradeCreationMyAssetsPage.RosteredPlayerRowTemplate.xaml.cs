namespace CALMEDOR.Pages {
    using System.Collections.Generic;
    using Microsoft.Maui.Controls.Internals;
    
    
    public partial class TradeCreationMyAssetsPage : ContentPage {
        
        private sealed partial class RosteredPlayerRowTemplate {
            /// <summary>
            /// Ancestors searched in order for styles and names; InitializeComponent fills it from
            /// the template outward to the page, so the nearest definition wins.
            /// </summary>
            internal object[] parentValues;
            internal TradeCreationMyAssetsPage root;

            /// <summary>
            /// Runs once per realized row, so each row gets its own Grid and controls.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var root = new Grid();
                // Each row gets its own name scope, so names inside one row do not clash with
                // other rows or the page.
                NameScope.SetNameScope(root, new NameScope());
                root.VerticalOptions = LayoutOptions.Start;
                root.HorizontalOptions = LayoutOptions.FillAndExpand;
                root.RowSpacing = 1;
                // Row 0 holds the player cells; the 1-unit row 1 holds the separator.
                root.RowDefinitions.Add(new RowDefinition { Height = new GridLength(41) });
                root.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
                // These five widths match rosterHeaderGrid's columns so the header labels line up
                // over the cells. The fixed columns take 47+78+40+56 = 221 units; in a
                // 340-unit-wide row the star column gets the remaining 119.
                root.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(47) });
                root.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                root.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(78) });
                root.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40) });
                root.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(56) });

                var headshotImage = new FFImageLoading.Maui.CachedImage();
                Grid.SetRow(headshotImage, 0);
                Grid.SetColumn(headshotImage, 0);
                headshotImage.SetBinding(FFImageLoading.Maui.CachedImage.SourceProperty, "HeadshotImageUrl");
                headshotImage.Style = LookupStyle("PlayerImage");
                headshotImage.BackgroundColor = Colors.Transparent;
                // Shown when the headshot fails to load.
                headshotImage.SetValue(FFImageLoading.Maui.CachedImage.ErrorPlaceholderProperty, new FFImageLoading.Maui.ImageSourceConverter().ConvertFromInvariantString("anonymous.png"));
                root.Children.Add(headshotImage);

                var playerInfoGrid = new Grid();
                Grid.SetRow(playerInfoGrid, 0);
                Grid.SetColumn(playerInfoGrid, 1);
                playerInfoGrid.RowSpacing = 0;
                playerInfoGrid.ColumnSpacing = 0;
                playerInfoGrid.Margin = new Thickness(0, 0, 5, 0);
                playerInfoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                playerInfoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                playerInfoGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
                playerInfoGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(16) });

                var nameLabel = new Label();
                Grid.SetRow(nameLabel, 0);
                Grid.SetColumn(nameLabel, 0);
                Grid.SetColumnSpan(nameLabel, 4);
                nameLabel.SetBinding(Label.TextProperty, "FirstInitialAndLastName");
                nameLabel.Style = LookupStyle("PlayerCardLink");
                var playerCardTap = new TapGestureRecognizer();
                // The command is on the page's view model, not on the row's player, so the source
                // is the page found by name and the path walks into its BindingContext.
                playerCardTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ShowPlayerCardCommand", source: LookupByName("CALMEDORTradeCreationMyAssetsPage")));
                // "." passes the whole bound player to the command.
                playerCardTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                nameLabel.GestureRecognizers.Add(playerCardTap);
                playerInfoGrid.Children.Add(nameLabel);

                var positionLabel = new Label();
                Grid.SetRow(positionLabel, 1);
                Grid.SetColumn(positionLabel, 0);
                positionLabel.SetBinding(Label.TextProperty, "Position");
                // Style is bound per row, so the position's look follows each player.
                positionLabel.SetBinding(VisualElement.StyleProperty, "PositionColorStyle");
                positionLabel.Margin = new Thickness(0, 0, 4, 0);
                playerInfoGrid.Children.Add(positionLabel);

                var teamLabel = new Label();
                Grid.SetRow(teamLabel, 1);
                Grid.SetColumn(teamLabel, 1);
                teamLabel.SetBinding(Label.TextProperty, "NFLTeam");
                teamLabel.Style = LookupStyle("PlayerTeam");
                playerInfoGrid.Children.Add(teamLabel);

                root.Children.Add(playerInfoGrid);

                var nextGameGrid = new Grid();
                Grid.SetRow(nextGameGrid, 0);
                // Column 2 is the fixed 78-unit column, under the OPPONENT header.
                Grid.SetColumn(nextGameGrid, 2);
                nextGameGrid.RowSpacing = 0;
                nextGameGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
                nextGameGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(16) });

                var opponentLabel = new Label();
                Grid.SetRow(opponentLabel, 0);
                // No column set, so it sits in column 0 of the next-game grid.
                opponentLabel.SetBinding(Label.TextProperty, "NextGameOpponent");
                opponentLabel.Style = LookupStyle("TableOpponent");
                nextGameGrid.Children.Add(opponentLabel);

                var kickoffLabel = new Label();
                Grid.SetRow(kickoffLabel, 1);
                kickoffLabel.SetBinding(Label.TextProperty, "NextGameKickoff");
                kickoffLabel.Style = LookupStyle("TableOppDate");
                nextGameGrid.Children.Add(kickoffLabel);

                root.Children.Add(nextGameGrid);

                var averagePointsLabel = new Label();
                Grid.SetRow(averagePointsLabel, 0);
                Grid.SetColumn(averagePointsLabel, 3);
                averagePointsLabel.SetBinding(Label.TextProperty, "AvgFantasyPoints");
                averagePointsLabel.Style = LookupStyle("TableData");
                root.Children.Add(averagePointsLabel);

                var addRemoveButton = new Button();
                Grid.SetRow(addRemoveButton, 0);
                Grid.SetColumn(addRemoveButton, 4);
                // Same page-sourced binding as the player card tap, so the command runs on the
                // page's view model with this row's player.
                addRemoveButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.AddPlayerToTradeOfferCommand", source: LookupByName("CALMEDORTradeCreationMyAssetsPage")));
                addRemoveButton.SetBinding(Button.CommandParameterProperty, ".");
                addRemoveButton.SetBinding(Button.TextProperty, "AddPlayerToTradeOfferButtonLabel");
                addRemoveButton.SetBinding(VisualElement.StyleProperty, "AddPlayerToTradeOfferButtonStyle");
                root.Children.Add(addRemoveButton);

                var separator = new Frame();
                Grid.SetRow(separator, 1);
                Grid.SetColumn(separator, 0);
                // Spanning all five columns lets the separator run under the whole row.
                Grid.SetColumnSpan(separator, 5);
                separator.Style = LookupStyle("TableRowSeparator");
                root.Children.Add(separator);

                return root;
            }

            /// <summary>
            /// Searches parentValues in order, then the application dictionary; throws
            /// KeyNotFoundException when neither has the key, and the cast throws if the resource
            /// is not a Style.
            /// </summary>
            private Style LookupStyle(string key)
            {
                // parentValues is assigned before the template is attached to the list, so it is
                // set by the time any row is built.
                foreach (var value in parentValues)
                {
                    if (value is VisualElement element && element.Resources.TryGetValue(key, out var resource))
                        return (Style)resource;
                }
                if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var applicationResource))
                    return (Style)applicationResource;
                throw new KeyNotFoundException($"StaticResource not found for key {key}");
            }

            /// <summary>
            /// Returns the first match from an ancestor that has its own name scope; the page
            /// registers its name in InitializeComponent, so the page lookup succeeds.
            /// </summary>
            private object LookupByName(string name)
            {
                foreach (var value in parentValues)
                {
                    if (value is BindableObject bindable)
                    {
                        // Objects without their own name scope give null here and are skipped.
                        var found = NameScope.GetNameScope(bindable)?.FindByName(name);
                        if (found != null)
                            return found;
                    }
                }
                throw new KeyNotFoundException($"Can not find the object referenced by `{name}`");
            }
        }
    }
}
