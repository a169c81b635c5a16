using System;

namespace Intuit.Spc.Foundations.Portability
{
    /// <summary>
    /// An argument that a method does not accept.
    /// </summary>
    public class SpcfIllegalArgumentException : Exception
    {
        public SpcfIllegalArgumentException() { }

        public SpcfIllegalArgumentException(string message) : base(message) { }
    }

    /// <summary>
    /// A call made while the object is in a state that does not allow it.
    /// </summary>
    public class SpcfIllegalStateException : Exception
    {
        public SpcfIllegalStateException(string message) : base(message) { }
    }

    /// <summary>
    /// An object that is not of the type that was asked for.
    /// </summary>
    public class SpcfClassCastException : Exception
    {
        public SpcfClassCastException() { }

        public SpcfClassCastException(string message) : base(message) { }

        public SpcfClassCastException(Exception innerException) : base(innerException.Message, innerException) { }
    }

    /// <summary>
    /// A null where an object is needed.
    /// </summary>
    public class SpcfNullPointerException : Exception
    {
        public SpcfNullPointerException() { }

        public SpcfNullPointerException(string message) : base(message) { }
    }

    /// <summary>
    /// An operation that the object does not support.
    /// </summary>
    public class SpcfUnsupportedOperationException : Exception
    {
        public SpcfUnsupportedOperationException(string message) : base(message) { }
    }

    /// <summary>
    /// An operation that is not valid for the object.
    /// </summary>
    public class SpcfInvalidOperationException : Exception
    {
        public SpcfInvalidOperationException() { }
    }

    /// <summary>
    /// Data that fails validation.
    /// </summary>
    public class SpcfValidationException : Exception
    {
        public SpcfValidationException(string message) : base(message) { }
    }
}
