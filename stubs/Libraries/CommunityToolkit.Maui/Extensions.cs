// Stand-in for CommunityToolkit.Maui helpers, which NuGet does not serve here:
// CommunityToolkit.Maui.Core.Extensions.ToObservableCollection and
// CommunityToolkit.Maui.Core.Platform.KeyboardExtensions.HideKeyboardAsync.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;

namespace CommunityToolkit.Maui.Core.Extensions
{
    public static class ObservableCollectionExtensions
    {
        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> source)
        {
            ArgumentNullException.ThrowIfNull(source);
            return new ObservableCollection<T>(source);
        }
    }
}

namespace CommunityToolkit.Maui.Core.Platform
{
    public static class KeyboardExtensions
    {
        /// <summary>Hides the soft keyboard of the view; with no phone keyboard, the view loses focus.</summary>
        public static Task<bool> HideKeyboardAsync(this InputView targetView, CancellationToken token)
        {
            ArgumentNullException.ThrowIfNull(targetView);
            token.ThrowIfCancellationRequested();
            if (!targetView.IsFocused)
                return Task.FromResult(false);
            targetView.Unfocus();
            return Task.FromResult(true);
        }
    }
}
