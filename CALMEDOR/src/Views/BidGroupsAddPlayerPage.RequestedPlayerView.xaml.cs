/*
 * Builds in code the row shown for one requested player in a bid group: a grid with a currency
 * sign, a numeric bid entry drawn over a bordered frame, a truncated player label, and up to three
 * image buttons. The entry, label and visibility flags bind to the row's own binding context,
 * while each button binds its command to the page's BindingContext and passes the row's context as
 * the parameter. Colors come from page resources first, then from application resources.
 */
using System;
using CALMEDOR.Controls;
using CALMEDOR.ViewModels;
using Xamarin.CommunityToolkit.Behaviors;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BidGroupsAddPlayerPage : ContentPage
    {
        /// <summary>
        /// Returns a new row each call, so it can serve as a per-item template; the grid is wrapped
        /// in a StackLayout, which is what gets returned.
        /// </summary>
        private View CreateRequestedPlayerView()
        {
            var layout = new StackLayout();

            var grid = new Grid
            {
                Padding = new Thickness(0, 10, 0, 10)
            };
            // Light and dark theme values are both resolved now, and the grid switches between
            // them as the app theme changes.
            grid.SetAppThemeColor(VisualElement.BackgroundColorProperty, GetColorResource("BackgroundColorLight"), GetColorResource("BackgroundColorDark"));
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
            // Six fixed columns: 10 for the sign, 54 for the bid box, the rest for the player
            // label, then 30 each for the up, down and remove buttons.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(54) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30) });

            var currencyLabel = new Label
            {
                Text = "$",
                VerticalOptions = LayoutOptions.Center
            };
            currencyLabel.SetAppThemeColor(Label.TextColorProperty, GetColorResource("SystemGrayLight"), GetColorResource("SystemGrayDark"));
            Grid.SetColumn(currencyLabel, 0);
            grid.Children.Add(currencyLabel);

            var entryFrame = new Frame
            {
                HasShadow = false,
                BorderColor = GetColorResource("Gray6")
            };
            // Platforms other than Android and iOS keep the Frame's default padding and corner
            // radius.
            if (Device.RuntimePlatform == Device.Android)
            {
                entryFrame.CornerRadius = 3;
                entryFrame.Padding = new Thickness(1, 0, 1, 0);
                entryFrame.Margin = new Thickness(0);
            }
            else if (Device.RuntimePlatform == Device.iOS)
            {
                entryFrame.Padding = new Thickness(8, 0, 8, 0);
                entryFrame.Margin = new Thickness(0);
            }
            // The frame only draws the border; the entry below shares column 1 and sits on top of
            // it rather than inside it.
            Grid.SetColumn(entryFrame, 1);
            grid.Children.Add(entryFrame);

            var textBox = new BorderlessEntry
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                FontSize = 15,
                Keyboard = Keyboard.Numeric,
                HorizontalTextAlignment = TextAlignment.Center
            };
            if (Device.RuntimePlatform == Device.Android)
            {
                // A negative bottom margin pulls the Android entry down within the 30-unit row.
                textBox.Margin = new Thickness(0, 0, 0, -6);
            }
            else if (Device.RuntimePlatform == Device.iOS)
            {
                textBox.HeightRequest = 30;
                textBox.Margin = new Thickness(0);
            }
            // The F0 format shows the bid with no decimal places, so a value of 25 displays as
            // "25".
            textBox.SetBinding(Entry.TextProperty, new Binding("BidAmount", stringFormat: "{0:F0}"));
            Grid.SetColumn(textBox, 1);
            grid.Children.Add(textBox);

            var nameSpan = new Span
            {
                FontSize = 15,
                FontAttributes = FontAttributes.Bold
            };
            nameSpan.SetBinding(Span.TextProperty, "PlayerNameFormattedString");

            var positionSpan = new Span
            {
                FontSize = 12
            };
            positionSpan.SetBinding(Span.TextProperty, "PositionFormattedString");

            var teamSpan = new Span
            {
                FontSize = 12
            };
            teamSpan.SetBinding(Span.TextProperty, "NFLTeamFormattedString");

            // Name, position and team spans share one label, so a long line is cut at the end as a
            // whole.
            var playerLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontSize = 15,
                LineBreakMode = LineBreakMode.TailTruncation,
                FormattedText = new FormattedString
                {
                    Spans = { nameSpan, positionSpan, teamSpan }
                }
            };
            Grid.SetColumn(playerLabel, 2);
            grid.Children.Add(playerLabel);

            // Up and down buttons hide through their row flags; the remove button gets no
            // visibility binding and always shows.
            grid.Children.Add(CreateActionButton(3, "arrow_up_circle_gray.png", "BindingContext.MovePlayerUpCommand", "ShowUpButton"));
            grid.Children.Add(CreateActionButton(4, "arrow_down_circle_gray.png", "BindingContext.MovePlayerDownCommand", "ShowDownButton"));
            grid.Children.Add(CreateActionButton(5, "icon_remove.png", "BindingContext.RemovePlayerCommand"));

            layout.Children.Add(grid);
            return layout;
        }

        /// <summary>
        /// Places an image button in the given column and wires its command; a null visiblePath
        /// leaves IsVisible unbound.
        /// </summary>
        private ImageButton CreateActionButton(int column, string source, string commandPath, string visiblePath = null)
        {
            var button = new ImageButton
            {
                Source = source,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End,
                BackgroundColor = Color.Transparent
            };
            Grid.SetColumn(button, column);
            if (visiblePath != null)
            {
                button.SetBinding(VisualElement.IsVisibleProperty, visiblePath);
            }
            // With this page as the binding source, the path resolves to a command on the page's
            // view model, not on the row.
            button.SetBinding(ImageButton.CommandProperty, new Binding(commandPath, source: this));
            // The "." path hands the row's binding context, the player item, to the command.
            button.SetBinding(ImageButton.CommandParameterProperty, ".");
            return button;
        }

        private Color GetColorResource(string key)
        {
            // A key defined on the page wins over one with the same name in the application
            // resources.
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return (Color)value;
            }
            // The key must exist here and hold a Color, otherwise the lookup or the cast throws.
            return (Color)Application.Current.Resources[key];
        }
    }
}
