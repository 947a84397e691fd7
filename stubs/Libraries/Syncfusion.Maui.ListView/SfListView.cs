// Stand-in for Syncfusion.Maui.ListView (SfListView and its types), which NuGet does not serve
// here. SfListView is a MAUI CollectionView: items come from ItemsSource through ItemTemplate.
// Picking an item (setting SelectedItem) counts as a tap: TapCommand runs with an
// ItemTappedEventArgs for it, and with SelectionMode None the item does not stay selected.
// No swipe or drag gesture can happen without a screen; their settings are kept.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace Syncfusion.Maui.ListView
{
    public enum SelectionMode
    {
        None,
        Single,
        Multiple
    }

    public enum AutoFitMode
    {
        None,
        Height,
        DynamicHeight
    }

    public enum CachingStrategy
    {
        RecycleTemplate,
        CreateNewTemplate
    }

    public enum SwipeDirection
    {
        Left,
        Right
    }

    public enum DragAction
    {
        Start,
        Drag,
        Dragging,
        Drop
    }

    public class ItemTappedEventArgs : EventArgs
    {
        public ItemTappedEventArgs(object dataItem) => DataItem = dataItem;

        public object DataItem { get; }
    }

    public class ItemSelectionChangedEventArgs : EventArgs
    {
        public IList<object> AddedItems { get; } = new List<object>();
    }

    public class SwipeStartingEventArgs : EventArgs
    {
        /// <summary>The swiped item (the app's pieces read it under both names).</summary>
        public object DataItem { get; set; }
        public object ItemData { get => DataItem; set => DataItem = value; }
        public SwipeDirection Direction { get; set; }
        /// <summary>Set to true to stop the swipe.</summary>
        public bool Cancel { get; set; }
    }

    public class SwipeEndedEventArgs : EventArgs
    {
        /// <summary>Index of the swiped item in the list.</summary>
        public int Index { get; set; } = -1;
        public SwipeDirection Direction { get; set; }
    }

    public class ItemDraggingEventArgs : EventArgs
    {
        public DragAction Action { get; set; }
        public int OldIndex { get; set; }
        public int NewIndex { get; set; }
        public bool Handled { get; set; }
    }

    /// <summary>The list's items as the list sees them. The list shows every change at once, so
    /// holding updates back between BeginUpdate and EndUpdate changes nothing.</summary>
    public class ListViewDataSource
    {
        public void BeginUpdate()
        {
        }

        public void EndUpdate()
        {
        }
    }

    public class SfListView : CollectionView
    {
        public static new readonly BindableProperty SelectionModeProperty =
            BindableProperty.Create(nameof(SelectionMode), typeof(SelectionMode), typeof(SfListView), SelectionMode.Single,
                propertyChanged: (b, o, n) => ((SfListView)b).ApplySelectionMode());

        public static readonly BindableProperty AutoFitModeProperty =
            BindableProperty.Create(nameof(AutoFitMode), typeof(AutoFitMode), typeof(SfListView), AutoFitMode.None);

        public static readonly BindableProperty TapCommandProperty =
            BindableProperty.Create(nameof(TapCommand), typeof(ICommand), typeof(SfListView), null);

        public static readonly BindableProperty PaddingProperty =
            BindableProperty.Create(nameof(Padding), typeof(Thickness), typeof(SfListView), default(Thickness));

        public static readonly BindableProperty ItemSpacingProperty =
            BindableProperty.Create(nameof(ItemSpacing), typeof(Thickness), typeof(SfListView), default(Thickness));

        public static readonly BindableProperty AllowSwipingProperty =
            BindableProperty.Create(nameof(AllowSwiping), typeof(bool), typeof(SfListView), false);

        public static readonly BindableProperty SwipeOffsetProperty =
            BindableProperty.Create(nameof(SwipeOffset), typeof(double), typeof(SfListView), 0d);

        public static readonly BindableProperty StartSwipeTemplateProperty =
            BindableProperty.Create(nameof(StartSwipeTemplate), typeof(DataTemplate), typeof(SfListView), null);

        public static readonly BindableProperty EndSwipeTemplateProperty =
            BindableProperty.Create(nameof(EndSwipeTemplate), typeof(DataTemplate), typeof(SfListView), null);

        public static readonly BindableProperty CachingStrategyProperty =
            BindableProperty.Create(nameof(CachingStrategy), typeof(CachingStrategy), typeof(SfListView), CachingStrategy.RecycleTemplate);

        public SfListView()
        {
            DataSource = new ListViewDataSource();
            ApplySelectionMode();
        }

        public new SelectionMode SelectionMode
        {
            get => (SelectionMode)GetValue(SelectionModeProperty);
            set => SetValue(SelectionModeProperty, value);
        }

        public AutoFitMode AutoFitMode
        {
            get => (AutoFitMode)GetValue(AutoFitModeProperty);
            set => SetValue(AutoFitModeProperty, value);
        }

        /// <summary>Runs with an ItemTappedEventArgs when an item is tapped (picked).</summary>
        public ICommand TapCommand
        {
            get => (ICommand)GetValue(TapCommandProperty);
            set => SetValue(TapCommandProperty, value);
        }

        public Thickness Padding
        {
            get => (Thickness)GetValue(PaddingProperty);
            set => SetValue(PaddingProperty, value);
        }

        public Thickness ItemSpacing
        {
            get => (Thickness)GetValue(ItemSpacingProperty);
            set => SetValue(ItemSpacingProperty, value);
        }

        public bool AllowSwiping
        {
            get => (bool)GetValue(AllowSwipingProperty);
            set => SetValue(AllowSwipingProperty, value);
        }

        public double SwipeOffset
        {
            get => (double)GetValue(SwipeOffsetProperty);
            set => SetValue(SwipeOffsetProperty, value);
        }

        public DataTemplate StartSwipeTemplate
        {
            get => (DataTemplate)GetValue(StartSwipeTemplateProperty);
            set => SetValue(StartSwipeTemplateProperty, value);
        }

        public DataTemplate EndSwipeTemplate
        {
            get => (DataTemplate)GetValue(EndSwipeTemplateProperty);
            set => SetValue(EndSwipeTemplateProperty, value);
        }

        public CachingStrategy CachingStrategy
        {
            get => (CachingStrategy)GetValue(CachingStrategyProperty);
            set => SetValue(CachingStrategyProperty, value);
        }

        public ListViewDataSource DataSource { get; }

        // No swipe can start without a screen, so these are never raised.
        public event EventHandler<SwipeStartingEventArgs> SwipeStarting { add { } remove { } }

        public event EventHandler<SwipeEndedEventArgs> SwipeEnded { add { } remove { } }

        // No item can be dragged without a screen, so this is never raised.
        public event EventHandler<ItemDraggingEventArgs> ItemDragging { add { } remove { } }

        /// <summary>Closes an open swipe view; none is ever open without a screen.</summary>
        public void ResetSwipeItem(bool animate = true)
        {
        }

        /// <summary>Brings the item into view.</summary>
        public void ScrollTo(object obj, ScrollToPosition position, bool disableAnimation = false)
            => ScrollTo(obj, null, position, !disableAnimation);

        void ApplySelectionMode()
        {
            // The list underneath always accepts a pick, so a tap works in every mode.
            base.SelectionMode = SelectionMode == SelectionMode.Multiple
                ? Microsoft.Maui.Controls.SelectionMode.Multiple
                : Microsoft.Maui.Controls.SelectionMode.Single;
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs args)
        {
            base.OnSelectionChanged(args);
            var tapped = args.CurrentSelection.Except(args.PreviousSelection).LastOrDefault();
            if (tapped == null)
                return;
            var command = TapCommand;
            var tapArgs = new ItemTappedEventArgs(tapped);
            if (command != null && command.CanExecute(tapArgs))
                command.Execute(tapArgs);
            if (SelectionMode == SelectionMode.None)
                SelectedItem = null;
        }
    }
}
