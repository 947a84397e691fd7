/*
 * Creates the review page by loading its compiled XAML layout, and sets no binding context or data
 * in this constructor.
 */
using CALMEDOR.ViewModels;
using CALMEDOR.Shared;

using CALMEDOR.Shared.Models;
using CALMEDOR.Shared.ViewModels;
using CALMEDOR.Shared.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GlobalBidGroupReviewPage : ContentPage
    {
        #region Constructor

        public GlobalBidGroupReviewPage()
        {
            // Named XAML elements stay null until this call has run.
            InitializeComponent();
        }

        #endregion
    }
}
