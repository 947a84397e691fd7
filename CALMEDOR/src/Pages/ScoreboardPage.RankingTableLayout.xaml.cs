/*
 * Builds the scoreboard page's layout in code as a table of team rankings. A header row of
 * fixed-width labels sits above a CollectionView over the view model's Attendees, and each row
 * template repeats the same column widths. Tapping a team name runs the view model's
 * ShowLeaderboardTeamDetailsCommand with that row's item. The view model is both the page's
 * binding context and the direct source for the list and the tap command.
 */
using CommunityToolkit.Maui.Markup;
using Microsoft.Maui.Controls;
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class ScoreboardPage : ContentPage
{
    /// <summary>
    /// The same view model instance feeds three things: the page BindingContext, the CollectionView
    /// ItemsSource, and the explicit source of the row tap command.
    /// </summary>
    public ScoreboardPage(ScoreboardPageViewModel vm)
    {
        // InitializeComponent runs first, so the Content assignment below replaces whatever
        // content it set up.
        InitializeComponent();
        // Row labels do not bind against this context, because the CollectionView gives each
        // generated row its item as binding context.
        BindingContext = vm;

        // The column widths add up to 460 (50+200+50+70+90). On narrower screens the table scrolls
        // sideways with no horizontal scrollbar shown.
        Content = new ScrollView
        {
            Orientation = ScrollOrientation.Both,
            HorizontalScrollBarVisibility = ScrollBarVisibility.Never,
            Content = new VerticalStackLayout
            {
                Children =
                {
                    new HorizontalStackLayout
                    {
                            // These header widths must match the row widths in the item template
                            // one for one, or the header and data columns drift out of line.
                            Children =
                            {
                            new Label().Bold()
                            .Text("Rank")
                            .Padding(8)
                                .WidthRequest(50).TextColor(ColorResources.TableHeaderFont),
                            new Label().Bold()
                            .Text("Name")
                            .Padding(8)
                                .WidthRequest(200).TextColor(ColorResources.TableHeaderFont),
                            new Label().Bold()
                            .Text("Points" )
                            .Padding(8)
                                .WidthRequest(50).TextColor(ColorResources.TableHeaderFont),
                            new Label().Bold()
                            .Text("Contest" )
                            .Padding(8)
                                .WidthRequest(70).TextColor(ColorResources.TableHeaderFont),
                            new Label().Bold()
                            .Text("Remaining" )
                            .Padding(8)
                                .WidthRequest(90).TextColor(ColorResources.TableHeaderFont)
                            },
                            BackgroundColor = ColorResources.TableHeaderBackground
                    },
                    new CollectionView{
                        ItemsSource = vm.Attendees,
                        ItemTemplate = new DataTemplate(()=>{
                            // The template is run for each row the list creates, and each label
                            // binds to a property of that row's item. The tap command names vm as
                            // its source, since the row's own context is the item. The "." path
                            // passes the whole item as the command parameter.
                            return new HorizontalStackLayout{
                                Children = {
                                    new Label(){}
                                    .Bind(Label.TextProperty, path:nameof(TeamContestScoreForMobile.Rank))
                                        .Padding(8)
                                        .WidthRequest(50)
                                        .TextColor(ColorResources.TableEntryDataFont),

                                    new Label
                                    {
                                        GestureRecognizers =
                                        {
                                            new TapGestureRecognizer()
                                                .Bind(TapGestureRecognizer.CommandProperty, path:nameof(ScoreboardPageViewModel.ShowLeaderboardTeamDetailsCommand), source: vm)
                                                .Bind(TapGestureRecognizer.CommandParameterProperty, path:".")
                                        }
                                    }
                                        .Bind(Label.TextProperty, path:nameof(TeamContestScoreForMobile.TeamName))
                                        .Padding(8).WidthRequest(200).TextColor(ColorResources.TableEntryDataFont),

                                    new Label()
                                        .Bind(Label.TextProperty, path:nameof(TeamContestScoreForMobile.WeekPoints))
                                        .Padding(8).WidthRequest(50).TextColor(ColorResources.TableEntryDataFont),

                                    new Label()
                                        .Bind(Label.TextProperty, path:nameof(TeamContestScoreForMobile.ContestScore))
                                        .Padding(8).WidthRequest(70).TextColor(ColorResources.TableEntryDataFont),

                                    new Label()
                                        .Bind(Label.TextProperty, path:nameof(TeamContestScoreForMobile.TeamMinutesRemaining))
                                        .Padding(8).WidthRequest(90).TextColor(ColorResources.TableEntryDataFont)
                                }
                            };
                        })
                    }
                }
            }
        };        
    }
}
