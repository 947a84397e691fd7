// Stand-in for Mopups (Mopups.Services.MopupService and Mopups.Interfaces.IPopupNavigation),
// which NuGet does not serve here. A popup is shown as a modal page of the current window's page
// and kept, in order, in PopupStack; PopAsync closes the top one.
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
                    // A popup closed some other way (the back button pops the modal page) has left.
                    var modals = ModalStackOrNull();
                    if (modals != null)
                        popupStack.RemoveAll(p => !modals.Contains(p));
                    return popupStack.ToList();
                }
            }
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
                    await Navigation.PushModalAsync(page, animate);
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
