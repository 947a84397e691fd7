/*
 * View models for a future draft picks board: one FutureDraftPicksSeasonVM per NFL season, each
 * holding a flat list of FutureDraftPicksCell. A season's CurrentlyViewing flag drives its
 * navigation button. Setting it raises change notifications for itself and for the two properties
 * computed from it, so bound views refresh the style and the underline together. Each cell's
 * integer CellType selects both its frame style and which of four role flags is true. Style
 * getters read Application.Current.Resources on every access, so they require a running MAUI app.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace CALMEDOR.Communications
{
    public class FutureDraftPicksSeasonVM : INotifyPropertyChanged
    {
        // primary data
        public int NFLSeason { get; set; }
        public int DraftRounds { get; set; }
        public bool DraftOrderSet { get; set; }
        /// <summary>
        /// Not created by this class, so it stays null until assigned.
        /// </summary>
        public List<FutureDraftPicksCell> PickCells { get; set; }

        // useful display properties
        private bool currentlyViewing = false;

        // properties
        public bool CurrentlyViewing
        {
            get
            {
                return this.currentlyViewing;
            }

            set
            {
                // Notifications fire only on an actual change, so setting the same value again
                // raises nothing. NavButtonStyle and NavUnderlineVisible are notified here because
                // they have no setters of their own.
                if (value != this.currentlyViewing)
                {
                    this.currentlyViewing = value;
                    this.NotifyPropertyChanged("CurrentlyViewing");
                    this.NotifyPropertyChanged("NavButtonStyle");
                    this.NotifyPropertyChanged("NavUnderlineVisible");
                }
            }
        }

        /// <summary>
        /// Picks LeagueMenuActive for the season being viewed and LeagueMenuInactive otherwise. The
        /// hard cast throws if the resource is not a Style.
        /// </summary>
        public Microsoft.Maui.Controls.Style NavButtonStyle
        {
            get
            {
                if (this.CurrentlyViewing)
                    return (Microsoft.Maui.Controls.Style)Microsoft.Maui.Controls.Application.Current.Resources["LeagueMenuActive"];
                else
                    return (Microsoft.Maui.Controls.Style)Microsoft.Maui.Controls.Application.Current.Resources["LeagueMenuInactive"];
            }
        }

        public bool NavUnderlineVisible
        {
            get
            {
                return this.CurrentlyViewing;
            }
        }

        // To notify the View when the properties above have changed due to a change in view mode - implements INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// An explicit name, as passed by CurrentlyViewing's setter, overrides CallerMemberName.
        /// The null check skips raising the event when nothing has subscribed.
        /// </summary>
        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

    }

    /// <summary>
    /// One cell of the draft board grid. CellType decides both its style and its role.
    /// </summary>
    public class FutureDraftPicksCell
    {
        public int CellType { get; set; }
        public Microsoft.Maui.Controls.Style CellStyle 
        { 
            get
            {
                Microsoft.Maui.Controls.Style sty;

                // CellType 1 to 4 map to the Pending, RB, WR and TE frames, and any other value,
                // including 0, falls to the QB frame. For example, CellType 3 gives
                // DraftBoardWRFrame and makes TeamRowHeaderCell true. The "as" cast returns null
                // instead of throwing when the resource is not a Style.
                switch (this.CellType)
                {
                    case 1:
                        sty = Microsoft.Maui.Controls.Application.Current.Resources["DraftBoardPendingFrame"] as Microsoft.Maui.Controls.Style;
                        break;
                    case 2:
                        sty = Microsoft.Maui.Controls.Application.Current.Resources["DraftBoardRBFrame"] as Microsoft.Maui.Controls.Style;
                        break;
                    case 3:
                        sty = Microsoft.Maui.Controls.Application.Current.Resources["DraftBoardWRFrame"] as Microsoft.Maui.Controls.Style;
                        break;
                    case 4:
                        sty = Microsoft.Maui.Controls.Application.Current.Resources["DraftBoardTEFrame"] as Microsoft.Maui.Controls.Style;
                        break;
                    default:
                        sty = Microsoft.Maui.Controls.Application.Current.Resources["DraftBoardQBFrame"] as Microsoft.Maui.Controls.Style;
                        break;

                }

                return sty;
            }
        
        }
        public string RoundLabel { get; set; }
        public string TeamName { get; set; }
        public List<DraftPickInfo> PickDetail { get; set; }

        public string DraftOrderStatusLabel { get; set; }

        /// <summary>
        /// For CellType 1 to 4 exactly one of these four flags is true. Any other value makes all
        /// four false, though the cell still gets the QB frame style.
        /// </summary>
        public bool TeamsListColumnHeaderCell { get { return this.CellType == 1; } } // when first loaded, full list of teams
        public bool RoundColumnHeaderCell { get { return this.CellType == 2; } }
        public bool TeamRowHeaderCell { get { return this.CellType == 3; } }
        public bool PickInformationCell { get { return this.CellType == 4; } }
    }

    public class DraftPickInfo
    {
        public string Description { get; set; }
    }
}
