using System;
using Intuit.Spc.Foundations.Portability;

namespace Intuit.Spc.Foundations.Component.Preferences
{
	/// <summary> This subclass of validator verifies that an object is within a specified range.
	/// </summary>
	public class SpcfRangeValidator<T> : ISpcfPreferencesValueValidator where T : System.IComparable<T> 
	{
		#region Class Definition
		// --------------------------------------------
		// Class-level Constants & Member Variables
		// --------------------------------------------

		/// <summary> The starting range of the valid numbers (or null for no minimum). </summary>
		private T mRangeStart;

		/// <summary> Whether or not mRangeStart is inclusive (true) or exclusive (false). </summary>
		private bool mIncludeStart;

		/// <summary> The ending range of the valid numbers (or null for no maximum). </summary>
		private T mRangeEnd;

		/// <summary> Whether or not mRangeEnd is inclusive (true) or exclusive (false). </summary>
		private bool mIncludeEnd;

		// --------------------------------------------
		// Class-level Constructors
		// --------------------------------------------

		/// <summary> Constructor.
		///
		/// </summary>
		/// <param name="rangeStart">   the starting range of the valid numbers (or null for no minimum)
		/// </param>
		/// <param name="includeStart"> whether or not rangeStart is inclusive (true) or
		///                             exclusive (false)
		/// </param>
		/// <param name="rangeEnd">     the ending range of the valid numbers (or null for no maximum)
		/// </param>
		/// <param name="includeEnd">   whether or not rangeEnd is inclusive (true) or exclusive (false)
		/// 
		/// </param>
		/// <throws>  SpcfIllegalArgumentException if rangeStart is greater than rangeEnd </throws>
		public SpcfRangeValidator(T rangeStart, bool includeStart, T rangeEnd, bool includeEnd)
		{
			//only makes an exception if they are both non-null and out of order
			if ((!ReferenceEquals(rangeStart, null)) && (!ReferenceEquals(rangeEnd, null)))
			{
				//if the start is greater than end, then its invalid
				if (rangeStart.CompareTo(rangeEnd) > 0)
				{
					// Only ordering is checked; equal bounds are allowed, and with either end
					// exclusive they make a range that accepts no value.
					throw new SpcfIllegalArgumentException("Range start must be less than or equal to range end.");
				}
			}
			// A null bound means that side is unbounded; this only applies when T is a reference
			// type, as a value type is never null.
			mRangeStart = rangeStart;
			mIncludeStart = includeStart;
			mRangeEnd = rangeEnd;
			mIncludeEnd = includeEnd;
		}
		#endregion
		#region Public Methods
		/// <summary> Sets the range of the validator.
		///
		/// </summary>
		/// <param name="rangeStart">   the starting range of the valid numbers (or null for no minimum)
		/// </param>
		/// <param name="includeStart"> whether or not rangeStart is inclusive (true) or exclusive (false)
		/// </param>
		/// <param name="rangeEnd">     the ending range of the valid numbers (or null for no maximum)
		/// </param>
		/// <param name="includeEnd">   whether or not rangeEnd is inclusive (true) or exclusive (false)
		/// 
		/// </param>
		/// <throws>  SpcfIllegalArgumentException if rangeStart is greater than rangeEnd </throws>
		public virtual void SetRange(T rangeStart, bool includeStart, T rangeEnd, bool includeEnd)
		{
			// Same ordering rule as the constructor; on failure the existing range is left
			// unchanged.
			if ((!ReferenceEquals(rangeStart, null)) && (!ReferenceEquals(rangeEnd, null)))
			{
				if (rangeStart.CompareTo(rangeEnd) > 0)
				{
					throw new SpcfIllegalArgumentException("Range start must be less than or equal to range end.");
				}
			}
			mRangeStart = rangeStart;
			mIncludeStart = includeStart;
			mRangeEnd = rangeEnd;
			mIncludeEnd = includeEnd;
		}

		/// <summary> Determines if specified object is valid as per this validator.
		///
		/// </summary>
		/// <param name="val"> the object to validate
		///
		/// </param>
		/// <returns>  true if the object is valid; false otherwise
		///
		/// </returns>
		public virtual bool IsValid(System.Object val)
		{
			try
			{
				// Null is always invalid, even when both bounds are null.
				if (val == null)
				{
					return false;
				}
				// A value of another type throws InvalidCastException here, which the catch below
				// turns into false.
				T num = (T) val;
				if (!ReferenceEquals(mRangeStart, null))
				{
					if (mIncludeStart)
					{
						// With an inclusive start the bound itself passes; for a range from 1 to
						// 10, 1 is valid when inclusive and invalid when exclusive.
						if (mRangeStart.CompareTo(num) > 0)
							return false;
					}
					else if (mRangeStart.CompareTo(num) >= 0)
						return false;
				}
				if (!ReferenceEquals(mRangeEnd, null))
				{
					if (mIncludeEnd)
					{
						// Inclusive end keeps the bound itself; for a range from 1 to 10, 10
						// passes only when the end is inclusive.
						if (mRangeEnd.CompareTo(num) < 0)
							return false;
					}
					else if (mRangeEnd.CompareTo(num) <= 0)
						return false;
				}
				// Reached only after every configured bound has passed, so with both bounds null
				// any non-null value of type T is valid.
				return true;
			}
			catch (System.InvalidCastException)
			{
			}
			return false;
		}
		#endregion
		#region Public Properties
		/// <summary> Gets the starting range of the valid numbers.
		///
		/// </summary>
		/// <returns> the starting range of the valid numbers (or null for no minimum)
		///
		/// </returns>
		public virtual T RangeStart
		{
			get { return mRangeStart; }
		}

		/// <summary> Gets whether or not mRangeStart is inclusive (true) or exclusive (false).
		///
		/// </summary>
		/// <returns> whether or not mRangeStart is inclusive (true) or exclusive (false)
		///
		/// </returns>
		public virtual bool IncludeRangeStart
		{
			get { return mIncludeStart; }
		}

		/// <summary> Gets the ending range of the valid numbers.
		///
		/// </summary>
		/// <returns> the ending range of the valid numbers (or null for no maximum)
		///
		/// </returns>
		public virtual T RangeEnd
		{
			get { return mRangeEnd; }
		}

		/// <summary> Gets whether or not mRangeEnd is inclusive (true) or exclusive (false).
		///
		/// </summary>
		/// <returns> whether or not mRangeEnd is inclusive (true) or exclusive (false)
		///
		/// </returns>
		public virtual bool IncludeRangeEnd
		{
			get { return mIncludeEnd; }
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
			get { return "Object is not of the correct type, is null, or is outside the specified range."; }
		}
		#endregion
	}	//ENDOF: class SpcfRangeValidator
}	//ENDOF: namespace Intuit.Spc.Foundations.Component.Preferences
