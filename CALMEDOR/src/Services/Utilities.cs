using System.Text;
using System.Text.Json;

namespace CALMEDOR.Services
{
    /// <summary>
    /// String helpers for the web service payloads and the chat texts, which travel Base64 encoded.
    /// </summary>
    public static class Utilities
    {
        public static string NullToString(object value) => value?.ToString() ?? string.Empty;

        public static string Base64Encode(string plainText) => Convert.ToBase64String(Encoding.UTF8.GetBytes(plainText ?? string.Empty));

        public static string Base64Decode(string base64EncodedData) => Encoding.UTF8.GetString(Convert.FromBase64String(base64EncodedData ?? string.Empty));

        /// <summary>
        /// The int a ResponseModel carries in Data, which System.Text.Json leaves as a JsonElement.
        /// </summary>
        public static int GetIntValueFromJsonKindObjectValue(object jsonKindObjectValue) => ((JsonElement)jsonKindObjectValue).GetInt32();

        /// <summary>True when every character is 0-9 (the withdrawal account and routing numbers).</summary>
        public static bool IsDigitsOnly(this string str) => str.All(c => c >= '0' && c <= '9');
    }
}
