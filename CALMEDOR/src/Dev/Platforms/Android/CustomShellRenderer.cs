/*
 * Android shell renderer that supplies CustomShellItemRenderer for every shell item, so every tab
 * pops to root when reselected.
 */
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Handlers.Compatibility;
using Microsoft.Maui.Controls.Platform.Compatibility;
using Context = Android.Content.Context;

namespace Dev.Platforms.Android
{
    public class CustomShellRenderer : ShellRenderer
    {
        public CustomShellRenderer(Context context)
            : base(context)
        {
        }

        protected override IShellItemRenderer CreateShellItemRenderer(ShellItem shellItem)
        {
            // The renderer is built from this shell context only; the shellItem argument is not
            // passed on.
            return new CustomShellItemRenderer(this);
        }
    }
}
