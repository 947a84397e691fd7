/*
 * Pairs a pass or fail flag with a failure message.
 */
namespace CALMEDOR.Communications
{
    public class ValidationResult
    {
        public bool IsValid { get; set; }
        public string ValidationFailureMessage { get; set; } = default!;

        /// <summary>
        /// Leaves IsValid false and the message null, so an unfilled result reads as invalid.
        /// </summary>
        public ValidationResult()
        {
            
        }

        public ValidationResult(
            bool isValid,
            string validationFailureMessage)
        {
            IsValid = isValid;
            ValidationFailureMessage = validationFailureMessage;
        }
    }
}
