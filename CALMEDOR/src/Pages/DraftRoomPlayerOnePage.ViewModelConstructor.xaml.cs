using Mopups.Services;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;

public partial class DraftRoomPlayerOnePage : ContentPage
{
	/// <summary>
	/// The ViewModel is injected, kept as BindingContext and in a field.
	/// </summary>
	public DraftRoomPlayerOnePage(DraftRoomPlayerOnePageViewModel viewModel)
	{
		InitializeComponent();
		this.BindingContext = viewModel;
        this.viewModel = viewModel;

        // Initialize the ViewModel with the initial filter BEFORE the UI is visible.
        viewModel.InitializeDataGrid();
        // The grid reads the ViewModel's filtered list directly, so InitializeDataGrid must run
        // first to fill it.
        DataGrid.ItemsSource = viewModel.FilteredDraftDataList;
    }

    DraftRoomPlayerOnePageViewModel viewModel;

}
