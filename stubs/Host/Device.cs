// Stand-in for the phone (device) and MAUI's renderer: the device side that MAUI expects from a
// platform — the main-thread loop, dispatcher and timers, do-nothing handlers, the alert
// subscription, and in-memory Preferences/Connectivity/DeviceInfo/FileSystem/AppInfo/Vibration/Geolocation.
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Text;
using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Devices.Sensors;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Networking;
using Microsoft.Maui.Storage;

namespace Host;

/// <summary>The phone's main thread: one dedicated thread running a queue, with a SynchronizationContext over it.</summary>
sealed class UiLoop : SynchronizationContext, IDispatcher, IDispatcherProvider
{
    readonly BlockingCollection<(Action run, bool counts)> queue = new();
    readonly Thread thread;
    readonly Action<Exception> onError;
    public volatile bool Busy;
    public long LastActivity = Environment.TickCount64;   // last time real work (not a timer tick) ran

    public UiLoop(Action<Exception> onError)
    {
        this.onError = onError;
        thread = new Thread(Loop) { IsBackground = true, Name = "UI" };
        thread.Start();
    }

    public bool OnUiThread => Thread.CurrentThread == thread;
    public bool Idle => !Busy && queue.Count == 0;

    /// <summary>
    /// Here an exception thrown by queued work goes to onError and the loop keeps taking items,
    /// unlike a device's main thread, where an unhandled exception ends the app.
    /// </summary>
    void Loop()
    {
        SetSynchronizationContext(this);
        foreach (var (run, counts) in queue.GetConsumingEnumerable())
        {
            Busy = true;
            try { run(); }
            catch (Exception ex) { onError(ex); }
            finally
            {
                if (counts) LastActivity = Environment.TickCount64;
                Busy = false;
            }
        }
    }

    public void Enqueue(Action a, bool counts = true)
    {
        if (counts) LastActivity = Environment.TickCount64;
        try { queue.Add((a, counts)); } catch (InvalidOperationException) { /* stopped */ }
    }

    /// <summary>Runs f on the UI thread and waits for it (exceptions come back to the caller).</summary>
    public T Invoke<T>(Func<T> f, int timeoutMs = Timeout.Infinite)
    {
        if (OnUiThread) return f();
        var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
        Enqueue(() => { try { done.SetResult(f()); } catch (Exception ex) { done.SetException(ex); } });
        if (!done.Task.Wait(timeoutMs)) throw new TimeoutException($"the UI thread has been busy for {timeoutMs} ms (blocked?)");
        return done.Task.GetAwaiter().GetResult();
    }

    public void Stop() { queue.CompleteAdding(); thread.Join(2000); }

    // SynchronizationContext
    public override void Post(SendOrPostCallback d, object state) => Enqueue(() => d(state));
    public override void Send(SendOrPostCallback d, object state) => Invoke(() => { d(state); return 0; });
    public override SynchronizationContext CreateCopy() => this;

    // IDispatcher / IDispatcherProvider (the same dispatcher for every thread, as objects are made on the UI thread)
    public IDispatcher GetForCurrentThread() => this;
    public bool IsDispatchRequired => !OnUiThread;
    public bool Dispatch(Action action) { Enqueue(action); return true; }
    public bool DispatchDelayed(TimeSpan delay, Action action)
    {
        Timer t = null;
        t = new Timer(_ => { t.Dispose(); Enqueue(action); }, null, delay, Timeout.InfiniteTimeSpan);
        return true;
    }
    public IDispatcherTimer CreateTimer() => new UiTimer(this);

