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

        public static SpcfStringBuilder CreateInstance()
        {
            return new SpcfStringBuilder();
        }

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

        public override string ToString()
        {
            return mBuilder.ToString();
        }
    }
}
