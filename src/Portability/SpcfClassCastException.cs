using System;

namespace Intuit.Spc.Foundations.Portability
{
    /// <summary>
    /// An object that is not of the type that was asked for.
    /// </summary>
    public class SpcfClassCastException : Exception
    {
        public SpcfClassCastException() { }

        public SpcfClassCastException(string message) : base(message) { }

        public SpcfClassCastException(Exception innerException) : base(innerException.Message, innerException) { }
    }
}
