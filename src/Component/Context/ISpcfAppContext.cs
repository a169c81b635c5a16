using System;
using Intuit.Spc.Foundations.Component.Managed;

namespace Intuit.Spc.Foundations.Component.Context
{
    /// <summary>
    /// The process-wide application context, a managed component.
    /// </summary>
    public interface ISpcfAppContext : ISpcfManaged
    {
    }

    /// <summary>
    /// Asked whether a lifecycle pass goes on after a component fails.
    /// </summary>
    public interface ISpcfFeedback
    {
        /// <summary>
        /// True to go on with the other components, false to stop the pass.
        /// </summary>
        bool ContinueProcessing(object errComponent, object err);
    }

    /// <summary>
    /// The application context could not be made or set up.
    /// </summary>
    public class SpcfAppContextException : Exception
    {
        public SpcfAppContextException(Exception innerException) : base(innerException.Message, innerException) { }

        public SpcfAppContextException(string message, Exception innerException) : base(message, innerException) { }
    }
}
