namespace CALMEDOR.Shared.Models
{
    /// <summary>
    /// Generic API result envelope; Status carries the business outcome and
    /// APICallCompletedSuccessfully carries whether the call itself ran.
    /// </summary>
    public class ResponseModel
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
        /// a unique number indicating the reason the operation didn't execute successfully
        /// (e.g. 1=UserNotLoggedIn)
        /// </summary>
        public int ResultCode { get; set; }

        //for app dev
        /// <summary>
        /// a flag indicating whether the Web API Controller was able to do its job without blowing up
        /// (it could have done its job fine but an exception was returned from the called method and
        /// so Message property will hold the description of the exception that was returned from the method)
        /// </summary>
        public bool APICallCompletedSuccessfully { get; set; }
        /// <summary>
        /// EndPoint, Payload and ExceptionMessage are diagnostic fields and are not set by either
        /// constructor.
        /// </summary>
        public string EndPoint { get; set; }
        public string Payload { get; set; }
        public string ExceptionMessage { get; set; }

        public ResponseModel()
        {

        }

        /// <summary>
        /// Leaves APICallCompletedSuccessfully false, so callers that rely on it must set it.
        /// </summary>
        public ResponseModel(string message, bool status, object data, int resultCode)
        {
            this.Message = message;
            this.Status = status;
            this.Data = data;
            this.ResultCode = resultCode;
        }
    }

    /// <summary>
    /// Client-side wrapper around a call result; SuccessfullyCompleted, FailureDuringAPICall and
    /// FailureParsingResponse are separate flags and are not kept consistent by this class.
    /// </summary>
    public class APICallResponse
    {
        /// <summary>
        /// indicates whether or not the call made to the API was executed without problems
        /// </summary>
        public bool SuccessfullyCompleted { get; set; }

        /// <summary>
        /// the object returned from the call to the API
        /// </summary>
        public object ReturnValue { get; set; }

        /// <summary>
        /// indicates whether the call to the API failed. if not then it didn't
        /// complete for some reason.
        /// </summary>
        public bool FailureDuringAPICall { get; set; }

        /// <summary>
        /// indicates whether the API was called with no issues but the operation
        /// failed when the data returned from the API was being cast into the ReturnValue
        /// object. this happens when an error report is returned as the value from the
        /// API. in those cases, we need to deserialize from the model expected from the API
        /// call, then cast from there to this type.
        /// </summary>
        public bool FailureParsingResponse { get; set; }

        /// <summary>
        /// the exception message returned from the API call.
        /// </summary>
        public string ExceptionMessage { get; set; }

        public APICallResponse()
        {

        }
    }
}
