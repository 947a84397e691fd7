/*
 * Builds in code the visual for one draft-pick row: a fixed-height grid with a bound description
 * label above a thin separator border. Styles are looked up like StaticResource references,
 * searching the supplied parent elements' resources in order before falling back to application
 * resources. parentValues should be set before LoadDataTemplate runs if page-level styles are
 * needed.
 */
using System.Collections.Generic;
using CALMEDOR.Communications;
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace CALMEDOR.Pages
{
	public partial class TradeCreationConfirmPage : ContentPage
	{
		private sealed partial class DraftPickRowTemplate
		{
			internal object[] parentValues;

			internal object LoadDataTemplate()
			{
				Grid grid = new Grid
				{
					VerticalOptions = LayoutOptions.Start,
					HorizontalOptions = LayoutOptions.Fill,
					RowSpacing = 1d,
					Padding = new Thickness(5d, 0d, 0d, 0d)
				};
				// Row 0 holds the label at 41 units and row 1 the separator at 1 unit, so a row
				// spans 41 + 1 spacing + 1 = 43 units.
				grid.RowDefinitions.Add(new RowDefinition(new GridLength(41d)));
				grid.RowDefinitions.Add(new RowDefinition(new GridLength(1d)));
				grid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));

				Label label = new Label();
				// The path is resolved against whatever binding context the row receives.
				label.SetBinding(Label.TextProperty, new Binding(nameof(DraftPickForTradeViewModel.DraftPickDescription)));
				label.Style = FindStyle("TableData");
				label.HorizontalOptions = LayoutOptions.Start;
				grid.Add(label, 0, 0);

				Border border = new Border();
				border.Style = FindStyle("TableRowSeparator");
				grid.Add(border, 0, 1);

				return grid;
			}

			private Style FindStyle(string key)
			{
				if (parentValues != null)
				{
					// The first parent holding the key wins, so earlier entries override later
					// ones.
					foreach (object parent in parentValues)
					{
						if (parent is VisualElement element && element.Resources.TryGetValue(key, out object value))
						{
							// A resource under the key that is not a Style yields null instead of
							// continuing the search.
							return value as Style;
						}
					}
				}

				if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out object appValue))
				{
					return appValue as Style;
				}

				// Reached only when neither the parents nor the application define the key.
				throw new KeyNotFoundException("StaticResource not found for key " + key);
			}
		}
	}
}
