using System;
using System.Net;

namespace Intuit.Spc.Foundations.Portability.Net
{
    /// <summary>
    /// An absolute URL.
    /// </summary>
    public class SpcfUrl
    {
        private readonly Uri mUri;

        private SpcfUrl(Uri uri)
        {
            mUri = uri;
        }

        /// <summary>
        /// Parses the URL; a malformed one throws UriFormatException.
        /// </summary>
        public static SpcfUrl CreateInstance(string url)
        {
            SpcfParamValidator.CheckIsNotNull(url, "url");
            return new SpcfUrl(new Uri(url, UriKind.Absolute));
        }

        public override string ToString()
        {
            return mUri.OriginalString;
        }
    }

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
