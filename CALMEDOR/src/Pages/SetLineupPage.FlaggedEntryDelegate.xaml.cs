/*
 * Adds a shared delegate that tags any label with a true flag.
 */
using CALMEDOR.Services;

namespace CALMEDOR.Pages;

public partial class SetLineupPage : ContentPage
{
    /// <summary>
    /// Example: "Bench" becomes ("Bench", true); null passes through unchanged.
    /// </summary>
    static readonly Func<string, (string, bool)> ToFlaggedEntry = label => (label, true);
}
