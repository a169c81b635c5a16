using System;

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
}
