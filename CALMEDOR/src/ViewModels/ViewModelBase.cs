/*
 * Common base for the view models, adding nothing to MvvmHelpers' BaseViewModel.
 */
using MvvmHelpers;
using Xamarin.Forms;
namespace CALMEDOR.ViewModels
{
    public class ViewModelBase : BaseViewModel
    {
        #region Public Constructors
        public ViewModelBase()
        {

        }
        #endregion
    }
}