    sealed class UiTimer : IDispatcherTimer
    {
        readonly UiLoop loop;
        Timer timer;
        public UiTimer(UiLoop loop) => this.loop = loop;
        public TimeSpan Interval { get; set; }
        public bool IsRepeating { get; set; } = true;
        public bool IsRunning { get; private set; }
        public event EventHandler Tick;
        public void Start()
        {
            if (IsRunning) return;
            IsRunning = true;
            var period = Interval <= TimeSpan.Zero ? TimeSpan.FromMilliseconds(1) : Interval;
            timer = new Timer(_ => loop.Enqueue(() =>
            {
                if (!IsRunning) return;
                if (!IsRepeating) Stop();
                Tick?.Invoke(this, EventArgs.Empty);
            }, counts: false), null, period, IsRepeating ? period : Timeout.InfiniteTimeSpan);
        }
        public void Stop() { IsRunning = false; timer?.Dispose(); timer = null; }
    }
}

/// <summary>The renderer's part of a window, page or application: does nothing but hold the MauiContext.</summary>
sealed class StubHandler : IViewHandler
{
    public StubHandler(IMauiContext context) => MauiContext = context;
    public IMauiContext MauiContext { get; private set; }
    public IElement VirtualView { get; private set; }
    IView IViewHandler.VirtualView => VirtualView as IView;
    public object PlatformView { get; } = new object();
    public object ContainerView => null;
    public bool HasContainer { get; set; }
    public void SetMauiContext(IMauiContext context) => MauiContext = context;
    public void SetVirtualView(IElement view) => VirtualView = view;
    /// <summary>
    /// Property changes are dropped here. A real MAUI handler maps each changed property onto its
    /// native view.
    /// </summary>
    public void UpdateValue(string property) { }
    public void Invoke(string command, object args = null) { }
    public void DisconnectHandler() { }
    /// <summary>
    /// Every view measures as zero size and arranging does nothing, so layout produces no real
    /// sizes or positions here, unlike platform handlers, which measure the native control.
    /// </summary>
    public Size GetDesiredSize(double w, double h) => Size.Zero;
    public void PlatformArrange(Rect frame) { }
}

/// <summary>Implements MAUI's internal IAlertManagerSubscription: alerts, action sheets and prompts reach the phone here.</summary>
public class AlertProxy : DispatchProxy
{
    internal Action<object> Show;
    public static Type Interface => typeof(Microsoft.Maui.Controls.Page).Assembly
        .GetType("Microsoft.Maui.Controls.Platform.IAlertManagerSubscription", true);
    internal static object Create(Action<object> show)
    {
        var proxy = DispatchProxy.Create(Interface, typeof(AlertProxy));
        ((AlertProxy)proxy).Show = show;
        return proxy;
    }
    protected override object Invoke(MethodInfo method, object[] args)
    {
        if (method.Name is "OnAlertRequested" or "OnActionSheetRequested" or "OnPromptRequested") Show(args[1]);
        return null;
    }
}

/// <summary>Counts HttpClient requests in flight (via System.Net.Http's DiagnosticListener) so "idle" waits for the server.</summary>
sealed class HttpWatch : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
{
    static readonly ConcurrentDictionary<Activity, long> inFlight = new();
    static IDisposable subscription;
    public static void Init() => subscription ??= DiagnosticListener.AllListeners.Subscribe(new HttpWatch());
    /// <summary>True while a request started less than 5 s ago has not answered (long polls are not waited for).</summary>
    public static bool Busy => inFlight.Values.Any(t => Environment.TickCount64 - t < 5000);
    public void OnNext(DiagnosticListener l)
    {
        if (l.Name == "HttpHandlerDiagnosticListener") l.Subscribe(this, (name, a, b) => true);
    }
    public void OnNext(KeyValuePair<string, object> e)
    {
        if (Activity.Current is not Activity a) return;
        if (e.Key == "System.Net.Http.HttpRequestOut.Start") inFlight[a] = Environment.TickCount64;
        else if (e.Key == "System.Net.Http.HttpRequestOut.Stop") inFlight.TryRemove(a, out _);
    }
    public void OnCompleted() { }
    public void OnError(Exception error) { }
}

