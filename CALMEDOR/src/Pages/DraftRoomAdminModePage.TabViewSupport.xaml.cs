/*
 * Finds the page's tab view by searching its layout tree and handles tab view and pager events.
 * FindTabViewControl starts a depth-first search from the page content. The header-tap handler
 * acts only when pointer events are enabled and a SyncTabItem was tapped.
 */
using CALMEDOR.Communications;
using CALMEDOR.ComponentRenderers;
using CALMEDOR.Controls;
using CALMEDOR.Extensions;
using CALMEDOR.Services;
using CALMEDOR.Util;
using CALMEDOR.Util.Controls;
using CALMEDOR.ViewModels;
using CALMEDOR.ViewModels.DraftPageViewModels;
using Plugin.Maui.Audio;
using Syncfusion.Maui.Core.Carousel;
using Syncfusion.Maui.ListView;
using System.Diagnostics;

namespace CALMEDOR.Pages;

public partial class DraftRoomAdminModePage : ContentPage
{
	#region SyncFusion Tab View Support Methods


	private void TabView_Loaded(object sender, EventArgs e)
	{
    }

    private SyncTabView? FindTabViewControl()
    {
        Debug.WriteLine("FindTabControl");
        // If Content is not a Layout, the cast yields null and the search returns null at once.
        var foundTabView = (SyncTabView?)(FindControlByType<SyncTabView>(this.Content as Layout));
        if (foundTabView != null)
            return foundTabView;

        return null;
    }



    /// <summary>
    /// Depth-first: a nested Layout is searched completely before later siblings, and Layout
    /// children are descended into rather than tested against T.
    /// </summary>
    private T? FindControlByType<T>(Layout layoutContainer) where T : View
    {
        if (layoutContainer == null) return null;
        foreach (var child in layoutContainer.Children)
        {
            if (child == null) continue;

            if (child is Layout childStack)
            {
                var tabView = FindControlByType<T>(childStack);
                if (tabView != null) return tabView;
            }
            else if (child is T el)
            {
                return el;
            }
            else if (child.GetType().Name == typeof(T).Name)
            {
                // Fallback match by short type name only; the as-cast yields null when the child
                // is not actually a T.
                return child as T;
            }
        }

        return null;
    }
    private void ViewPager_ItemChanging(object? sender, Syncfusion.Maui.Inputs.ItemChangingEventArgs e)
    {
        Debug.WriteLine("ItemChanging");
        var controller = FindSyncTabViewController();
        if (controller != null)
        {
            var selectedIndex = controller.SelectedIndex;
            SyncTabItem? selectedItem = FindSyncTabViewItem(selectedIndex, controller);
        }
    }

    private void ViewPager_SelectionChanged(object? sender, ItemSelectionChangedEventArgs e)
    {
    }

    private void TabView_HeaderItemTapped(object? sender, Syncfusion.Maui.Core.Carousel.TabHeaderItemEventArgs e)
    {
        Debug.WriteLine("HeaderItemTapped");

        // The handler does nothing unless the feature flag is on.
        if (!FeatureFlags.EnablePointerEvents)
            return;

        if (e.Item is not SyncTabItem selectedItem)
            return;

        // Every tapped SyncTabItem sets the active tab to AvailablePlayers, including the
        // BusyStatus item.
        ViewModel.ActiveTabPage = TabPage.AvailablePlayers;

        if (selectedItem.Id == "BusyStatus")
        {
            ViewModel.BusyNotificationVisible = true;
        }
    }
    #endregion
}
