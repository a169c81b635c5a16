using System.Text;

namespace Intuit.Spc.Foundations.Portability
{
    /// <summary>
    /// A growing string.
    /// </summary>
    public class SpcfStringBuilder
    {
        private readonly StringBuilder mBuilder = new StringBuilder();

        private SpcfStringBuilder() { }

        /// <summary>
        /// Makes an empty builder.
        /// </summary>
        /// <returns>The new builder.</returns>
        public static SpcfStringBuilder CreateInstance()
        {
            return new SpcfStringBuilder();
        }

        /// <summary>
        /// Adds text at the end.
        /// </summary>
        /// <param name="text">The text.</param>
        public virtual void Append(string text)
        {
            mBuilder.Append(text);
        }

        /// <summary>
        /// The text itself, for writers that fill this builder.
        /// </summary>
        internal StringBuilder Builder
        {
            get { return mBuilder; }
        }

        /// <summary>
        /// Gives the text built so far.
        /// </summary>
        /// <returns>The text.</returns>
        public override string ToString()
        {
            return mBuilder.ToString();
        }
    }
}
