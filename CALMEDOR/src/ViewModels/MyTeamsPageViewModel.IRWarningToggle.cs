/*
 * The RelayCommand attribute generates ShowNonIRPlayersOnIRCommand. The page binds both its open
 * and Close buttons to this command, so each press flips the IR panel's visibility flag.
 */
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.Services;
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace CALMEDOR.ViewModels;

public partial class MyTeamsPageViewModel
{
    [RelayCommand]
    private Task ShowNonIRPlayersOnIR()
    {
        ShowUserHasNonIRPlayersOnIRPanel = !ShowUserHasNonIRPlayersOnIRPanel;
        return Task.CompletedTask;
    }
}
