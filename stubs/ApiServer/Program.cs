// Stand-in for the CALMEDOR fantasy-league game server (not rebuilt).
// POST /api/{controller}/{action} answers <data>/{controller}/{action}.json verbatim
// (file names matched case-insensitively), else {"Status":true}; every request is
// appended to <data>/requests.log as "POST /api/Controller/Action <body on one line>".
// Usage: dotnet run --project stubs/ApiServer -- <dataFolder> [url]   (default http://127.0.0.1:5055)
namespace ApiServer;

public static class Server
{
    public const string DefaultUrl = "http://127.0.0.1:5055";
    private static readonly object LogLock = new object();

    public static WebApplication Create(string dataFolder, string url = DefaultUrl)
    {
        var root = Path.GetFullPath(dataFolder);
        Directory.CreateDirectory(root);
        var uri = new Uri(string.IsNullOrEmpty(url) ? DefaultUrl : url);
        if (!uri.IsLoopback) throw new ArgumentException("The stand-in listens on 127.0.0.1 only: " + url);
        var builder = WebApplication.CreateSlimBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
        builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
        builder.WebHost.UseUrls($"{uri.Scheme}://127.0.0.1:{uri.Port}");
        var app = builder.Build();
        app.MapPost("/api/{controller}/{action}", async (HttpContext ctx, string controller, string action) =>
        {
            string body;
            using (var reader = new StreamReader(ctx.Request.Body)) body = await reader.ReadToEndAsync();
            var oneLine = body.Replace("\r", " ").Replace("\n", " ");
            lock (LogLock)
                File.AppendAllText(Path.Combine(root, "requests.log"), $"POST /api/{controller}/{action} {oneLine}\n");
            var file = FindFile(root, controller, action + ".json");
            ctx.Response.ContentType = "application/json";
            if (file == null) await ctx.Response.WriteAsync("{\"Status\":true}");
            else await ctx.Response.SendFileAsync(file);
        });
        return app;
    }

    // Case-insensitive lookup of <root>/<dir>/<name>, never leaving root.
    private static string FindFile(string root, string dir, string name)
    {
        var d = Directory.Exists(root) ? Directory.EnumerateDirectories(root)
            .FirstOrDefault(p => string.Equals(Path.GetFileName(p), dir, StringComparison.OrdinalIgnoreCase)) : null;
        return d == null ? null : Directory.EnumerateFiles(d)
            .FirstOrDefault(p => string.Equals(Path.GetFileName(p), name, StringComparison.OrdinalIgnoreCase));
    }

    public static void Main(string[] args)
    {
        if (args.Length < 1) { Console.Error.WriteLine("usage: ApiServer <dataFolder> [url]"); Environment.Exit(2); }
        Create(args[0], args.Length > 1 ? args[1] : DefaultUrl).Run();
    }
}
