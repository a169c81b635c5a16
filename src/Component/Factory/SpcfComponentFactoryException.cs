using System;

namespace Intuit.Spc.Foundations.Component.Factory
{
    /// <summary>
    /// An error of the component factory.
    /// </summary>
    public class SpcfComponentFactoryException : Exception
    {
        public SpcfComponentFactoryException(string message) : base(message) { }

        public SpcfComponentFactoryException(Exception innerException) : base(innerException.Message, innerException) { }
    }
}
