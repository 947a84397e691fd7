// Stand-in for CommunityToolkit.Maui's ExpanderStateChangedEventArgs
// (CommunityToolkit.Maui.Core), which NuGet does not serve here.
using System;

namespace CommunityToolkit.Maui.Core
{
    public class ExpanderStateChangedEventArgs : EventArgs
    {
        public ExpanderStateChangedEventArgs(bool isExpanded) => IsExpanded = isExpanded;

        public bool IsExpanded { get; }
    }
}
