/*
 * After the page appears, scrolls its ScrollView to the first required lineup slot that has no
 * player. Slots come from the bound EditLineupPageViewModel, which is asked to make the slot
 * visible. A VerticalStackLayout is then picked from the visual tree by the slot's position, and
 * the view scrolls to its start. Short delays give the layout time to render before the tree is
 * searched.
 */
using System.Linq;
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;
using Microsoft.Maui.Controls;

namespace CALMEDOR.Pages;

public partial class EditLineupPage : ContentPage
{
    public EditLineupPage()
    {
        try
        {
            InitializeComponent();
        }
        catch (Exception ex)
        {
            // The exception is only logged, so construction still completes.
            System.Diagnostics.Debug.WriteLine($"[EditLineupPage ctor] InitializeComponent error: {ex}");
        }
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        // The 50 ms delay lets the page lay out first; the returned bool is ignored.
        Dispatcher.DispatchDelayed(TimeSpan.FromMilliseconds(50), async () => await ScrollToFirstInvalidSlotIfNeeded());
    }

    public void ScrollToFirstInvalidSlot()
    {
        if (BindingContext is not EditLineupPageViewModel vm)
            return;

        // Find first invalid slot: either required empty (flex or non-flex)
        StartingLineupSlotViewModel firstInvalid = null;

        // Flex slots
        if (vm.FlexStartingSlots != null)
        {
            // Flex slots are checked first, so an empty required flex slot wins over a non-flex
            // one.
            firstInvalid = vm.FlexStartingSlots.FirstOrDefault(slot => !slot.Optional && slot.Player == null);
        }
        // Non-flex slots
        if (firstInvalid == null)
        {
            firstInvalid = vm.StartingSlots.FirstOrDefault(slot => !slot.Optional && slot.Player == null);
        }

        if (firstInvalid != null)
        {
            // Ensure slot visibility before scrolling
            vm.EnsureSlotVisible(firstInvalid);

            Dispatcher.DispatchDelayed(TimeSpan.FromMilliseconds(300), async () =>
            {
                await Task.Delay(100);
                var layouts = ScrollView.GetVisualTreeDescendants().OfType<VerticalStackLayout>().ToList();
                // IndexOf gives -1 for a slot not in StartingSlots; ElementAtOrDefault(-1) then
                // yields null and nothing scrolls.
                var slotIndex = vm.StartingSlots.IndexOf(firstInvalid);
                // Skip(1) passes over the first layout found, so slot index 2 maps to the third
                // layout after it.
                var targetLayout = layouts.Skip(1).ElementAtOrDefault(slotIndex);
                if (targetLayout != null)
                {
                    System.Diagnostics.Debug.WriteLine($"[ScrollToFirstInvalid] Found target layout for slot: {slotIndex}");
                    await ScrollView.ScrollToAsync(targetLayout, ScrollToPosition.Start, true);
                }
            });
        }
    }


    async Task<bool> ScrollToFirstInvalidSlotIfNeeded()
    {
        if (BindingContext is not EditLineupPageViewModel vm)
            return false;

        if (vm.FirstInvalidSlot == null)
            return false;

        vm.EnsureSlotVisible(vm.FirstInvalidSlot);


        var layouts = ScrollView.GetVisualTreeDescendants().OfType<VerticalStackLayout>().ToList();
        var slotIndex = vm.StartingSlots.IndexOf(vm.FirstInvalidSlot);
        var targetLayout = layouts.Skip(1).ElementAtOrDefault(slotIndex);

        // For flex slots, the search is narrowed to the layout tagged "SlotsVLayout". Two leading
        // layouts are skipped there, and the view model's flex index is used instead.
        if (vm.IsFlexStartingSlots(slotIndex))
        {
            var slotslayout = ScrollView.GetVisualTreeDescendants().OfType<VerticalStackLayout>()
            .FirstOrDefault(a => string.Equals(a.AutomationId, "SlotsVLayout", StringComparison.OrdinalIgnoreCase));
            var vlayouts = slotslayout.GetVisualTreeDescendants().OfType<VerticalStackLayout>().ToList();
            targetLayout = vlayouts.Skip(2).ElementAtOrDefault(vm.GetFlexSlotsFirstInvalidIndex());
        }

        // Returns false when no layout matches that index.
        if (targetLayout == null)
            return false;

        await Task.Delay(100);
        await ScrollView.ScrollToAsync(targetLayout, ScrollToPosition.Start, true);
        return true;
    }
}
