/*
 * Carries one rostered player for the mobile for-sale screens and builds a single display line
 * from the name, position and team fields.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using System;

namespace CALMEDOR.Communications
{
    public class DynastyForSaleMobile_RosteredPlayer
    {
        public string PlayerID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string PositionCode { get; set; }
        public string NFLTeamCode { get; set; }
        public string FirstInitialLastNamePositionAndTeam { get; set; }
        public string PlayerFullDetails {
            get
            {
                // Trim is called on PositionCode and NFLTeamCode, so both must be non-null here.
                // Null names concatenate as empty. For example, "A", "B", "WR " and " XYZ" give "A
                // B WR (XYZ)".
                return this.FirstName + " " + this.LastName + " " + this.PositionCode.Trim() + " (" + this.NFLTeamCode.Trim() + ")";
            }
        }
    }
}
