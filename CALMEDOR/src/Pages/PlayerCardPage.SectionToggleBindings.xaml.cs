/*
 * Wires four collapsible sections of the player card (the WRTE, K and DST stat tables and the news
 * list) to flags on the page's view model, all in the constructor. Each stat section gets three
 * bindings to its Show flag: its chevron button's IsEnabled, its chevron's DisplayMode, and its
 * list's ItemsSource. The news section differs in that its list gets its items from a nested path
 * and is hidden through IsVisible instead.
 */
using CALMEDOR.Communications;
using static CALMEDOR.utilities.TableStyleHelper;
using CALMEDOR.ViewModels.Base;
using CALMEDOR.utilities;
using CALMEDOR.ViewModels;

namespace CALMEDOR.Pages;


public partial class PlayerCardPage : ContentPage
{
	public PlayerCardPage()
	{   
		// Must run before the bindings, since it creates the named controls they target and
		// precedes the BindingContext read below.
		InitializeComponent();


        // The view model is cast from BindingContext and passed as an explicit source, so these
        // bindings stay on that one object even if BindingContext is replaced later.
        this.Bind(ChevronButtonWRTE, nameof(IsEnabled), nameof(PlayerCardPageViewModel.ShowWRTERows), source: (PlayerCardPageViewModel)this.BindingContext!);
        // A true ShowWRTERows gives TableState.Expanded and false gives TableState.Collapsed.
        this.Bind(ChevronButtonWRTE, nameof(ChevronButton.DisplayMode), nameof(PlayerCardPageViewModel.ShowWRTERows), converter:
            new FuncConverterString<PlayerCardPageViewModel, bool, TableState>(
            (cxt, show) => show
        ? TableState.Expanded
        : TableState.Collapsed), source: (PlayerCardPageViewModel)this.BindingContext!);
        // When the flag is false the list receives WRTERows.Take(0), an empty sequence, so it
        // shows no rows while the collection itself is left intact. WRTERows must not be null when
        // the flag is false, because Take on a null source throws.
        WRTEView.Bind(ItemsView.ItemsSourceProperty, nameof(PlayerCardPageViewModel.ShowWRTERows), converter: new FuncConverter<PlayerCardPageViewModel, bool, object>(
            (cxt, show) => show
            ? ((IEnumerable<StatTableDataItemViewModel>)cxt.WRTERows!)
            : ((IEnumerable<StatTableDataItemViewModel>)cxt.WRTERows!).Take(0)),
            source: (PlayerCardPageViewModel)this.BindingContext!);

        // The K section repeats the WRTE pattern, with ShowKRows driving the button and KRows as
        // the list's items.
        this.Bind(ChevronButtonK, nameof(IsEnabled), nameof(PlayerCardPageViewModel.ShowKRows), source:(PlayerCardPageViewModel)this.BindingContext!);
        this.Bind(ChevronButtonK, nameof(ChevronButton.DisplayMode), nameof(PlayerCardPageViewModel.ShowKRows), converter:
            new FuncConverterString<PlayerCardPageViewModel, bool, TableState>(
            (cxt, show) => show
        ? TableState.Expanded
        : TableState.Collapsed), source:(PlayerCardPageViewModel)this.BindingContext!);

        KView.Bind(ItemsView.ItemsSourceProperty, nameof(PlayerCardPageViewModel.ShowKRows), converter: new FuncConverter<PlayerCardPageViewModel, bool, object>(
            (cxt, show) => show
            ? ((IEnumerable<StatTableDataItemViewModel>)cxt.KRows!)
            : ((IEnumerable<StatTableDataItemViewModel>)cxt.KRows!).Take(0)),
            source: (PlayerCardPageViewModel)this.BindingContext!);

        // The DST section follows the same pattern, with ShowDSTRows driving the button and
        // DSTRows as the list's items.
        this.Bind(ChevronButtonDST, nameof(IsEnabled), nameof(PlayerCardPageViewModel.ShowDSTRows), source: (PlayerCardPageViewModel)this.BindingContext!);
        this.Bind(ChevronButtonDST, nameof(ChevronButton.DisplayMode), nameof(PlayerCardPageViewModel.ShowDSTRows), converter:
            new FuncConverterString<PlayerCardPageViewModel, bool, TableState>(
            (cxt, show) => show
        ? TableState.Expanded
        : TableState.Collapsed), source: (PlayerCardPageViewModel)this.BindingContext!);

        DSTView.Bind(ItemsView.ItemsSourceProperty, nameof(PlayerCardPageViewModel.ShowDSTRows), converter: new FuncConverter<PlayerCardPageViewModel, bool, object>(
            (cxt, show) => show
            ? ((IEnumerable<StatTableDataItemViewModel>)cxt.DSTRows!)
            : ((IEnumerable<StatTableDataItemViewModel>)cxt.DSTRows!).Take(0)),
            source: (PlayerCardPageViewModel)this.BindingContext!);

        this.Bind(ChevronButtonNews, nameof(IsEnabled), nameof(PlayerCardPageViewModel.ShowNews), source: (PlayerCardPageViewModel)this.BindingContext!);
        this.Bind(ChevronButtonNews, nameof(ChevronButton.DisplayMode), nameof(PlayerCardPageViewModel.ShowNews), converter:
            new FuncConverterString<PlayerCardPageViewModel, bool, TableState>(
            (cxt, show) => show
        ? TableState.Expanded
        : TableState.Collapsed), source: (PlayerCardPageViewModel)this.BindingContext!);

        // The path is composed as "PlayerCardVM.News", and the converter returns the list
        // unchanged.
        NewsView.Bind(ItemsView.ItemsSourceProperty, nameof(PlayerCardPageViewModel.PlayerCardVM) + "." + nameof(PlayerCardPageViewModel.PlayerCardVM.News), converter: new FuncConverter<PlayerCardPageViewModel, List<PlayerNewsItemForMobile>, List<PlayerNewsItemForMobile>>(
            (cxt, news) => news),
            source: (PlayerCardPageViewModel)this.BindingContext!);
        // Unlike the stat tables, the news list is hidden through IsVisible rather than by
        // emptying its items.
        NewsView.Bind(ItemsView.IsVisibleProperty, nameof(PlayerCardPageViewModel.ShowNews), source: (PlayerCardPageViewModel)this.BindingContext!);
     }
}
