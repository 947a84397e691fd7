/*
 * Builds the scoreboard list's rows in code, one per home-team matchup item. The constructor hands
 * LoadDataTemplate to the list view's DataTemplate, and the list calls it to build each row's view
 * tree. Each row's bindings resolve against that row's item, which supplies the logo URL, team
 * name, record, projected points, PMR and fantasy points. The only exception is the tap command,
 * which is taken from the page-level element's BindingContext. Every row gets the same three-row,
 * three-column grid, and the third row holds only a separator line.
 */
using CALMEDOR.Contracts;
using CALMEDOR.ViewModels;
using CALMEDOR.Shared.Enums;
using CALMEDOR.Shared.Models;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Device = Xamarin.Forms.Device;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class ScoreboardPage : ContentPage
    {
        public ScoreboardPage()
        {
            // Must run before the next line, because the named XAML elements such as
            // CALMEDORMatchupScoresListView and CALMEDORScoreboardPage are only assigned during
            // InitializeComponent.
            InitializeComponent();

            // Set the DataTemplate to the method responsible for creating each roster row
            CALMEDORMatchupScoresListView.ItemTemplate = new DataTemplate(LoadDataTemplate);
        }

        /// <summary>
        /// Called by the DataTemplate once for each row it creates. It returns a fresh Grid each
        /// time, so no views are shared between rows.
        /// </summary>
        private object LoadDataTemplate()
        {
            // Columns are a 51-wide logo column, a star column for the text, and a 75-wide points
            // column. The rows are 24 for name and record, 22 for the stats line, and 21 for the
            // separator.
            var grid = new Grid
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0,
                ColumnSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(24) },
                    new RowDefinition { Height = new GridLength(22) },
                    new RowDefinition { Height = new GridLength(21) },
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = 51 },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = 75 }
                }
            };

            var homeTeamImageTapGestureRecognizer = new TapGestureRecognizer();
            // The row's BindingContext is the list item, so the command is bound through the
            // element named CALMEDORScoreboardPage to reach its BindingContext instead of the
            // item.
            homeTeamImageTapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty,
                                                 new Binding("BindingContext.ShowTeamDetailsCommand",
                                                             source: FindByName("CALMEDORScoreboardPage")));
            // Passes the whole row item as the command parameter, so the command receives the
            // tapped matchup.
            homeTeamImageTapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty,
                                                         new Binding("."));
            // Attached to the grid itself, so a tap anywhere in the row fires the command, not
            // just a tap on the logo.
            grid.GestureRecognizers.Add(homeTeamImageTapGestureRecognizer);
            var rosterTeamImageFrame = new Frame
            {
                Style = (Style)Application.Current.Resources["RosterTeamImageFrame"],

                Margin = new Thickness(5, 1, 1, 1),
                Padding = new Thickness(1, 1, 1, 1),
                CornerRadius = 22,
            };
            // Spans rows 0 and 1 in column 0, beside both the name line and the stats line.
            Grid.SetRowSpan(rosterTeamImageFrame, 2);
            var rosterTeamImage = new FFImageLoading.Forms.CachedImage
            {
                Style = (Style)Application.Current.Resources["RosterTeamImage"],
                HorizontalOptions = LayoutOptions.Center,
                ErrorPlaceholder = (ImageSource)new FFImageLoading.Forms.ImageSourceConverter().ConvertFromInvariantString("anonymous.png"),
            };
            rosterTeamImage.SetBinding(FFImageLoading.Forms.CachedImage.SourceProperty, "HomeTeamLogoImageUrl");
            rosterTeamImageFrame.Content = rosterTeamImage;
            grid.Children.Add(rosterTeamImageFrame);

            // Nested in column 1 of row 0 so the name can size to its text and the 44-wide record
            // sits right after it.
            var rosterHomeTeamInfoGrid = new Grid
            {
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                ColumnSpacing = 0,
                Margin = new Thickness(4, 0, 0, 0),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = 44 },
                }
            };

            // Tail truncation shortens a long team name with an ellipsis instead of wrapping it.
            var homeNameLabel = new Label
            {
                FontSize = 18,
                FontAttributes = FontAttributes.Bold,
                LineBreakMode = LineBreakMode.TailTruncation
            };
            homeNameLabel.SetBinding(Label.TextProperty, "HomeTeamName");
            homeNameLabel.HorizontalOptions = LayoutOptions.Start;
            homeNameLabel.VerticalOptions = LayoutOptions.End;
            rosterHomeTeamInfoGrid.Children.Add(homeNameLabel, 0, 0);

            var homeRecordLabel = new Label
            {
                FontSize = 13,
                Style = (Style)Application.Current.Resources["GrayLabel"],
                FontAttributes = FontAttributes.Bold,
                LineBreakMode = LineBreakMode.TailTruncation,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.End,
                Margin = new Thickness(2, 0, 0, 1)
            };
            homeRecordLabel.SetBinding(Label.TextProperty, "HomeTeamRecord");
            rosterHomeTeamInfoGrid.Children.Add(homeRecordLabel, 1, 0);
            grid.Children.Add(rosterHomeTeamInfoGrid, 1, 0);

            var rosterHomeTeamGrayLabel = new Label
            {
                FontSize = 13,
                Style = (Style)Application.Current.Resources["Gray0Label"],
                Margin = new Thickness(4, 0, 0, 0),
                VerticalOptions = LayoutOptions.Start,
                LineBreakMode = LineBreakMode.TailTruncation
            };

            var projectedPointsSpan = new Span();
            // F2 renders two decimals, so 12.3456 shows as "12.35".
            projectedPointsSpan.SetBinding(Span.TextProperty, "HomeTeamProjectedFantasyPoints", stringFormat: "{0:F2}");
            var pmrSpan = new Span();
            pmrSpan.SetBinding(Span.TextProperty, "HomeTeamPMR");

            // With the spans below, a row reads like "Proj: 12.35 | PMR: 60". Only the two bound
            // spans change per item.
            rosterHomeTeamGrayLabel.FormattedText = new FormattedString();
            rosterHomeTeamGrayLabel.FormattedText.Spans.Add(new Span { Text = "Proj: " });
            rosterHomeTeamGrayLabel.FormattedText.Spans.Add(projectedPointsSpan);
            rosterHomeTeamGrayLabel.FormattedText.Spans.Add(new Span { Text = " | " });
            rosterHomeTeamGrayLabel.FormattedText.Spans.Add(new Span { Text = "PMR: " });
            rosterHomeTeamGrayLabel.FormattedText.Spans.Add(pmrSpan);
            grid.Children.Add(rosterHomeTeamGrayLabel, 1, 1);

            var rosterHomeTeamPointsLabel = new Label
            {
                FontSize = 18,
                FontAttributes = FontAttributes.Bold,
                Margin = new Thickness(0, 0, 10, 0),
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                TextColor = (Color)Application.Current.Resources["Green1"],
            };
            // Uses the same F2 format as the projection, so 98.7 shows as "98.70".
            rosterHomeTeamPointsLabel.SetBinding(Label.TextProperty, "HomeTeamFantasyPoints", stringFormat: "{0:F2}");
            // The span is set here, and Add then places the label at column 2, row 0, so it
            // centers vertically across the first two rows.
            Grid.SetRowSpan(rosterHomeTeamPointsLabel, 2);
            grid.Children.Add(rosterHomeTeamPointsLabel, 2, 0);

            // The left 0, right 3, top 2, bottom 3 arguments stretch the line across all three
            // columns of row 2. The 10 top and bottom margins leave 1 unit of the 21-unit row,
            // giving a thin divider.
            grid.Children.Add(new BoxView
            {
                Style = (Style)Application.Current.Resources["LightDarkGray6BoxView"],
                Margin = new Thickness(0, 10, 0, 10),
            }, 0, 3, 2, 3);

            return grid;
        }

       }
}
