/*
 * Builds, in code, a list cell that shows one draft team as a rounded card. The card has a
 * circular logo on the left, the team name with an optional tag image, and the owner's name
 * beneath. Each control binds by property name to the cell's binding context, which is expected to
 * be a DraftRoomDoorTeam, so one layout serves every row. Styles are looked up by key, first in
 * the page's resources and then in the application's.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.CommunityToolkit.Extensions;
using FFImageLoading.Forms;
using CALMEDOR.ViewModels;
using CALMEDOR.Shared.Models;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DraftEntryPage : ContentPage
    {
        private ViewCell CreateDraftTeamCell()
        {
            var teamGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            // Three columns: a fixed 50 units for the logo, a star column for the text details,
            // and a fixed 115 units that no view in this cell occupies, keeping space free at the
            // right edge.
            teamGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
            teamGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            teamGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(115) });

            // When the logo URL fails to load, the anonymous image is shown in its place.
            var logoImage = new CachedImage
            {
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.Start,
                ErrorPlaceholder = ImageSource.FromFile("anonymous.png")
            };
            Grid.SetColumn(logoImage, 0);
            // OneWay means a change to the team's logo URL refreshes the image, but the image
            // never writes back to the team.
            logoImage.SetBinding(CachedImage.SourceProperty, nameof(DraftRoomDoorTeam.TeamLogoImageUrl), BindingMode.OneWay);

            // A corner radius of 25 is half of the 50-unit size, so with clipping on, the square
            // logo is cut to a circle.
            var logoFrame = new Frame
            {
                CornerRadius = 25f,
                Padding = new Thickness(0),
                IsClippedToBounds = true,
                HeightRequest = 50,
                WidthRequest = 50,
                HasShadow = false,
                Style = FindStyle("LightDarkFrame"),
                Content = logoImage
            };
            Grid.SetColumn(logoFrame, 0);
            teamGrid.Children.Add(logoFrame);

            var detailGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetColumn(detailGrid, 1);
            // The name and tag take a 24-unit row and the owner takes a 14-unit row. The columns
            // are the name's own width (Auto), a 12-unit slot for the tag, and the remainder.
            detailGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(24) });
            detailGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(14) });
            detailGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            detailGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(12) });
            detailGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var teamNameLabel = new Label
            {
                FontSize = 18,
                FontAttributes = FontAttributes.Bold,
                LineBreakMode = LineBreakMode.TailTruncation,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 2, 0, 0)
            };
            Grid.SetColumn(teamNameLabel, 0);
            Grid.SetRow(teamNameLabel, 0);
            teamNameLabel.SetBinding(Label.TextProperty, nameof(DraftRoomDoorTeam.TeamName));
            detailGrid.Children.Add(teamNameLabel);

            var experiencedImage = new Image
            {
                Source = "experiencedTag.png",
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 2, 0, 0)
            };
            Grid.SetColumn(experiencedImage, 1);
            Grid.SetRow(experiencedImage, 0);
            // The tag image is visible only while ExperiencedUser is true.
            experiencedImage.SetBinding(VisualElement.IsVisibleProperty, nameof(DraftRoomDoorTeam.ExperiencedUser));
            detailGrid.Children.Add(experiencedImage);

            var ownerLabel = new Label
            {
                FontSize = 13,
                LineBreakMode = LineBreakMode.TailTruncation,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, -7, 0, 0)
            };
            // The owner label spans all three detail columns so it is not limited to the Auto
            // column sized by the team name. Its -7 top margin pulls it up toward the name.
            Grid.SetColumnSpan(ownerLabel, 3);
            Grid.SetRow(ownerLabel, 1);
            ownerLabel.SetBinding(Label.TextProperty, nameof(DraftRoomDoorTeam.OwnerDisplayName));
            detailGrid.Children.Add(ownerLabel);

            teamGrid.Children.Add(detailGrid);

            var cardFrame = new Frame
            {
                Style = FindStyle("CardRounded"),
                Margin = new Thickness(6, 3, 6, 3),
                Content = teamGrid
            };

            // Wrapping the card in a ViewCell lets it serve as a list row, whose bindings resolve
            // against the item the cell is given.
            return new ViewCell
            {
                View = cardFrame
            };
        }

        /// <summary>
        /// A page resource wins over an application resource with the same key. A found value that
        /// is not a Style, or no match at all, returns null, which leaves the control's default
        /// look.
        /// </summary>
        private Style FindStyle(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var pageValue))
                return pageValue as Style;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out var appValue))
                return appValue as Style;
            return null;
        }
    }
}
