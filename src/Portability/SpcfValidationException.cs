using System;

namespace Intuit.Spc.Foundations.Portability
{
    /// <summary>
    /// Data that fails validation.
    /// </summary>
    public class SpcfValidationException : Exception
    {
        public SpcfValidationException(string message) : base(message) { }
    }
}
