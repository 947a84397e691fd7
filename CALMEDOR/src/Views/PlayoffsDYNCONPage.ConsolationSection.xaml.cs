/*
 * Builds parts of the consolation section in code: two labels for the second team of Match3 and an
 * expander that lists bye-week matchups. Every binding is a path string resolved against the
 * inherited binding context, so it only takes effect once that context exposes Match3 and the view
 * model's properties.
 */
using CALMEDOR.ViewModels;
using Syncfusion.ListView.XForms;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    // Learn more about making custom code visible in the Xamarin.Forms previewer
    // by visiting https://aka.ms/xamarinforms-previewer
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlayoffsDYNCONPage : ContentPage
    {
        private Label CreateMatch3Team2NameLabel()
        {
            var label = new Label();
            label.SetBinding(Label.TextProperty, "Match3.Team2TeamName");
            label.SetBinding(Label.StyleProperty, "Match3.Team2Style");
            return label;
        }

        private Label CreateMatch3Team2PointsLabel()
        {
            var label = new Label();
            // The points label shows only while Match3.DisplayPoints is true.
            label.SetBinding(Label.IsVisibleProperty, "Match3.DisplayPoints");
            label.SetBinding(Label.TextProperty, "Match3.Team2Points");
            // Uses the same Team2Style as the name label, so the name and points look alike.
            label.SetBinding(Label.StyleProperty, "Match3.Team2Style");
            return label;
        }

        private Expander CreateConsolationByeWeekSection(View header, DataTemplate matchTemplate)
        {
            var expander = new Expander { Header = header };
            // TwoWay means that when the user opens or closes the expander,
            // ShowConsolationBracketByeWeekSection is updated too.
            expander.SetBinding(Expander.IsExpandedProperty, nameof(PlayoffsDYNCONViewModel.ShowConsolationBracketByeWeekSection), BindingMode.TwoWay);

            var listView = new SfListView { ItemTemplate = matchTemplate };
            listView.SetBinding(SfListView.ItemsSourceProperty, nameof(PlayoffsDYNCONViewModel.ByeWeeksMatchups), BindingMode.TwoWay);

            expander.Content = listView;
            return expander;
        }
    }
}
