using System;

namespace Intuit.Spc.Foundations.Component.Event
{
    /// <summary>
    /// An error of the event manager, or of a listener while an event is published.
    /// </summary>
    public class SpcfAppEventManagerException : Exception
    {
        public SpcfAppEventManagerException(string message) : base(message) { }

        public SpcfAppEventManagerException(Exception innerException) : base(innerException.Message, innerException) { }
    }
}
