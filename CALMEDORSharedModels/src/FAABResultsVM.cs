/*
 * Groups BidGroupReportItem rows by FAAB processing date. Both constructors create empty lists, so
 * callers can add entries without null checks.
 */
using System;
using System.Collections.Generic;

namespace CALMEDOR.Shared.Models
{
	public class FAABResultsVM
	{
		public List<FAABResultsDate> FAABProcesingDates { get; set; }
		public FAABResultsVM()
		{
			this.FAABProcesingDates = new List<FAABResultsDate>();
		}



	}
	public class FAABResultsDate
	{

		public DateTime FAABProcessingDate { get; set; }

		public String FAABProcessingDateFormatted
		{
			get
			{
				// Weekday abbreviation, then zero-padded month, day and four-digit year, formatted
				// with the current culture.
				return this.FAABProcessingDate.ToString("ddd, MM/dd/yyyy");
			}

		}
		public List<BidGroupReportItem> ReportItems { get; set; }

		public FAABResultsDate()
		{
			this.ReportItems = new List<BidGroupReportItem>();
		}
	}
}
