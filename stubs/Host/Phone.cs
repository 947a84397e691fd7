// Stand-in for the phone (device) and MAUI's renderer: starts the app headless and carries out the
// commands a person would give (show, go, back, tap, type, pick, answer, wait, sleep, resume).
//
// Threading: the app lives on a dedicated UI thread (UiLoop) that keeps running between commands, so
// timers and background work go on. Run() may be called from any thread (a test thread, Main): it
// marshals the command onto the UI thread, then waits on the caller's thread until the app is idle
// (no UI work for IdleMs and no HTTP request in flight, at most SettleMs) and returns what was
// printed since the previous Run. MAUI state is process-wide: one Phone at a time per process
// (xunit: keep the tests that use it in one collection), Dispose before starting the next one.
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Hosting;
using Microsoft.Maui.Storage;

namespace Host;

public sealed partial class Phone : IDisposable
{
    public static int IdleMs = 200;      // quiet time that counts as "done"
    public static int SettleMs = 20000;  // longest wait after a command

    readonly Tee tee = new();
    readonly TextWriter oldOut = Console.Out;
    readonly List<object> dialogs = new();   // AlertArguments / ActionSheetArguments / PromptArguments, oldest first
    UiLoop ui;
    Page lastTop;
    static Phone current;   // the running phone (MAUI's state is process-wide)

    public IServiceProvider Services { get; private set; }
    public Application App { get; private set; }
    public Window Window { get; private set; }
    public IPreferences Preferences { get; private set; }
    /// <summary>What was printed while starting (navigation, alerts, errors).</summary>
    public string Startup { get; private set; }

    /// <summary>Starts the app. extra runs after the host's registrations (it may replace them); echo copies output to the console.</summary>
    public static Phone Start(Action<MauiAppBuilder> extra = null, bool echo = false)
    {
        var phone = new Phone();
        phone.tee.Echo = echo ? phone.oldOut : null;
        Console.SetOut(phone.tee);
        if (current == null)   // first phone in this process: an exception on a pool thread still ends it, but is printed first
            AppDomain.CurrentDomain.UnhandledException += (_, e) => current?.Error(e.ExceptionObject as Exception);
        current = phone;
        HttpWatch.Init();
        phone.ui = new UiLoop(phone.Error);
        try { phone.ui.Invoke(() => { phone.Boot(extra); return 0; }); }
        catch { phone.ui.Stop(); Console.SetOut(phone.oldOut); throw; }
        phone.Settle();
        while (phone.ui.Invoke(phone.MakeCurrentPage)) phone.Settle();   // a page made now starts its work (Appearing): wait for it too
        phone.ui.Invoke(() => { phone.ReportNavigation(); return 0; });
        phone.Startup = phone.tee.Take();
        return phone;
    }

    void Boot(Action<MauiAppBuilder> extra)
    {
        var handset = new Handset();
        var prefs = new MemoryPreferences();
        DispatcherProvider.SetCurrent(ui);
        handset.Install(prefs, ui);

        var builder = CALMEDOR.MauiProgram.CreateMauiAppBuilder();
        var s = builder.Services;
        s.RemoveAll<IPreferences>(); s.AddSingleton<IPreferences>(prefs);
        s.RemoveAll<IDispatcherProvider>(); s.AddSingleton<IDispatcherProvider>(ui);
        s.RemoveAll<Microsoft.Maui.Networking.IConnectivity>(); s.AddSingleton<Microsoft.Maui.Networking.IConnectivity>(handset);
        s.RemoveAll<Microsoft.Maui.Devices.IDeviceInfo>(); s.AddSingleton<Microsoft.Maui.Devices.IDeviceInfo>(handset);
        s.RemoveAll<IFileSystem>(); s.AddSingleton<IFileSystem>(handset);
        s.AddSingleton(AlertProxy.Interface, AlertProxy.Create(ShowDialog));
        extra?.Invoke(builder);

        Services = builder.Build().Services;
        Preferences = Services.GetService<IPreferences>() ?? prefs;
        handset.Install(Preferences, ui);
        var context = new MauiContext(Services);
        App = (Application)Services.GetRequiredService<IApplication>();
        App.Handler = new StubHandler(context);
        IPlatformApplication.Current = new PlatformApp { Services = Services, Application = App };
        Window = (Window)((IApplication)App).CreateWindow(null);
        Window.Handler = new StubHandler(context);   // first the window, so that its page's handler subscribes the alerts
        App.DescendantAdded += (_, e) => { if (e.Element is Page p) GiveHandler(p); };
        if (Window.Page is Shell shell) shell.Navigated += (_, _) => ui.Enqueue(() => MakeCurrentPage());
        ((IWindow)Window).Created();
        ((IWindow)Window).Activated();
        ((IWindow)Window).Resumed();
        MakeCurrentPage();
    }

    sealed class PlatformApp : IPlatformApplication
    {
        public IServiceProvider Services { get; set; }
        public IApplication Application { get; set; }
    }

    /// <summary>Runs one command line and returns what was printed since the previous Run (including its own output).</summary>
    public string Run(string command)
    {
        command = command?.Trim() ?? "";
        if (command.Length == 0 || command.StartsWith('#')) return tee.Take();
        var (verb, rest) = Split(command);
        try
        {
            if (verb == "wait") Thread.Sleep(int.Parse(rest));
            else ui.Invoke(() => { Execute(verb, rest); return 0; }, SettleMs);
        }
        catch (Exception ex) { Error(ex); }
        Settle();
        try { while (ui.Invoke(MakeCurrentPage, SettleMs)) Settle(); ui.Invoke(() => { ReportNavigation(); return 0; }, SettleMs); }
        catch (Exception ex) { Error(ex); }
        return tee.Take();
    }

