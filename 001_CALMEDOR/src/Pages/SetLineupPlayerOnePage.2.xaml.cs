using CommunityToolkit.Mvvm.Messaging;
using CALMEDOR.Communications;
using CALMEDOR.Messages;
using CALMEDOR.ViewModels;
using CommunityToolkit.Mvvm.Input;

namespace CALMEDOR.Pages
{
    public partial class SetLineupPlayerOnePage : ContentPage
    {
        /// <summary>
        /// Null whenever BindingContext is not a SetLineupPlayerOnePageViewModel, since "as" yields
        /// null instead of throwing.
        /// </summary>
        private SetLineupPlayerOnePageViewModel ViewModel => BindingContext as SetLineupPlayerOnePageViewModel;
        public SetLineupPlayerOnePage(SetLineupPlayerOnePageViewModel viewModel)
        {
            InitializeComponent();
            // Set after InitializeComponent so the XAML bindings resolve against the injected view
            // model.
            BindingContext = viewModel;
        }
    }
}
