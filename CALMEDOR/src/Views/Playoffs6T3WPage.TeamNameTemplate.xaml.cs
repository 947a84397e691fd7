/*
 * Builds a data template that shows a playoff match's first team name as white, size-16 text.
 */
using CALMEDOR.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CALMEDOR.Shared.Models;
using MvvmHelpers;

namespace CALMEDOR.Views
{
    public partial class Playoffs6T3WPage : ContentPage
    {
        private static DataTemplate CreateTeam1NameTemplate()
        {
            // The factory runs for each created view, so no Label is shared between items.
            return new DataTemplate(() =>
            {
                var label = new Label
                {
                    TextColor = Color.White,
                    FontSize = 16
                };
                // The path resolves against each item's binding context.
                label.SetBinding(Label.TextProperty, nameof(PlayoffMatch.Team1TeamName));
                return label;
            });
        }
    }
}
