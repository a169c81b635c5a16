using System;

namespace Intuit.Spc.Foundations.Component.Preferences
{
    /// <summary>
    /// Base of the errors of the preferences services.
    /// </summary>
    public class SpcfPreferencesManagerException : Exception
    {
        public SpcfPreferencesManagerException(string message) : base(message) { }

        public SpcfPreferencesManagerException(Exception innerException) : base(innerException.Message, innerException) { }
    }

    /// <summary>
    /// Preferences could not be read from or written to their store.
    /// </summary>
    public class SpcfPreferencesIOException : SpcfPreferencesManagerException
    {
        public SpcfPreferencesIOException(string message) : base(message) { }

        public SpcfPreferencesIOException(Exception innerException) : base(innerException) { }
    }

    /// <summary>
    /// Preferences data, or an entry of it, that is not there.
    /// </summary>
    public class SpcfPreferencesDataNotFoundException : SpcfPreferencesManagerException
    {
        public SpcfPreferencesDataNotFoundException(string message) : base(message) { }
    }

    /// <summary>
    /// The preferences services are not set up, or a provider could not be got.
    /// </summary>
    public class SpcfPreferencesInitializationException : SpcfPreferencesManagerException
    {
        public SpcfPreferencesInitializationException(string message) : base(message) { }

        public SpcfPreferencesInitializationException(Exception innerException) : base(innerException) { }
    }

    /// <summary>
    /// A preferences set that is not stored.
    /// </summary>
    public class SpcfPreferencesNotFoundException : SpcfPreferencesManagerException
    {
        public SpcfPreferencesNotFoundException(string message) : base(message) { }
    }

    /// <summary>
    /// A preferences context that is incomplete for its type, or has wildcards where none may be.
    /// </summary>
    public class SpcfInvalidPreferencesContextException : SpcfPreferencesManagerException
    {
        public SpcfInvalidPreferencesContextException(string message) : base(message) { }
    }

    /// <summary>
    /// A bulk (wildcard) operation on a provider that does not support one.
    /// </summary>
    public class SpcfBulkOperationsNotSupportedException : SpcfPreferencesManagerException
    {
        public SpcfBulkOperationsNotSupportedException(string message) : base(message) { }
    }

    /// <summary>
    /// A preferences type that could not be registered.
    /// </summary>
    public class SpcfPreferencesTypeEnumException : SpcfPreferencesManagerException
    {
        public SpcfPreferencesTypeEnumException(string message) : base(message) { }
    }

    /// <summary>
    /// A value that a value validator rejected.
    /// </summary>
    public class SpcfPreferencesValueValidationException : SpcfPreferencesManagerException
    {
        private SpcfPreferences mPreferences;
        private ISpcfPreferencesValueValidator mPreferencesValueValidator;
        private string mKey;
        private object mVal;

        public SpcfPreferencesValueValidationException(string message) : base(message) { }

        public SpcfPreferences Preferences
        {
            get { return mPreferences; }
            set { mPreferences = value; }
        }

        public ISpcfPreferencesValueValidator PreferencesValueValidator
        {
            get { return mPreferencesValueValidator; }
            set { mPreferencesValueValidator = value; }
        }

        /// <summary>
        /// The key whose value failed.
        /// </summary>
        public string Key
        {
            get { return mKey; }
            set { mKey = value; }
        }

        /// <summary>
        /// The value that failed.
        /// </summary>
        public object Val
        {
            get { return mVal; }
            set { mVal = value; }
        }
    }

    /// <summary>
    /// A preferences object that a preferences validator rejected.
    /// </summary>
    public class SpcfPreferencesValidationException : SpcfPreferencesManagerException
    {
        private SpcfPreferences mPreferences;
        private ISpcfPreferencesValidator mPreferencesValidator;

        public SpcfPreferencesValidationException(string message) : base(message) { }

        public SpcfPreferences Preferences
        {
            get { return mPreferences; }
            set { mPreferences = value; }
        }

        public ISpcfPreferencesValidator PreferencesValidator
        {
            get { return mPreferencesValidator; }
            set { mPreferencesValidator = value; }
        }
    }
}
