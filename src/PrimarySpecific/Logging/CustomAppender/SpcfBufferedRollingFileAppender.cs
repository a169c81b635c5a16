using log4net.Appender;

namespace Intuit.Spc.Foundations.PrimarySpecific.Logging.CustomAppender
{
    /// <summary>
    /// The rolling file appender that the audit log configuration names: a log4net
    /// <see cref="RollingFileAppender"/> that writes through log4net's own stream buffer.
    /// </summary>
    public class SpcfBufferedRollingFileAppender : RollingFileAppender
    {
    }
}
