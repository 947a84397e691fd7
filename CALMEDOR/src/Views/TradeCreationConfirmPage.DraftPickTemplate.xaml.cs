/*
 * Builds in code the row template for draft picks on the trade confirmation page. Each row is a
 * one-column grid with a label bound to the pick's description and a thin separator frame below
 * it. Styles are looked up by key in the page's resources first, then the application's.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CALMEDOR.ViewModels;
using CALMEDOR.Shared.Models;
using Newtonsoft.Json;
using CALMEDOR.Server;
using Syncfusion.XForms.Border;
using Syncfusion.XForms.Buttons;
using CALMEDOR.Shared.DataAccessLayer;
using Newtonsoft.Json.Converters;
using MvvmHelpers;

namespace CALMEDOR.Views
{
	public partial class TradeCreationConfirmPage : ContentPage
	{
		private DataTemplate CreateDraftPickTemplate()
		{
			// The factory runs once for each row it builds, so no two rows share controls.
			return new DataTemplate(() =>
			{
				var grid = new Grid
				{
					VerticalOptions = LayoutOptions.Start,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					RowSpacing = 1d,
					Padding = new Thickness(5d, 0d, 0d, 0d)
				};
				// Row 0 is a fixed 41 units tall for the text, and row 1 is 1 unit tall for the
				// separator line.
				grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(41d, GridUnitType.Absolute) });
				grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1d, GridUnitType.Absolute) });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1d, GridUnitType.Star) });

				var descriptionLabel = new Label
				{
					HorizontalOptions = LayoutOptions.Start
				};
				// The path resolves against the row's BindingContext, which is expected to be a
				// DraftPickForTradeViewModel.
				descriptionLabel.SetBinding(Label.TextProperty, nameof(DraftPickForTradeViewModel.DraftPickDescription));
				descriptionLabel.Style = FindDraftPickTemplateStyle("TableData");
				Grid.SetRow(descriptionLabel, 0);
				Grid.SetColumn(descriptionLabel, 0);
				grid.Children.Add(descriptionLabel);

				var separator = new Frame();
				separator.Style = FindDraftPickTemplateStyle("TableRowSeparator");
				Grid.SetRow(separator, 1);
				Grid.SetColumn(separator, 0);
				grid.Children.Add(separator);

				return grid;
			});
		}

		private Style FindDraftPickTemplateStyle(string key)
		{
			// If the page has the key but its value is not a Style, the result is null and the
			// application resources are not checked.
			if (Resources != null && Resources.TryGetValue(key, out object pageValue))
				return pageValue as Style;
			if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out object appValue))
				return appValue as Style;
			// If neither dictionary has the key, the control keeps its default look.
			return null;
		}
	}
}