    void Settle()
    {
        var deadline = Environment.TickCount64 + SettleMs;
        while (Environment.TickCount64 < deadline)
        {
            Thread.Sleep(10);
            if (ui.Idle && !HttpWatch.Busy && Environment.TickCount64 - ui.LastActivity >= IdleMs) return;
        }
    }

    void Execute(string verb, string rest)
    {
        switch (verb)
        {
            case "show": Show(); break;
            case "go": Watch(Shell.Current.GoToAsync(rest)); break;
            case "back":
                var modals = Window.Page.Navigation.ModalStack;
                Watch(Popups.Count > 0 ? Mopups.Services.MopupService.Instance.PopAsync()
                    : modals.Count > 0 ? Window.Page.Navigation.PopModalAsync() : Shell.Current.GoToAsync(".."));
                break;
            case "tap": Tap(rest); break;
            case "type": Type(rest); break;
            case "pick": Pick(rest); break;
            case "answer": Answer(rest); break;
            case "sleep": ((IWindow)Window).Deactivated(); ((IWindow)Window).Stopped(); break;   // as Android's OnPause, OnStop
            case "resume": ((IWindow)Window).Resumed(); ((IWindow)Window).Activated(); break;    // as Android's OnRestart, OnResume
            default: Say($"unknown command '{verb}' (show, go ROUTE, back, tap TEXT, type FIELD TEXT, pick TEXT, answer TEXT, wait MS, sleep, resume)"); break;
        }
    }

    static (string, string) Split(string line)
    {
        var i = line.IndexOf(' ');
        return i < 0 ? (line.ToLowerInvariant(), "") : (line[..i].ToLowerInvariant(), line[(i + 1)..].Trim());
    }

    void Watch(Task t) => t.ContinueWith(x => Error(x.Exception), TaskContinuationOptions.OnlyOnFaulted);

    void Say(string line) => tee.WriteLine(line);

    void Error(Exception ex)
    {
        while ((ex is AggregateException || ex is System.Reflection.TargetInvocationException) && ex.InnerException != null) ex = ex.InnerException;
        var where = ex.StackTrace?.Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.Length > 0);
        Say($"error: {ex.GetType().Name}: {ex.Message}" + (where != null ? $" ({where})" : ""));
        if (Environment.GetEnvironmentVariable("HOST_TRACE") == "1") Say(ex.ToString());
    }

    void ShowDialog(object args)
    {
        lock (dialogs) dialogs.Add(args);
        Say(DescribeDialog(args));
    }

    static string DescribeDialog(object d) => d switch
    {
        AlertArguments a => $"alert: {a.Title} — {a.Message}" + Buttons(a.Accept, a.Cancel),
        ActionSheetArguments s => $"action sheet: {s.Title}" + Buttons(s.Buttons.Append(s.Destruction).Append(s.Cancel).ToArray()),
        PromptArguments p => $"prompt: {p.Title} — {p.Message} [{p.Placeholder}]" + Buttons(p.Accept, p.Cancel),
        _ => d.ToString(),
    };

    static string Buttons(params string[] b) => string.Concat(b.Where(x => x != null).Select(x => $" [{x}]"));

    /// <summary>The page a person is looking at: the topmost popup (Mopups shows them over everything), else the
    /// topmost modal, else the shell's (or navigation page's) current page.</summary>
    Page Top()
    {
        var page = Window?.Page;
        if (page == null) return null;
        var modal = page.Navigation.ModalStack.LastOrDefault();
        return Popups.LastOrDefault() ?? Inner(modal ?? page);
    }

    /// <summary>The open Mopups popups, bottom first.</summary>
    static IReadOnlyList<Page> Popups => Mopups.Services.MopupService.Instance.PopupStack;

    /// <summary>The page shown under any modals (Shell.CurrentPage would give the modal).</summary>
    static Page Inner(Page p) => p switch
    {
        Shell s => s.CurrentItem?.CurrentItem is ShellSection sec
            ? sec.Stack.LastOrDefault() ?? ((IShellContentController)sec.CurrentItem)?.Page
            : s.CurrentPage,
        NavigationPage n => Inner(n.CurrentPage),
        FlyoutPage f => Inner(f.Detail),
        TabbedPage t => Inner(t.CurrentPage),
        _ => p,
    };

    /// <summary>After a tab or "//" switch Shell makes no page until asked: ask, and give pages their do-nothing handler. True if it made one.</summary>
    bool MakeCurrentPage()
    {
        var made = false;
        if (Window?.Page is Shell shell && shell.CurrentItem?.CurrentItem?.CurrentItem is IShellContentController content && content.Page == null)
        {
            content.GetOrCreateContent();
            made = true;
        }
        if (Window?.Page is Page root)
        {
            GiveHandler(root);
            foreach (var p in root.Navigation.ModalStack.Concat(root.Navigation.NavigationStack).Concat(Popups)) GiveHandler(p);
        }
        GiveHandler(Top());
        return made;
    }

    void GiveHandler(Page p)
    {
        if (p != null && p.Handler == null) p.Handler = new StubHandler(Window?.Handler?.MauiContext ?? App.Handler.MauiContext);
    }

    void ReportNavigation()
    {
        var top = Top();
        if (top == lastTop) return;
        lastTop = top;
        if (top != null) Say($"-> {top.GetType().Name} \"{top.Title}\"");
    }

    public void Dispose()
    {
        if (ui == null) return;
        try { ui.Invoke(() => { ((IWindow)Window)?.Destroying(); return 0; }, 5000); } catch { }
        if (current == this) current = null;
        ui.Stop();
        ui = null;
        Console.SetOut(oldOut);
        Handset.Uninstall();
        Application.Current = null;
        IPlatformApplication.Current = null;
    }
}
