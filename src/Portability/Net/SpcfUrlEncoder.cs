using System.Net;

namespace Intuit.Spc.Foundations.Portability.Net
{
    /// <summary>
    /// Form URL encoding.
    /// </summary>
    public static class SpcfUrlEncoder
    {
        /// <summary>
        /// Encodes text for a form URL.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>The text encoded.</returns>
        public static string Encode(string text)
        {
            return WebUtility.UrlEncode(text);
        }
    }
}
