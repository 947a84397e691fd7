/*
 * Builds the contest lobby page in code: a header with back button, title image and tappable
 * balance, then an open-spots banner and league list, all bound to a new ContestLobbyViewModel.
 */
using System.ComponentModel;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.CommunityToolkit.Behaviors;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.CommunityToolkit.Extensions;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ContestLobbyPage : ContentPage
	{
		public ContestLobbyPage()
		{
			InitializeComponent ();

			Shell.SetNavBarIsVisible(this, false);
			Shell.SetTabBarIsVisible(this, true);
			Shell.SetFlyoutBehavior(this, FlyoutBehavior.Disabled);
			// The 40-unit top padding applies on iOS only; other platforms get none.
			Padding = new Thickness(0, Device.RuntimePlatform == Device.iOS ? 40 : 0, 0, 0); 
		}

		/// <summary>
		/// Page Appearing and Disappearing events are forwarded to the view model's
		/// PageAppearingCommand and PageDisappearingCommand.
		/// </summary>
		private void InitializeComponent()
		{
			Resources = new ResourceDictionary
			{
				{ "ItemSelectedEventArgsConverter", new ItemSelectedEventArgsConverter() },
				{ "ItemTappedEventArgsConverter", new ItemTappedEventArgsConverter() }
			};

			BackgroundColor = (Color)Application.Current.Resources["Blue3"];
			BindingContext = new ContestLobbyViewModel();

			var appearingBehavior = new EventToCommandBehavior { EventName = "Appearing" };
			appearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "PageAppearingCommand");
			Behaviors.Add(appearingBehavior);

			var disappearingBehavior = new EventToCommandBehavior { EventName = "Disappearing" };
			disappearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "PageDisappearingCommand");
			Behaviors.Add(disappearingBehavior);

			var rootGrid = new Grid
			{
				BackgroundColor = (Color)Application.Current.Resources["Blue8"],
				RowSpacing = 0,
				ColumnSpacing = 0,
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			rootGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(56) });
			rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
			rootGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

			var headerFrame = new Frame
			{
				CornerRadius = 0,
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Background = new LinearGradientBrush
				{
					EndPoint = new Point(0, 1),
					GradientStops =
					{
						new GradientStop { Color = (Color)Application.Current.Resources["Blue3"], Offset = 0.1f },
						new GradientStop { Color = (Color)Application.Current.Resources["Blue4"], Offset = 1f }
					}
				}
			};
			Grid.SetRow(headerFrame, 0);
			rootGrid.Children.Add(headerFrame);

			var headerGrid = new Grid
			{
				RowSpacing = 0,
				Padding = new Thickness(0, 0, 10, 0),
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			Grid.SetRow(headerGrid, 0);
			headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
			headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(75) });
			headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
			headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(75) });

			var backButton = new ImageButton
			{
				Source = "arrow_left_white.png",
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.Start,
				BackgroundColor = Color.Transparent,
				Margin = new Thickness(0, 12, 0, 12)
			};
			Grid.SetColumn(backButton, 0);
			backButton.SetBinding(ImageButton.CommandProperty, "BackCommand");
			headerGrid.Children.Add(backButton);

			var titleImage = new Image
			{
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center,
				Aspect = Aspect.AspectFit,
				Margin = new Thickness(0, -2, 0, 2)
			};
			Grid.SetColumn(titleImage, 1);
			titleImage.SetBinding(Image.SourceProperty, "Category.LeagueTypeCategoryLobbyTitleImageUrl");
			headerGrid.Children.Add(titleImage);

			var balanceStack = new StackLayout
			{
				Spacing = 0,
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.End,
				VerticalOptions = LayoutOptions.Center
			};
			Grid.SetColumn(balanceStack, 2);

			var dollarLabel = new Label
			{
				Text = "$",
				TextColor = (Color)Application.Current.Resources["Green3"],
				FontSize = 17,
				FontAttributes = FontAttributes.Bold,
				HorizontalOptions = LayoutOptions.End,
				HorizontalTextAlignment = TextAlignment.End,
				VerticalOptions = LayoutOptions.Center
			};
			var dollarTap = new TapGestureRecognizer();
			dollarTap.SetBinding(TapGestureRecognizer.CommandProperty, "AddFundsCommand");
			dollarLabel.GestureRecognizers.Add(dollarTap);
			balanceStack.Children.Add(dollarLabel);

			var balanceLabel = new Label
			{
				TextColor = (Color)Application.Current.Resources["Green3"],
				FontSize = 17,
				FontAttributes = FontAttributes.Bold,
				HorizontalOptions = LayoutOptions.End,
				VerticalOptions = LayoutOptions.Center
			};
			Grid.SetColumn(balanceLabel, 2);
			balanceLabel.SetBinding(Label.TextProperty, "AccountBalance");
			var balanceTap = new TapGestureRecognizer();
			balanceTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.AddFundsCommand", source: this));
			balanceLabel.GestureRecognizers.Add(balanceTap);
			balanceStack.Children.Add(balanceLabel);

			headerGrid.Children.Add(balanceStack);
			rootGrid.Children.Add(headerGrid);

			var contentStack = new StackLayout
			{
				Margin = new Thickness(0, 0, 0, 10),
				BackgroundColor = Color.Transparent,
				Spacing = 0,
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			Grid.SetRow(contentStack, 1);

			var openTeamsStack = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				Spacing = 0,
				Margin = new Thickness(0, 8, 0, 7),
				HorizontalOptions = LayoutOptions.CenterAndExpand
			};
			openTeamsStack.SetBinding(VisualElement.IsVisibleProperty, "ShowOpenTeamsCountSection");

			openTeamsStack.Children.Add(new Label
			{
				Text = "THERE ARE  ",
				TextColor = Color.FromRgba(255, 255, 255, 128),
				FontSize = 14,
				VerticalOptions = LayoutOptions.Center
			});

			var openTeamsCountLabel = new Label
			{
				TextColor = Color.White,
				FontAttributes = FontAttributes.Bold,
				FontSize = 17,
				VerticalOptions = LayoutOptions.Center
			};
			openTeamsCountLabel.SetBinding(Label.TextProperty, "Category.OpenTeamsCount");

			openTeamsStack.Children.Add(new Frame
			{
				BorderColor = Color.FromRgba(255, 255, 255, 128),
				BackgroundColor = Color.Transparent,
				VerticalOptions = LayoutOptions.Center,
				Padding = new Thickness(5, 2, 5, 2),
				Margin = new Thickness(0, 0, 0, 1),
				Content = openTeamsCountLabel
			});

			openTeamsStack.Children.Add(new Label
			{
				Text = "  SPOTS REMAINING",
				TextColor = Color.FromRgba(255, 255, 255, 128),
				FontSize = 14,
				VerticalOptions = LayoutOptions.Center
			});
			contentStack.Children.Add(openTeamsStack);

			var listStack = new StackLayout
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Margin = Device.RuntimePlatform == Device.iOS ? new Thickness(0, 0, 0, 80) : new Thickness(0)
			};

			var leaguesList = new ListView(ListViewCachingStrategy.RecycleElement)
			{
				BackgroundColor = Color.Transparent,
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				SelectionMode = ListViewSelectionMode.None,
				SeparatorVisibility = SeparatorVisibility.None,
				HasUnevenRows = true
			};
			leaguesList.SetBinding(ListView.IsRefreshingProperty, "IsBusy", BindingMode.OneWay);
			leaguesList.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "LobbyLeagues");
			leaguesList.ItemTemplate = new DataTemplate(new LobbyLeagueTemplate { root = this }.LoadDataTemplate);
			listStack.Children.Add(leaguesList);

			contentStack.Children.Add(listStack);
			rootGrid.Children.Add(contentStack);

			Content = rootGrid;
		}
	}
}
