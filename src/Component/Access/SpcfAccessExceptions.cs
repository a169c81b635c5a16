using System;

namespace Intuit.Spc.Foundations.Component.Access
{
    /// <summary>
    /// An error of the access module or of an access provider.
    /// </summary>
    public class SpcfAccessModuleException : Exception
    {
        public SpcfAccessModuleException(string message) : base(message) { }

        public SpcfAccessModuleException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// An ACL check that failed to run.
    /// </summary>
    public class SpcfAclCheckException : Exception
    {
        public SpcfAclCheckException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// An ACL entry that could not be set.
    /// </summary>
    public class SpcfAclSetException : Exception
    {
        public SpcfAclSetException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// An ACL entry that could not be removed.
    /// </summary>
    public class SpcfAclRemoveException : Exception
    {
        public SpcfAclRemoveException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// The ACL manager or its provider could not be set up.
    /// </summary>
    public class SpcfAclManagerInitException : Exception
    {
        public SpcfAclManagerInitException(string message) : base(message) { }

        public SpcfAclManagerInitException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// The authorization manager or its provider could not be set up.
    /// </summary>
    public class SpcfAuthorizationManagerInitException : Exception
    {
        public SpcfAuthorizationManagerInitException(string message) : base(message) { }

        public SpcfAuthorizationManagerInitException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// An authorization check that failed to run.
    /// </summary>
    public class SpcfAuthorizationCheckException : Exception
    {
        public SpcfAuthorizationCheckException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// The current principal's permissions could not be listed.
    /// </summary>
    public class SpcfPermissionRetrievalException : Exception
    {
        public SpcfPermissionRetrievalException(string message, Exception innerException) : base(message, innerException) { }
    }
}
