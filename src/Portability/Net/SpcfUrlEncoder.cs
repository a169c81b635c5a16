using System.Net;

namespace Intuit.Spc.Foundations.Portability.Net
{
    /// <summary>
    /// Form URL encoding.
    /// </summary>
    public static class SpcfUrlEncoder
    {
        public static string Encode(string text)
        {
            return WebUtility.UrlEncode(text);
        }
    }
}
