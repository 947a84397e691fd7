/*
 * Builds the page's team-name cell templates, each making a white 16-point label whose text binds
 * to a team-name property of the row's item.
 */
namespace CALMEDOR.Views
{
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using CALMEDOR;
using CALMEDOR.Views;
using CALMEDOR.ViewModels;
using CALMEDOR.Shared.Models;
using Xamarin.CommunityToolkit.Helpers;



[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class PlayoffsDYNCONPage : ContentPage
{
    // Leaderboard row: team name in white.
    private static DataTemplate CreateLeaderboardTeamNameTemplate()
    {
        // The factory lambda runs for each row it is used for, so every row gets its own Label
        // instead of sharing one.
        return new DataTemplate(() =>
        {
            var label = new Label
            {
                TextColor = Color.White,
                FontSize = 16
            };
            // nameof keeps the binding path tied to the property name, and the path is resolved
            // against each row's BindingContext.
            label.SetBinding(Label.TextProperty, nameof(FFPCVPLeaderboardItemForMobile.TeamName));
            return label;
        });
    }

    // Playoff match row: first team's name in white.
    private static DataTemplate CreatePlayoffMatchTeamNameTemplate()
    {
        return new DataTemplate(() =>
        {
            var label = new Label
            {
                TextColor = Color.White,
                FontSize = 16
            };
            // Only Team1TeamName is bound, so this template never shows the second team's name.
            label.SetBinding(Label.TextProperty, nameof(PlayoffMatch.Team1TeamName));
            return label;
        });
    }
}
}
