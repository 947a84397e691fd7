using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using Mopups.Services;

namespace CALMEDOR.ViewModels;

/// <summary>
/// The pick list that LookupListPopup shows: the caller sets ListTitle and ListItems, and the
/// popup hands back the ShortName of the tapped item through SelectedItem.
/// </summary>
[INotifyPropertyChanged]
public partial class LookupListPopupViewModel : BaseViewModel
{
    private readonly IFFPCWebService calmedorWebService;

    [ObservableProperty]
    string listTitle = string.Empty;

    [ObservableProperty]
    List<Lookup> listItems = new();

    [ObservableProperty]
    string selectedItem = string.Empty;

    public LookupListPopupViewModel(IFFPCWebService calmedorWebService)
    {
        this.calmedorWebService = calmedorWebService;
    }

    [RelayCommand]
    async Task ItemTapped(Lookup item)
    {
        SelectedItem = item.ShortName;
        await MopupService.Instance.PopAsync(true);
    }

    [RelayCommand]
    async Task Close()
    {
        await MopupService.Instance.PopAsync(true);
    }
}
