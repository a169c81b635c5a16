using System.Net;

namespace Intuit.Spc.Foundations.Portability.Net
{
    /// <summary>
    /// The inverse of <see cref="SpcfUrlEncoder"/>.
    /// </summary>
    public static class SpcfUrlDecoder
    {
        public static string Decode(string text)
        {
            return WebUtility.UrlDecode(text);
        }
    }
}
