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
        /// <param name="url">The absolute URL's text.</param>
        /// <returns>The URL.</returns>
        public static SpcfUrl CreateInstance(string url)
        {
            SpcfParamValidator.CheckIsNotNull(url, "url");
            return new SpcfUrl(new Uri(url, UriKind.Absolute));
        }

        /// <summary>
        /// Gives the URL as it was given.
        /// </summary>
        /// <returns>The URL's text.</returns>
        public override string ToString()
        {
            return mUri.OriginalString;
        }
    }
}
