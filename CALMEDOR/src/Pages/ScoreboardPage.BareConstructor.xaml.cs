/*
 * Gives the scoreboard page a parameterless constructor whose only effect is a red page
 * background.
 */
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using CALMEDOR.Common;
using CALMEDOR.Common.Classes;
using CALMEDOR.Common.Enums;
using CALMEDOR.Services;

namespace CALMEDOR.Pages;

[XamlCompilation(XamlCompilationOptions.Skip)]
public partial class ScoreboardPage : ContentPage
{
    /// <summary>
    /// Takes no arguments, so the page can be created without supplying any services or data.
    /// </summary>
    public ScoreboardPage()
    {
        BackgroundColor = Colors.Red;
    }
}
