/*
 * Builds the cell template for the ranked players list in code rather than XAML. Each cell stacks
 * a one-line player summary over a stats section that the bound item can show or hide. Every
 * value, image, style, visibility flag and command comes by binding path from the item the list
 * assigns as the cell's binding context. The template holds no state of its own, and changes reach
 * a cell only through those bindings.
 */
using System.Timers;
using CALMEDOR.Shared;
using CALMEDOR.Shared.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DraftRoomAdminModePage : ContentPage
    {
        // Row layout for a DraftRankedPlayerViewModel in the ranked players list.
        private DataTemplate CreateRankedPlayerTemplate()
        {
            // The factory runs once for each cell the list creates, so each cell gets its own
            // fresh set of controls. A view can belong to only one parent, so building the
            // controls outside the lambda would leave cells trying to share one instance.
            return new DataTemplate(() =>
            {
                var expandCollapseButton = new ImageButton { BackgroundColor = Color.Transparent };
                expandCollapseButton.SetBinding(ImageButton.SourceProperty, "StatsSectionExpandCollapseImageSource");
                // Binding the path "." passes the whole row item as the command parameter, not one
                // of its properties, so a handler can tell which player was pressed.
                expandCollapseButton.SetBinding(ImageButton.CommandParameterProperty, ".");

                var headshotImage = new Image { Aspect = Aspect.AspectFit };
                headshotImage.SetBinding(Image.SourceProperty, "HeadshotImageUrl");

                var fullNameLabel = new Label { FontAttributes = FontAttributes.Bold };
                fullNameLabel.SetBinding(Label.TextProperty, "FullName");
                var fullNameTap = new TapGestureRecognizer();
                // Tapping the name likewise hands the row item itself to the gesture's command.
                fullNameTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                fullNameLabel.GestureRecognizers.Add(fullNameTap);

                var injuryStatusLabel = new Label();
                injuryStatusLabel.SetBinding(Label.TextProperty, "InjuryStatus");

                var positionLabel = new Label();
                positionLabel.SetBinding(Label.TextProperty, "PositionLabel");
                // The Style property only accepts a Style, so for this binding to take effect the
                // item's PositionColor property must supply a Style object, not a colour.
                positionLabel.SetBinding(VisualElement.StyleProperty, "PositionColor");

                var teamLabel = new Label();
                teamLabel.SetBinding(Label.TextProperty, "NFLTeam");

                var byeWeekLabel = new Label();
                byeWeekLabel.SetBinding(Label.TextProperty, "ByeWeek");

                var adpLabel = new Label();
                adpLabel.SetBinding(Label.TextProperty, "ADP");

                var rankLabel = new Label();
                rankLabel.SetBinding(Label.TextProperty, "Rank");

                var projectedPointsLabel = new Label();
                projectedPointsLabel.SetBinding(Label.TextProperty, "ProjectedFP");

                var actionButton = new ImageButton { BackgroundColor = Color.Transparent };
                actionButton.SetBinding(ImageButton.SourceProperty, "ActionButtonImageUrl");
                actionButton.SetBinding(ImageButton.CommandParameterProperty, ".");

                // The middle stack is the only child set to FillAndExpand, so it takes the spare
                // width and pushes the four trailing items to the right edge.
                var playerRow = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Children =
                    {
                        expandCollapseButton,
                        headshotImage,
                        new StackLayout
                        {
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            Children =
                            {
                                new StackLayout
                                {
                                    Orientation = StackOrientation.Horizontal,
                                    Children = { fullNameLabel, injuryStatusLabel }
                                },
                                new StackLayout
                                {
                                    Orientation = StackOrientation.Horizontal,
                                    Children = { positionLabel, teamLabel, byeWeekLabel }
                                }
                            }
                        },
                        adpLabel,
                        rankLabel,
                        projectedPointsLabel,
                        actionButton
                    }
                };

                // Both buttons take their command and their style from the item, so the item
                // decides what each one does and how it looks.
                var projectedStatsButton = new Button();
                projectedStatsButton.SetBinding(Button.CommandProperty, "ShowProjectedStatsCommand");
                projectedStatsButton.SetBinding(VisualElement.StyleProperty, "ProjectedStatsButtonStyle");

                var previousSeasonStatsButton = new Button();
                previousSeasonStatsButton.SetBinding(Button.CommandProperty, "ShowPreviousSeasonStatsCommand");
                previousSeasonStatsButton.SetBinding(VisualElement.StyleProperty, "PreviousSeasonStatsButtonStyle");

                var statsButtons = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Children = { projectedStatsButton, previousSeasonStatsButton }
                };

                // Each pass adds one equal star-width column and fills its top and bottom cells.
                // For column 3, the header binds to "StatsCol3Label" at grid column 2, row 0, and
                // the value binds to "StatsCol3Value" at column 2, row 1. The offset is needed
                // because the loop counts from 1 while grid indices start at 0.
                var statsGrid = new Grid();
                for (var column = 1; column <= 6; column++)
                {
                    statsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                    var columnLabel = new Label { HorizontalTextAlignment = TextAlignment.Center };
                    columnLabel.SetBinding(Label.TextProperty, "StatsCol" + column + "Label");
                    statsGrid.Children.Add(columnLabel, column - 1, 0);

                    var columnValue = new Label { HorizontalTextAlignment = TextAlignment.Center };
                    columnValue.SetBinding(Label.TextProperty, "StatsCol" + column + "Value");
                    statsGrid.Children.Add(columnValue, column - 1, 1);
                }

                // Each header is shown only while its own flag on the item is true, so the item
                // controls which header appears above the shared grid.
                var statsHeader = new StackLayout();
                statsHeader.SetBinding(VisualElement.IsVisibleProperty, "ShowProjectedStats");

                var previousSeasonHeader = new StackLayout();
                previousSeasonHeader.SetBinding(VisualElement.IsVisibleProperty, "ShowPreviousSeasonStats");

                var statsSection = new StackLayout
                {
                    Children = { statsButtons, statsHeader, previousSeasonHeader, statsGrid }
                };
                // When ShowPlayerStatsSection is false, the whole section is hidden, buttons and
                // grid included, and the cell shows only the player row.
                statsSection.SetBinding(VisualElement.IsVisibleProperty, "ShowPlayerStatsSection");

                return new ViewCell
                {
                    View = new StackLayout
                    {
                        Children = { playerRow, statsSection }
                    }
                };
            });
        }
    }
}
