/*
 * Tests the method-logging interceptor against a hand-built invocation of Calculator.Divide. The
 * interceptor must run the call, return its result or rethrow its exception, and log one line
 * naming the method, the time taken and the outcome at its set level. The constructor attaches an
 * in-memory appender to the named log4net logger in the repository of the interceptor's assembly,
 * open to every level, and Dispose detaches it. OnlyEvent pops what was captured and asserts there
 * is exactly one event.
 */
using System;
using System.Reflection;
using AopAlliance.Intercept;
using Intuit.Spc.Foundations.ComponentSpecific.ActivityLog;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Repository.Hierarchy;
using Xunit;

namespace Intuit.Spc.Foundations.Tests.Logging
{
    public class SpcfMethodLogInterceptorTests : IDisposable
    {
        public class Calculator
        {
            public int Divide(int a, int b)
            {
                return a / b;
            }
        }

        /// <summary>
        /// A call of Calculator.Divide as a proxy would hand it to an interceptor.
        /// </summary>
        private class DivideInvocation : IMethodInvocation
        {
            /// <summary>
            /// Proceed always divides 12 by the given divisor: 3 returns 4, and 0 throws
            /// DivideByZeroException.
            /// </summary>
            private readonly Calculator mCalculator = new Calculator();
            private readonly int mDivisor;

            public DivideInvocation(int divisor)
            {
                mDivisor = divisor;
            }

            public MethodInfo Method
            {
                get { return typeof(Calculator).GetMethod("Divide"); }
            }

            public object This
            {
                get { return mCalculator; }
            }

            public object Proceed()
            {
                return mCalculator.Divide(12, mDivisor);
            }
        }

        private const string LoggerName = "tests.activity";
        private readonly MemoryAppender mAppender = new MemoryAppender();
        private readonly Logger mLogger;

        public SpcfMethodLogInterceptorTests()
        {
            Hierarchy hierarchy = (Hierarchy)LogManager.GetRepository(typeof(SpcfMethodLogInterceptor).Assembly);
            // log4net treats an unconfigured repository as disabled, so this mark lets events
            // reach the appender without a configuration file.
            hierarchy.Configured = true;
            mLogger = (Logger)hierarchy.GetLogger(LoggerName);
            // Level.All passes every event, so only the interceptor's level decides what is
            // captured.
            mLogger.Level = Level.All;
            mLogger.AddAppender(mAppender);
        }

        public void Dispose()
        {
            mLogger.RemoveAppender(mAppender);
        }

        private LoggingEvent OnlyEvent()
        {
            LoggingEvent[] events = mAppender.PopAllEvents();
            Assert.Single(events);
            return events[0];
        }

        [Fact]
        public void CallProceedsAndIsLoggedAtTheSetLevel()
        {
            SpcfMethodLogInterceptor interceptor = new SpcfMethodLogInterceptor();
            interceptor.LoggerName = LoggerName;
            // The level name is accepted in lower case.
            interceptor.LoggingLevel = "warn";

            Assert.Equal(4, interceptor.Invoke(new DivideInvocation(3)));

            LoggingEvent logged = OnlyEvent();
            Assert.Equal(Level.Warn, logged.Level);
            // The nested class's full name contains '+', which is escaped for the regex. The
            // message reads methodName=<type>.Divide invocationTime=<digits> exception=success.
            Assert.Matches("^methodName=" + typeof(Calculator).FullName.Replace("+", "\\+") + "\\.Divide invocationTime=[0-9]+ exception=success$", logged.RenderedMessage);

            // At level off the call still proceeds, and nothing is logged.
            interceptor.LoggingLevel = "off";
            Assert.Equal(4, interceptor.Invoke(new DivideInvocation(3)));
            Assert.Empty(mAppender.PopAllEvents());
        }

        [Fact]
        public void AFailingCallIsRethrownAndLoggedWithItsExceptionType()
        {
            SpcfMethodLogInterceptor interceptor = new SpcfMethodLogInterceptor();
            interceptor.LoggerName = LoggerName;

            // Division by 0 is rethrown as the original exception type.
            Assert.Throws<DivideByZeroException>(() => interceptor.Invoke(new DivideInvocation(0)));

            LoggingEvent logged = OnlyEvent();
            // With no level set, the entry is logged at Info.
            Assert.Equal(Level.Info, logged.Level);
            // The outcome field holds the exception's short type name.
            Assert.EndsWith(" exception=DivideByZeroException", logged.RenderedMessage);
        }

        [Fact]
        public void AnUnknownLevelKeepsTheLevelAndLogsAnError()
        {
            SpcfMethodLogInterceptor interceptor = new SpcfMethodLogInterceptor();
            interceptor.LoggerName = LoggerName;
            // "Debug" in mixed case is accepted. "loud" is rejected: one Error event ending
            // "invalid string: loud" is logged, and the call after it still logs at Debug.
            interceptor.LoggingLevel = "Debug";
            interceptor.LoggingLevel = "loud";

            LoggingEvent error = OnlyEvent();
            Assert.Equal(Level.Error, error.Level);
            Assert.EndsWith("invalid string: loud", error.RenderedMessage);
            interceptor.Invoke(new DivideInvocation(1));
            Assert.Equal(Level.Debug, OnlyEvent().Level);
        }
    }
}
