/*
 * Builds each draft pick's row in code: a grid with the pick's description beside an add button,
 * and a thin separator row below. Each row binds to a DraftPickForTradeViewModel item, but the
 * button's command comes from the page's binding context. Styles are looked up by key, in the
 * page's resources first and then the application's.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using CALMEDOR.ViewModels;
using CALMEDOR.Shared.Models;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TradeCreationOtherTeamAssetsPage: ContentPage
    {
        public TradeCreationOtherTeamAssetsPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each read returns a new template, and that template builds a fresh grid for every item
        /// it renders.
        /// </summary>
        public DataTemplate DraftPickTemplate => new DataTemplate(CreateDraftPickView);

        private View CreateDraftPickView()
        {
            var grid = new Grid
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 1
            };
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(41) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(56) });

            var description = new Label();
            description.SetBinding(Label.TextProperty, nameof(DraftPickForTradeViewModel.DraftPickDescription));
            description.Style = FindResourceStyle("TableData");
            description.HorizontalOptions = LayoutOptions.Start;
            grid.Children.Add(description, 0, 0);

            var addButton = new Button();
            // The source is this page, so the command is read from the page's BindingContext and
            // not the row item's; the "." binding passes the row item itself as the parameter.
            addButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.AddDraftPickToTradeOfferCommand", source: this));
            addButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
            addButton.SetBinding(Button.TextProperty, nameof(DraftPickForTradeViewModel.AddDraftPickToTradeOfferButtonLabel));
            addButton.SetBinding(VisualElement.StyleProperty, nameof(DraftPickForTradeViewModel.AddDraftPickToTradeOfferButtonStyle));
            grid.Children.Add(addButton, 1, 0);

            var separator = new Frame
            {
                Style = FindResourceStyle("TableRowSeparator")
            };
            // Spans columns 0 up to 2 in row 1, so the separator runs under both the description
            // and the button.
            grid.Children.Add(separator, 0, 2, 1, 2);

            return grid;
        }

        private Style FindResourceStyle(string key)
        {
            // Returns null if neither dictionary has the key or the value found is not a Style.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value as Style;
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                return value as Style;
            return null;
        }
    }
}
