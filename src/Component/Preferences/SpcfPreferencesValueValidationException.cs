namespace Intuit.Spc.Foundations.Component.Preferences
{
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
}
