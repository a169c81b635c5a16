using System;

namespace Intuit.Spc.Foundations.Component.Managed
{
    /// <summary>
    /// A lifecycle change that failed; the cause is inside.
    /// </summary>
    public class SpcfManagedException : Exception
    {
        public SpcfManagedException(Exception innerException) : base(innerException.Message, innerException) { }
    }
}
