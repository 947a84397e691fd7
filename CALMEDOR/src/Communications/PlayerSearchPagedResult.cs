/*
 * Holds one page of player search results with its page number and a record count; it starts as an
 * empty list with a count of 0.
 */
namespace CALMEDOR.Communications
{
	public class PlayerSearchPagedResult
	{
		public List<CALMEDORChallengePlayerPoolPlayerVM> Players { get; set; }
		public int ResultSetRecordCount { get; set; }
		public int PageNumber { get; set; }

		#region constructor
		public PlayerSearchPagedResult()
		{
			this.Players = new List<CALMEDORChallengePlayerPoolPlayerVM>();
			this.ResultSetRecordCount = 0;
		}
		#endregion constructor
	}
}
