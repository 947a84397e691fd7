/*
 * Admin menu navigation: two commands drive Shell routing, one going back a page and one opening
 * the league admin page.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;

namespace CALMEDOR.ViewModels;

[INotifyPropertyChanged]
public partial class AdminMenuPageViewModel : BaseViewModel
{
    private readonly IFFPCWebService calmedorWebService;

    public AdminMenuPageViewModel(IFFPCWebService calmedorWebService)
    {
        this.calmedorWebService = calmedorWebService;
    }    

    /// <summary>
    /// The toolkit generates CloseCommand from this method, which the view binds to.
    /// </summary>
    [RelayCommand]
    async Task Close()
    {
        await Shell.Current.GoToAsync("..");
    }

    [RelayCommand]
    async Task LeagueAdmin()
    {
        var adminRoute = "leagueadminpage";

        await Shell.Current.GoToAsync(adminRoute);
    }
}
