/*
 * Builds a fixed sample model with one rostered owner player and sets it as the page's binding
 * context once the XAML has loaded.
 */
using CALMEDOR.Communications;

namespace CALMEDOR.Pages;

public partial class DynastyForSalePage : ContentPage
{
    public DynastyForSalePage()
    {
        DynastyForSaleMobile? model = new()
        {
            RosterOwner = new DynastyForSaleMobile_RosteredPlayer(CALMEDOR.Communications.Position.QB)
            {
                FirstInitialLastNamePositionAndTeam = "Garbage",
                PlayerName = new CALMEDOR.Communications.PlayerName("Dob"),
                Position = CALMEDOR.Communications.Position.RB
            }
        };

        InitializeComponent();
        // Bindings created by InitializeComponent take their values from this model once it
        // becomes the binding context.
        this.BindingContext = model;
    }
}
