/*
 * Exposes the page's binding context as its typed view model, read fresh on each access.
 */
using CommunityToolkit.Mvvm.Messaging;
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;
using CommunityToolkit.Mvvm.Input;

namespace CALMEDOR.Pages
{
    public partial class SetLineupPlayerOnePage : ContentPage
    {
        /// <summary>
        /// Yields null if BindingContext is unset or of another type.
        /// </summary>
        private SetLineupPlayerOnePageViewModel ViewModel => BindingContext as SetLineupPlayerOnePageViewModel;
    }
}
