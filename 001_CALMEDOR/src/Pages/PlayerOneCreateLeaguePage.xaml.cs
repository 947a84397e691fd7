using Syncfusion.Maui.Inputs;

namespace CALMEDOR.Pages;

public partial class PlayerOneCreateLeaguePage : ContentPage
{
    /// <summary>
    /// Code-behind only builds the XAML UI; no page logic here.
    /// </summary>
    public PlayerOneCreateLeaguePage()
    {
        InitializeComponent();
    }
}
