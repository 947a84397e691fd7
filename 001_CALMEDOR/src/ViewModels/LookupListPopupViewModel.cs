using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using Mopups.Services;

namespace CALMEDOR.ViewModels;

/// <summary>
/// The pick-one list behind LookupListPopup: the caller sets ListTitle and ListItems; a tapped
/// item's ShortName becomes SelectedItem, which the popup returns when it closes.
/// </summary>
[INotifyPropertyChanged]
public partial class LookupListPopupViewModel : BaseViewModel
{
    private readonly IFFPCWebService calmedorWebService;

    [ObservableProperty]
    bool isBusy;

    [ObservableProperty]
    string listTitle;

    [ObservableProperty]
    List<Lookup> listItems = new List<Lookup>();

    [ObservableProperty]
    string selectedItem;

    public LookupListPopupViewModel(IFFPCWebService calmedorWebService)
    {
        this.calmedorWebService = calmedorWebService;
    }

    [RelayCommand]
    async Task ItemTapped(Lookup item)
    {
        SelectedItem = item?.ShortName;
        await MopupService.Instance.PopAsync();
    }

    [RelayCommand]
    async Task Close()
    {
        await MopupService.Instance.PopAsync();
    }
}
