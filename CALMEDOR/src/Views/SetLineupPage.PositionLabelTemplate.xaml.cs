/*
 * Builds a view for one lineup entry: a start-aligned grid holding a single label that displays
 * its binding context.
 */
using CALMEDOR.Shared.Models;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    public partial class SetLineupPage : ContentPage
    {
        private object LoadDataTemplate()
        {
            var grid = new Grid
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Start
            };
            var playerPosition = new Label();
            // The path "." binds to the whole context object rather than a property of it.
            playerPosition.SetBinding(Label.TextProperty, ".");
            grid.Children.Add(playerPosition);
            return grid;
        }
    }
}
