using System;
using Intuit.Spc.Foundations.Portability;
using Intuit.Spc.Foundations.Portability.Reflect;
using Intuit.Spc.Foundations.Portability.Security;

namespace Intuit.Spc.Foundations.Component.Preferences
{
    /// <summary>
    /// Provides methods, types, and constants that can be used with the preferences services to specify
    /// what level preferences that you want to retrieve or save. Unique and composite combinations of 
    /// map keys within and across preferences types allow for specification of a variety of preferences.
    /// The final data provided by the different combinations of preferences may represent a hierarchy of
    /// preferences, and indeed, the preference services provides access to such data depending on how the
    /// preferences are initially recorded.
    /// </summary>
    public class SpcfPreferencesContext
    {
        /// <summary>
        /// Wildcard values that are represented on the wire.
        /// </summary>
        public static readonly SpcfUniqueId AllTemplatesWildcard = SpcfUniqueId.CreateInstance("80db35f0-7986-11db-9fe1-0800200c9a66");
        /// <summary>
        /// These fixed IDs are compared by reference in ValidateContext and HasWildcards, so only
        /// these exact instances count as wildcards.
        /// </summary>
        public static readonly SpcfUniqueId AllItemsWildcard = SpcfUniqueId.CreateInstance("81db35f0-7986-11db-9fe1-0800200c9a67");

        /// <summary>
        /// Creates a new SpcfPreferencesContext object with the specified preferences type.
        /// </summary>
        /// <param name="preferencesType"> </param>
        public SpcfPreferencesContext(SpcfPreferencesTypeEnum preferencesType)
        {
            PreferencesType = preferencesType;
        }

        /// <summary>
        /// Creates an instance of SpcfPreferencesContext with the specified preferences type.
        /// </summary>
        /// <param name="preferencesType"> The preferences type to be used for the new context </param>
        /// <returns> A new instance of SpcfPreferencesContext conforming to the specified parameters. </returns>
        public static SpcfPreferencesContext CreateInstance(SpcfPreferencesTypeEnum preferencesType)
        {
            return new SpcfPreferencesContext(preferencesType);
        }

        /// <summary>
        /// Reset this context to its initial state. This method clears any template id, item id or global identity id
        /// specified, and resets the global identity type to UseAmsCurrentGlobalIdentityId.
        /// The preferencesType is not changed.
        /// </summary>
        public virtual void ResetContext()
        {
            // The preferences type is kept, so validation rules stay the same after a reset.
            mGlobalIdentityType = SpcfGlobalIdentityType.UseAmsCurrentGlobalIdentityId;
            mGlobalIdentityId = null;
            mTemplateId = null;
            mItemId = null;
        }

        /// <summary>
        /// This method throws an exception if the context is not complete given the specified preferences type.
        /// </summary>
        /// <param name="allowWildcards"> Whether wildcards are allowed to appear in this context </param>
        /// <exception cref="SpcfInvalidPreferencesContextException">if the context is in an invalid state </exception>
        public virtual void ValidateContext(bool allowWildcards)
        {
            // Is this preferences type indexed on template id?
            if (mPreferencesType.IsIndexedOnTemplate)
            {
                // Check for valid preferences context.
                if (mTemplateId == null)
                {
                    // A template-indexed type needs a template ID even when wildcards are allowed;
                    // the wildcard ID counts as a value.
                    throw new SpcfInvalidPreferencesContextException("Context requires a valid template ID.");
                }

                // Check for wildcards that aren't allowed
                if (!allowWildcards && mTemplateId == AllTemplatesWildcard)
                {
                    throw new SpcfInvalidPreferencesContextException("Context cannot contain wildcards.");
                }
            }

            // Check item wildcard if present
            if (!allowWildcards && mItemId == AllItemsWildcard)
            {
                throw new SpcfInvalidPreferencesContextException("Context cannot contain wildcards.");
            }

            // Is this preferences type indexed on global identity id?
            if (mPreferencesType.IsIndexedOnGlobalIdentity)
            {
                // Check for explicit global identity context.
                if (mGlobalIdentityType == SpcfGlobalIdentityType.AllGlobalIdentitiesWildcard)
                {
                    // With the wildcard identity type no identity ID is needed, since
                    // GlobalIdentityId returns null for it.
                    if (!allowWildcards)
                    {
                        throw new SpcfInvalidPreferencesContextException("Context cannot contain wildcards.");
                    }
                }
                else if (GlobalIdentityId == null)
                {
                    throw new SpcfInvalidPreferencesContextException("Context requires a global identity ID.");
                }
            }

            // Is this preferences type indexed on realm id?
            if (mPreferencesType.IsIndexedOnRealm)
            {
                // Check for valid realm in security context
                if (RealmId == null)
                {
                    throw new SpcfInvalidPreferencesContextException("Context requires a valid current realm for the current principal.");
                }
            }
        }