/// <summary>Console.Out while a phone runs: keeps what is printed (for Run's result) and echoes it if asked.</summary>
sealed class Tee : TextWriter
{
    readonly StringBuilder text = new();
    public TextWriter Echo;
    public override Encoding Encoding => Encoding.UTF8;
    public override void Write(char value) { lock (text) { text.Append(value); Echo?.Write(value); } }
    public override void Write(string value) { lock (text) { text.Append(value); Echo?.Write(value); } }
    public override void Flush() => Echo?.Flush();
    public string Take() { lock (text) { var s = text.ToString(); text.Clear(); return s; } }
}

/// <summary>
/// Values live only in this object's memory and are lost when the process ends, unlike MAUI's
/// Preferences, which persist in the platform's storage across launches.
/// </summary>
sealed class MemoryPreferences : IPreferences
{
    readonly ConcurrentDictionary<string, object> values = new();
    static string K(string key, string shared) => (shared ?? "") + "\u0001" + key;
    public bool ContainsKey(string key, string sharedName = null) => values.ContainsKey(K(key, sharedName));
    public void Remove(string key, string sharedName = null) => values.TryRemove(K(key, sharedName), out _);
    public void Clear(string sharedName = null)
    {
        foreach (var k in values.Keys.Where(k => k.StartsWith((sharedName ?? "") + "\u0001"))) values.TryRemove(k, out _);
    }
    public void Set<T>(string key, T value, string sharedName = null)
    {
        if (value is null) Remove(key, sharedName); else values[K(key, sharedName)] = value;
    }
    public T Get<T>(string key, T defaultValue, string sharedName = null) =>
        !values.TryGetValue(K(key, sharedName), out var v) ? defaultValue
        : v is T t ? t : (T)Convert.ChangeType(v, typeof(T), CultureInfo.InvariantCulture);
}

