/*
 * Loads this page's XAML at runtime, then keeps a reference to the ContentPage element named
 * CALMEDORTradesLandingPage.
 */
using CALMEDOR.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TradesLandingPage : ContentPage
    {
        private global::Xamarin.Forms.ContentPage CALMEDORTradesLandingPage;

        void __InitComponentRuntime ()
        {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml (this, typeof(TradesLandingPage));
            // This lookup must follow LoadFromXaml, because the page's named elements only exist
            // once the XAML has been loaded.
            this.CALMEDORTradesLandingPage = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ContentPage> (this, "CALMEDORTradesLandingPage");
        }
    }
}
