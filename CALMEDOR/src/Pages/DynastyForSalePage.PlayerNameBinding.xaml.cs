/*
 * Defines one binding, shared by every instance of the page, that reads a rostered player's
 * combined name, position and team text.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Maui.Controls;
using CALMEDOR.Communications;
using Plugin.Maui.Audio;
using System.Net.Http;
using Newtonsoft.Json;
using Microsoft.Extensions.DependencyInjection;

namespace CALMEDOR.Pages;

public partial class DynastyForSalePage : ContentPage
{
    /// <summary>
    /// Built from a lambda rather than a string path, so it expects a
    /// DynastyForSaleMobile_RosteredPlayer as its source.
    /// </summary>
    private static readonly BindingBase RosteredPlayerNameBinding =
        BindingBase.Create(static (DynastyForSaleMobile_RosteredPlayer player) => player.FirstInitialLastNamePositionAndTeam);
}
