/*
 * Builds the visual tree for one leaderboard row in code: a grid whose first row holds a team-name
 * cell, a week-points column and a total-points column, and whose second row is a thin separator.
 * Item bindings read TeamName, ExperiencedOwner, WeekPointsDecimal and TotalPointsDecimal, while
 * the tap command and the week-column visibility bind to the page element that is found by name.
 * Both lookup helpers walk the parentValues sequence: ResolveStaticResource supplies colors and
 * styles, and ResolveReference supplies named elements.
 */
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [XamlFilePath("Views\\PlayoffsVP6T3WPage.xaml")]
    public partial class PlayoffsVP6T3WPage : ContentPage
    {
        private sealed partial class LeaderboardRowTemplate
        {
            internal object LoadDataTemplate()
            {
                var rowGrid = new Grid();
                // A fresh name scope per row keeps names inside each template instance separate
                // from the page's scope and from other rows.
                NameScope.SetNameScope(rowGrid, new NameScope());
                rowGrid.VerticalOptions = LayoutOptions.Start;
                rowGrid.HorizontalOptions = LayoutOptions.FillAndExpand;
                rowGrid.RowSpacing = 0d;
                rowGrid.ColumnSpacing = 0d;
                rowGrid.Padding = new Thickness(0d, 0d, 0d, 0d);
                // The negative left and right margins let the row extend 10 units past its
                // container on each side.
                rowGrid.Margin = new Thickness(-10d, 0d, -10d, 0d);
                // The star column takes whatever width the two fixed 80-unit columns leave; for
                // example, a 360-wide row leaves 200 for the team cell.
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1d, GridUnitType.Star) });
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(80d) });
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(80d) });
                rowGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30d) });
                // This 1-unit row holds only the separator BoxView added at the end.
                rowGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1d) });

                var teamGrid = new Grid();
                Grid.SetColumn(teamGrid, 0);
                teamGrid.HorizontalOptions = LayoutOptions.FillAndExpand;
                teamGrid.ColumnSpacing = 0d;
                teamGrid.VerticalOptions = LayoutOptions.Center;
                teamGrid.Padding = new Thickness(20d, 0d, 0d, 0d);
                // The auto column sizes to the name text, and the fixed 24-unit column reserves
                // room for the badge image.
                teamGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                teamGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(24d) });

                var teamNameLabel = new Label();
                Grid.SetColumn(teamNameLabel, 0);
                teamNameLabel.SetBinding(Label.TextProperty, new Binding("TeamName"));
                teamNameLabel.FontSize = 16d;
                // The key must resolve, because a null result cannot be unboxed to the Color
                // struct.
                teamNameLabel.TextColor = (Color)ResolveStaticResource("Blue2");
                teamNameLabel.LineBreakMode = LineBreakMode.TailTruncation;
                teamNameLabel.HorizontalOptions = LayoutOptions.Start;
                teamNameLabel.VerticalOptions = LayoutOptions.End;

                var teamNameTap = new TapGestureRecognizer();
                // The row's binding context is the item, so the command is reached through the
                // named page element's BindingContext instead.
                teamNameTap.SetBinding(TapGestureRecognizer.CommandProperty,
                    new Binding("BindingContext.ShowTeamScoreboardCommand", source: ResolveReference("CALMEDORPlayoffsVP6T3WPage")));
                // The "." path passes the whole row item as the command parameter.
                teamNameTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                teamNameLabel.GestureRecognizers.Add(teamNameTap);
                teamGrid.Children.Add(teamNameLabel);

                var experiencedImage = new Image();
                Grid.SetColumn(experiencedImage, 1);
                // The badge shows only while the item's ExperiencedOwner value is true.
                experiencedImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("ExperiencedOwner"));
                experiencedImage.Source = ImageSource.FromFile("experiencedTag.png");
                experiencedImage.HorizontalOptions = LayoutOptions.Start;
                experiencedImage.VerticalOptions = LayoutOptions.Center;
                experiencedImage.HeightRequest = 15d;
                experiencedImage.Margin = new Thickness(3d, 0d, 0d, 0d);
                teamGrid.Children.Add(experiencedImage);
                rowGrid.Children.Add(teamGrid);

                var weekPointsLabel = new Label();
                Grid.SetColumn(weekPointsLabel, 1);
                // Hiding this label leaves its fixed 80-unit column in place, so the total column
                // does not shift.
                weekPointsLabel.SetBinding(VisualElement.IsVisibleProperty,
                    new Binding("BindingContext.ShowChampionshipLeaderboardWeekPointsColumn", source: ResolveReference("CALMEDORPlayoffsVP6T3WPage")));
                // F2 always shows two decimals; for example, 12.5 displays as "12.50".
                weekPointsLabel.SetBinding(Label.TextProperty, new Binding("WeekPointsDecimal", stringFormat: "{0:F2}"));
                weekPointsLabel.FontSize = 14d;
                weekPointsLabel.HorizontalOptions = LayoutOptions.Center;
                weekPointsLabel.VerticalOptions = LayoutOptions.Center;
                rowGrid.Children.Add(weekPointsLabel);

                var totalPointsLabel = new Label();
                Grid.SetColumn(totalPointsLabel, 2);
                totalPointsLabel.SetBinding(Label.TextProperty, new Binding("TotalPointsDecimal", stringFormat: "{0:F2}"));
                totalPointsLabel.FontSize = 14d;
                totalPointsLabel.FontAttributes = FontAttributes.Bold;
                totalPointsLabel.HorizontalOptions = LayoutOptions.Center;
                totalPointsLabel.VerticalOptions = LayoutOptions.Center;
                totalPointsLabel.Padding = new Thickness(0d, 0d, 20d, 0d);
                rowGrid.Children.Add(totalPointsLabel);

                var separator = new BoxView();
                Grid.SetRow(separator, 1);
                // A missing key yields null here, which casts to Style without error.
                separator.Style = (Style)ResolveStaticResource("LightDarkGray6BoxView");
                rowGrid.Children.Add(separator);

                return rowGrid;
            }

            private object ResolveStaticResource(string key)
            {
                // The first element in parentValues order whose resources contain the key wins, so
                // earlier entries override later ones.
                foreach (var element in parentValues.OfType<VisualElement>())
                {
                    if (element.Resources != null && element.Resources.TryGetValue(key, out var value))
                        return value;
                }

                // Application-level resources are consulted only after every element in
                // parentValues has missed.
                if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var appValue))
                    return appValue;

                return null;
            }

            private object ResolveReference(string name)
            {
                foreach (var bindable in parentValues.OfType<BindableObject>())
                {
                    // Elements without a name scope are skipped by the null-conditional call, and
                    // the search returns the first match in parentValues order.
                    var found = NameScope.GetNameScope(bindable)?.FindByName(name);
                    if (found != null)
                        return found;
                }

                return null;
            }
        }
    }
}
