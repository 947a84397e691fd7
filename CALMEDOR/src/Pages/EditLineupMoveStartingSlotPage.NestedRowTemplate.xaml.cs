/*
 * Builds, in code, the visual tree for one player row: an "IR" button, a headshot, the name with
 * injury status, position and team, the next opponent and kickoff, a MOVE button and a separator
 * line. LoadDataTemplate creates every control first, then sets layout, styles and bindings, and
 * attaches each control to its parent. Data bindings read paths under TargetPlayer on the row's
 * item. The two commands bind to the nearest ancestor whose BindingContext is an
 * EditLineupMoveStartingSlotPageViewModel. Style keys are resolved by FindResource: first through
 * parentValues, then in the application's resources.
 */
using FFImageLoading.Maui;
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace CALMEDOR.Pages
{
    public partial class EditLineupMoveStartingSlotPage : ContentPage
    {
        private sealed partial class IRPlayerRowTemplate
        {
            /// <summary>
            /// Returns a new Grid on each call, so rows share no controls. The item bound to the
            /// row must expose TargetPlayer for the paths below to resolve.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var outerGrid = new Grid();
                // Gives each row root its own name scope, separate from the page's scope.
                global::Microsoft.Maui.Controls.Internals.NameScope.SetNameScope(outerGrid, new global::Microsoft.Maui.Controls.Internals.NameScope());
                var button = new Button();
                var cachedImage = new CachedImage();
                var grid = new Grid();
                var stackLayout = new StackLayout();
                var label = new Label();
                var tapGestureRecognizer = new TapGestureRecognizer();
                var label2 = new Label();
                var stackLayout2 = new StackLayout();
                var label3 = new Label();
                var label4 = new Label();
                var grid2 = new Grid();
                var label5 = new Label();
                var label6 = new Label();
                var button2 = new Button();
                var border = new Border();
                outerGrid.VerticalOptions = LayoutOptions.Start;
                outerGrid.HorizontalOptions = LayoutOptions.Fill;
                // Row 0 holds the content at 41 high, and row 1 holds only the 1-high separator.
                // The columns take 41+47+84+60 = 232 fixed units, and the star column gets the
                // rest: a 375-wide row leaves 375−232 = 143 for the name block.
                outerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(41) });
                outerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
                outerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(41) });
                outerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(47) });
                outerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                outerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(84) });
                outerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60) });
                button.SetValue(Grid.RowProperty, 0);
                button.SetValue(Grid.ColumnProperty, 0);
                // If no parent or application dictionary holds the key, FindResource returns null,
                // and the button gets no style.
                button.SetValue(VisualElement.StyleProperty, FindResource("LineupMoveFLEXButton"));
                button.SetValue(Button.TextProperty, "IR");
                button.SetValue(View.MarginProperty, new Thickness(1, 1, 1, 1));
                outerGrid.Children.Add(button);
                cachedImage.SetValue(Grid.RowProperty, 0);
                cachedImage.SetValue(Grid.ColumnProperty, 1);
                cachedImage.SetBinding(CachedImage.SourceProperty, "TargetPlayer.HeadshotImageUrl");
                cachedImage.SetValue(VisualElement.StyleProperty, FindResource("PlayerImage"));
                cachedImage.SetValue(VisualElement.BackgroundColorProperty, Colors.Transparent);
                // Shown in place of the headshot when TargetPlayer.HeadshotImageUrl fails to load.
                cachedImage.SetValue(CachedImage.ErrorPlaceholderProperty, new FFImageLoading.Maui.ImageSourceConverter().ConvertFromInvariantString("anonymous_player.png"));
                outerGrid.Children.Add(cachedImage);
                grid.SetValue(Grid.RowProperty, 0);
                grid.SetValue(Grid.ColumnProperty, 2);
                grid.SetValue(Grid.RowSpacingProperty, 0.0);
                grid.SetValue(Grid.ColumnSpacingProperty, 0.0);
                grid.SetValue(View.MarginProperty, new Thickness(0, 0, 5, 0));
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                // The inner rows total 20+16 = 36, which fits inside the 41-high outer row: name
                // line above, position and team below.
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(16) });
                stackLayout.SetValue(Grid.RowProperty, 0);
                stackLayout.SetValue(Grid.ColumnSpanProperty, 4);
                stackLayout.SetValue(StackLayout.OrientationProperty, StackOrientation.Horizontal);
                stackLayout.SetValue(StackBase.SpacingProperty, 0.0);
                stackLayout.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Fill);
                label.SetValue(Grid.RowProperty, 0);
                label.SetValue(Grid.ColumnProperty, 0);
                label.SetValue(Grid.ColumnSpanProperty, 4);
                label.SetBinding(Label.TextProperty, "TargetPlayer.FirstInitialAndLastName");
                label.SetValue(VisualElement.StyleProperty, FindResource("PlayerCardLink"));
                label.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Start);
                // The row's own BindingContext is the item, so the command is found on the page
                // view model further up the tree. Tapping the name passes TargetPlayer, the player
                // object, as the parameter.
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ShowPlayerCardCommand", source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(EditLineupMoveStartingSlotPageViewModel))));
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, "TargetPlayer");
                label.GestureRecognizers.Add(tapGestureRecognizer);
                stackLayout.Children.Add(label);
                // The injury status sits right after the name in the same horizontal stack, in red
                // at 12 points.
                label2.SetBinding(Label.TextProperty, "TargetPlayer.InjuryStatus");
                label2.SetValue(Label.TextColorProperty, Colors.Red);
                label2.SetValue(Label.FontSizeProperty, 12.0);
                label2.SetValue(View.MarginProperty, new Thickness(2, 3, 0, 0));
                label2.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Start);
                stackLayout.Children.Add(label2);
                grid.Children.Add(stackLayout);
                stackLayout2.SetValue(Grid.RowProperty, 1);
                stackLayout2.SetValue(Grid.ColumnSpanProperty, 2);
                stackLayout2.SetValue(StackLayout.OrientationProperty, StackOrientation.Horizontal);
                stackLayout2.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Fill);
                stackLayout2.SetValue(StackBase.SpacingProperty, 0.0);
                label3.SetBinding(Label.TextProperty, "TargetPlayer.Position");
                // The Style itself is bound, so each player's position picks the style object
                // supplied by TargetPlayer.PositionColorStyle instead of a fixed resource key.
                label3.SetBinding(VisualElement.StyleProperty, "TargetPlayer.PositionColorStyle");
                label3.SetValue(View.MarginProperty, new Thickness(4, 0, 0, 0));
                stackLayout2.Children.Add(label3);
                label4.SetBinding(Label.TextProperty, "TargetPlayer.NFLTeam");
                label4.SetValue(VisualElement.StyleProperty, FindResource("PlayerTeam"));
                stackLayout2.Children.Add(label4);
                grid.Children.Add(stackLayout2);
                outerGrid.Children.Add(grid);
                grid2.SetValue(Grid.RowProperty, 0);
                grid2.SetValue(Grid.ColumnProperty, 3);
                grid2.SetValue(Grid.RowSpacingProperty, 0.0);
                // Mirrors the 20/16 row split of the name block, so the opponent lines up with the
                // name and the kickoff lines up with the position.
                grid2.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
                grid2.RowDefinitions.Add(new RowDefinition { Height = new GridLength(16) });
                label5.SetValue(Grid.RowProperty, 0);
                label5.SetBinding(Label.TextProperty, "TargetPlayer.NextGameOpponent");
                label5.SetValue(VisualElement.StyleProperty, FindResource("TableOpponent"));
                label5.SetValue(View.MarginProperty, new Thickness(0, 1, 0, 0));
                grid2.Children.Add(label5);
                label6.SetValue(Grid.RowProperty, 1);
                label6.SetBinding(Label.TextProperty, "TargetPlayer.NextGameKickoff");
                label6.SetValue(VisualElement.StyleProperty, FindResource("TableOppDate"));
                grid2.Children.Add(label6);
                outerGrid.Children.Add(grid2);
                button2.SetValue(Grid.RowProperty, 0);
                button2.SetValue(Grid.ColumnProperty, 4);
                button2.SetValue(Button.TextProperty, "MOVE");
                button2.SetValue(VisualElement.StyleProperty, FindResource("SetLineupMoveButton"));
                // Like the name tap, this command comes from the ancestor page view model.
                button2.SetBinding(Button.CommandProperty, new Binding("ExecuteLineupActionCommand", source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(EditLineupMoveStartingSlotPageViewModel))));
                // "." passes the whole row item, not just TargetPlayer as the name tap does, so
                // the action receives the row's full data.
                button2.SetBinding(Button.CommandParameterProperty, ".");
                outerGrid.Children.Add(button2);
                border.SetValue(Grid.RowProperty, 1);
                border.SetValue(Grid.ColumnProperty, 0);
                // Spans all five columns in the 1-high second row, drawing a full-width line under
                // the content.
                border.SetValue(Grid.ColumnSpanProperty, 5);
                border.SetValue(VisualElement.StyleProperty, FindResource("TableRowSeparator"));
                // A value set directly overrides the same property in a style setter. So this
                // color wins over any background that TableRowSeparator defines.
                border.SetValue(VisualElement.BackgroundColorProperty, new Color(0.9490196f, 0.95686275f, 0.9843137f, 1f));
                outerGrid.Children.Add(border);
                return outerGrid;
            }

            /// <summary>
            /// Returns the first match while walking parentValues in order, so a nearer entry's
            /// dictionary shadows later ones with the same key. Entries that are not VisualElements
            /// are skipped.
            /// </summary>
            private object? FindResource(string key)
            {
                foreach (var parent in parentValues)
                {
                    if (parent is VisualElement element && element.Resources.TryGetValue(key, out var value))
                        return value;
                }
                // Checked for null before use, so a lookup with no current application falls
                // through to null instead of throwing.
                if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var appValue))
                    return appValue;
                return null;
            }
        }
    }
}
