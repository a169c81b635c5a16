using System;

namespace Intuit.Spc.Foundations.Portability
{
    /// <summary>
    /// A call made while the object is in a state that does not allow it.
    /// </summary>
    public class SpcfIllegalStateException : Exception
    {
        public SpcfIllegalStateException(string message) : base(message) { }
    }
}
