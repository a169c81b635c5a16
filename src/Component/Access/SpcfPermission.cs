using System;
using Intuit.Spc.Foundations.Portability;

namespace Intuit.Spc.Foundations.Component.Access
{
    /// <summary>
    /// This is a class used to represent an access permission. 
    /// </summary>
    public class SpcfPermission
    {  
        /// <summary>
        /// Starts empty so the parameterless constructor leaves a non-null id. The public
        /// constructor may still store null.
        /// </summary>
        private string mIdentifier = "";
        private SpcfPermission()
        { }
 
        /// <summary>
		/// Create a named permission.
		/// </summary>
		/// <param name="identifier">name of the permission.</param>
		public SpcfPermission(string identifier)
        {
			mIdentifier = identifier;
		}

		/// <summary>
		/// Test for the equality of another object with this object.
		/// </summary>
		/// <param name="o"></param>
		/// <returns>
		/// True if this equals the other object; false otherwise.
		/// </returns>
		public override bool Equals(object o)
		{
			if(o == null)
			    return false;
			
			if(o is SpcfPermission)
			{
			    SpcfPermission p=(SpcfPermission) o;
                // A null identifier on either side makes the result false, so a permission with a
                // null id is not equal even to itself. Comparison is ordinal and case-sensitive.
                bool result = mIdentifier != null && p.mIdentifier != null && mIdentifier.Equals(p.mIdentifier);
				return result;
			}
			
		    return false;
		}

	    /// <summary>
		/// Get the identifier for this authorization permission.
		/// </summary>
		[Obsolete("Use Id property instead. This method will return permission ID")]
		public virtual string Name 
		{ 
			get { return mIdentifier; } 
		}

		/// <summary>
		/// Get the identifier for this authorization permission.
		/// </summary>
		public virtual string Id
		{
			get { return mIdentifier; }
		}

		/// <summary>
		/// Returns the unique HashCode for this object.
		/// </summary>
		/// <returns>Hashcode for this object.</returns>
		public override int GetHashCode()
		{
			// The hash uses the same identifier as Equals, so equal permissions hash alike; a
			// null identifier hashes to 0.
			return mIdentifier == null ? 0 : mIdentifier.GetHashCode();
		}
	}
}
