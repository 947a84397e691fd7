namespace CALMEDOR.Shared.Models
{
    /// <summary>
    /// Same shape as ResponseModel, plus the roster check result for a trade.
    /// </summary>
    public class TradeResponseModel
    {
        /// <summary>
        /// the success or failure message with any additional data
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// true or false as to whether the action succeeded or not
        /// </summary>
        public bool Status { get; set; }

        /// <summary>
        /// any custom data being returned
        /// </summary>
        public object Data { get; set; }

        /// <summary>
        /// the unique number indicating the reason the operation didn't execute successfully
        /// (e.g. 1=UserNotLoggedIn)
        /// </summary>
        public int ResultCode { get; set; }

        /// <summary>
        /// Null unless set; the constructors never create it.
        /// </summary>
        public TradeRosterValidationResult RosterValidationInfo { get; set; }

        public TradeResponseModel()
        {

        }

        public TradeResponseModel(string message, bool status, object data, int resultCode)
        {
            this.Message = message;
            this.Status = status;
            this.Data = data;
            this.ResultCode = resultCode;
        }
    }

    /// <summary>
    /// Defaults to invalid with an empty InfoVM, so a result that was never filled reads as a
    /// failed check rather than a null.
    /// </summary>
    public class TradeRosterValidationResult
    {
        public bool Valid { get; set; }
        public int ResultCode { get; set; }
        public string Message { get; set; }
        public TradeOfferRosterValidationInfoVM InfoVM { get; set; }

        public TradeRosterValidationResult()
        {
            this.Valid = false;
            this.ResultCode = 0;
            this.Message = string.Empty;
            this.InfoVM = new TradeOfferRosterValidationInfoVM();
        }
    }
    /// <summary>
    /// Roster counts used to explain why a trade breaks the roster limits; nothing here checks that
    /// the numbers agree with each other.
    /// </summary>
    public class TradeOfferRosterValidationInfoVM
    {
        /// <summary>
        /// the team's name
        /// </summary>
        public string TeamName { get; set; }

        /// <summary>
        /// the number of players on the roster allowed in the league
        /// </summary>
        public int LeagueRosterSize { get; set; }

        /// <summary>
        /// the number of players on the team's roster
        /// </summary>
        public int TeamRosterSize { get; set; }

        /// <summary>
        /// the number of IR slots the league allows on a roster
        /// </summary>
        public int NumIRSlots { get; set; }

        /// <summary>
        /// the amount of slots on the team's roster set as started players
        /// </summary>
        public int NumStarters { get; set; }

        /// <summary>
        /// the amount of slots on the team's roster set as on bench players
        /// </summary>
        public int NumOnBench { get; set; }

        /// <summary>
        /// the amount of slots on the team's roster set as in IR
        /// </summary>
        public int NumOnIR { get; set; }

        /// <summary>
        /// the amount of players on the team after a trade
        /// </summary>
        public int RosterSizeAfterTrade { get; set; }
    }
}