        /// <summary>
        /// This method returns true if the context is complete and does not contain wildcards
        /// </summary>
        /// <returns> true if the context is valid, false otherwise. </returns>
        public virtual bool IsValid(bool allowWildcards)
        {
            try
            {
                // Only context exceptions become false; any other exception still propagates.
                ValidateContext(allowWildcards);
                return true;
            }
            catch (SpcfInvalidPreferencesContextException)
            {
            }

            return false;
        }

        /// <summary>
        /// Indicates whether some other object is equal to this one.
        /// </summary>
        /// <param name="other"> The reference object with which to compare. </param>
        /// <returns> true if this object is the same as the other argument; false otherwise. </returns>
        public override bool Equals(object other)
        {
            if (other == null)
                return false;

            if (!(other is SpcfPreferencesContext))
                return false;

            SpcfPreferencesContext context = (SpcfPreferencesContext)other;
            SpcfPreferencesTypeEnum type = this.PreferencesType;
            if (!Equal(type, context.PreferencesType))
                return false;

            // Template and identity are compared only when the type is indexed on them, so unused
            // IDs do not affect equality.
            if (type.IsIndexedOnTemplate && !Equal(this.TemplateId, context.TemplateId))
                return false;

            // Identity is compared by the resolved value, so for the current-principal type the
            // result depends on who is signed in when this runs.
            if (type.IsIndexedOnGlobalIdentity && !Equal(this.GlobalIdentityId, context.GlobalIdentityId))
                return false;

            // Item IDs are always compared, which matches the hash below, which always includes
            // them.
            if (!Equal(this.ItemId, context.ItemId))
                return false;

            return true;
        }

        /// <summary>
        /// Returns a hash code value for the object. This method is supported for the benefit of hashtables such as those provided by the System.Collections class library.
        /// </summary>
        /// <returns> A hash code value for the object </returns>
        public override int GetHashCode()
        {
            SpcfPreferencesTypeEnum type = PreferencesType;
            // The hash uses the same fields and conditions as Equals, so equal contexts always
            // give equal hashes.
            int hashCode = type.GetHashCode();

            if (type.IsIndexedOnTemplate && TemplateId != null)
            {
                hashCode ^= TemplateId.GetHashCode();
            }

            // This can change between calls as the current principal changes, which would misplace
            // a context already used as a hash key.
            if (type.IsIndexedOnGlobalIdentity && GlobalIdentityId != null)
            {
                hashCode ^= GlobalIdentityId.GetHashCode();
            }

            if (ItemId != null)
            {
                hashCode ^= ItemId.GetHashCode();
            }

            return hashCode;
        }

        /// <summary>
        /// Compare objects for equality.
        /// </summary>
        /// <param name="o1"> Object to compare. </param>
        /// <param name="o2"> Object to compare. </param>
        /// <returns> true of Object are equivalent. false otherwise. </returns>
        private bool Equal(Object o1, Object o2)
        {
            if (o1 == o2)
            {
                return true;
            }
            if (o1 == null)
            {
                return false;
            }
            // This falls back to Equals for non-identical values, so IDs with the same value
            // compare equal even as separate instances.
            return o1.Equals(o2);
        }

        /// <summary>
        /// When set, this attribute determines the type of preferences that are stored in and retrieved from any backing store.
        /// </summary>
        public virtual SpcfPreferencesTypeEnum PreferencesType
        {
            get
            {
                return mPreferencesType;
            }
            set
            {
                SpcfParamValidator.CheckIsNotNull(value, "preferencesType");
                mPreferencesType = value;
            }
        }

        /// <summary>
        /// The template id to be used when a preferences type has template id indexing.
        /// </summary>
        public virtual SpcfUniqueId TemplateId
        {
            get
            {
                return mTemplateId;
            }
            set
            {
                mTemplateId = value;
            }
        }

