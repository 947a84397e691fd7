/*
 * Builds the league-joining screen: the constructor loads the XAML, paints the page and its named
 * root element with the shared background colour, and passes the page's Navigation to the view
 * model bound in XAML. Each time the page appears, SetupPage is started without waiting for it.
 */
using System;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using CALMEDOR.ViewModels;
using CALMEDOR.Shared.Models;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class JoinLeaguePage : ContentPage
    {
        #region Constructors

        public JoinLeaguePage()
        {
            try
            {
                this.InitializeComponent();

                this.BackgroundColor = AppStyles.BackgroundColor;
                this.CALMEDORJoinLeaguePage.BackgroundColor = AppStyles.BackgroundColor;

                // The as-cast yields null when BindingContext is unset or of another type, in
                // which case the view model gets no Navigation.
                JoinLeagueViewModel viewModel = this.BindingContext as JoinLeagueViewModel;

                if (viewModel != null)
                {
                    viewModel.Navigation = this.Navigation;
                }
            }
            catch (System.Exception e)
            {
                // The nested try swallows failures from the error handler itself, so the
                // constructor never throws.
                try
                {
                    Shared.Controllers.ErrorHandling.HandleException(e);
                }
                catch (Exception)
                {

                }
            }
        }

        #region Methods

        protected override void OnAppearing()
        {
            try
            {
                base.OnAppearing();


                // The discarded task lets OnAppearing return at once; exceptions from SetupPage
                // are handled inside it.
                _ = this.SetupPage();
            }
            catch (Exception e)
            {
                Shared.Controllers.ErrorHandling.HandleException(e);
            }
        }

        #endregion

        #region Private Functions

        private async Task SetupPage()
        {
            try
            {


            }
            catch (Exception e)
            {
                Shared.Controllers.ErrorHandling.HandleException(e);
            }
        }

        #endregion

        #endregion
    }
}
