using System.Linq;

namespace CALMEDOR.Communications
{
    /// <summary>
    /// Used to return results from the web server to client devices
    /// </summary>
    public class ResponseModel
    {
        public string? Message { get; set; } = default!;
        public bool Status { get; set; }
        /// <summary>
        /// Its contents depend on the call, so callers must cast or deserialize it themselves.
        /// </summary>
        public object Data { get; set; } = default!;
        /// <summary>
        /// Compare with the result code constants, such as those in PlayerOneResultCode.
        /// </summary>
        public int ResultCode { get; set; }

        /// <summary>
        /// Used to handle general API call errors
        /// </summary>
        public bool APICallCompletedSuccessfully { get; set; }
        /// <summary>
        /// EndPoint, Payload and ExceptionMessage record the call's details when
        /// APICallCompletedSuccessfully is false.
        /// </summary>
        public string? EndPoint { get; set; } = default!;
        public string? Payload { get; set; } = default!;
        public string? ExceptionMessage { get; set; } = default!;

        public ResponseModel() { }

        /// <summary>
        /// The four-argument form leaves APICallCompletedSuccessfully false unless it is set
        /// afterward.
        /// </summary>
        public ResponseModel(
            string message,
            bool status,
            object data,
            int resultCode)
        {
            Message = message;
            Status = status;
            Data = data;
            ResultCode = resultCode;
        }
    }
}
