/*
 * Builds the data template for a league channel notification cell. Each instance is a purple grid
 * aligned to the end, with one 50-unit column holding an image that starts with the
 * notifications-off icon. The image's binding-context change is routed to
 * leagueChannelNotificationImage_BindingContextChanged.
 */
using CommunityToolkit.Maui.Views;
using CALMEDOR.Views;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System.Runtime.CompilerServices;
using CommunityToolkit.Mvvm.Messaging;
using Plugin.Maui.Audio;
using Syncfusion.Maui.ListView;
using Syncfusion.Maui.Inputs;
using FFImageLoading.Maui;
namespace CALMEDOR.Pages;
public partial class LeagueChatPage : ContentPage
{
	private DataTemplate CreateLeagueChannelNotificationTemplate()
	{
		// The factory runs once for each created cell, so every cell gets its own grid, image and
		// event subscription.
		return new DataTemplate(() =>
		{
			var grid = new Grid
			{
				BackgroundColor = Color.FromArgb("#5856D6"),
				HorizontalOptions = LayoutOptions.End,
				VerticalOptions = LayoutOptions.Fill
			};
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });

			var leagueChannelNotificationImage = new Image
			{
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center,
				BackgroundColor = Colors.Transparent,
				Margin = new Thickness(5, -4, 1, 10)
			};
			Grid.SetColumn(leagueChannelNotificationImage, 0);
			Grid.SetRow(leagueChannelNotificationImage, 0);
			leagueChannelNotificationImage.BindingContextChanged += leagueChannelNotificationImage_BindingContextChanged;
			// The Source is a fixed file rather than a binding, so every cell starts with this
			// icon.
			leagueChannelNotificationImage.Source = ImageSource.FromFile("icon_notifications_off.png");

			grid.Children.Add(leagueChannelNotificationImage);
			return grid;
		});
	}
}
