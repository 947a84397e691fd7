/*
 * Builds in code the visual tree for one matchup row of the scoreboard list. It is a grid of four
 * rows and seven columns, with the home team on the left and the away team mirrored on the right.
 * Each side shows a round logo, name, record, fantasy points and a "Proj | PMR" line, and a
 * separator sits underneath. Text and images bind to the row's binding context, while a tap on the
 * row sends that item to the page view model's ShowMatchupDetailsCommand. Styles, colors and the
 * page element come from FindResource and FindReference, which both iterate parentValues, so it
 * must be non-null before LoadDataTemplate runs.
 */
using FFImageLoading.Forms;
using CALMEDOR.Shared.Models;
using CALMEDOR.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    public partial class ScoreboardPage : ContentPage
    {
        private sealed partial class MatchupDetailsRowTemplate
        {
            /// <summary>
            /// Creates a fresh Grid and children on every call, so no element is shared between
            /// rows; bindings are set without a source, so each element resolves them against
            /// whatever binding context the row receives.
            /// </summary>
            internal object LoadDataTemplate()
            {
                Grid result = new Grid();
                result.VerticalOptions = LayoutOptions.Start;
                result.HorizontalOptions = LayoutOptions.FillAndExpand;
                result.RowSpacing = 0.0;
                result.ColumnSpacing = 0.0;
                // Fixed row heights total 73: rows 0 to 2 (18 + 18 + 16 = 52) hold the team
                // details and row 3 (21) holds the separator.
                result.RowDefinitions.Add(new RowDefinition { Height = new GridLength(18) });
                result.RowDefinitions.Add(new RowDefinition { Height = new GridLength(18) });
                result.RowDefinitions.Add(new RowDefinition { Height = new GridLength(16) });
                result.RowDefinitions.Add(new RowDefinition { Height = new GridLength(21) });
                // The fixed columns use 3 + 40 + 8 + 40 + 3 = 94 units and the two star columns
                // split the rest equally, e.g. a 300-wide row gives each team's text column (300 -
                // 94) / 2 = 103.
                result.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3) });
                result.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40) });
                result.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                result.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(8) });
                result.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                result.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40) });
                result.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3) });

                TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
                // The binding source is the element named "CALMEDORScoreboardPage" in an enclosing
                // name scope, so the command comes from the page's view model rather than from the
                // row item. Renaming that x:Name breaks the tap without any error.
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ShowMatchupDetailsCommand", source: FindReference("CALMEDORScoreboardPage")));
                // The path "." makes the command parameter the row's binding context itself, so
                // the command receives the whole matchup item.
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                result.GestureRecognizers.Add(tapGestureRecognizer);

                Frame frame = new Frame();
                // The logo frame spans rows 0 to 2, which are 52 tall; the 7-unit top and bottom
                // margins leave 38, and CornerRadius 19 is half of that, so the ends are fully
                // rounded.
                Grid.SetRowSpan(frame, 3);
                Grid.SetColumn(frame, 1);
                // FindResource returns object, so this cast throws if the key resolves to
                // something other than a Style; the same holds for every Style and Color cast
                // below.
                frame.Style = (Style)FindResource("RosterTeamImageFrame");
                frame.Margin = new Thickness(0.0, 7.0, 0.0, 7.0);
                frame.Padding = new Thickness(1.0, 1.0, 1.0, 1.0);
                frame.CornerRadius = 19f;
                CachedImage cachedImage = new CachedImage();
                cachedImage.SetBinding(CachedImage.SourceProperty, new Binding("HomeTeamLogoImageUrl"));
                cachedImage.Style = (Style)FindResource("RosterTeamImage");
                cachedImage.HorizontalOptions = LayoutOptions.Center;
                // Shown in place of the logo when HomeTeamLogoImageUrl cannot be loaded.
                cachedImage.ErrorPlaceholder = ImageSource.FromFile("anonymous.png");
                frame.Content = cachedImage;
                result.Children.Add(frame);

                // The name sits in an Auto column so the record's 34-wide column follows right
                // after the name text instead of being pushed to the far edge; long names are
                // tail-truncated.
                Grid grid2 = new Grid();
                Grid.SetRow(grid2, 0);
                Grid.SetColumn(grid2, 2);
                grid2.HorizontalOptions = LayoutOptions.FillAndExpand;
                grid2.Margin = new Thickness(4.0, 0.0, 0.0, 0.0);
                grid2.ColumnSpacing = 0.0;
                grid2.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid2.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(34) });
                Label label = new Label();
                Grid.SetRow(label, 0);
                Grid.SetColumn(label, 0);
                label.SetBinding(Label.TextProperty, new Binding("HomeTeamName"));
                label.FontSize = 14;
                label.FontAttributes = FontAttributes.Bold;
                label.LineBreakMode = LineBreakMode.TailTruncation;
                label.HorizontalOptions = LayoutOptions.Start;
                label.VerticalOptions = LayoutOptions.End;
                grid2.Children.Add(label);
                Label label2 = new Label();
                Grid.SetRow(label2, 0);
                Grid.SetColumn(label2, 1);
                label2.SetBinding(Label.TextProperty, new Binding("HomeTeamRecord"));
                label2.FontSize = 11;
                label2.Style = (Style)FindResource("GrayLabel");
                label2.FontAttributes = FontAttributes.Bold;
                label2.LineBreakMode = LineBreakMode.TailTruncation;
                label2.HorizontalOptions = LayoutOptions.Start;
                label2.VerticalOptions = LayoutOptions.End;
                label2.Margin = new Thickness(2.0, 0.0, 0.0, 1.0);
                grid2.Children.Add(label2);
                result.Children.Add(grid2);

                Label label3 = new Label();
                Grid.SetRow(label3, 1);
                Grid.SetColumn(label3, 2);
                // F2 gives two decimals, e.g. a value of 103.456 displays as "103.46".
                label3.SetBinding(Label.TextProperty, new Binding("HomeTeamFantasyPoints", stringFormat: "{0:F2}"));
                label3.FontSize = 16;
                label3.FontAttributes = FontAttributes.Bold;
                label3.TextColor = (Color)FindResource("Green1");
                // The negative top margin pulls the score up toward the name line inside the
                // 18-unit row.
                label3.Margin = new Thickness(4.0, -3.0, 0.0, 0.0);
                label3.VerticalOptions = LayoutOptions.Center;
                result.Children.Add(label3);

                Label label4 = new Label();
                Grid.SetRow(label4, 2);
                Grid.SetColumn(label4, 2);
                label4.VerticalOptions = LayoutOptions.Start;
                label4.FontSize = 12;
                label4.Style = (Style)FindResource("Gray0Label");
                label4.Margin = new Thickness(4.0, -2.0, 0.0, 0.0);
                label4.LineBreakMode = LineBreakMode.TailTruncation;
                // The spans concatenate into one line such as "Proj: 98.20 | PMR: " followed by
                // HomeTeamPMR, which has no string format and shows as its plain text form.
                FormattedString formattedString = new FormattedString();
                Span span = new Span { Text = "Proj: " };
                formattedString.Spans.Add(span);
                Span span2 = new Span();
                span2.SetBinding(Span.TextProperty, new Binding("HomeTeamProjectedFantasyPoints", stringFormat: "{0:F2}"));
                formattedString.Spans.Add(span2);
                Span span3 = new Span { Text = " | " };
                formattedString.Spans.Add(span3);
                Span span4 = new Span { Text = "PMR: " };
                formattedString.Spans.Add(span4);
                Span span5 = new Span();
                span5.SetBinding(Span.TextProperty, new Binding("HomeTeamPMR"));
                formattedString.Spans.Add(span5);
                label4.FormattedText = formattedString;
                result.Children.Add(label4);

                // Mirrors grid2 for the away team, but aligned to End with a right margin so the
                // name and record hug the right edge of column 4.
                Grid grid3 = new Grid();
                Grid.SetRow(grid3, 0);
                Grid.SetColumn(grid3, 4);
                grid3.HorizontalOptions = LayoutOptions.End;
                grid3.Margin = new Thickness(0.0, 0.0, 4.0, 0.0);
                grid3.ColumnSpacing = 0.0;
                grid3.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid3.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(34) });
                Label label5 = new Label();
                Grid.SetRow(label5, 0);
                Grid.SetColumn(label5, 0);
                label5.SetBinding(Label.TextProperty, new Binding("AwayTeamName"));
                label5.FontSize = 14;
                label5.FontAttributes = FontAttributes.Bold;
                label5.LineBreakMode = LineBreakMode.TailTruncation;
                label5.HorizontalOptions = LayoutOptions.End;
                label5.VerticalOptions = LayoutOptions.End;
                grid3.Children.Add(label5);
                Label label6 = new Label();
                Grid.SetRow(label6, 0);
                Grid.SetColumn(label6, 1);
                label6.SetBinding(Label.TextProperty, new Binding("AwayTeamRecord"));
                label6.FontSize = 11;
                label6.Style = (Style)FindResource("GrayLabel");
                label6.FontAttributes = FontAttributes.Bold;
                label6.LineBreakMode = LineBreakMode.TailTruncation;
                label6.HorizontalOptions = LayoutOptions.End;
                label6.VerticalOptions = LayoutOptions.End;
                label6.Margin = new Thickness(2.0, 0.0, 0.0, 1.0);
                grid3.Children.Add(label6);
                result.Children.Add(grid3);

                Label label7 = new Label();
                Grid.SetRow(label7, 1);
                Grid.SetColumn(label7, 4);
                // Same two-decimal format as the home score, right-aligned to mirror it.
                label7.SetBinding(Label.TextProperty, new Binding("AwayTeamFantasyPoints", stringFormat: "{0:F2}"));
                label7.FontSize = 16;
                label7.FontAttributes = FontAttributes.Bold;
                label7.TextColor = (Color)FindResource("Green1");
                label7.Margin = new Thickness(0.0, -3.0, 4.0, 0.0);
                label7.VerticalOptions = LayoutOptions.Center;
                label7.HorizontalOptions = LayoutOptions.End;
                result.Children.Add(label7);

                Label label8 = new Label();
                Grid.SetRow(label8, 2);
                Grid.SetColumn(label8, 4);
                label8.VerticalOptions = LayoutOptions.Start;
                label8.FontSize = 12;
                label8.Style = (Style)FindResource("Gray0Label");
                label8.LineBreakMode = LineBreakMode.TailTruncation;
                label8.Margin = new Thickness(0.0, -2.0, 4.0, 0.0);
                label8.HorizontalOptions = LayoutOptions.End;
                // Built the same way as the home projection line, but bound to the away
                // properties.
                FormattedString formattedString2 = new FormattedString();
                Span span6 = new Span { Text = "Proj: " };
                formattedString2.Spans.Add(span6);
                Span span7 = new Span();
                span7.SetBinding(Span.TextProperty, new Binding("AwayTeamProjectedFantasyPoints", stringFormat: "{0:F2}"));
                formattedString2.Spans.Add(span7);
                Span span8 = new Span { Text = " | " };
                formattedString2.Spans.Add(span8);
                Span span9 = new Span { Text = "PMR: " };
                formattedString2.Spans.Add(span9);
                Span span10 = new Span();
                span10.SetBinding(Span.TextProperty, new Binding("AwayTeamPMR"));
                formattedString2.Spans.Add(span10);
                label8.FormattedText = formattedString2;
                result.Children.Add(label8);

                // The away logo frame uses column 5, the second 40-wide column, with the same size
                // and rounding as the home frame.
                Frame frame2 = new Frame();
                Grid.SetRowSpan(frame2, 3);
                Grid.SetColumn(frame2, 5);
                frame2.Style = (Style)FindResource("RosterTeamImageFrame");
                frame2.Margin = new Thickness(0.0, 7.0, 0.0, 7.0);
                frame2.Padding = new Thickness(1.0, 1.0, 1.0, 1.0);
                frame2.CornerRadius = 19f;
                CachedImage cachedImage2 = new CachedImage();
                cachedImage2.SetBinding(CachedImage.SourceProperty, new Binding("AwayTeamLogoImageUrl"));
                cachedImage2.Style = (Style)FindResource("RosterTeamImage");
                cachedImage2.HorizontalOptions = LayoutOptions.Center;
                cachedImage2.ErrorPlaceholder = ImageSource.FromFile("anonymous.png");
                frame2.Content = cachedImage2;
                result.Children.Add(frame2);

                BoxView boxView = new BoxView();
                Grid.SetRow(boxView, 3);
                // Starting at column 0 and spanning 6 columns, the separator covers columns 0 to 5
                // and leaves out the final 3-wide column.
                Grid.SetColumnSpan(boxView, 6);
                boxView.Style = (Style)FindResource("LightDarkGray6BoxView");
                // The 10-unit top and bottom margins inside the 21-unit row leave a 1-unit-tall
                // line.
                boxView.Margin = new Thickness(0.0, 10.0, 0.0, 10.0);
                result.Children.Add(boxView);
                return (object)result;
            }

            /// <summary>
            /// Searches the name scope of each BindableObject in parentValues in order and returns
            /// the first element registered under the name; it returns null when no scope has it.
            /// </summary>
            private object FindReference(string name)
            {
                foreach (object parent in parentValues)
                {
                    if (parent is BindableObject bindable)
                    {
                        // Parents without a name scope give null here and are skipped rather than
                        // ending the search.
                        object found = NameScope.GetNameScope(bindable)?.FindByName(name);
                        if (found != null)
                            return found;
                    }
                }
                return null;
            }

            private object FindResource(string key)
            {
                foreach (object parent in parentValues)
                {
                    // Checks IsResourcesCreated before reading Resources, so elements whose
                    // dictionary has not been created are passed over. A parent that is itself a
                    // ResourceDictionary is searched directly.
                    ResourceDictionary resources = parent is IResourcesProvider provider && provider.IsResourcesCreated ? provider.Resources : parent as ResourceDictionary;
                    // The first dictionary in parentValues order that holds the key wins, so an
                    // entry nearer the front shadows one with the same key further on.
                    if (resources != null && resources.TryGetValue(key, out object value))
                        return value;
                }
                // When no parent has the key, the application's resources are used; their indexer
                // throws for a key that is absent there too, so a misspelled style key fails here
                // when the row is built.
                return Application.Current.Resources[key];
            }
        }
    }
}
