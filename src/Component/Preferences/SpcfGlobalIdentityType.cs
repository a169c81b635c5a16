namespace Intuit.Spc.Foundations.Component.Preferences
{
	/// <summary>This class contains all the global identity types
	/// that may be used when preferences are specified based on global identity in a <see cref="SpcfPreferenceDescriptor"/>
	/// </summary>
	public sealed class SpcfGlobalIdentityType
	{
		/// <summary>
		/// Private constructor: only the three fields below exist, so instances can be compared by
		/// reference.
		/// </summary>
		private SpcfGlobalIdentityType(){}

		/// <summary>
		/// Use the global identity that is specified for this descriptor instance directly.  </summary>
		public static readonly SpcfGlobalIdentityType UseSpecifiedGlobalIdentityId = new SpcfGlobalIdentityType();

		/// <summary>
		/// Use all available global identities as a wildcard to aggregate preferences for any existing
		/// global identity.</summary>
		public static readonly SpcfGlobalIdentityType AllGlobalIdentitiesWildcard = new SpcfGlobalIdentityType();

        /// <summary>
		/// Use thread of current caller - wraps AMS SpcfSession information</summary>
		public static readonly SpcfGlobalIdentityType UseAmsCurrentGlobalIdentityId = new SpcfGlobalIdentityType();
	}
}
