/*
 * Builds the trade-offer confirmation page in code: a gradient header with a back button, a
 * scrolling body listing the players and draft picks on each side of CurrentTradeOffer plus a
 * message editor, and a footer submit button. Everything binds by property path to the page's
 * BindingContext, and styles and colors come through Resource.
 */
using CommunityToolkit.Maui.Behaviors;
using CALMEDOR.ViewModels;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls.Shapes;

namespace CALMEDOR.Pages;

public partial class TradeCreationConfirmPage : ContentPage
{
	/// <summary>
	/// Set to this before the Appearing behavior binds its BindingContext here, so the behavior
	/// follows the page's view model.
	/// </summary>
	TradeCreationConfirmPage CALMEDORTradeCreationConfirmPage;

	private void InitializeComponent()
	{
		CALMEDORTradeCreationConfirmPage = this;
		HideSoftInputOnTapped = true;
		Shell.SetTabBarIsVisible(this, true);
		Shell.SetNavBarIsVisible(this, false);
		Title = "TradeCreationConfirmPage";

		var appearingBehavior = new EventToCommandBehavior { EventName = "Appearing" };
		appearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "AppearingCommand");
		appearingBehavior.SetBinding(BindableObject.BindingContextProperty, new Binding("BindingContext", source: CALMEDORTradeCreationConfirmPage));
		Behaviors.Add(appearingBehavior);

		var rootGrid = new Grid
		{
			RowSpacing = 0,
			ColumnSpacing = 0,
			Style = (Style)Resource("PageBackground"),
			RowDefinitions =
			{
				new RowDefinition(new GridLength(50)),
				new RowDefinition(GridLength.Star),
				new RowDefinition(new GridLength(50))
			},
			ColumnDefinitions = { new ColumnDefinition(GridLength.Star) }
		};

