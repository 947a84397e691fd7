/*
 * Frame subclass for an opponent draft-pick item; the constructor does nothing except call
 * InitializeComponent.
 */
using Xamarin.Forms;
using CALMEDOR.ViewModels;
using CALMEDOR.Shared.Models;

namespace CALMEDOR.Views
{
    public partial class TradeCreationOtherTeamDraftPickItemTemplate : Frame
    {
        public TradeCreationOtherTeamDraftPickItemTemplate()
        {
            InitializeComponent();
        }
    }
}
