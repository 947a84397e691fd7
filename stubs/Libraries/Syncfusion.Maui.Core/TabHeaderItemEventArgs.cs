// Stand-in for Syncfusion.Maui.Core's TabHeaderItemEventArgs (Syncfusion.Maui.Core.Carousel),
// which NuGet does not serve here: the tapped tab header item.
using System;

namespace Syncfusion.Maui.Core.Carousel
{
    public class TabHeaderItemEventArgs : EventArgs
    {
        public object Item { get; set; }
    }
}