		// Header
		var headerBackground = new Border
		{
			StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(0) },
			Background = new LinearGradientBrush
			{
				EndPoint = new Point(0, 1),
				GradientStops =
				{
					new GradientStop { Color = (Color)Resource("Blue3"), Offset = 0.1f },
					new GradientStop { Color = (Color)Resource("Blue4"), Offset = 1f }
				}
			}
		};
		rootGrid.Add(headerBackground, 0, 0);

		var headerGrid = new Grid
		{
			RowSpacing = 0,
			Padding = new Thickness(10, 0, 10, 0),
			RowDefinitions = { new RowDefinition(GridLength.Star) },
			ColumnDefinitions =
			{
				new ColumnDefinition(new GridLength(60)),
				new ColumnDefinition(GridLength.Star),
				new ColumnDefinition(new GridLength(60))
			}
		};
		var backButton = new ImageButton
		{
			Source = ImageSource.FromFile("arrow_left_white.png"),
			VerticalOptions = LayoutOptions.Center,
			HorizontalOptions = LayoutOptions.Start,
			BackgroundColor = Colors.Transparent,
			Padding = new Thickness(0, 0, 30, 0)
		};
		backButton.SetBinding(ImageButton.CommandProperty, "BackCommand");
		headerGrid.Add(backButton, 0, 0);
		headerGrid.Add(new Label { Text = "Trade Offer", Style = (Style)Resource("PageTitle") }, 1, 0);
		rootGrid.Add(headerGrid, 0, 0);

		// Body
		var scrollView = new ScrollView
		{
			HorizontalOptions = LayoutOptions.Fill,
			VerticalOptions = LayoutOptions.Fill,
			Padding = new Thickness(0, 0, 0, 70)
		};
		scrollView.SetAppTheme(VisualElement.BackgroundColorProperty, Resource("SystemGray6Light"), Resource("SystemGray6Dark"));

		var bodyStack = new StackLayout
		{
			Spacing = 0,
			HorizontalOptions = LayoutOptions.Fill,
			Padding = new Thickness(0, 0, 0, 20)
		};

		var bodyGrid = new Grid
		{
			RowDefinitions =
			{
				new RowDefinition(GridLength.Auto),
				new RowDefinition(GridLength.Star)
			}
		};

		var stepBackground = new Border
		{
			StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(0) },
			Background = new LinearGradientBrush
			{
				EndPoint = new Point(0, 1),
				GradientStops =
				{
					new GradientStop { Color = Color.FromArgb("#032A7C"), Offset = 0.1f },
					new GradientStop { Color = Color.FromArgb("#011936"), Offset = 1f }
				}
			}
		};
		bodyGrid.Add(stepBackground, 0, 0);

		var stepGrid = new Grid
		{
			HorizontalOptions = LayoutOptions.Fill,
			Margin = new Thickness(5, 10, 5, 10),
			RowDefinitions = { new RowDefinition(new GridLength(40)) },
			ColumnDefinitions =
			{
				new ColumnDefinition(new GridLength(40)),
				new ColumnDefinition(GridLength.Star)
			}
		};
		stepGrid.Add(new Border
		{
			Stroke = new SolidColorBrush(Color.FromArgb("#0078FA")),
			BackgroundColor = Colors.Transparent,
			StrokeThickness = 1,
			StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(15) },
			Margin = new Thickness(5)
		}, 0, 0);
		stepGrid.Add(new Label
		{
			Text = "3",
			FontSize = 16,
			TextColor = Color.FromArgb("#0078FA"),
			FontAttributes = FontAttributes.Bold,
			HorizontalOptions = LayoutOptions.Center,
			VerticalOptions = LayoutOptions.Center,
			Padding = new Thickness(5)
		}, 0, 0);
		stepGrid.Add(new Label
		{
			Text = "Please review & confirm your trade offer:",
			TextColor = Color.FromArgb("#90FFFFFF"),
			FontSize = 13,
			VerticalOptions = LayoutOptions.Center
		}, 1, 0);
		bodyGrid.Add(stepGrid, 0, 0);

		var detailsStack = new StackLayout
		{
			Orientation = StackOrientation.Vertical,
			Padding = new Thickness(10),
			Spacing = 0
		};

		// Other team's side of the offer
		var otherTeamHeading = CreateSectionHeading();
		otherTeamHeading.SetBinding(Label.TextProperty, "OtherTeamHeading");
		detailsStack.Children.Add(otherTeamHeading);

		var offeredStack = new StackLayout
		{
			Orientation = StackOrientation.Vertical,
			HorizontalOptions = LayoutOptions.Fill,
			Spacing = 0
		};
		offeredStack.Children.Add(CreateTableHeader());

		var offeredPlayers = new StackLayout();
		offeredPlayers.SetBinding(BindableLayout.ItemsSourceProperty, "CurrentTradeOffer.PlayersOfferedByUsersTeam");
		BindableLayout.SetItemTemplate(offeredPlayers, new DataTemplate(LoadDataTemplate));
		offeredStack.Children.Add(offeredPlayers);

		offeredStack.Children.Add(new BoxView
		{
			Style = (Style)Resource("LightDarkGray6BoxView"),
			HeightRequest = 1,
			Margin = new Thickness(-10, 10, -10, 0)
		});
		offeredStack.Children.Add(new Label
		{
			Text = "DRAFT PICKS",
			FontSize = 13,
			FontAttributes = FontAttributes.Bold,
			Margin = new Thickness(5, 10, 0, 0)
		});

		var offeredPicksContainer = new StackLayout
		{
			Orientation = StackOrientation.Vertical,
			HorizontalOptions = LayoutOptions.Fill,
			Spacing = 0
		};
		var offeredPicks = new StackLayout();
		offeredPicks.SetBinding(BindableLayout.ItemsSourceProperty, "CurrentTradeOffer.DraftPicksOfferedByUsersTeam");
		BindableLayout.SetItemTemplate(offeredPicks, new DataTemplate(new DraftPickRowTemplate().LoadDataTemplate));
		offeredPicksContainer.Children.Add(offeredPicks);
		offeredStack.Children.Add(offeredPicksContainer);

		detailsStack.Children.Add(new Border
		{
			Style = (Style)Resource("CardRounded"),
			IsVisible = true,
			Content = offeredStack
		});

		// User's own side of the offer
		var myTeamHeading = CreateSectionHeading();
		myTeamHeading.SetBinding(Label.TextProperty, "MyTeamHeading");
		detailsStack.Children.Add(myTeamHeading);

		var receivedStack = new StackLayout
		{
			Orientation = StackOrientation.Vertical,
			HorizontalOptions = LayoutOptions.Fill,
			Spacing = 0
		};
		receivedStack.Children.Add(CreateTableHeader());

		var receivedPlayers = new StackLayout();
		receivedPlayers.SetBinding(BindableLayout.ItemsSourceProperty, "CurrentTradeOffer.PlayersReceivedByUsersTeam");
		BindableLayout.SetItemTemplate(receivedPlayers, new DataTemplate(LoadDataTemplate));
		receivedStack.Children.Add(receivedPlayers);

		receivedStack.Children.Add(new BoxView
		{
			BackgroundColor = (Color)Resource("Gray6"),
			HeightRequest = 1,
			Margin = new Thickness(-10, 10, -10, 0)
		});
		receivedStack.Children.Add(new Label
		{
			Text = "DRAFT PICKS",
			FontSize = 13,
			FontAttributes = FontAttributes.Bold,
			Margin = new Thickness(5, 10, 0, 0)
		});

		var receivedPicksContainer = new StackLayout
		{
			Orientation = StackOrientation.Vertical,
			HorizontalOptions = LayoutOptions.Fill,
			Spacing = 0
		};
		var receivedPicks = new StackLayout();
		receivedPicks.SetBinding(BindableLayout.ItemsSourceProperty, "CurrentTradeOffer.DraftPicksReceivedByUsersTeam");
		BindableLayout.SetItemTemplate(receivedPicks, new DataTemplate(new DraftPickRowTemplate().LoadDataTemplate));
		receivedPicksContainer.Children.Add(receivedPicks);
		receivedStack.Children.Add(receivedPicksContainer);

		detailsStack.Children.Add(new Border
		{
			Style = (Style)Resource("CardRounded"),
			IsVisible = true,
			Content = receivedStack
		});

		// Message
		var messageHeading = CreateSectionHeading();
		messageHeading.Text = "ADD A MESSAGE";
		detailsStack.Children.Add(messageHeading);

		var messageEditor = new Editor
		{
			Placeholder = "Type a message to send with your offer.",
			FontSize = 16,
			HeightRequest = 80
		};
		messageEditor.SetBinding(Editor.TextProperty, "CurrentTradeOffer.TradeMessage");
		messageEditor.SetAppTheme(Editor.TextColorProperty, Resource("TextColorLight"), Resource("TextColorDark"));
		detailsStack.Children.Add(new Border
		{
			Style = (Style)Resource("CardRounded"),
			IsVisible = true,
			Content = messageEditor
		});

		bodyGrid.Add(detailsStack, 0, 1);
		bodyStack.Children.Add(bodyGrid);
		scrollView.Content = bodyStack;
		rootGrid.Add(scrollView, 0, 1);

		// Footer
		var footer = new Border
		{
			VerticalOptions = LayoutOptions.End,
			Padding = new Thickness(0, 5, 0, 5),
			Style = (Style)Resource("LightDarkFrame"),
			Margin = DeviceInfo.Platform == DevicePlatform.iOS
				? new Thickness(0, 45, 0, -45)
				: new Thickness(0, 40, 0, -40)
		};
		var submitButton = new Button
		{
			Text = "LOOKS GOOD, SUBMIT OFFER",
			FontSize = 16,
			Style = (Style)Resource("ActionButton"),
			BackgroundColor = (Color)Resource("Green5"),
			HorizontalOptions = LayoutOptions.Fill,
			VerticalOptions = LayoutOptions.Center,
			Margin = new Thickness(10, 0, 10, 0)
		};
		submitButton.SetBinding(Button.CommandProperty, "SubmitCommand");
		footer.Content = submitButton;
		rootGrid.Add(footer, 0, 1);

		Content = rootGrid;
	}

	private Label CreateSectionHeading()
	{
		var heading = new Label
		{
			FontAttributes = FontAttributes.Bold,
			Margin = new Thickness(2, 10, 0, 5)
		};
		heading.SetAppTheme(Label.TextColorProperty, Resource("SystemBlueLight"), Resource("SystemBlueDark"));
		return heading;
	}

	/// <summary>
	/// Shared by both sides of the offer, so its first column always reads PLAYERS RECEIVED.
	/// </summary>
	private Grid CreateTableHeader()
	{
		var header = new Grid
		{
			VerticalOptions = LayoutOptions.Start,
			HorizontalOptions = LayoutOptions.Fill,
			RowSpacing = 1,
			RowDefinitions =
			{
				new RowDefinition(new GridLength(20)),
				new RowDefinition(new GridLength(1))
			},
			ColumnDefinitions =
			{
				new ColumnDefinition(new GridLength(47)),
				new ColumnDefinition(GridLength.Star),
				new ColumnDefinition(new GridLength(78)),
				new ColumnDefinition(new GridLength(56))
			}
		};

		var playersLabel = new Label
		{
			Text = "PLAYERS RECEIVED",
			Style = (Style)Resource("TableHeader"),
			HorizontalOptions = LayoutOptions.Start,
			Padding = new Thickness(5, 0, 0, 0)
		};
		Grid.SetColumnSpan(playersLabel, 2);
		header.Add(playersLabel, 0, 0);

		header.Add(new Label
		{
			Text = "OPPONENT",
			Style = (Style)Resource("TableHeader"),
			HorizontalOptions = LayoutOptions.Start,
			HorizontalTextAlignment = TextAlignment.Start
		}, 2, 0);

		header.Add(new Label
		{
			Text = "PPG",
			Style = (Style)Resource("TableHeader"),
			HorizontalOptions = LayoutOptions.Center,
			HorizontalTextAlignment = TextAlignment.Center
		}, 3, 0);

		var separator = new Border { Style = (Style)Resource("TableRowSeparator") };
		Grid.SetColumnSpan(separator, 4);
		header.Add(separator, 0, 1);

		return header;
	}

	/// <summary>
	/// Page resources win over application resources. A key missing from both makes the application
	/// indexer throw.
	/// </summary>
	private object Resource(string key)
	{
		if (Resources.TryGetValue(key, out var value))
			return value;
		return Application.Current.Resources[key];
	}
}
