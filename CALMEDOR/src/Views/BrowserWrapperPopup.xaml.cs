namespace CALMEDOR.Pages
{
    using System.Threading.Tasks;
    using CALMEDOR.ViewModels;
    using Mopups.Pages;

    /// <summary>
    /// Represents a page for a broswer wrapper popup.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BrowserWrapperPopup : PopupPage
    {
        private TaskCompletionSource<int> _taskCompletionSource;

        /// <summary>
        /// Initializes a new instance of the <see cref="BrowserWrapperPopup"/> class.
        /// </summary>
        /// <param name="viewModel">The <see cref="BrowserWrapperPopupViewModel"/> the popup binds to.</param>
        /// <param name="title">A <see cref="string"/> that represrnt the title to display on the page.</param>
        /// <param name="targetUrl">A <see cref="string"/> that represent the url to navigate to.</param>
        /// <param name="sourceType">
        /// A <see cref="int"/> that represents the source type to navigate to that can either
        /// be a url page or a constructed Html source.
        /// </param>
        public BrowserWrapperPopup(BrowserWrapperPopupViewModel viewModel, string title, string targetUrl, int sourceType = 1)
        {
            this.InitializeComponent();
            this.BindingContext = viewModel;

            // We clear CloseWhenBackgroundIsClicked so that the Popup stays open when the user taps outside of the popup
            this.CloseWhenBackgroundIsClicked = false;

            // This replaces the XAML placeholder title and runs after InitializeComponent, which
            // creates lblHeaderTitle.
            this.lblHeaderTitle.Text = title;

            // Only 2 treats targetUrl as raw HTML; 1 and every other value load it as an address.
            if (sourceType == 2)
            {
                this.wvBrowser.Source = new HtmlWebViewSource
                {
                    Html = targetUrl,
                };
            }
            else
            {
                // The string converts implicitly to a UrlWebViewSource.
                this.wvBrowser.Source = targetUrl;
            }
        }

        /// <summary>
        /// Gets the <see cref="Task{TResult}"/> of iteger that represents the popup page close task.
        /// </summary>
        public Task<int> PopupClosedTask => this._taskCompletionSource.Task;

        /// <summary>
        /// This method is called when the <see cref="PopupPage"/> is being displayed.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            // A fresh source is created on every appearance, so PopupClosedTask must be read after
            // the popup has appeared; before that the field is null and the getter throws.
            this._taskCompletionSource = new TaskCompletionSource<int>();
        }

        /// <summary>
        /// This method is called soon after the <see cref="BrowserWrapperPopup"/> is not visible. 
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // The closing code is always 1; no other result is ever produced.
            int returnCode = 1;

            // SetResult throws if the source is already completed, so a second disappearance
            // without a new OnAppearing in between would throw here.
            this._taskCompletionSource.SetResult(returnCode);
        }

        /// <summary>
        /// Fires when the hardware back button was pressed, the value indicates whether to prevent the default behavior.
        /// </summary>
        /// <returns>A <see cref="bool"/> that read as true to to prevent the default behavior.</returns>
        protected override bool OnBackButtonPressed()
        {
            // Prevent hardware back button.
            return true;
        }
    }
}