        /// <summary>
        /// The item id to be used when a preferences type has item id indexing.
        /// </summary>
        public virtual SpcfUniqueId ItemId
        {
            get
            {
                return mItemId;
            }
            set
            {
                mItemId = value;
            }
        }

        /// <summary>
        /// This attribute must be set when a preferences type has global identity id indexing. For the wildcard
        /// global identity type this returns null; for UseAmsCurrentGlobalIdentityId it returns the current principal's id.
        /// </summary>
        public string GlobalIdentityId
        {
            get
            {
                if (mGlobalIdentityType == SpcfGlobalIdentityType.AllGlobalIdentitiesWildcard)
                {
                    return null;
                }
                else if (mGlobalIdentityType == SpcfGlobalIdentityType.UseAmsCurrentGlobalIdentityId)
                {
                    try
                    {
                        // A null principal or principal ID surfaces as a caught
                        // NullReferenceException and gives null.
                        return SpcfPrincipal.Current.Id;
                    }
                    catch (NullReferenceException)
                    {
                        // Just use null if there is no security context.
                    }
                    return null;
                }
                else
                {
                    return mGlobalIdentityId;
                }
            }

            set
            {
                // Setting an ID, even null, switches to the specified type, so the current
                // principal is no longer used.
                mGlobalIdentityId = value;
                mGlobalIdentityType = SpcfGlobalIdentityType.UseSpecifiedGlobalIdentityId;
            }
        }

        /// <summary>
        /// Gets and sets the global identity type.
        /// </summary>
        public SpcfGlobalIdentityType GlobalIdentityType
        {
            get
            {
                return mGlobalIdentityType;
            }
            set
            {
                SpcfParamValidator.CheckIsNotNull(value, "globalIdentityType");
                mGlobalIdentityType = value;
                // Any type other than UseSpecifiedGlobalIdentityId discards the stored ID, so
                // switching back later needs a new ID.
                if (mGlobalIdentityType != SpcfGlobalIdentityType.UseSpecifiedGlobalIdentityId)
                {
                    mGlobalIdentityId = null;
                }
            }
        }

        /// <summary>
        /// This attribute returns the realm ID. This can be null if a realm has not yet been established. Preferences that are  
        /// bound to individuals by virtual of their virtual membership in a realm will not be accessible or will not be savable
        /// without specifying a realm ID. The realm id is derived from the current principal's current realm.
        /// </summary>
        public string RealmId
        {
            get
            {
                try
                {
                    // The null principal and null realm cases are both handled by the catch below
                    // and give null.
                    return SpcfPrincipal.Current.CurrentRealm.RealmId;
                }
                catch (NullReferenceException)
                {
                    // Just use null if there is no security context.
                }
                return null;
            }
        }

        /// <summary>
        /// This method returns the value of hasWildcards attribute. If any of the ids is assigned one of 
        /// the wildcard values, this attribute will be true
        /// </summary>
        public virtual bool HasWildcards
        {
            get
            {
                // The identity wildcard only counts for identity-indexed types and the template
                // wildcard only for template-indexed types, but the item wildcard always counts.
                return ((mPreferencesType.IsIndexedOnGlobalIdentity && mGlobalIdentityType ==
                    SpcfGlobalIdentityType.AllGlobalIdentitiesWildcard) || ((
                    mPreferencesType.IsIndexedOnTemplate && mTemplateId == AllTemplatesWildcard) || mItemId == AllItemsWildcard));
            }
        }

        /// <summary>
        /// The template index id.
        /// </summary>
        private SpcfUniqueId mTemplateId;

        /// <summary>
        /// The item index id.
        /// </summary>
        private SpcfUniqueId mItemId;

        /// <summary>
        /// The global identity index id.
        /// </summary>
        private string mGlobalIdentityId;

        /// <summary>
        /// The preferences context pertinent to the current preferences request.
        /// </summary>
        private SpcfPreferencesTypeEnum mPreferencesType = SpcfPreferencesTypeEnum.CurrentMasterPreferences;

        /// <summary>
        /// The preferences global identity type pertinent to the current preferences request.
        /// </summary>
        private SpcfGlobalIdentityType mGlobalIdentityType = SpcfGlobalIdentityType.UseAmsCurrentGlobalIdentityId;
    }
}
