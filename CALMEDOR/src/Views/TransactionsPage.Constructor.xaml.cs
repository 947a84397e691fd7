/*
 * Builds the transactions page from its compiled XAML and makes the view model passed to the
 * constructor the source for the page's data bindings.
 */
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TransactionsPage : ContentPage
    {
        private ContentPage CALMEDORTransactionsPage;
        private ActivityIndicator ActivityIndicator;

        public TransactionsPage(TransactionsPageViewModel transactionsPageViewModel)
        {
            InitializeComponent();
            BindingContext = transactionsPageViewModel;
        }
    }
}
