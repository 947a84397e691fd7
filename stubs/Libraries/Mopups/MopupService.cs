// Stand-in for Mopups (Mopups.Services.MopupService and Mopups.Interfaces.IPopupNavigation),
// which NuGet does not serve here. A popup is shown as a modal page of the current window's page
// and kept, in order, in PopupStack; PopAsync closes the top one. Mopups lays a popup over the
// page, so the page under it neither disappears nor appears again, as a modal page would make it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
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
                    // A popup closed some other way (the back button pops the modal page) has left.
                    var modals = ModalStackOrNull();
                    if (modals != null)
                        popupStack.RemoveAll(p => !modals.Contains(p));
                    return popupStack.ToList();
                }
            }
        }

        static readonly FieldInfo hasAppeared = typeof(Page).GetField("_hasAppeared", BindingFlags.NonPublic | BindingFlags.Instance);

        /// <summary>The shown page under a new popup: the top modal page or the window's page, and a shell's current page.</summary>
        static List<Page> PagesUnderPopup()
        {
            var root = Application.Current?.Windows.FirstOrDefault()?.Page;
            var top = root?.Navigation.ModalStack.LastOrDefault() ?? root;
            var pages = new List<Page>();
            if (top != null && hasAppeared != null && (bool)hasAppeared.GetValue(top))
                pages.Add(top);
            if (top is Shell shell && shell.CurrentPage != null && hasAppeared != null && (bool)hasAppeared.GetValue(shell.CurrentPage))
                pages.Add(shell.CurrentPage);
            return pages;
        }

        static IReadOnlyList<Page> ModalStackOrNull() =>
            Application.Current?.Windows.FirstOrDefault()?.Page?.Navigation.ModalStack;

        static INavigation Navigation
        {
            get
            {
                var page = Application.Current?.Windows.FirstOrDefault()?.Page;
                if (page == null)
                    throw new InvalidOperationException("There is no window page to show the popup on.");
                return page.Navigation;
            }
        }

        static Task OnUiThread(Func<Task> action)
        {
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher != null && dispatcher.IsDispatchRequired)
                return dispatcher.DispatchAsync(action);
            return action();
        }

        public Task PushAsync(PopupPage page, bool animate = true)
        {
            if (page == null)
                throw new ArgumentNullException(nameof(page));
            return OnUiThread(async () =>
            {
                if (PopupStack.Contains(page))
                    throw new InvalidOperationException("This popup is already shown.");
                lock (gate)
                    popupStack.Add(page);
                try
                {
                    // The pages under the popup count as not shown while it is pushed (so they are
                    // sent no Disappearing), then as shown again (so its closing sends no Appearing).
                    var under = PagesUnderPopup();
                    foreach (var p in under)
                        hasAppeared?.SetValue(p, false);
                    try
                    {
                        await Navigation.PushModalAsync(page, animate);
                    }
                    finally
                    {
                        foreach (var p in under)
                            hasAppeared?.SetValue(p, true);
                    }
                }
                catch
                {
                    lock (gate)
                        popupStack.Remove(page);
                    throw;
                }
            });
        }

        public Task PopAsync(bool animate = true)
        {
            return OnUiThread(async () =>
            {
                var page = PopupStack.LastOrDefault();
                if (page == null)
                    throw new InvalidOperationException("No popup is shown.");
                var navigation = Navigation;
                if (navigation.ModalStack.LastOrDefault() != page)
                    throw new InvalidOperationException("The top popup is covered by another modal page.");
                lock (gate)
                    popupStack.Remove(page);
                await navigation.PopModalAsync(animate);
            });
        }
    }
}
