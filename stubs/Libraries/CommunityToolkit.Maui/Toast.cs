// Stand-in for CommunityToolkit.Maui's Toast (CommunityToolkit.Maui.Alerts.Toast and
// CommunityToolkit.Maui.Core.ToastDuration), which NuGet does not serve here.
// With no screen, showing a toast writes one line "toast: <text>" to standard output.
using System;
using System.Threading;
using System.Threading.Tasks;
using CommunityToolkit.Maui.Core;

namespace CommunityToolkit.Maui.Core
{
    public enum ToastDuration
    {
        Short,
        Long
    }
}

namespace CommunityToolkit.Maui.Alerts
{
    public class Toast
    {
        readonly string text;

        Toast(string text) => this.text = text;

        /// <summary>Makes a toast; with no screen its duration and text size change nothing.</summary>
        public static Toast Make(string message, ToastDuration duration = ToastDuration.Short, double textSize = 14)
        {
            ArgumentNullException.ThrowIfNull(message);
            return new Toast(message);
        }

        public Task Show(CancellationToken token = default)
        {
            token.ThrowIfCancellationRequested();
            // One line per toast, whatever line breaks the text has.
            Console.Out.WriteLine("toast: " + text.ReplaceLineEndings(" "));
            Console.Out.Flush();
            return Task.CompletedTask;
        }
    }
}
