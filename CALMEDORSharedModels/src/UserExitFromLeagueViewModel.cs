using System;

namespace CALMEDOR.Communications
{
    // this transpose the response message from the web api for team exit - separate from the VM that makes the determination of how this should go down
    public class UserExitFromLeagueViewModel
    {
        public int ExitNowStatus { get; set; }
        public int ExitLeagueResultCode { get; set; }
        public string ExitActionMessage { get; set; }
        public UserExitFromLeagueViewModel()
        {
        }
        /// <summary>
        /// Data must convert to an int; null gives 0 and a non-numeric string throws.
        /// </summary>
        public UserExitFromLeagueViewModel(ResponseModel rm)
        {
            // different from user exit - this was determined by the player before letting it go against the webAPI
            this.ExitNowStatus = rm.ResultCode;
            // result of the action against the league service
            this.ExitLeagueResultCode = Convert.ToInt32(rm.Data);
            this.ExitActionMessage = rm.Message;
        }
    }
}
