/*
 * Creates its view model, makes it the binding context before loading the XAML, then sets the FAAB
 * budget stepper increment and attaches a code-built list header showing a draft pick description.
 * Each appearance sends a page view to Google Analytics and starts loading items without waiting.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using CALMEDOR.ViewModels;
using Plugin.GoogleAnalytics;
using CALMEDOR.Utilities;
using Syncfusion.ListView.XForms;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TradesLandingPage : ContentPage
    {
        TradesLandingPageViewModel _viewModel;

        public TradesLandingPage()
        {            
            this._viewModel = new TradesLandingPageViewModel();

            DataTemplate headerTemplate = new DataTemplate(() =>
            {
                //Create header template with a label

                Grid grid = new Grid
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    RowSpacing = 1,
                    Padding = new Thickness(5, 0, 0, 0),
                    RowDefinitions =
                    {
                        new RowDefinition {Height = 21},
                    },
                    ColumnDefinitions =
                    {
                        new ColumnDefinition{Width=new GridLength(1 , GridUnitType.Star)},
                    },
                };

                var myLabel = new Label { Style = (Style)Application.Current.Resources["TableData"], HorizontalOptions = LayoutOptions.Start };
                // The label text comes from DraftPickDescription on the header's binding context.
                myLabel.SetBinding(Label.TextProperty, "DraftPickDescription");
                grid.Children.Add(myLabel);

                return grid;

            });

            this.BindingContext =  this._viewModel;
            InitializeComponent();

            // The increment is one twentieth of the maximum budget, so a maximum of "100" gives
            // steps of 5. Result blocks the constructor until the value arrives.
            FaabBudgetStepper.SetValue(Stepper.IncrementProperty, double.Parse(Commands.GetMaxFaabBudget().Result)/20);

            MyListView.HeaderTemplate = headerTemplate;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            GoogleAnalytics.Current.Tracker.SendView(this.ToString());

            // The task is discarded, so loading continues after the page shows.
            _ = this._viewModel.LoadItems(null);
        }
    }
}