/// <summary>The handset: always online, an Android phone, files in a temp folder, vibration does nothing, always at one place, one photo in its gallery.</summary>
sealed class Handset : IConnectivity, IDeviceInfo, IFileSystem, IAppInfo, IVibration, IGeolocation, IMediaPicker
{
    public static readonly string DataDir = Path.Combine(Path.GetTempPath(), "calmedor-host", Environment.ProcessId.ToString());
    // IConnectivity
    public IEnumerable<ConnectionProfile> ConnectionProfiles => new[] { ConnectionProfile.WiFi };
    public NetworkAccess NetworkAccess => NetworkAccess.Internet;
    /// <summary>
    /// Subscribers are dropped and NetworkAccess is fixed, so the app never sees the network drop
    /// or come back, as it would on a phone.
    /// </summary>
    public event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged { add { } remove { } }
    // IDeviceInfo
    public string Model => "Host";
    public string Manufacturer => "CALMEDOR host";
    public string Name => "CALMEDOR";
    public string VersionString => "1.0";
    public Version Version => new(1, 0);
    public DevicePlatform Platform => DevicePlatform.Android;
    public DeviceIdiom Idiom => DeviceIdiom.Phone;
    public DeviceType DeviceType => DeviceType.Virtual;
    // IFileSystem
    public string CacheDirectory => Directory.CreateDirectory(Path.Combine(DataDir, "cache")).FullName;
    public string AppDataDirectory => Directory.CreateDirectory(Path.Combine(DataDir, "data")).FullName;
    public Task<Stream> OpenAppPackageFileAsync(string filename)
    {
        // Matches on file name alone anywhere under the base folder, so any folder part of
        // filename is ignored and the first same-named file found wins. MAUI opens the exact path
        // inside the app package.
        var found = Directory.EnumerateFiles(AppContext.BaseDirectory, Path.GetFileName(filename), SearchOption.AllDirectories).FirstOrDefault();
        return found != null ? Task.FromResult<Stream>(File.OpenRead(found)) : Task.FromException<Stream>(new FileNotFoundException(filename));
    }
    public Task<bool> AppPackageFileExistsAsync(string filename) =>
        Task.FromResult(Directory.EnumerateFiles(AppContext.BaseDirectory, Path.GetFileName(filename), SearchOption.AllDirectories).Any());
    // IAppInfo
    public string PackageName => "com.calmedor.app";
    public string BuildString => "1";
    /// <summary>
    /// Does nothing, where MAUI opens the app's page in the system settings.
    /// </summary>
    public void ShowSettingsUI() { }
    /// <summary>
    /// Theme and layout direction are fixed here instead of following the phone's settings.
    /// </summary>
    public AppTheme RequestedTheme => AppTheme.Light;
    public AppPackagingModel PackagingModel => AppPackagingModel.Unpackaged;
    public LayoutDirection RequestedLayoutDirection => LayoutDirection.LeftToRight;
    // IVibration
    public bool IsSupported => true;
    public void Vibrate() { }
    public void Vibrate(TimeSpan duration) { }
    public void Cancel() { }
    // IGeolocation (a fixed place: Columbus, Ohio)
    static readonly Location Here = new(39.9612, -82.9988);
    public Task<Location> GetLastKnownLocationAsync() => Task.FromResult(Here);
    public Task<Location> GetLocationAsync(GeolocationRequest request, CancellationToken cancelToken) => Task.FromResult(Here);
    public bool IsListeningForeground => false;
    public bool IsEnabled => true;
    public event EventHandler<GeolocationLocationChangedEventArgs> LocationChanged { add { } remove { } }
    public event EventHandler<GeolocationListeningFailedEventArgs> ListeningFailed { add { } remove { } }
    /// <summary>
    /// Listening never starts (false) and LocationChanged drops its subscribers, so no location
    /// updates ever arrive.
    /// </summary>
    public Task<bool> StartListeningForegroundAsync(GeolocationListeningRequest request) => Task.FromResult(false);
    public void StopListeningForeground() { }
    // IMediaPicker (the gallery holds one photo, photo.png; the camera and videos are not there)
    public bool IsCaptureSupported => false;
    /// <summary>
    /// Returns a fixed embedded image at once, without showing a picker, and rewrites the same
    /// cache file on every call. The real picker waits for the user and gives null if they cancel.
    /// </summary>
    public Task<FileResult> PickPhotoAsync(MediaPickerOptions options = null)
    {
        var file = Path.Combine(CacheDirectory, "photo.png");
        File.WriteAllBytes(file, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg=="));
        return Task.FromResult(ReadableFile(file));
    }
    /// <summary>
    /// A FileResult that opens: MAUI's portable FileResult.OpenReadAsync throws (its internal
    /// PlatformOpenReadAsync is the platforms' work), so a subclass made here overrides it with
    /// File.OpenRead, the way DispatchProxy reaches internals (IgnoresAccessChecksTo).
    /// </summary>
    static FileResult ReadableFile(string path) => (FileResult)Activator.CreateInstance(readableFileType.Value, path);
    static readonly Lazy<Type> readableFileType = new(() =>
    {
        var ab = System.Reflection.Emit.AssemblyBuilder.DefineDynamicAssembly(new AssemblyName("HostFiles"), System.Reflection.Emit.AssemblyBuilderAccess.Run);
        var mb = ab.DefineDynamicModule("HostFiles");
        var attr = mb.DefineType("System.Runtime.CompilerServices.IgnoresAccessChecksToAttribute", TypeAttributes.Public | TypeAttributes.Class, typeof(Attribute));
        var il = attr.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, new[] { typeof(string) }).GetILGenerator();
        il.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
        il.Emit(System.Reflection.Emit.OpCodes.Call, typeof(Attribute).GetConstructor(BindingFlags.NonPublic | BindingFlags.Instance, Type.EmptyTypes));
        il.Emit(System.Reflection.Emit.OpCodes.Ret);
        var attrType = attr.CreateType();
        ab.SetCustomAttribute(new System.Reflection.Emit.CustomAttributeBuilder(attrType.GetConstructor(new[] { typeof(string) }), new object[] { typeof(FileBase).Assembly.GetName().Name }));
        var tb = mb.DefineType("HostFileResult", TypeAttributes.Public | TypeAttributes.Class, typeof(FileResult));
        il = tb.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, new[] { typeof(string) }).GetILGenerator();
        il.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
        il.Emit(System.Reflection.Emit.OpCodes.Ldarg_1);
        il.Emit(System.Reflection.Emit.OpCodes.Call, typeof(FileResult).GetConstructor(new[] { typeof(string) }));
        il.Emit(System.Reflection.Emit.OpCodes.Ret);
        var open = tb.DefineMethod("PlatformOpenReadAsync", MethodAttributes.Assembly | MethodAttributes.Virtual | MethodAttributes.HideBySig, typeof(Task<Stream>), Type.EmptyTypes);
        il = open.GetILGenerator();
        il.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
        il.Emit(System.Reflection.Emit.OpCodes.Call, typeof(FileBase).GetProperty(nameof(FileBase.FullPath)).GetGetMethod());
        il.Emit(System.Reflection.Emit.OpCodes.Call, typeof(File).GetMethod(nameof(File.OpenRead), new[] { typeof(string) }));
        il.Emit(System.Reflection.Emit.OpCodes.Call, typeof(Task).GetMethod(nameof(Task.FromResult)).MakeGenericMethod(typeof(Stream)));
        il.Emit(System.Reflection.Emit.OpCodes.Ret);
        tb.DefineMethodOverride(open, typeof(FileBase).GetMethod("PlatformOpenReadAsync", BindingFlags.NonPublic | BindingFlags.Instance));
        return tb.CreateType();
    });
    /// <summary>
    /// Always gives exactly one photo, where the real multi-pick returns whatever the user selects.
    /// </summary>
    public async Task<List<FileResult>> PickPhotosAsync(MediaPickerOptions options = null) => new() { await PickPhotoAsync(options) };
    /// <summary>
    /// These always give null, which the real picker returns only when the user cancels.
    /// </summary>
    public Task<FileResult> PickVideoAsync(MediaPickerOptions options = null) => Task.FromResult<FileResult>(null);
    public Task<List<FileResult>> PickVideosAsync(MediaPickerOptions options = null) => Task.FromResult(new List<FileResult>());
    public Task<FileResult> CapturePhotoAsync(MediaPickerOptions options = null) => Task.FromResult<FileResult>(null);
    public Task<FileResult> CaptureVideoAsync(MediaPickerOptions options = null) => Task.FromResult<FileResult>(null);

    /// <summary>Puts the handset behind MAUI's static entry points (Connectivity.Current, Preferences.Default, ...).</summary>
    public void Install(IPreferences preferences, UiLoop ui)
    {
        // these setters are internal in MAUI (the platforms call them), hence reflection
        Call(typeof(Connectivity), "SetCurrent", this);
        Call(typeof(DeviceInfo), "SetCurrent", this);
        Call(typeof(FileSystem), "SetCurrent", this);
        Call(typeof(AppInfo), "SetCurrent", this);
        Call(typeof(Vibration), "SetDefault", this);
        Call(typeof(Geolocation), "SetDefault", this);
        Call(typeof(MediaPicker), "SetDefault", this);
        Call(typeof(Preferences), "SetDefault", preferences);
        Call(typeof(MainThread), "SetCustomImplementation", (Func<bool>)(() => ui.OnUiThread), (Action<Action>)(a => ui.Enqueue(a)));
    }

    /// <summary>A timer the closed app left running may still ask for the main thread: its call goes nowhere.</summary>
    public static void Uninstall() => Call(typeof(MainThread), "SetCustomImplementation", (Func<bool>)(() => false), (Action<Action>)(_ => { }));

    static void Call(Type t, string method, params object[] args) =>
        t.GetMethod(method, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(null, args);
}
