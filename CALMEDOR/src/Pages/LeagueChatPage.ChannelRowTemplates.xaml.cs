/*
 * Builds the row visuals for the league chat page's channel lists. One builder makes the swipe
 * actions behind a direct message row: two equal cells, each with an icon whose binding-context
 * changes go to handlers on the page. The other stacks three labels bound to a channel item and
 * opens the channel on tap; direct message rows reuse it. Each builder reads its page field, so
 * that field must be set before the builder runs.
 */
using System;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace CALMEDOR.Pages;

public partial class LeagueChatPage : ContentPage
{
	private sealed partial class DirectMessageSwipeTemplateContent
	{
		/// <summary>
		/// The owning page; its handlers are attached to each icon, so it must be set before
		/// LoadDataTemplate runs.
		/// </summary>
		internal LeagueChatPage root;

		internal object LoadDataTemplate()
		{
			ColumnDefinition columnDefinition = new ColumnDefinition();
			ColumnDefinition columnDefinition2 = new ColumnDefinition();
			Image image = new Image();
			Grid grid = new Grid();
			Image image2 = new Image();
			Grid grid2 = new Grid();
			Grid grid3 = new Grid();
			// Both columns are star-sized, so each action cell takes half the swipe width.
			columnDefinition.Width = GridLength.Star;
			grid3.ColumnDefinitions.Add(columnDefinition);
			columnDefinition2.Width = GridLength.Star;
			grid3.ColumnDefinitions.Add(columnDefinition2);
			grid.BackgroundColor = new Color(88f / 255f, 86f / 255f, 214f / 255f, 1f);
			grid.HorizontalOptions = LayoutOptions.Fill;
			grid.VerticalOptions = LayoutOptions.Fill;
			Grid.SetColumn(grid, 0);
			Grid.SetColumn(image, 0);
			Grid.SetRow(image, 0);
			image.BackgroundColor = Colors.Transparent;
			image.HeightRequest = 35.0;
			image.WidthRequest = 35.0;
			image.Source = ImageSource.FromFile("icon_notifications_off.png");
			// The page handler runs whenever the row item reaches this icon, so it can adjust the
			// icon per channel.
			image.BindingContextChanged += new EventHandler(root.dmChannelNotificationImage_BindingContextChanged);
			grid.Children.Add(image);
			grid3.Children.Add(grid);
			grid2.BackgroundColor = new Color(1f, 59f / 255f, 48f / 255f, 1f);
			grid2.HorizontalOptions = LayoutOptions.Fill;
			grid2.VerticalOptions = LayoutOptions.Fill;
			Grid.SetColumn(grid2, 1);
			Grid.SetColumn(image2, 0);
			Grid.SetRow(image2, 0);
			image2.BackgroundColor = Colors.Transparent;
			image2.HeightRequest = 35.0;
			image2.WidthRequest = 35.0;
			image2.Source = ImageSource.FromFile("icon_trash_white.png");
			// Same wiring as the notification icon, but with the page's hide-channel handler.
			image2.BindingContextChanged += new EventHandler(root.dmChannelHideChannelImage_BindingContextChanged);
			grid2.Children.Add(image2);
			grid3.Children.Add(grid2);
			return grid3;
		}
	}

	/// <summary>
	/// One channel row: who is in the channel, when it was last posted to and the last message.
	/// A tap on the row opens the channel.
	/// </summary>
	private class LeagueChannelItemTemplateContent
	{
		internal LeagueChatPage root;

		internal object LoadDataTemplate()
		{
			var participants = new Label { FontAttributes = FontAttributes.Bold };
			participants.SetBinding(Label.TextProperty, "ParticipantsList");
			var sincePosted = new Label();
			sincePosted.SetBinding(Label.TextProperty, "LastPostedMessage.SincePosted");
			var preview = new Label { TextType = TextType.Html };
			preview.SetBinding(Label.TextProperty, "LastPostedMessagePreview");

			var row = new VerticalStackLayout { Padding = new Thickness(8, 6, 10, 0), Children = { participants, sincePosted, preview } };
			var tap = new TapGestureRecognizer();
			// Source is the page, so the command comes from the page's binding context rather than
			// the row item.
			tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.OpenLeagueChatChannelCommand", source: root));
			// The parameter is bound to the row item, so each tap passes that row's channel ID.
			tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, "ChatChannelID");
			row.GestureRecognizers.Add(tap);
			return row;
		}
	}

	/// <summary>A direct message channel row looks like the league channel's.</summary>
	private sealed class DirectMessageItemTemplateContent : LeagueChannelItemTemplateContent
	{
	}
}
