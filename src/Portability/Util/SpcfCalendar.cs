using System;
using System.Globalization;

namespace Intuit.Spc.Foundations.Portability.Util
{
    /// <summary>
    /// A moment in local time.
    /// </summary>
    public class SpcfCalendar
    {
        private readonly DateTime mDateTime;

        private SpcfCalendar(DateTime dateTime)
        {
            mDateTime = dateTime;
        }

        public static SpcfCalendar Now
        {
            get { return new SpcfCalendar(DateTime.Now); }
        }

        /// <summary>
        /// Gives the date and time.
        /// </summary>
        /// <returns>The date and time, for example 2004-05-15 21:26:03.</returns>
        public override string ToString()
        {
            return mDateTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }
    }
}
