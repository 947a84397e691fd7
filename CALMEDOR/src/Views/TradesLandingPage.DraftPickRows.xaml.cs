/*
 * Builds the row template for the page's draft-pick list: each row is a one-cell grid whose label
 * shows the item's DraftPickDescription, styled "TableData" from page resources or else
 * application resources.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CALMEDOR.ViewModels;
using CALMEDOR.Shared.Models;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TradesLandingPage : ContentPage
    {
        public TradesLandingPage()
        {            
			_viewModel = new TradesLandingPageViewModel();
			// The page itself, not the view model, is the binding context, and it is set before
			// InitializeComponent so XAML bindings resolve against it.
			BindingContext = this;
            InitializeComponent();
		}        

        private DataTemplate CreateDraftPickTemplate()
        {
            // The factory runs per row, so each item gets its own grid and label bound to that
            // item.
            return new DataTemplate(() =>
            {
                var grid = new Grid
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    RowSpacing = 1,
                    Padding = new Thickness(5, 0, 0, 0)
                };
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(21) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                var label = new Label();
                Grid.SetRow(label, 0);
                Grid.SetColumn(label, 0);
                label.SetBinding(Label.TextProperty, nameof(DraftPickForTradeViewModel.DraftPickDescription));
                label.Style = FindStyle("TableData");
                label.HorizontalOptions = LayoutOptions.Start;

                grid.Children.Add(label);
                return grid;
            });
        }

        private Style FindStyle(string key)
        {
            // A page entry that isn't a Style yields null, with no fallback to application
            // resources.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value as Style;

            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value as Style;

            return null;
        }
	}
}
