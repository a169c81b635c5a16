using System;
using Intuit.Spc.Foundations.Portability;
using Intuit.Spc.Foundations.Portability.Collections;

namespace Intuit.Spc.Foundations.Component.Preferences
{
	/// <summary> A default implementation of the <see cref="ISpcfPreferencesValueValidator"/> that ensures that
	/// the values being set are one of the valid values specified by a list.  It uses an equals operation to
	/// verify the value exists in the list.
	/// </summary>
	public class SpcfListValidator : ISpcfPreferencesValueValidator
	{
		private SpcfArrayList<Object> mValidValues = SpcfArrayList<Object>.CreateInstance<Object>();

		/// <summary>Default Constructor</summary>
		public SpcfListValidator()
		{
		}

        public static SpcfListValidator CreateInstance()
        {
            return new SpcfListValidator();
        }

		public virtual bool IsValid(Object val)
		{
			//passes if there's something in the list and the list contains the value
			if (mValidValues.Size == 0)
			{
				// An empty list of allowed values rejects every value, including null.
				return false;
			}
			foreach(Object obj in mValidValues)
			{
				// The reference check lets a null value match a null entry, which Equals alone
				// could not.
				if (obj == val)
				{
					return true;
				}
				else if (obj != null && obj.Equals(val))
				{
					return true;
				}
			}
			return false;
		}

		public virtual String FailureMessage
		{
			get { return "Value not found in list of allowable values."; }
		}

		public virtual SpcfArrayList<Object> ValidValueList
		{
			// Returns the live list itself; allowed values are added by changing it directly.
			get { return mValidValues; }
		}
	}
}
