/*
 * Sets up the admin draft room page by creating its view model as the binding context, then
 * binding the draft order list and the busy indicator to that model's properties in code.
 */
using CALMEDOR.Shared.Models;

using CALMEDOR.ViewModels;
using CALMEDOR.Shared.Services;


using MvvmHelpers.Commands;

using Syncfusion.ListView.XForms;

using DLToolkit.Forms.Controls;

using CALMEDOR.Shared.Enums;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DraftRoomAdminModePage : ContentPage
    {
        DraftRoomAdminModeViewModel viewModel;

       

        public DraftRoomAdminModePage()
        {
            InitializeComponent();
            this.BindingContext = viewModel = new DraftRoomAdminModeViewModel();

            ApplyDraftOrderBindings();

        }

        /// <summary>
        /// These bindings name no source, so they resolve against the view model the constructor
        /// set as BindingContext.
        /// </summary>
        void ApplyDraftOrderBindings()
        {
            draftOrderListView.SetBinding(SfListView.ItemsSourceProperty, nameof(DraftRoomAdminModeViewModel.DraftOrderCells));
            ActivityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, nameof(DraftRoomAdminModeViewModel.IsBusy));
            // Both bindings read IsBusy, so the indicator is visible only while it is running.
            ActivityIndicator.SetBinding(VisualElement.IsVisibleProperty, nameof(DraftRoomAdminModeViewModel.IsBusy));
        }

    }
}
