/*
 * Builds, in code, a list cell for one chat message: a grid with the message time on the left, a
 * label on the right holding a bold team name and then the message text, and a divider line across
 * both columns below. The bindings use property names of DraftRoomMobileVM_ChatMessage, so the
 * cell expects that type as its binding context. Styles and colours come from FindStaticResource.
 */
using CALMEDOR.ViewModels;
using CALMEDOR.Services;
using CALMEDOR.Shared.Models;
using System;
using Syncfusion.ListView.XForms.Control;
using CALMEDOR.Web.ApiService;
using System.Timers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CALMEDOR.Shared.Helpers;

namespace CALMEDOR.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class DraftRoomAdminModePage : ContentPage
	{
		private ViewCell LoadChatMessageTemplate()
		{
			var grid = new Grid
			{
				HorizontalOptions = LayoutOptions.Start,
				Padding = new Thickness(2, 0, 2, 0),
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			// The second row is one unit high and holds only the divider.
			grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
			// The star width gives the message column whatever width the auto-sized time column
			// leaves.
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

			var timeLabel = new Label
			{
				Style = (Style)FindStaticResource("MessageDate")
			};
			timeLabel.SetBinding(Label.TextProperty, nameof(DraftRoomMobileVM_ChatMessage.MessageTime));
			Grid.SetRow(timeLabel, 0);
			Grid.SetColumn(timeLabel, 0);
			grid.Children.Add(timeLabel);

			var teamSpan = new Span
			{
				FontSize = 14,
				FontAttributes = FontAttributes.Bold
			};
			teamSpan.SetBinding(Span.TextProperty, nameof(DraftRoomMobileVM_ChatMessage.TeamNameLabel));

			var messageSpan = new Span
			{
				FontSize = 14,
				FontAttributes = FontAttributes.None
			};
			messageSpan.SetBinding(Span.TextProperty, nameof(DraftRoomMobileVM_ChatMessage.MessageLabel));

			// Both spans sit in one FormattedString, so the team name and the message flow as a
			// single run of text.
			var formattedText = new FormattedString();
			formattedText.Spans.Add(teamSpan);
			formattedText.Spans.Add(messageSpan);

			var messageLabel = new Label
			{
				Style = (Style)FindStaticResource("MessagePost"),
				FormattedText = formattedText
			};
			Grid.SetRow(messageLabel, 0);
			Grid.SetColumn(messageLabel, 1);
			grid.Children.Add(messageLabel);

			var divider = new BoxView
			{
				BackgroundColor = (Color)FindStaticResource("Gray8"),
				HeightRequest = 1
			};
			Grid.SetRow(divider, 1);
			// Spanning both columns stretches the divider under both the time and the message.
			Grid.SetColumnSpan(divider, 2);
			grid.Children.Add(divider);

			return new ViewCell { View = grid };
		}

		private object FindStaticResource(string key)
		{
			// The page's own dictionary is checked first, so a page-level key overrides an
			// application-level key of the same name.
			if (Resources != null && Resources.TryGetValue(key, out var value))
				return value;
			return Application.Current.Resources[key];
		}
	}
}
