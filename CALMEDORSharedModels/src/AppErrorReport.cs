/*
 * Holds the details of an app error for reporting: the screen, method, API call, payload and
 * exception message. One constructor fills all five, and the shorter one fills only the
 * API-related three.
 */
namespace CALMEDOR.Shared.Models
{
    public class AppErrorReport
    {
        public string Screen { get; set; }
        public string Method { get; set; }
        public string ApiCall { get; set; }
        public string Payload { get; set; }
        public string ExceptionMessage { get; set; }

        public AppErrorReport()
        {

        }

        public AppErrorReport(string screen, string method, string apiCall, string payload, string exceptionMessage)
        {
            this.Screen = screen;
            this.Method = method;
            this.ApiCall = apiCall;
            this.Payload = payload;
            this.ExceptionMessage = exceptionMessage;
        }

        /// <summary>
        /// Screen and Method stay null when this constructor is used.
        /// </summary>
        public AppErrorReport(string apiCall, string payload, string exceptionMessage)
        {
            this.ApiCall = apiCall;
            this.Payload = payload;
            this.ExceptionMessage = exceptionMessage;
        }
    }
}
