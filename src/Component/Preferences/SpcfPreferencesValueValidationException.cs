/*
 * Records a rejected preferences value with its context: the preferences object, the value
 * validator, the key and the value itself. The constructor takes only the message, so each of the
 * four properties stays null until it is set after construction.
 */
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

        /// <summary>
        /// The preferences set that held the rejected key; it is null unless the thrower sets it.
        /// </summary>
        public virtual SpcfPreferences Preferences
        {
            get { return mPreferences; }
            set { mPreferences = value; }
        }

        public virtual ISpcfPreferencesValueValidator PreferencesValueValidator
        {
            get { return mPreferencesValueValidator; }
            set { mPreferencesValueValidator = value; }
        }

        /// <summary>
        /// The key whose value failed.
        /// </summary>
        public virtual string Key
        {
            get { return mKey; }
            set { mKey = value; }
        }

        /// <summary>
        /// The value that failed.
        /// </summary>
        public virtual object Val
        {
            get { return mVal; }
            set { mVal = value; }
        }
    }
}
