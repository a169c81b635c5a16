using System;

namespace Intuit.Spc.Foundations.Component.Factory
{
    /// <summary>
    /// No component is defined under the name.
    /// </summary>
    public class SpcfComponentNotFoundException : SpcfComponentFactoryException
    {
        public SpcfComponentNotFoundException(Exception innerException) : base(innerException) { }
    }
}
