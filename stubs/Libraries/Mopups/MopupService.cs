// Stand-in for Mopups (Mopups.Services.MopupService and Mopups.Interfaces.IPopupNavigation),
// which NuGet does not serve here. A popup is an overlay: it is added to the current window (a
// logical child, so it finds the app's resources, dispatcher and window) and kept, in order, in
// PopupStack. The page underneath gets no lifecycle event; the popup gets Appearing when pushed
// and Disappearing when PopAsync closes it (the top one).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Dispatching;
using Mopups.Interfaces;
using Mopups.Pages;

namespace Mopups.Interfaces
{
    public interface IPopupNavigation
    {
        IReadOnlyList<PopupPage> PopupStack { get; }
        Task PushAsync(PopupPage page, bool animate = true);
        Task PopAsync(bool animate = true);
    }
}

namespace Mopups.Services
{
    public class MopupService : IPopupNavigation
    {
        static readonly Lazy<IPopupNavigation> instance = new Lazy<IPopupNavigation>(() => new MopupService());

        public static IPopupNavigation Instance => instance.Value;

        readonly List<PopupPage> popupStack = new List<PopupPage>();
        readonly object gate = new object();

        public IReadOnlyList<PopupPage> PopupStack
        {
            get
            {
                lock (gate)
                {
                    // Popups of a window the app no longer has (an app that was restarted) have left.
                    var window = CurrentWindowOrNull();
                    popupStack.RemoveAll(p => p.Parent != window);
                    return popupStack.ToList();
                }
            }
        }

        static Window CurrentWindowOrNull() => Application.Current?.Windows.FirstOrDefault();

        static Task OnUiThread(Action action)
        {
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher != null && dispatcher.IsDispatchRequired)
                return dispatcher.DispatchAsync(action);
            action();
            return Task.CompletedTask;
        }

        public Task PushAsync(PopupPage page, bool animate = true)
        {
            if (page == null)
                throw new ArgumentNullException(nameof(page));
            return OnUiThread(() =>
            {
                if (PopupStack.Contains(page))
                    throw new InvalidOperationException("This popup is already shown.");
                var window = CurrentWindowOrNull()
                    ?? throw new InvalidOperationException("There is no window to show the popup on.");
                window.AddLogicalChild(page);
                lock (gate)
                    popupStack.Add(page);
                ((IPageController)page).SendAppearing();
            });
        }

        public Task PopAsync(bool animate = true)
        {
            return OnUiThread(() =>
            {
                var page = PopupStack.LastOrDefault()
                    ?? throw new InvalidOperationException("No popup is shown.");
                lock (gate)
                    popupStack.Remove(page);
                ((IPageController)page).SendDisappearing();
                (page.Parent as Window)?.RemoveLogicalChild(page);
            });
        }
    }
}
