/*
 * Code-behind for a Xamarin.Forms page that builds its layout from XAML and lets an image button
 * hand focus to the teams picker declared there.
 */
using CALMEDOR.Models;
using CALMEDOR.Shared.Models;
using CALMEDOR.ViewModels;
using Syncfusion.ListView.XForms;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DraftRoomPage : ContentPage
    {
        public DraftRoomPage()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception)
            {
            }
        }

        private void TeamsForRostersImageButton_Clicked(object sender, EventArgs e)
        {
            // Focusing the picker lets a tap on the image button act like a tap on the picker
            // itself.
            TeamsForRostersPicker.Focus();
        }
    }
}
