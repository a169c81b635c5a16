/*
 * Carries, beside its message, the preferences object that failed and the validator that rejected
 * it. The constructor takes only the message, so both stay null until set through their
 * properties.
 */
namespace Intuit.Spc.Foundations.Component.Preferences
{
    /// <summary>
    /// A preferences object that a preferences validator rejected.
    /// </summary>
    public class SpcfPreferencesValidationException : SpcfPreferencesManagerException
    {
        private SpcfPreferences mPreferences;
        private ISpcfPreferencesValidator mPreferencesValidator;

        public SpcfPreferencesValidationException(string message) : base(message) { }

        public virtual SpcfPreferences Preferences
        {
            get { return mPreferences; }
            set { mPreferences = value; }
        }

        public virtual ISpcfPreferencesValidator PreferencesValidator
        {
            get { return mPreferencesValidator; }
            set { mPreferencesValidator = value; }
        }
    }
}
