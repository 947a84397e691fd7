/*
 * Builds the visual tree for one home-team scoreboard row in code. The row is a three-row,
 * three-column grid holding a rounded logo, the team name and record, a projected-points and PMR
 * line, the current fantasy points, and a separator. Every shown value is bound to the row's
 * BindingContext, while a tap passes that item to a command on the page's BindingContext. Styles
 * and colors are resolved through FindTemplateResource, and the page itself through
 * FindReferencedObject; both throw KeyNotFoundException on a miss, so one absent key or name makes
 * LoadDataTemplate fail.
 */
using System.Collections.Generic;
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace CALMEDOR.Views
{
    partial class ScoreboardPage
    {
        sealed partial class HomeTeamRowTemplate
        {
            /// <summary>
            /// Creates a fresh set of controls on each call, so rows never share elements; the
            /// result is the finished Grid, typed as object.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var rowGrid = new Grid
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    RowSpacing = 0.0,
                    ColumnSpacing = 0.0
                };
                // Attaches a new, empty NameScope to the row grid, so each generated row gets a
                // scope of its own.
                NameScope.SetNameScope(rowGrid, new NameScope());
                // Fixed row heights: 24 holds the name line, 22 the details line and 21 the
                // separator; the logo and the points span the first two rows, 46 units in all.
                rowGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(24) });
                rowGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(22) });
                rowGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(21) });
                // Columns are 51 for the logo, 75 for the points, and a star column that takes
                // whatever width remains for the text.
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(51) });
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(75) });

                var tapGesture = new TapGestureRecognizer();
                // The source is the page found by name, so the path reaches the page's
                // BindingContext rather than the row item that the other bindings read.
                tapGesture.SetBinding(TapGestureRecognizer.CommandProperty,
                    new Binding("BindingContext.ShowTeamDetailsCommand", source: FindReferencedObject("CALMEDORScoreboardPage")));
                // The path "." passes the row's own bound item as the command parameter.
                tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                rowGrid.GestureRecognizers.Add(tapGesture);

                var logoFrame = new Frame();
                // No row is set, so the frame starts at row 0 and covers rows 0 and 1.
                Grid.SetRowSpan(logoFrame, 2);
                Grid.SetColumn(logoFrame, 0);
                logoFrame.Style = (Style)FindTemplateResource("RosterTeamImageFrame");
                logoFrame.Margin = new Thickness(5.0, 1.0, 1.0, 1.0);
                logoFrame.Padding = new Thickness(1.0, 1.0, 1.0, 1.0);
                logoFrame.CornerRadius = 22f;

                var logoImage = new CachedImage();
                logoImage.SetBinding(CachedImage.SourceProperty, new Binding("HomeTeamLogoImageUrl"));
                logoImage.Style = (Style)FindTemplateResource("RosterTeamImage");
                logoImage.HorizontalOptions = LayoutOptions.Center;
                // If loading the logo URL fails, the local image named here is shown instead.
                logoImage.ErrorPlaceholder = (ImageSource)new FFImageLoading.Forms.ImageSourceConverter().ConvertFromInvariantString("anonymous.png");
                logoFrame.Content = logoImage;
                rowGrid.Children.Add(logoFrame);

                var nameGrid = new Grid();
                Grid.SetRow(nameGrid, 0);
                Grid.SetColumn(nameGrid, 1);
                nameGrid.HorizontalOptions = LayoutOptions.FillAndExpand;
                nameGrid.Margin = new Thickness(4.0, 0.0, 0.0, 0.0);
                nameGrid.ColumnSpacing = 0.0;
                nameGrid.VerticalOptions = LayoutOptions.End;
                // The name column is Auto-sized and the record column is fixed at 44, so the
                // record sits right after the name, whatever its length.
                nameGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                nameGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(44) });

                var teamNameLabel = new Label();
                Grid.SetRow(teamNameLabel, 0);
                Grid.SetColumn(teamNameLabel, 0);
                teamNameLabel.SetBinding(Label.TextProperty, new Binding("HomeTeamName"));
                teamNameLabel.FontSize = 18;
                teamNameLabel.FontAttributes = FontAttributes.Bold;
                teamNameLabel.LineBreakMode = LineBreakMode.TailTruncation;
                teamNameLabel.HorizontalOptions = LayoutOptions.Start;
                teamNameLabel.VerticalOptions = LayoutOptions.End;
                nameGrid.Children.Add(teamNameLabel);

                var teamRecordLabel = new Label();
                Grid.SetRow(teamRecordLabel, 0);
                Grid.SetColumn(teamRecordLabel, 1);
                teamRecordLabel.SetBinding(Label.TextProperty, new Binding("HomeTeamRecord"));
                teamRecordLabel.FontSize = 13;
                teamRecordLabel.Style = (Style)FindTemplateResource("GrayLabel");
                teamRecordLabel.FontAttributes = FontAttributes.Bold;
                teamRecordLabel.LineBreakMode = LineBreakMode.TailTruncation;
                teamRecordLabel.HorizontalOptions = LayoutOptions.Start;
                teamRecordLabel.VerticalOptions = LayoutOptions.End;
                teamRecordLabel.Margin = new Thickness(2.0, 0.0, 0.0, 1.0);
                nameGrid.Children.Add(teamRecordLabel);
                rowGrid.Children.Add(nameGrid);

                var detailsLabel = new Label();
                Grid.SetRow(detailsLabel, 1);
                Grid.SetColumn(detailsLabel, 1);
                detailsLabel.VerticalOptions = LayoutOptions.Start;
                detailsLabel.FontSize = 13;
                detailsLabel.Style = (Style)FindTemplateResource("Gray0Label");
                detailsLabel.Margin = new Thickness(4.0, 0.0, 0.0, 0.0);
                detailsLabel.LineBreakMode = LineBreakMode.TailTruncation;

                // Two literal spans and two bound spans build text such as "Proj: 98.46 | PMR:
                // 120", where a projection of 98.456 is rounded by F2.
                var detailsText = new FormattedString();
                detailsText.Spans.Add(new Span { Text = "Proj: " });
                var projectedSpan = new Span();
                projectedSpan.SetBinding(Span.TextProperty, new Binding("HomeTeamProjectedFantasyPoints", stringFormat: "{0:F2}"));
                detailsText.Spans.Add(projectedSpan);
                detailsText.Spans.Add(new Span { Text = " | " });
                detailsText.Spans.Add(new Span { Text = "PMR: " });
                var remainingSpan = new Span();
                // No format is given, so the PMR value appears as its own string.
                remainingSpan.SetBinding(Span.TextProperty, new Binding("HomeTeamPMR"));
                detailsText.Spans.Add(remainingSpan);
                detailsLabel.FormattedText = detailsText;
                rowGrid.Children.Add(detailsLabel);

                var pointsLabel = new Label();
                // Spans rows 0 and 1 and is centered vertically, so the points line up with the
                // logo rather than with either text line.
                Grid.SetRowSpan(pointsLabel, 2);
                Grid.SetColumn(pointsLabel, 2);
                // F2 shows two decimals, so 87.5 becomes "87.50".
                pointsLabel.SetBinding(Label.TextProperty, new Binding("HomeTeamFantasyPoints", stringFormat: "{0:F2}"));
                pointsLabel.FontSize = 18;
                pointsLabel.FontAttributes = FontAttributes.Bold;
                pointsLabel.TextColor = (Color)FindTemplateResource("Green1");
                pointsLabel.Margin = new Thickness(0.0, 0.0, 10.0, 0.0);
                pointsLabel.HorizontalOptions = LayoutOptions.End;
                pointsLabel.VerticalOptions = LayoutOptions.Center;
                rowGrid.Children.Add(pointsLabel);

                var separator = new BoxView();
                Grid.SetRow(separator, 2);
                // Spans all three columns, so the separator runs across the full row width beneath
                // the logo and points.
                Grid.SetColumnSpan(separator, 3);
                separator.Style = (Style)FindTemplateResource("LightDarkGray6BoxView");
                separator.Margin = new Thickness(0.0, 10.0, 0.0, 10.0);
                rowGrid.Children.Add(separator);

                return rowGrid;
            }

            /// <summary>
            /// Checks the entries of parentValues in order and returns the value from the first
            /// VisualElement whose Resources holds the key. Entries that are not VisualElements, or
            /// that have no Resources, are skipped. The application's resources are consulted only
            /// after every entry has missed.
            /// </summary>
            object FindTemplateResource(string key)
            {
                foreach (var parent in parentValues)
                {
                    if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var value))
                        return value;
                }
                if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out var appValue))
                    return appValue;
                // Reached when neither any entry of parentValues nor the application has the key.
                throw new KeyNotFoundException($"StaticResource not found for key {key}");
            }

            /// <summary>
            /// Walks parentValues in order and returns the first non-null match found in the name
            /// scope of a BindableObject entry. The null-conditional call skips objects that carry
            /// no name scope.
            /// </summary>
            object FindReferencedObject(string name)
            {
                foreach (var parent in parentValues)
                {
                    if (parent is BindableObject bindable)
                    {
                        var scope = NameScope.GetNameScope(bindable);
                        var value = scope?.FindByName(name);
                        if (value != null)
                            return value;
                    }
                }
                // Reached when no entry's name scope holds the name, which stops the tap command
                // binding in LoadDataTemplate from being built.
                throw new KeyNotFoundException($"Can not find the object referenced by {name}");
            }
        }
    }
}
