/*
 * Builds in code the view for one row of a drafted-player list: a Xamarin.Forms ViewCell holding a
 * two-row grid with a pick label, a circular headshot, name, position, team and bye details, a bye
 * column and a thin separator. LoadDataTemplate creates every view and sets bindings by property
 * name, so the values come from whatever object becomes the cell's binding context. Styles and
 * colors come through FindResource, which checks the resource dictionaries of the elements in
 * parentValues before falling back to application resources. FindByName searches the same elements
 * for the named element that supplies the name tap's command. Both helpers rely on parentValues
 * being filled before LoadDataTemplate runs.
 */
#pragma warning disable
using System.Linq;

namespace CALMEDOR.Views
{
	public partial class DraftRoomPage : Xamarin.Forms.ContentPage
	{
		private sealed partial class DraftedPlayerTemplate
		{
			/// <summary>
			/// Builds a new ViewCell and view tree on every call, so no two rows share views.
			/// </summary>
			internal object LoadDataTemplate()
			{
				var cell = new Xamarin.Forms.ViewCell();

				var rowGrid = new Xamarin.Forms.Grid();
				// Row 0 is 41 high, matching the headshot frame's 41 height request. Row 1 is a
				// 1-unit strip for the separator.
				rowGrid.RowDefinitions.Add(new Xamarin.Forms.RowDefinition { Height = 41 });
				rowGrid.RowDefinitions.Add(new Xamarin.Forms.RowDefinition { Height = 1 });
				// Columns are the pick number (40), the headshot (41), the player info (all
				// remaining width) and the bye column (60).
				rowGrid.ColumnDefinitions.Add(new Xamarin.Forms.ColumnDefinition { Width = 40 });
				rowGrid.ColumnDefinitions.Add(new Xamarin.Forms.ColumnDefinition { Width = 41 });
				rowGrid.ColumnDefinitions.Add(new Xamarin.Forms.ColumnDefinition { Width = new Xamarin.Forms.GridLength(1, Xamarin.Forms.GridUnitType.Star) });
				rowGrid.ColumnDefinitions.Add(new Xamarin.Forms.ColumnDefinition { Width = 60 });

				var pickLabel = new Xamarin.Forms.Label();
				Xamarin.Forms.Grid.SetRow(pickLabel, 0);
				Xamarin.Forms.Grid.SetColumn(pickLabel, 0);
				pickLabel.SetBinding(Xamarin.Forms.Label.TextProperty, "PickLabel");
				pickLabel.Style = (Xamarin.Forms.Style)FindResource("TableData");
				rowGrid.Children.Add(pickLabel);

				var borderFrame = new Xamarin.Forms.Frame();
				Xamarin.Forms.Grid.SetRow(borderFrame, 0);
				Xamarin.Forms.Grid.SetColumn(borderFrame, 1);
				borderFrame.Style = (Xamarin.Forms.Style)FindResource("PlayerImageBorderFrame");
				// A corner radius of 21 on a frame about 41 high rounds the corners into a circle.
				// The inner frame uses the same radius.
				borderFrame.CornerRadius = 21F;
				borderFrame.VerticalOptions = Xamarin.Forms.LayoutOptions.Center;

				var circleFrame = new Xamarin.Forms.Frame();
				circleFrame.Style = (Xamarin.Forms.Style)FindResource("PlayerImageCircleFrame");
				circleFrame.CornerRadius = 21F;
				circleFrame.VerticalOptions = Xamarin.Forms.LayoutOptions.CenterAndExpand;
				circleFrame.HeightRequest = 41;

