using System;
using Intuit.Spc.Foundations.Portability;
using Intuit.Spc.Foundations.Portability.Text.RegularExpressions;

namespace Intuit.Spc.Foundations.Component.Preferences
{
	/// <summary> This subclass of validator verifies that an object (converted to a string) matches a specified
	/// regular expression.
	/// </summary>
	public class SpcfRegexValidator : ISpcfPreferencesValueValidator
	{
		#region Class Definition
		// --------------------------------------------
		// Class-level Constants & Member Variables
		// --------------------------------------------

		/// <summary> The pattern to match against the object converted to a string. </summary>
		private SpcfPattern mPattern;

		// --------------------------------------------
		// Class-level Constructors
		// --------------------------------------------

		/// <summary> Constructor.
		///
		/// </summary>
		/// <param name="pattern"> the pattern to match against the object converted to a string.
		/// </param>
		/// <throws>  SpcfIllegalArgumentException if pattern is null </throws>
		public SpcfRegexValidator(SpcfPattern pattern)
		{
			// A null pattern is rejected here, so the null check in IsValid guards only a field
			// set some other way.
			SpcfParamValidator.CheckIsNotNull(pattern, "pattern");
			mPattern = pattern;
		}

		/// <summary> Constructor.
		///
		/// </summary>
		/// <param name="regex"> the regular expression pattern to match against the object
		///              converted to a string.
		/// </param>
		/// <throws>  SpcfIllegalArgumentException if regex is null </throws>
		public SpcfRegexValidator(System.String regex)
		{
			SpcfParamValidator.CheckIsNotNull(regex, "regex");
			// Pattern compilation happens once at construction; an invalid expression fails here,
			// not during validation.
			mPattern = SpcfPattern.CreateInstance(regex);
		}

		/// <summary> Constructor.
		///
		/// </summary>
		/// <param name="regex">  the regular expression pattern to match against the object
		/// converted to a string.
		/// </param>
		/// <param name="options"> any flags that should affect the pattern matching (e.g. <code>SpcfPattern.CASE_INSENSITIVE</code>)
		/// </param>
		/// <throws>  SpcfIllegalArgumentException if regex is null </throws>
		public SpcfRegexValidator(System.String regex, int options)
		{
			SpcfParamValidator.CheckIsNotNull(regex, "regex");
			mPattern = SpcfPattern.CreateInstance(regex, options);
		}
		#endregion
		#region Public Methods
		/// <summary> Creates a new instance of this class.
		///
		/// </summary>
		/// <param name="pattern"> the pattern to match against the object converted to a string.
		///
		/// </param>
		/// <returns> a new instance of this class
		///
		/// </returns>
		/// <throws>  SpcfIllegalArgumentException if pattern is null </throws>
		public static SpcfRegexValidator CreateInstance(SpcfPattern pattern)
		{
			return new SpcfRegexValidator(pattern);
		}

		/// <summary> Creates a new instance of this class.
		///
		/// </summary>
		/// <param name="regex"> the regular expression pattern to match against the object
		/// converted to a string.
		///
		/// </param>
		/// <returns> a new instance of this class
		///
		/// </returns>
		/// <throws>  SpcfIllegalArgumentException if regex is null </throws>
		public static SpcfRegexValidator CreateInstance(System.String regex)
		{
			return new SpcfRegexValidator(regex);
		}

		/// <summary> Creates a new instance of this class.
		///
		/// </summary>
		/// <param name="regex">  the regular expression pattern to match against the object
		/// converted to a string.
		/// </param>
		/// <param name="options"> any flags that should affect the pattern matching (e.g. <code>SpcfPattern.CASE_INSENSITIVE</code>)
		///
		/// </param>
		/// <returns> a new instance of this class
		///
		/// </returns>
		/// <throws>  SpcfIllegalArgumentException if regex is null </throws>
		public static SpcfRegexValidator CreateInstance(System.String regex, int options)
		{
			return new SpcfRegexValidator(regex, options);
		}

		/// <summary> Determines if specified object is valid as per this validator</summary>
		///
		/// <param name="val">  the object to validate</param>
		/// <returns> true if the object is valid; false otherwise
		///
		/// </returns>
		public virtual bool IsValid(System.Object val)
		{
			//if our pattern is null, we are invalid since we can't do anything to this object.
			if (ReferenceEquals(mPattern, null))
			{
				return false;
			}

			//it would be a nullptr anyway, so just return false
			if (val == null)
			{
				return false;
			}
			// Any object is checked through its ToString form, so the match is against that text,
			// not the value itself.
			SpcfMatcher matcher = mPattern.Matcher(val.ToString());
			// Find succeeds on a match anywhere in the text; anchor the expression if the whole
			// value must match.
			return matcher.Find();
		}
		#endregion
		#region Public Properties
		/// <summary>Sets/gets the pattern to match against the object converted to a string.
		/// 
		/// </summary>
		/// <returns> the pattern to match against the object converted to a string.
		/// </returns>
		public virtual SpcfPattern Pattern
		{
			get { return mPattern; }

			set
			{
				// The setter refuses null, keeping the pattern set whenever it is changed through
				// this property.
				SpcfParamValidator.CheckIsNotNull(value, "pattern");
				mPattern = value;
			}
		}

		/// <summary> Gets the failure message of this validator.
		///
		///
		/// </summary>
		/// <returns> the failure message of this validator
		///
		/// </returns>
		public virtual string FailureMessage
		{
			get { return "Value cannot be converted to a string or does not match the regular expression pattern."; }
		}
		#endregion
	}	//ENDOF: class SpcfRegexValidator
}	//ENDOF: namespace Intuit.Spc.Foundations.Component.Preferences
