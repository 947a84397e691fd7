/*
 * Builds the banner carousel's item template: an image filling the cell with a close button over
 * it. Taps, upward swipes and the button all run commands on the page's view model.
 */
using CommunityToolkit.Maui.Views;
using FFImageLoading;
using FFImageLoading.Maui;
using CALMEDOR.Communications;
using CALMEDOR.Services;
using CALMEDOR.ViewModels;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Layouts;
using Newtonsoft.Json;
using Plugin.Firebase.CloudMessaging;
using Syncfusion.Maui.Inputs;
using System.Net.Http;
using static Microsoft.Maui.ApplicationModel.Permissions;

namespace CALMEDOR.Pages;

public partial class MyTeamsPage : ContentPage
{
    /// <summary>
    /// The captured view model is the binding source for every item's commands, while the image URL
    /// binds to each item's own context.
    /// </summary>
    private static DataTemplate CreateCarouselBannerTemplate(MyTeamsPageViewModel viewModel)
    {
        return new DataTemplate(() =>
        {
            var bannerImage = new Image { Aspect = Aspect.AspectFill };
            bannerImage.SetBinding(Image.SourceProperty, new Binding(nameof(MobileBannerAd.ImageUrl)));

            var bannerTap = new TapGestureRecognizer();
            bannerTap.SetBinding(TapGestureRecognizer.CommandProperty,
                new Binding(nameof(MyTeamsPageViewModel.CarouselBannerItemActionCommand), source: viewModel));
            // Binding path "." passes the whole bound item as the tap command's parameter.
            bannerTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            bannerImage.GestureRecognizers.Add(bannerTap);

            // An upward swipe and the close button run the same hide command.
            var bannerSwipe = new SwipeGestureRecognizer { Direction = SwipeDirection.Up };
            bannerSwipe.SetBinding(SwipeGestureRecognizer.CommandProperty,
                new Binding(nameof(MyTeamsPageViewModel.HideCarouselBannerCommand), source: viewModel));
            bannerImage.GestureRecognizers.Add(bannerSwipe);

            var closeButton = new Button
            {
                Text = "X",
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Start
            };
            closeButton.SetBinding(Button.CommandProperty,
                new Binding(nameof(MyTeamsPageViewModel.HideCarouselBannerCommand), source: viewModel));

            // Both children share the one default cell, so the button, added last, draws above the
            // image at its top-right.
            var grid = new Grid();
            grid.Children.Add(bannerImage);
            grid.Children.Add(closeButton);
            return grid;
        });
    }
}
