/*
 * Builds the cells for the draft order strip in the draft room from the upcoming picks.
 * GetDraftOrderCells walks UpcomingDraftPicks in list order. It adds a round header cell whenever
 * the round changes and one cell per pick, and it stops at ten cells. Each DraftOrderCell gets its
 * background colour, label visibility and label text from the cell type the caller passes, and it
 * reads the colours from the application's resource dictionary.
 */
using CommunityToolkit.Maui.Core.Extensions;
using Microsoft.Maui.Controls.Shapes;
using System.Collections.Generic;

namespace CALMEDOR.Communications
{
    public class DraftOrderVMForDraftRoom
    {
        public List<DraftingTeam> UpcomingDraftPicks {  get; set; }

        public int NumOfPicksTilUsersTeamOnClock { get; set; }

        //DRAFT ORDER CELLS
        public List<DraftOrderCell> GetDraftOrderCells(int usersTeamID)
        {
            int cellIndex = 0;
            List<DraftOrderCell> draftOrderCells = new List<DraftOrderCell>();
            
            
            // Starting at zero keeps a header from appearing before the first pick, so headers
            // only mark a change between consecutive picks.
            int previousRound = 0;
            foreach (var dp in UpcomingDraftPicks)
            {
                if (previousRound > 0 && previousRound != dp.DraftRound)
                {
                    //We've started a new round - insert a round header cell
                    var headerCell = new DraftOrderCell(cellIndex, dp, 1);
                    draftOrderCells.Add(headerCell);
                    cellIndex++;
                    // The cap is also checked after a header, so if the header is the tenth cell,
                    // the pick it introduces is left out.
                    if (cellIndex >= 10) { break; }
                }
                //Add Pick Info Cell
                DraftOrderCell infoCell;
                if (dp.TeamID == usersTeamID)
                {
                    infoCell = new DraftOrderCell(cellIndex, dp, 2);  //Show Lime/Green background span cell for the user's team
                }
                else
                {
                    infoCell = new DraftOrderCell(cellIndex, dp, 3);
                }
                
                draftOrderCells.Add(infoCell);
                previousRound = dp.DraftRound;
                cellIndex++;
                if (cellIndex >= 10) { break; }
            }
            return draftOrderCells;
        }

        public DraftOrderVMForDraftRoom()  //Parameterless constructor just to ensure the Aysnc call has list
        {
            // Starting with an empty list lets GetDraftOrderCells run before any picks are loaded.
            UpcomingDraftPicks = new List<DraftingTeam>();
        }

    } //class


    public class DraftOrderCell  //Wrapper class for Cell in the Collection View on the Left of the Draft Room Page
    {
        public int CellIndex { get; set; }
        public Color FrameBackgroundColor { get; set; }

        public bool ShowLabel { get; set; }
        public string LabelText { get; set; }




        public DraftOrderCell(int cellIndex)
        {
            this.CellIndex = cellIndex;
        }

        public DraftOrderCell(int cellIndex, DraftingTeam teamPick)
        {
            this.CellIndex = cellIndex;
        }

        /// <summary>
        /// cellType 1 is a round header that shows "R" and the round number on two lines, 2 is the
        /// user's own pick and 3 is any other pick. Any other value leaves the colour unset and
        /// ShowLabel false.
        /// </summary>
        public DraftOrderCell(int cellIndex, DraftingTeam teamPick, int cellType)
        {
            this.CellIndex = cellIndex;
            switch (cellType)
            {
                case 1:
                    this.FrameBackgroundColor = (Color)Application.Current.Resources["BlueDraftRoundBar"];
                    this.ShowLabel = true;
                    this.LabelText = "R\n" + teamPick.DraftRound.ToString();
                    break;

                case 2:  //Highlight Users Team Cell
                    this.FrameBackgroundColor = (Color)Application.Current.Resources["Green4"];
                    this.ShowLabel = false;
                    this.LabelText = string.Empty;
                    break;

                case 3: //Regular team cell to show details
                    this.FrameBackgroundColor = (Color)Application.Current.Resources["BlueDraftRoundBarTeam"];
                    this.ShowLabel = false;
                    this.LabelText = string.Empty;
                    break;

                default:
                    break;

            }
            
           

        }

    }
}
