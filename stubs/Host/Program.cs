// Stand-in for the phone (device) and MAUI's renderer: the console entry point.
// dotnet run --project stubs/Host -- [script]   (commands from the script file, else from standard input;
// HOST_TRACE=1 prints whole stack traces of errors)
namespace Host;

public static class Program
{
    public static int Main(string[] args)
    {
        var input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        var echoCommands = args.Length > 0 || Console.IsInputRedirected;
        Phone phone;
        try { phone = Phone.Start(echo: true); }
        catch (Exception ex) { Console.Error.WriteLine("the app did not start: " + ex); return 1; }
        Console.WriteLine("phone ready: show, go ROUTE, back, tap TEXT, type FIELD TEXT, pick TEXT, answer TEXT, wait MS, sleep, resume, quit");
        phone.Run("show");
        string line;
        while ((line = input.ReadLine()) != null)
        {
            if (line.Trim() is "quit" or "exit") break;
            if (echoCommands && line.Trim().Length > 0) Console.WriteLine("> " + line.Trim());
            phone.Run(line);
        }
        phone.Dispose();
        return 0;
    }
}
