using System.Net;

namespace Intuit.Spc.Foundations.Portability.Net
{
    /// <summary>
    /// The inverse of <see cref="SpcfUrlEncoder"/>.
    /// </summary>
    public static class SpcfUrlDecoder
    {
        /// <summary>
        /// Decodes form URL encoded text.
        /// </summary>
        /// <param name="text">The encoded text.</param>
        /// <returns>The text decoded.</returns>
        public static string Decode(string text)
        {
            return WebUtility.UrlDecode(text);
        }
    }
}
