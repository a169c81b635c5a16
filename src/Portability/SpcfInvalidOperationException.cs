using System;

namespace Intuit.Spc.Foundations.Portability
{
    /// <summary>
    /// An operation that is not valid for the object.
    /// </summary>
    public class SpcfInvalidOperationException : Exception
    {
        public SpcfInvalidOperationException() { }
    }
}
