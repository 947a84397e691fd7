/*
 * Builds the template for one list row showing the player held in the row item's Team1Player
 * property. The factory lambda runs once for each row the template creates, so every row gets its
 * own new set of controls. All binding paths are resolved against that row's BindingContext. So
 * the item must expose a Team1Player object with the bound properties, or those controls keep
 * their default values. The row lays out position, headshot, a stacked details block and points
 * from left to right.
 */
using System;
using Humanizer;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Services;
using Syncfusion.Licensing;
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.AutoComplete;
using CALMEDOR.Constants;
using CALMEDOR.ViewModels.Popups;
using CALMEDOR.Helpers;
using CALMEDOR.Services;
using CALMEDOR.Shared.Models;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CALMEDOR.Controls;

namespace CALMEDOR.Views
{
    public partial class ScoreboardPage : ContentPage
    {
        DataTemplate CreateAwayPlayerTemplate()
        {
            // Returning a factory instead of one finished layout matters because a view can have
            // only one parent. A single shared instance could not appear in several rows at once.
            return new DataTemplate(() =>
            {
                var awayPlayerLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
                // GameStatusColor drives the row background, and GameStatusTextColor is bound
                // separately on each text element.
                awayPlayerLayout.SetBinding(VisualElement.BackgroundColorProperty, "Team1Player.GameStatusColor");

                var labelAwayPlayerPosition = new Label();
                labelAwayPlayerPosition.SetBinding(Label.TextProperty, "Team1Player.Position");
                labelAwayPlayerPosition.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");

                var imageAwayPlayerHeadshot = new CachedImageWithHelmet();
                imageAwayPlayerHeadshot.SetBinding(CachedImageWithHelmet.SourceProperty, "Team1Player.HeadshotImageUrl");

                var spanAwayPlayerName = new Span();
                spanAwayPlayerName.SetBinding(Span.TextColorProperty, "Team1Player.GameStatusTextColor");
                spanAwayPlayerName.SetBinding(Span.TextProperty, "Team1Player.FirstInitialAndLastName");

                var spanAwayPlayerTeam = new Span();
                spanAwayPlayerTeam.SetBinding(Span.TextColorProperty, "Team1Player.GameStatusTextColor");
                spanAwayPlayerTeam.SetBinding(Span.TextProperty, "Team1Player.NFLTeamFormattedStringLeadingSpace");

                // The name and team spans share one label, so they render as a single run of text.
                // No separator is added here, so any space between them must come from the bound
                // team value.
                var formattedAwayPlayerName = new FormattedString();
                formattedAwayPlayerName.Spans.Add(spanAwayPlayerName);
                formattedAwayPlayerName.Spans.Add(spanAwayPlayerTeam);
                var labelAwayPlayerName = new Label { FormattedText = formattedAwayPlayerName };

                var labelAwayPlayerStats = new Label();
                labelAwayPlayerStats.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");
                labelAwayPlayerStats.SetBinding(Label.TextProperty, "Team1Player.StatsText");

                var labelAwayPlayerGameStatusLabel = new Label();
                labelAwayPlayerGameStatusLabel.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");
                labelAwayPlayerGameStatusLabel.SetBinding(Label.TextProperty, "Team1Player.GameStatusLabel");

                var labelAwayPlayerPoints = new Label();
                labelAwayPlayerPoints.SetBinding(Label.TextProperty, "Team1Player.FantasyPoints");
                labelAwayPlayerPoints.SetBinding(Label.TextColorProperty, "Team1Player.GameStatusTextColor");

                // This is a vertical stack by default, so name, stats and game status appear one
                // below another.
                var awayPlayerDetails = new StackLayout();
                awayPlayerDetails.Children.Add(labelAwayPlayerName);
                awayPlayerDetails.Children.Add(labelAwayPlayerStats);
                awayPlayerDetails.Children.Add(labelAwayPlayerGameStatusLabel);

                // The order of these adds sets the on-screen order from left to right: position,
                // headshot, details, then points.
                awayPlayerLayout.Children.Add(labelAwayPlayerPosition);
                awayPlayerLayout.Children.Add(imageAwayPlayerHeadshot);
                awayPlayerLayout.Children.Add(awayPlayerDetails);
                awayPlayerLayout.Children.Add(labelAwayPlayerPoints);

                return awayPlayerLayout;
            });
        }
    }
}
