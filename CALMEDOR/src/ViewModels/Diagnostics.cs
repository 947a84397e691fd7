namespace CALMEDOR.ViewModels;

/// <summary>
/// Writes a caught exception to the console (the deposit limit popup logs with it).
/// </summary>
public static class Diagnostics
{
    public static void Dump(Exception ex) => Console.WriteLine(ex);
}