				var headshot = new FFImageLoading.Forms.CachedImage();
				// A margin of -1 on each side lets the image reach one unit past the inner frame's
				// content area.
				headshot.Margin = new Xamarin.Forms.Thickness(-1, -1, -1, -1);
				headshot.HorizontalOptions = Xamarin.Forms.LayoutOptions.CenterAndExpand;
				headshot.VerticalOptions = Xamarin.Forms.LayoutOptions.CenterAndExpand;
				headshot.Aspect = Xamarin.Forms.Aspect.AspectFill;
				headshot.SetBinding(FFImageLoading.Forms.CachedImage.SourceProperty, "HeadshotImageUrl");
				// Shown in place of the headshot when the bound URL fails to load.
				headshot.ErrorPlaceholder = Xamarin.Forms.ImageSource.FromFile("anonymous.png");
				circleFrame.Content = headshot;
				borderFrame.Content = circleFrame;
				rowGrid.Children.Add(borderFrame);

				var infoGrid = new Xamarin.Forms.Grid();
				Xamarin.Forms.Grid.SetRow(infoGrid, 0);
				Xamarin.Forms.Grid.SetColumn(infoGrid, 2);
				infoGrid.RowSpacing = 0;
				infoGrid.ColumnSpacing = 0;
				infoGrid.VerticalOptions = Xamarin.Forms.LayoutOptions.Center;
				infoGrid.ColumnDefinitions.Add(new Xamarin.Forms.ColumnDefinition { Width = Xamarin.Forms.GridLength.Auto });
				infoGrid.RowDefinitions.Add(new Xamarin.Forms.RowDefinition { Height = 20 });
				infoGrid.RowDefinitions.Add(new Xamarin.Forms.RowDefinition { Height = 16 });

				var nameLabel = new Xamarin.Forms.Label();
				Xamarin.Forms.Grid.SetRow(nameLabel, 0);
				Xamarin.Forms.Grid.SetColumn(nameLabel, 0);
				Xamarin.Forms.Grid.SetColumnSpan(nameLabel, 4);
				nameLabel.SetBinding(Xamarin.Forms.Label.TextProperty, "FullName");
				nameLabel.Style = (Xamarin.Forms.Style)FindResource("PlayerCardLink");
				nameLabel.FontAttributes = Xamarin.Forms.FontAttributes.Bold;

				var nameTap = new Xamarin.Forms.TapGestureRecognizer();
				// The command is bound through the named page element, so it comes from the page's
				// binding context rather than the row's item.
				nameTap.SetBinding(Xamarin.Forms.TapGestureRecognizer.CommandProperty,
					new Xamarin.Forms.Binding("BindingContext.PlayerCardFromRosterCommand", source: FindByName("CALMEDORDraftPage")));
				// The "." path passes the row's bound item itself as the command parameter.
				nameTap.SetBinding(Xamarin.Forms.TapGestureRecognizer.CommandParameterProperty, new Xamarin.Forms.Binding("."));
				nameLabel.GestureRecognizers.Add(nameTap);
				infoGrid.Children.Add(nameLabel);

				var detailGrid = new Xamarin.Forms.Grid();
				Xamarin.Forms.Grid.SetRow(detailGrid, 1);
				detailGrid.ColumnSpacing = 0;
				detailGrid.ColumnDefinitions.Add(new Xamarin.Forms.ColumnDefinition { Width = Xamarin.Forms.GridLength.Auto });
				detailGrid.ColumnDefinitions.Add(new Xamarin.Forms.ColumnDefinition { Width = Xamarin.Forms.GridLength.Auto });
				detailGrid.ColumnDefinitions.Add(new Xamarin.Forms.ColumnDefinition { Width = 28 });
				detailGrid.ColumnDefinitions.Add(new Xamarin.Forms.ColumnDefinition { Width = new Xamarin.Forms.GridLength(1, Xamarin.Forms.GridUnitType.Star) });

				var positionLabel = new Xamarin.Forms.Label();
				Xamarin.Forms.Grid.SetColumn(positionLabel, 0);
				positionLabel.SetBinding(Xamarin.Forms.Label.TextProperty, "PositionLabel");
				// The label's Style is bound from the item's PositionColor property, so that
				// property must supply a Style value.
				positionLabel.SetBinding(Xamarin.Forms.VisualElement.StyleProperty, "PositionColor");
				positionLabel.VerticalOptions = Xamarin.Forms.LayoutOptions.End;
				detailGrid.Children.Add(positionLabel);

