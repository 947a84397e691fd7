namespace CALMEDOR.Shared.Models
{
    /// <summary>
    /// simple class to serialize to JSON &amp; back to pass back validation info from the server to the client
    /// </summary>
    public class ValidationResult
    {
        /// <summary>
        /// Default construction gives IsValid false and a null message.
        /// </summary>
        public bool IsValid { get; set; }
        public string ValidationFailureMessage { get; set; }

        public ValidationResult()
        {

        }

        public ValidationResult(bool isValid, string validationFailureMessage)
        {
            this.IsValid = isValid;
            this.ValidationFailureMessage = validationFailureMessage;
        }
    }
}
