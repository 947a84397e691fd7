/*
 * Holds bindable menu button styles, menu images and a load flag; each [ObservableProperty] field
 * gets a generated public property that raises change notifications, so bound views refresh.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;

namespace CALMEDOR.ViewModels;

public partial class DraftRoomPlayerOnePageViewModel : BaseViewModel
{
    #region Styles and Colors

    /// <summary>
    /// The generated property capitalises the field name, so bindings must use
    /// QueueMenuButtonStyle, not queueMenuButtonStyle.
    /// </summary>
    [ObservableProperty]
    Style queueMenuButtonStyle;

    [ObservableProperty]
    Style picksMenuButtonStyle;

    [ObservableProperty]
    Style boardMenuButtonStyle;

    [ObservableProperty]
    ImageSource playersMenuImageSource;

    [ObservableProperty]
    ImageSource queueMenuImageSource;

    [ObservableProperty]
    ImageSource picksMenuImageSource;

    [ObservableProperty]
    ImageSource boardMenuImageSource;

    #endregion

    #region Properties

    [ObservableProperty]
    bool loadComplete;
    #endregion

}
