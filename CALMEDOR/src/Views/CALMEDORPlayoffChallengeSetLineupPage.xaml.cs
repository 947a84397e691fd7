namespace CALMEDOR.Views
{
    using Syncfusion.ListView.XForms;

    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    /// <summary>
    /// PlayoffChallengeSetLineupPage.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlayoffChallengeSetLineupPage : ContentPage
    {
        /// <summary>
        /// Instantiate the <see cref="PlayoffChallengeSetLineupPage"/> class.
        /// </summary>
        public PlayoffChallengeSetLineupPage()
        {
            this.InitializeComponent();

            // Logs one page-viewed analytics event for each page instance built.
            Shared.CALMEDORApp.AddAppEventAttribute(
                Shared.CALMEDORApp.AppEventAttributes.AnalyticsNames.EventPageViewed,
                Shared.CALMEDORApp.AppEventAttributes.AnalyticsNames.PageNamePlayoffChallengeSetLineup);
        }

        /// <summary>
        /// On size allocated.
        /// </summary>
        /// <param name="width">The page width.</param>
        /// <param name="height">The page height.</param>
        protected override void OnSizeAllocated(double width, double height)
        {
            // Capping the requested height at the allocated height keeps the page no taller than
            // the space the platform gives it, so the grid's star row bounds the list instead of
            // growing to fit every lineup item.
            this.MaximumHeightRequest = height;

            base.OnSizeAllocated(width, height);
        }
    }
}
