using System;

namespace Intuit.Spc.Foundations.Component.Factory
{
    /// <summary>
    /// The component is not of the type required.
    /// </summary>
    public class SpcfComponentTypeMismatchException : SpcfComponentFactoryException
    {
        public SpcfComponentTypeMismatchException(Exception innerException) : base(innerException) { }
    }
}
