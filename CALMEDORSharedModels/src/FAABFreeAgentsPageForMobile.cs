/*
 * Holds one page of FAABFreeAgent rows together with a record count and the page number.
 */
using System.Collections.Generic;
using Xamarin.Forms;

using System.Runtime.CompilerServices;


namespace CALMEDOR.Shared.Models
{
	public class FAABFreeAgentsPageForMobile
	{
		public List<FAABFreeAgent> Players { get; set; } = null!;
		public int ResultSetRecordCount { get; set; }
		public int PageNumber { get; set; }
	

		//DEAFULT CTOR
		public FAABFreeAgentsPageForMobile()
		{
		}
	}
}
