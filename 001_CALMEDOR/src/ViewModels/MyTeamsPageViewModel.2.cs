using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.Data;
using CALMEDOR.Services;
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace CALMEDOR.ViewModels;

public partial class MyTeamsPageViewModel : ViewModelBase
{
    public ObservableRangeCollection<MyTeamsTeam> FilteredTeamsCollection { get; set; } = new();

    /// <summary>
    /// Starts true, so the refresh indicator shows from first display.
    /// </summary>
    public bool RefreshingVM { get; set; } = true;

    public bool ShowUserHasNonIRPlayersOnIRPanel { get; set; } = false;

    /// <summary>
    /// Generates ShowNonIRPlayersOnIRCommand, the name both page buttons bind to.
    /// </summary>
    [RelayCommand]
    private Task ShowNonIRPlayersOnIR()
    {
        ShowUserHasNonIRPlayersOnIRPanel = !ShowUserHasNonIRPlayersOnIRPanel;
        return Task.CompletedTask;
    }
}
