/*
 * Provides the draft room page's shared static events, its command properties, and a factory for
 * the template that draws one draft-order cell. The template builds a colored frame with a
 * centered label over it, and takes the frame's color and the label's visibility and text from the
 * bound DraftOrderCell item.
 */
using System;
using System.Collections.Generic;
using CALMEDOR.ViewModels;
using CALMEDOR.ViewModelModels;
using CALMEDOR.Shared.Models;
using CALMEDOR.Shared.Enums;
using CALMEDOR.Shared;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FFPCXM.Services;
using CALMEDOR.Utilties;
using System.Windows.Input;
using static CALMEDOR.Shared.AppValues;
using MvvmHelpers.Commands;
using System.Net.Http;
using Newtonsoft.Json;
using Syncfusion.ListView.XForms;
using Syncfusion.Data.Extensions;
using Plugin.FirebasePushNotification;
using Xamarin.Essentials;
using CALMEDOR.componentservices;
using Xamarin.CommunityToolkit.ObjectModel;
using Plugin.StoreReview;
using Xamarin.CommunityToolkit.UI.Views;
using DLToolkit.Forms.Controls;
using Plugin.GoogleAnalytics;
using static CALMEDOR.Shared.Utilities;
using static CALMEDOR.Shared.Models.AppValues;
using Syncfusion.SfAutoComplete.XForms;
using static CALMEDOR.Shared.NetworkingAndWeb.FFClients;
using CALMEDOR.Shared.NetworkingAndWeb;
using CALMEDOR.Shared.SQLite.Models;
using CALMEDOR.Shared.ViewModels;
using CALMEDOR.Shared.ViewModelModels;
namespace CALMEDOR.Views
{
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class DraftRoomPage : ContentPage
{
    /// <summary>
    /// Static events are shared by every page instance, and each handler stays referenced until it
    /// is unsubscribed.
    /// </summary>
    public static event Action<bool, List<DraftOrderCell>> ChangeOverallSliderCells;
    public static event Action ReloadOverallRoomCells;
    public static event Action ShowHideRoomPlayerAvailableGrids;
    public static event Action SelectRosterPlayerEvent;
    public static event Action RefreshRosterEvents;

    public ICommand EvaluateSelectionModeItemClickCommand { get; }
    public ICommand NoGoCommand { get; }
    public ICommand UnDraftCommand { get; }

    public DraftRoomPage()
	{
		// Loads the compiled XAML, so named elements exist only after this call.
		InitializeComponent ();
    }

    private static DataTemplate CreateDraftOrderCellTemplate()
    {
        // The factory runs once for each cell the list creates, so no two cells share a grid.
        return new DataTemplate(() =>
        {
            var grid = new Grid();

            // With zero corner radius the frames form square blocks.
            var frame = new Frame
            {
                CornerRadius = 0f
            };
            frame.SetBinding(VisualElement.BackgroundColorProperty, new Binding(nameof(CALMEDOR.Shared.Models.DraftOrderCell.FrameBackgroundColor)));
            // The frame and label sit in the same single grid cell, and the label is added later,
            // so it draws on top of the frame.
            grid.Children.Add(frame);

            var label = new Label
            {
                TextColor = Color.White,
                FontSize = 12,
                Padding = new Thickness(3, 0, 3, 0),
                VerticalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            // When ShowLabel is false, only the colored frame shows.
            label.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(CALMEDOR.Shared.Models.DraftOrderCell.ShowLabel)));
            label.SetBinding(Label.TextProperty, new Binding(nameof(CALMEDOR.Shared.Models.DraftOrderCell.LabelText)));
            grid.Children.Add(label);

            return grid;
        });
    }
}
}
