/*
 * Builds the template for the swipe content of LeagueChatListView's rows. Each row gets a
 * two-column grid, with a purple notification cell on the left and a red hide cell on the right,
 * and each cell holds one icon. The constructor creates the template once and assigns it after
 * InitializeComponent. Each icon then reacts when a row's binding context arrives. The
 * notification icon switches images on the channel's unread-indicator flag, and the hide icon
 * sends an analytics event with the channel and league identifiers.
 */
using Plugin.GoogleAnalytics;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CALMEDOR.Shared.Models;
using CALMEDOR.ViewModels;
using CALMEDOR.Shared.Services;
using CALMEDOR.Data.Services;
using AppResources = CALMEDOR.Resources.Resources;
using System.Net.Http;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LeagueChatPage : ContentPage
    {
		LeagueChatPageViewModel vm;

		public LeagueChatPage()
		{
			// This has to run first so that LeagueChatListView exists before its RowSwipeTemplate
			// is assigned below.
			InitializeComponent();
			
			// The factory runs each time the template is instantiated, so each instance builds its
			// own grid and images and subscribes its own handlers.
			var headerTemplate = new DataTemplate(() =>
			{
				var grid = new Grid() { ColumnSpacing = 0 };

				var columnDefinition = new ColumnDefinition();
				// Both columns get one star share, so each action cell takes half the row width.
				columnDefinition.Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("*");
				grid.ColumnDefinitions.Add(columnDefinition);
				var columnDefinition2 = new ColumnDefinition();
				columnDefinition2.Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("*");
				grid.ColumnDefinitions.Add(columnDefinition2);

				var dmChannelNotificationGrid = new Grid()
				{
					BackgroundColor = Color.FromRgba(88, 86, 214, 255),
					HorizontalOptions = LayoutOptions.FillAndExpand,
					VerticalOptions = LayoutOptions.FillAndExpand
				};
				Grid.SetColumn(dmChannelNotificationGrid, 0);


				var dmChannelNotificationImage = new Image()
				{
					BackgroundColor = Color.Transparent,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					VerticalOptions = LayoutOptions.FillAndExpand,
					Margin = new Thickness(13, 14, 13, 12),
				};
				Grid.SetColumn(dmChannelNotificationImage, 0);
				Grid.SetRow(dmChannelNotificationImage, 0);
				dmChannelNotificationImage.BindingContextChanged += dmChannelNotificationImage_BindingContextChanged;
				// This is the default icon until a ChatChannel is bound; the handler may then swap
				// it for the muted image.
				dmChannelNotificationImage.SetValue(Image.SourceProperty, ImageSource.FromFile("icon_mute_off.png"));


				dmChannelNotificationGrid.Children.Add(dmChannelNotificationImage);


				var hideDMGrid = new Grid()
				{
					BackgroundColor = Color.FromRgba(255, 59, 48, 255),
					HorizontalOptions = LayoutOptions.FillAndExpand,
					VerticalOptions = LayoutOptions.FillAndExpand
				};
				Grid.SetColumn(hideDMGrid, 1);

				var dmChannelHideChannelImage = new Image()
				{
					HorizontalOptions = LayoutOptions.FillAndExpand,
					VerticalOptions = LayoutOptions.FillAndExpand,
					BackgroundColor = Color.Transparent,
					Margin = new Thickness(13, 13, 13, 13),
				};
				Grid.SetColumn(dmChannelHideChannelImage, 0);
				Grid.SetRow(dmChannelHideChannelImage, 0);
				dmChannelHideChannelImage.BindingContextChanged += dmChannelHideChannelImage_BindingContextChanged;
				dmChannelHideChannelImage.SetValue(Image.SourceProperty, ImageSource.FromFile("icon_trash_white.png"));

				hideDMGrid.Children.Add(dmChannelHideChannelImage);


				grid.Children.Add(dmChannelNotificationGrid);
				grid.Children.Add(hideDMGrid);


				return grid;
			});

			LeagueChatListView.RowSwipeTemplate = headerTemplate;
		}

		private void dmChannelNotificationImage_BindingContextChanged(object sender, EventArgs e)
		{
			var senderImage = sender as Image;


            // A context that is null or isn't a ChatChannel leaves the current icon as it is.
            var chatChannel = senderImage.BindingContext as ChatChannel;
			if (chatChannel != null)
			{
				// Example: when ShowUnreadMessageIndicator is true the icon is icon_mute_off.png,
				// and when it is false the icon is icon_mute_on.png.
				if (chatChannel.ShowUnreadMessageIndicator)
				{
					senderImage.SetValue(Image.SourceProperty, ImageSource.FromFile("icon_mute_off.png"));
				}
				else
				{
					senderImage.SetValue(Image.SourceProperty, ImageSource.FromFile("icon_mute_on.png"));
				}
			}
		}

		/// <summary>
		/// This handler only reports analytics and leaves the trash icon unchanged.
		/// </summary>
		private void dmChannelHideChannelImage_BindingContextChanged(object sender, EventArgs e)
		{
			var senderImage = sender as Image;
            var chatChannel = senderImage.BindingContext as ChatChannel;


            if (chatChannel != null)
            {
                // The event fires on every binding context change to a ChatChannel, so rebinding
                // the same image to another channel logs again.
                GoogleAnalytics.Current.InstrumentationProvider
                    .TrackEvent("LeagueChatPage dmChannelHideChannelImage BindingContextChanged", new Dictionary<string, string>()
                    {
                {"ChatChannelGuid", chatChannel.ChatChannelGuid},
                {"LeagueGuid", chatChannel.LeagueGuid},
            });
            }
        }
    }
}
