/*
 * Sets up a page whose list shows account transactions using a row template built in code rather
 * than in XAML. The constructor loads the XAML, installs the template, points the list at
 * StatementData and makes the page its own binding context. Each row stacks four labels, each
 * bound to one property of AccountTransactionMobileVM.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;

using CALMEDOR;
using CALMEDOR.Models;
using CALMEDOR.ViewModels;
using CALMEDOR.Data;
using CALMEDOR.Services;
using CALMEDOR.Helpers;
using CALMEDOR.Validation;
using CALMEDOR.Shared.Models;
using Syncfusion.ListView.XForms;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfilePage : ContentPage
    {
        public ProfilePage()
        {
            InitializeComponent();
            // MyListView is created by InitializeComponent, so this has to come after that call.
            MyListView.ItemTemplate = CreateStatementItemTemplate();
            MyListView.ItemsSource = StatementData;
            // Bindings in the page's XAML then resolve against members of the page itself.
            BindingContext = this;
        }

        private static DataTemplate CreateStatementItemTemplate()
        {
            // The factory runs for each row the list creates, so no labels are shared between
            // rows.
            return new DataTemplate(() =>
            {
                var transactionDateLabel = new Label();
                // nameof keeps the binding path in step if the property is renamed.
                transactionDateLabel.SetBinding(Label.TextProperty, nameof(AccountTransactionMobileVM.TransactionDate));

                var descriptionLabel = new Label();
                descriptionLabel.SetBinding(Label.TextProperty, nameof(AccountTransactionMobileVM.Description));

                var amountDescriptionLabel = new Label();
                amountDescriptionLabel.SetBinding(Label.TextProperty, nameof(AccountTransactionMobileVM.AmountDescription));

                var accountBalanceLabel = new Label();
                accountBalanceLabel.SetBinding(Label.TextProperty, nameof(AccountTransactionMobileVM.AccountBalance));

                return new StackLayout
                {
                    Children =
                    {
                        transactionDateLabel,
                        descriptionLabel,
                        amountDescriptionLabel,
                        accountBalanceLabel
                    }
                };
            });
        }
    }
}
