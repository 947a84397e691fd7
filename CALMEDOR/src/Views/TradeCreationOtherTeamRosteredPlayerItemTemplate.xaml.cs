/*
 * Frame subclass for an opponent rostered-player item; the constructor does nothing except call
 * InitializeComponent to build its content.
 */
using Xamarin.Forms;
using CALMEDOR.ViewModels;
using CALMEDOR.Shared.Models;

namespace CALMEDOR.Views
{
    public partial class TradeCreationOtherTeamRosteredPlayerItemTemplate : Frame
    {
        public TradeCreationOtherTeamRosteredPlayerItemTemplate()
        {
            InitializeComponent();
        }
    }
}
