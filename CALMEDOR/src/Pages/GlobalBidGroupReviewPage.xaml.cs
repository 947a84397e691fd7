using System;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Newtonsoft.Json;
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;
using CommunityToolkit.Mvvm.Input;
#if ANDROID
using CALMEDOR.Platforms;
#endif

namespace CALMEDOR.Pages;

public partial class GlobalBidGroupReviewPage : ContentPage
{
	//DataTemplate for a drop player row
	private DataTemplate LoadDataTemplate()
	{
		var template = new DataTemplate(() =>
		{
			//Grid
			var rowGrid = new Grid() { Style = (Style)FindStaticResource("LightDarkGrid"), Padding = new Thickness(0.0,3.0,0.0,0.0) };
			rowGrid.RowDefinitions.Add(new RowDefinition() { Height = (Microsoft.Maui.GridLength)30.0 });
			rowGrid.RowDefinitions.Add(new RowDefinition() { Height = (Microsoft.Maui.GridLength)7.0 });
			rowGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = (Microsoft.Maui.GridLength)16.0 });
			rowGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = (Microsoft.Maui.GridLength)Microsoft.Maui.GridLength.Star });
			rowGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = (Microsoft.Maui.GridLength)34.0 });
			rowGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = (Microsoft.Maui.GridLength)34.0 });
			rowGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = (Microsoft.Maui.GridLength)34.0 });
			//Label
			var priorityLabel = new Label();
			Grid.SetColumn(priorityLabel, 0);
			priorityLabel.SetBinding(Label.TextProperty, new Binding("Priority"));
			priorityLabel.Style = (Style)FindStaticResource("GrayLabel");
			priorityLabel.VerticalOptions = LayoutOptions.Center;
			rowGrid.Children.Add(priorityLabel);
			//StackLayout
			var nameStack = new StackLayout() { Spacing = 1.0, Margin = new Thickness(4.0,2.0,0.0,0.0), VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Fill };
			Grid.SetColumn(nameStack, 1);
			//Label
			var nameLabel = new Label();
			nameLabel.SetBinding(Label.TextProperty, new Binding("PlayerNameFormattedString"));
			nameLabel.VerticalOptions = LayoutOptions.Center;
			nameLabel.FontSize = 15.0;
			nameLabel.FontAttributes = FontAttributes.Bold;
			nameLabel.TextColor = Colors.Black;
			nameLabel.Margin = new Thickness(4.0,0.0,0.0,0.0);
			nameLabel.LineBreakMode = LineBreakMode.TailTruncation;
			nameStack.Children.Add(nameLabel);
			//Label
			var detailsLabel = new Label() { VerticalOptions = LayoutOptions.Center, FontSize = 14.0, Margin = new Thickness(0.0,-3.0,0.0,0.0), LineBreakMode = LineBreakMode.TailTruncation };
			var detailsText = new FormattedString();
			var positionSpan = new Span();
			positionSpan.SetBinding(Span.TextProperty, new Binding("PositionFormattedString"));
			detailsText.Spans.Add(positionSpan);
			var teamSpan = new Span();
			teamSpan.SetBinding(Span.TextProperty, new Binding("NFLTeamFormattedString"));
			detailsText.Spans.Add(teamSpan);
			detailsText.Spans.Add(new Span() { Text = " " });
			var bulletSpan = new Span();
			bulletSpan.SetBinding(Span.TextProperty, new Binding("AvailabilityLinkBullet"));
			detailsText.Spans.Add(bulletSpan);
			var availabilitySpan = new Span();
			availabilitySpan.SetBinding(Span.TextProperty, new Binding("AvailabilityLinkString"));
			availabilitySpan.TextColor = (Color)FindStaticResource("Blue7");
			var availabilityTap = new TapGestureRecognizer();
			availabilityTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ShowDropPlayerAvailabilityCommand", source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(CALMEDOR.ViewModels.GlobalBidGroupReviewPageViewModel))));
			availabilityTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("PlayerID"));
			availabilitySpan.GestureRecognizers.Add(availabilityTap);
			detailsText.Spans.Add(availabilitySpan);
			detailsLabel.FormattedText = detailsText;
			nameStack.Children.Add(detailsLabel);
			rowGrid.Children.Add(nameStack);
			//ImageButton
			var upButton = new ImageButton() { Source = Microsoft.Maui.Controls.ImageSource.FromFile("arrow_up_circle_gray.png") };
			Grid.SetColumn(upButton, 2);
			upButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowUpButton"));
			upButton.SetBinding(ImageButton.CommandProperty, new Binding("MoveDropPlayerUpCommand", source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(CALMEDOR.ViewModels.GlobalBidGroupReviewPageViewModel))));
			upButton.SetBinding(ImageButton.CommandParameterProperty, new Binding("."));
			upButton.VerticalOptions = LayoutOptions.Fill;
			upButton.Margin = new Thickness(4.0,1.0,0.0,1.0);
			upButton.HorizontalOptions = LayoutOptions.End;
			upButton.BackgroundColor = Colors.Transparent;
			rowGrid.Children.Add(upButton);
			//ImageButton
			var downButton = new ImageButton() { Source = Microsoft.Maui.Controls.ImageSource.FromFile("arrow_down_circle_gray.png") };
			Grid.SetColumn(downButton, 3);
			downButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowDownButton"));
			downButton.SetBinding(ImageButton.CommandProperty, new Binding("MoveDropPlayerDownCommand", source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(CALMEDOR.ViewModels.GlobalBidGroupReviewPageViewModel))));
			downButton.SetBinding(ImageButton.CommandParameterProperty, new Binding("."));
			downButton.VerticalOptions = LayoutOptions.Fill;
			downButton.Margin = new Thickness(4.0,1.0,0.0,1.0);
			downButton.HorizontalOptions = LayoutOptions.End;
			downButton.BackgroundColor = Colors.Transparent;
			rowGrid.Children.Add(downButton);
			//ImageButton
			var removeButton = new ImageButton() { Source = Microsoft.Maui.Controls.ImageSource.FromFile("icon_remove.png") };
			Grid.SetColumn(removeButton, 4);
			removeButton.SetBinding(ImageButton.CommandProperty, new Binding("RemoveDropPlayerCommand", source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(CALMEDOR.ViewModels.GlobalBidGroupReviewPageViewModel))));
			removeButton.SetBinding(ImageButton.CommandParameterProperty, new Binding("."));
			removeButton.VerticalOptions = LayoutOptions.Fill;
			removeButton.Margin = new Thickness(4.0,1.0,0.0,1.0);
			removeButton.HorizontalOptions = LayoutOptions.End;
			removeButton.BackgroundColor = Colors.Transparent;
			rowGrid.Children.Add(removeButton);
			//Border
			var separator = new Border() { HorizontalOptions = LayoutOptions.Fill };
			Grid.SetRow(separator, 1);
			Grid.SetColumnSpan(separator, 5);
			separator.Style = (Style)FindStaticResource("TableRowSeparatorDark");
			separator.Margin = new Thickness(0.0,3.0,0.0,3.0);
			rowGrid.Children.Add(separator);

			return rowGrid;
		});
		return template;
	}

	private object FindStaticResource(string key)
	{
		if (Resources.TryGetValue(key, out var value))
			return value;
		if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
			return value;
		return null;
	}
}
