// Stand-in for Syncfusion.Maui.Inputs' event argument types, which NuGet does not serve here.
// The app's handlers take them; no Syncfusion input control exists to raise them.
using System;

namespace Syncfusion.Maui.Inputs
{
    public class SelectionChangedEventArgs : EventArgs
    {
    }

    public class ItemChangingEventArgs : EventArgs
    {
    }
}