				var teamLabel = new Xamarin.Forms.Label();
				Xamarin.Forms.Grid.SetColumn(teamLabel, 1);
				teamLabel.SetBinding(Xamarin.Forms.Label.TextProperty, "NFLTeam");
				teamLabel.Style = (Xamarin.Forms.Style)FindResource("PlayerTeam");
				teamLabel.VerticalOptions = Xamarin.Forms.LayoutOptions.End;
				detailGrid.Children.Add(teamLabel);

				var byeTextLabel = new Xamarin.Forms.Label();
				Xamarin.Forms.Grid.SetColumn(byeTextLabel, 2);
				// This is the only fixed-text label; every other label in the row is bound.
				byeTextLabel.Text = "BYE: ";
				byeTextLabel.Style = (Xamarin.Forms.Style)FindResource("PlayerByeText");
				byeTextLabel.VerticalOptions = Xamarin.Forms.LayoutOptions.End;
				byeTextLabel.Padding = new Xamarin.Forms.Thickness(3, 1, 0, 0);
				detailGrid.Children.Add(byeTextLabel);

				var byeWeekLabel = new Xamarin.Forms.Label();
				Xamarin.Forms.Grid.SetColumn(byeWeekLabel, 3);
				byeWeekLabel.SetBinding(Xamarin.Forms.Label.TextProperty, "ByeWeek");
				byeWeekLabel.Style = (Xamarin.Forms.Style)FindResource("PlayerByeWeek");
				byeWeekLabel.VerticalOptions = Xamarin.Forms.LayoutOptions.End;
				byeWeekLabel.Padding = new Xamarin.Forms.Thickness(1, 1, 0, 0);
				detailGrid.Children.Add(byeWeekLabel);

				infoGrid.Children.Add(detailGrid);
				rowGrid.Children.Add(infoGrid);

				var byeColumnLabel = new Xamarin.Forms.Label();
				Xamarin.Forms.Grid.SetRow(byeColumnLabel, 0);
				Xamarin.Forms.Grid.SetColumn(byeColumnLabel, 3);
				// ByeWeek is shown twice, once after "BYE: " in the detail line and once here in
				// the row's own last column.
				byeColumnLabel.SetBinding(Xamarin.Forms.Label.TextProperty, "ByeWeek");
				byeColumnLabel.Style = (Xamarin.Forms.Style)FindResource("TableData");
				byeColumnLabel.Margin = new Xamarin.Forms.Thickness(2, 0, 0, 0);
				rowGrid.Children.Add(byeColumnLabel);

				var separator = new Xamarin.Forms.Frame();
				Xamarin.Forms.Grid.SetRow(separator, 1);
				Xamarin.Forms.Grid.SetColumn(separator, 0);
				Xamarin.Forms.Grid.SetColumnSpan(separator, 4);
				// The separator's background switches between the light and dark gray resources
				// with the app theme.
				separator.SetOnAppTheme(Xamarin.Forms.VisualElement.BackgroundColorProperty,
					FindResource("SystemGray6Light"), FindResource("SystemGray6Dark"));
				rowGrid.Children.Add(separator);

				cell.View = rowGrid;
				return cell;
			}

			object FindResource(string key)
			{
				// Only VisualElements are checked, in parentValues order. The first one whose
				// Resources holds the key wins.
				foreach (var element in parentValues.OfType<Xamarin.Forms.VisualElement>())
				{
					if (element.Resources != null && element.Resources.TryGetValue(key, out var value))
						return value;
				}
				// Falls back to the application-level dictionary when no parent element defines
				// the key.
				return Xamarin.Forms.Application.Current.Resources[key];
			}

			object FindByName(string name)
			{
				// Returns the first non-null match from any element's name scope, or null when no
				// element has that name.
				foreach (var element in parentValues.OfType<Xamarin.Forms.Element>())
				{
					var found = element.FindByName(name);
					if (found != null)
						return found;
				}
				return null;
			}
		}
	}
}
#pragma warning restore
