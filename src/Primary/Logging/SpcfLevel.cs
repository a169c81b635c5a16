/*
 * Provides a fixed set of eight shared level instances. The private constructor allows no others,
 * so levels are compared by reference, as SpcfLogger.Log does with Off.
 */
namespace Intuit.Spc.Foundations.Primary.Logging
{
    /// <summary>
    /// The levels of logging, from All to Off.
    /// </summary>
    public sealed class SpcfLevel
    {
        /// <summary>
        /// These are listed from All to Off, but the class keeps no numeric rank, so nothing in the
        /// values encodes this order.
        /// </summary>
        public static readonly SpcfLevel All = new SpcfLevel("ALL");
        public static readonly SpcfLevel Trace = new SpcfLevel("TRACE");
        public static readonly SpcfLevel Debug = new SpcfLevel("DEBUG");
        public static readonly SpcfLevel Info = new SpcfLevel("INFO");
        public static readonly SpcfLevel Warn = new SpcfLevel("WARN");
        public static readonly SpcfLevel Error = new SpcfLevel("ERROR");
        public static readonly SpcfLevel Fatal = new SpcfLevel("FATAL");
        public static readonly SpcfLevel Off = new SpcfLevel("OFF");

        private readonly string mLevelString;

        private SpcfLevel(string levelString)
        {
            mLevelString = levelString;
        }

        /// <summary>
        /// The upper-case name of the level.
        /// </summary>
        public string LevelString
        {
            get { return mLevelString; }
        }
    }
}
