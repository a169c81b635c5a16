using log4net.Appender;

namespace Intuit.Spc.Foundations.PrimarySpecific.Logging.CustomAppender
{
    /// <summary>
    /// The rolling file appender that the audit log configuration names: a log4net
    /// <see cref="RollingFileAppender"/>, set up by its parameters there.
    /// </summary>
    public class SpcfBufferedRollingFileAppender : RollingFileAppender
    {
    }
}
