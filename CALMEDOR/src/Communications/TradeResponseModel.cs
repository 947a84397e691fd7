/*
 * Defines the envelopes a trade or credit request returns: a message, a success flag, an untyped
 * data payload and a result code. Each envelope adds either roster validation details or available
 * credit. TradeRosterValidationResult starts out invalid, with a created info object, so callers
 * can fill its counts without a null check.
 */
using Newtonsoft.Json;

namespace CALMEDOR.Communications
{
    public class TradeResponseModel
    {
        public string Message { get; set; }
        public bool Status { get; set; }
        public object Data { get; set; }
        public int ResultCode { get; set; }
        public TradeRosterValidationResult RosterValidationInfo { get; set; }

        public TradeResponseModel()
        {

        }

        /// <summary>
        /// Leaves RosterValidationInfo null; callers attach it separately when it applies.
        /// </summary>
        public TradeResponseModel(string message, bool status, object data, int resultCode)
        {
            Message = message;
            Status = status;
            Data = data;
            ResultCode = resultCode;
        }

    }

    public class CreditResponseModel
    {
        public string Message { get; set; }
        public bool Status { get; set; }
        public object Data { get; set; }
        public int ResultCode { get; set; }
        public Credit AvailableCredit { get; set; }

        public CreditResponseModel()
        {

        }

        /// <summary>
        /// Leaves AvailableCredit null unless the caller sets it.
        /// </summary>
        public CreditResponseModel(string message, bool status, object data, int resultCode)
        {
            Message = message;
            Status = status;
            Data = data;
            ResultCode = resultCode;
        }

    }

    public class TradeRosterValidationResult
    {
        public bool Valid { get; set; }
        public int ResultCode { get; set; }
        public string Message { get; set; }
        public TradeOfferRosterValidationInfoVM InfoVM { get; set; }

        /// <summary>
        /// Valid starts false, so a result counts as invalid until code marks it valid. InfoVM is
        /// created here for the same null-free use.
        /// </summary>
        public TradeRosterValidationResult()
        {
            Valid = false;
            ResultCode = 0;
            Message = string.Empty;
            InfoVM = new TradeOfferRosterValidationInfoVM();
        }
    }

    /// <summary>
    /// Holds one team's roster counts from before and after a proposed trade: league roster size,
    /// current size, IR slots, starters, bench, IR and size after the trade.
    /// </summary>
    public class TradeOfferRosterValidationInfoVM
    {
        public string TeamName { get; set; }
        public int LeagueRosterSize { get; set; }
        public int TeamRosterSize { get; set; }
        public int NumIRSlots { get; set; }
        public int NumStarters { get; set; }
        public int NumOnBench { get; set; }
        public int NumOnIR { get; set; }
        public int RosterSizeAfterTrade { get; set; }
    }
}
