/*
 * Wraps an intercepted method call and writes one activity log line. The line names the target
 * type and method, the call's duration in milliseconds, and either the exception type name or
 * success. It is built while the call runs and written in a finally block, so it is logged whether
 * the call returns or throws. Logger and level are set through two write-only properties and
 * default to a fixed logger name at Info.
 */
using System;

using AopAlliance.Intercept;

using Intuit.Spc.Foundations.Primary.Logging;
using System.Text;
namespace Intuit.Spc.Foundations.ComponentSpecific.ActivityLog
{
    /// <summary>
    /// Logs method invocation for call form DAL class.
    /// </summary>
    public class SpcfMethodLogInterceptor : IMethodInterceptor
    {
        private SpcfLevel mLevel = SpcfLevel.Info;
        private SpcfLogger mLogger = SpcfLogManager.GetLogger("spc.activity.SpcfMethodLogInterceptor");

        [CLSCompliant(false)]
        public object Invoke(IMethodInvocation methodInvocation)
        {
            object returnValue = null;

            System.Reflection.MethodInfo methodInfo = methodInvocation.Method;

            System.Text.StringBuilder methodLog = new System.Text.StringBuilder();
            System.Diagnostics.Stopwatch invocationMethodTimer = new System.Diagnostics.Stopwatch();
            try
            {
                // Failures while building the log text are swallowed so they do not stop the real
                // call from running.
                try
                {
                    // Uses the runtime type of the target object rather than the declaring type of
                    // the method.
                    methodLog.Append("methodName=" + methodInvocation.This.GetType().FullName + "." + methodInfo.Name);
                    invocationMethodTimer.Start();
                }
                catch (Exception)
                {
                        //Don't do anything, just make sure the actual call goes through fine.
                }

                try
                {
                    returnValue = methodInvocation.Proceed();
                }
                catch (Exception e)
                {
                    // Record the time it took to process the invocation.
                    try
                    {
                        invocationMethodTimer.Stop();
                        // The bare throw after this block rethrows the original exception with its
                        // stack trace, so callers see the same failure they would see without the
                        // interceptor.
                        methodLog.Append(" invocationTime=" + Convert.ToString(invocationMethodTimer.ElapsedMilliseconds) + " exception=" + e.GetType().Name);
                    }
                    catch (Exception )
                    {
                        //Don't do anything, just make sure the actual call goes through fine.
                    }
                    // Rethrow the exception to the caller.
                    throw;
                }
                // Record the time it took to process the invocation.
                try
                {
                    invocationMethodTimer.Stop();
                    // A finished call produces, for example, methodName=Shop.Orders.Load
                    // invocationTime=12 exception=success; a failing one ends with the exception's
                    // short type name instead.
                    methodLog.Append(" invocationTime=" + Convert.ToString(invocationMethodTimer.ElapsedMilliseconds) + " exception=success");
                }
                catch (Exception)
                {
                    //Don't do anything, just make sure the actual call goes through fine.
                }
                return returnValue;
            }
            finally
            {
                // Runs on both the return and the rethrow path. If the name step failed, the line
                // holds only what was appended later.
                this.mLogger.Log(this.mLevel, methodLog.ToString());
            }
        }

        /// <summary>
        /// Replaces the logger by name; later calls log under the new category.
        /// </summary>
        public string LoggerName
        {
            set
            {
                this.mLogger = SpcfLogManager.GetLogger(value);
            }
        }

        /// <summary>
        /// Uppercases the value and compares it with each level's LevelString in turn; the first
        /// match sets the level. A value that matches none leaves the previous level in place and
        /// logs an error instead of throwing.
        /// </summary>
        public string LoggingLevel
        {
            set
            {
                string levelValueString = value.ToUpper();
                try
                {
                    if (levelValueString.CompareTo(SpcfLevel.All.LevelString) == 0)
                    {
                        this.mLevel = SpcfLevel.All;
                    }
                    else if (levelValueString.CompareTo(SpcfLevel.Debug.LevelString) == 0)
                    {
                        this.mLevel = SpcfLevel.Debug;
                    }
                    else if (levelValueString.CompareTo(SpcfLevel.Error.LevelString) == 0)
                    {
                        this.mLevel = SpcfLevel.Error;
                    }
                    else if (levelValueString.CompareTo(SpcfLevel.Fatal.LevelString) == 0)
                    {
                        this.mLevel = SpcfLevel.Fatal;
                    }
                    else if (levelValueString.CompareTo(SpcfLevel.Info.LevelString) == 0)
                    {
                        this.mLevel = SpcfLevel.Info;
                    }
                    else if (levelValueString.CompareTo(SpcfLevel.Off.LevelString) == 0)
                    {
                        this.mLevel = SpcfLevel.Off;
                    }
                    else if (levelValueString.CompareTo(SpcfLevel.Trace.LevelString) == 0)
                    {
                        this.mLevel = SpcfLevel.Trace;
                    }
                    else if (levelValueString.CompareTo(SpcfLevel.Warn.LevelString) == 0)
                    {
                        this.mLevel = SpcfLevel.Warn;
                    }
                    else
                    {
                        this.mLogger.Error("SpcfMethodLogInterceptor property Logging Level string property has invalid string: " + value);
                    }
                }
                catch (Exception)
                {
                    this.mLogger.Error("SpcfMethodLogInterceptor property Logging Level string property has invalid string: " + value);
                }
            }
        }
    }
}
