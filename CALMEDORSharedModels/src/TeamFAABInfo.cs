using Xamarin.Forms;
using System.Runtime.CompilerServices; //Used for SomethingPropertyChanged notification names

namespace CALMEDOR.Shared.Models
{
	//this things is used to show remaining balance of team's FAAB's
	public class TeamFAABInfo 
	{
		/// <summary>
		/// Shows one team's remaining FAAB balance within a league, in whole units.
		/// </summary>
		public int LeagueID { get; set; }
		public string LeagueName { get; set; } = null!;
		public string TeamName { get; set; } = null!;
		public int FAABBalance { get; set; }
		



	}
}
