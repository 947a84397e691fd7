/*
 * Code-behind for a Xamarin.Forms page that loads its XAML layout and lets an image button focus a
 * team picker.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DraftRoomAdminModePage : ContentPage
    {
        public DraftRoomAdminModePage()
        {
            try
            {
                InitializeComponent();
            }
            catch { }
        }

        void TeamsForRostersImageButton_Clicked(System.Object sender, System.EventArgs e)
        {
            // Focusing opens the picker's selection list, so the button acts as its trigger.
            TeamsForRostersPicker.Focus();
        }
    }
}
