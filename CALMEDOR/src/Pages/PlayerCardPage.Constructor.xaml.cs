/*
 * Builds the player card page from its XAML markup; any exception raised while loading it is
 * caught and discarded, so construction still completes.
 */
using CommunityToolkit.Maui.Views;
using Mopups.Services;
using Syncfusion.Maui.ListView;
using CALMEDOR.ViewModels;
using CALMEDOR.ViewModels.DataViewModels;
using Microsoft.Maui.Platform;
using CALMEDOR.Communications;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;

namespace CALMEDOR.Pages;

public partial class PlayerCardPage : ContentPage
{
    #region Constructor for MAUI V1.0.83 and newer
    public PlayerCardPage()
    {
        try
        {
            InitializeComponent();
        }
        catch (Exception ex)
        {
        }
    }
    #endregion
}
