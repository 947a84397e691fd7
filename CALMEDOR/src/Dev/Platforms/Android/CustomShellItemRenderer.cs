/*
 * Android shell item renderer that, when the user taps the tab that is already selected, first
 * runs the default handling and then pops that tab's navigation stack back to its root page on the
 * main thread.
 */
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Handlers.Compatibility;
using Microsoft.Maui.Controls.Platform.Compatibility;
using Microsoft.Maui.Platform;
using System;

namespace Dev.Platforms.Android
{
    public class CustomShellItemRenderer : ShellItemRenderer
    {
        public CustomShellItemRenderer(IShellContext shellContext) : base(shellContext)
        {
        }

        protected override void OnTabReselected(ShellSection shellSection)
        {
            base.OnTabReselected(shellSection);
            try
            {
                MainThread.InvokeOnMainThreadAsync(async () =>
                {
                    await shellSection?.Navigation.PopToRootAsync();
                });
            }
            catch (Exception ex)
            {

            }
        }
    }
}
