/*
 * Builds, in code, the visual tree for one league message row and looks up the styles and named
 * page element it needs. LoadDataTemplate lays out a three-column grid: the posted date and time,
 * the team name and topic, and a reply count, each bound to the row's data item. Styles come from
 * FindResource and the tap command's source comes from FindByName. Both search the parentValues
 * entries in order and throw when nothing matches, so those entries must be filled before
 * LoadDataTemplate runs.
 */
namespace CALMEDOR.Views
{
    using System;
    using Xamarin.Forms;
    using Xamarin.Forms.Internals;

    public partial class LeagueMessagesPage : Xamarin.Forms.ContentPage
    {
        private sealed partial class MessageRowTemplate
        {
            internal object LoadDataTemplate()
            {
                var grid = new Grid
                {
                    VerticalOptions = LayoutOptions.Start,
                    Padding = new Thickness(5, 5, 5, 0),
                    RowSpacing = 2
                };
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(80) });
                // The star column takes whatever width is left after the fixed 80- and 50-unit
                // columns.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });

                var stackLayoutPostedDate = new StackLayout();
                Grid.SetColumn(stackLayoutPostedDate, 0);
                stackLayoutPostedDate.Spacing = 0;

                var lblMessageDate = new Label();
                // Both labels bind the same MessageDate value, one formatted as a date and the
                // other as a time; for example, 14:07 shows as "2:07 PM" on the second label.
                lblMessageDate.SetBinding(Label.TextProperty, new Binding("MessageDate", stringFormat: "{0:M/dd/yyyy}"));
                lblMessageDate.Style = (Style)FindResource("MessageDate");
                stackLayoutPostedDate.Children.Add(lblMessageDate);

                var lblTime = new Label();
                lblTime.SetBinding(Label.TextProperty, new Binding("MessageDate", stringFormat: "{0:h:mm tt}"));
                lblTime.Style = (Style)FindResource("MessageDate");
                stackLayoutPostedDate.Children.Add(lblTime);

                grid.Children.Add(stackLayoutPostedDate);

                var lblTeamName = new Label();
                Grid.SetColumn(lblTeamName, 1);
                lblTeamName.Style = (Style)FindResource("Gray0Label");

                // Both spans sit in one label, the team name in italics and then the topic in
                // plain text; no separator is added here, so any gap must come from the bound
                // TeamNameLabel text.
                var formattedString = new FormattedString();

                var spnMessageTeam = new Span();
                spnMessageTeam.SetBinding(Span.TextProperty, new Binding("TeamNameLabel"));
                spnMessageTeam.FontAttributes = FontAttributes.Italic;
                spnMessageTeam.FontSize = 14;
                formattedString.Spans.Add(spnMessageTeam);

                var spnMessage = new Span();
                spnMessage.SetBinding(Span.TextProperty, new Binding("MessageTopic"));
                spnMessage.FontAttributes = FontAttributes.None;
                spnMessage.FontSize = 14;
                formattedString.Spans.Add(spnMessage);

                lblTeamName.FormattedText = formattedString;

                var tapGestureRecognizer = new TapGestureRecognizer();
                // The command is bound to the named page's BindingContext rather than to the row's
                // own item, while "." passes the whole row item as the parameter. The page is
                // looked up when the template loads, so a missing name throws at that point.
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty,
                    new Binding("BindingContext.ViewMessageThreadCommand", source: FindByName("CALMEDORLeagueMessagePage")));
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                lblTeamName.GestureRecognizers.Add(tapGestureRecognizer);

                grid.Children.Add(lblTeamName);

                var lblNumResponses = new Label();
                Grid.SetColumn(lblNumResponses, 2);
                lblNumResponses.SetBinding(Label.TextProperty, new Binding("NumPosts"));
                lblNumResponses.Style = (Style)FindResource("MessagePost");
                lblNumResponses.HorizontalOptions = LayoutOptions.Center;
                lblNumResponses.HorizontalTextAlignment = TextAlignment.Center;
                grid.Children.Add(lblNumResponses);

                return grid;
            }

            private object FindResource(string key)
            {
                // The first entry whose Resources holds the key wins, and application resources
                // are only a fallback.
                foreach (var parent in parentValues)
                {
                    if (parent is VisualElement element && element.Resources.TryGetValue(key, out var value))
                        return value;
                }

                if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var appValue))
                    return appValue;

                // Callers cast the result to Style, so a resource found under the key but of
                // another type fails at that cast instead.
                throw new ArgumentException($"StaticResource not found for key {key}");
            }

            private object FindByName(string name)
            {
                foreach (var parent in parentValues)
                {
                    if (parent is BindableObject bindable)
                    {
                        // Entries without a name scope give null here and are skipped, so the
                        // search moves on to the next entry.
                        var value = NameScope.GetNameScope(bindable)?.FindByName(name);
                        if (value != null)
                            return value;
                    }
                }

                throw new ArgumentException($"Can not find the object referenced by `{name}`");
            }
        }
    }
}
