/*
 * Builds a player card page with no navigation chrome, plus a template built in code that shows
 * each news item as three stacked labels.
 */
using CALMEDOR.Shared.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlayerCardPage : ContentPage
    {
        public PlayerCardPage()
        {
            InitializeComponent();
            // With both the back button and the bar hidden, the page offers no built-in way back.
            NavigationPage.SetHasBackButton(this, false);
            NavigationPage.SetHasNavigationBar(this, false);
        }

        private static DataTemplate CreateNewsItemTemplate()
        {
            // The lambda runs for each rendered item, so every item gets fresh labels bound to its
            // own BindingContext.
            return new DataTemplate(() =>
            {
                var reportLabel = new Label();
                // Using nameof keeps the binding path correct if the property is renamed.
                reportLabel.SetBinding(Label.TextProperty, nameof(PlayerNewsItemForMobile.Report));

                var releaseDateLabel = new Label();
                releaseDateLabel.SetBinding(Label.TextProperty, nameof(PlayerNewsItemForMobile.ReleaseDateLabel));

                var insightLabel = new Label();
                insightLabel.SetBinding(Label.TextProperty, nameof(PlayerNewsItemForMobile.Insight));

                return new StackLayout
                {
                    Children = { reportLabel, releaseDateLabel, insightLabel }
                };
            });
        }
    }
}
