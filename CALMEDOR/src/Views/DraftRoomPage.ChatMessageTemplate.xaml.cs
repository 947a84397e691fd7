/*
 * Builds, in code, the draft room page's template for one chat message row: a time label, a
 * message label and a thin divider line laid out in a grid. Each time the page appears, it clears
 * the view model's Navigating flag. Style and colour lookups go through FindResource, which checks
 * the page's own resources first and then the application's.
 */
using System;
using CALMEDOR.Services;
using CALMEDOR.ViewModels;
using CALMEDOR.Shared.Models;
using Rg.Plugins.Popup.Extensions;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [XamlFilePath("Views\\DraftRoomPage.xaml")]
    public partial class DraftRoomPage : ContentPage
    {
        public DraftRoomPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            ((DraftRoomPageViewModel)BindingContext).Navigating = false;
        }

        private DataTemplate CreateChatMessageTemplate()
        {
            // The factory runs once per row, so every row gets its own controls, bound to that
            // row's chat message item.
            return new DataTemplate(() =>
            {
                var grid = new Grid
                {
                    HorizontalOptions = LayoutOptions.Start,
                    Padding = new Thickness(2, 0, 2, 0),
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                // Row 0 sizes to the message text and row 1 is a fixed 1-unit strip for the
                // divider.
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
                // The time column takes only the width its text needs, and the message column
                // fills the rest of the row.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                var timeLabel = new Label
                {
                    Style = (Style)FindResource("MessageDate")
                };
                timeLabel.SetBinding(Label.TextProperty, nameof(DraftRoomMobileVM_ChatMessage.MessageTime));
                Grid.SetRow(timeLabel, 0);
                Grid.SetColumn(timeLabel, 0);
                grid.Children.Add(timeLabel);

                var teamSpan = new Span
                {
                    FontSize = 14,
                    FontAttributes = FontAttributes.Bold
                };
                teamSpan.SetBinding(Span.TextProperty, nameof(DraftRoomMobileVM_ChatMessage.TeamNameLabel));

                var messageSpan = new Span
                {
                    FontSize = 14,
                    FontAttributes = FontAttributes.None
                };
                messageSpan.SetBinding(Span.TextProperty, nameof(DraftRoomMobileVM_ChatMessage.MessageLabel));

                // Both spans sit in one label, so the bold team name and the message wrap as a
                // single paragraph. No text is added between the spans, so any spacing has to come
                // from the bound values.
                var formattedText = new FormattedString();
                formattedText.Spans.Add(teamSpan);
                formattedText.Spans.Add(messageSpan);

                var messageLabel = new Label
                {
                    Style = (Style)FindResource("MessagePost"),
                    FormattedText = formattedText
                };
                Grid.SetRow(messageLabel, 0);
                Grid.SetColumn(messageLabel, 1);
                grid.Children.Add(messageLabel);

                var divider = new BoxView
                {
                    HeightRequest = 1
                };
                // The divider switches between the light and dark gray resources as the app theme
                // changes.
                divider.SetAppThemeColor(VisualElement.BackgroundColorProperty,
                    (Color)FindResource("SystemGray6Light"),
                    (Color)FindResource("SystemGray6Dark"));
                Grid.SetRow(divider, 1);
                // Spanning both columns draws the divider across the full row under the time and
                // message.
                Grid.SetColumnSpan(divider, 2);
                grid.Children.Add(divider);

                return new ViewCell { View = grid };
            });
        }

        private object FindResource(string key)
        {
            // A key defined on the page overrides the same key in the application resources.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }
    }
}
