using System;
using Intuit.Spc.Foundations.Portability;
using Intuit.Spc.Foundations.Portability.Collections;
using Intuit.Spc.Foundations.Portability.Io;
using Intuit.Spc.Foundations.Primary.Xml;
using Intuit.Spc.Foundations.Primary.Serialization;
using Intuit.Spc.Foundations.Component.Factory;
using Intuit.Spc.Foundations.Component.Xml;

namespace Intuit.Spc.Foundations.Component.Preferences
{
	/// <summary>
	/// SPCF <see cref="SpcfPreferencesProvider"/> abstract base class which provide 
	/// a common interface for accessing preferences. 
	/// <p/>
	/// A <see cref="SpcfPreferencesProvider"/> can be created thru spring.net config file. This class 
	/// can not be used directly to persist or retrieve application preferences.
	/// Typically application developers would use <see cref="Intuit.Spc.Foundations.Component.Preferences.SpcfPreferencesManager"/>
	/// for their application preferences needs. 
	/// <code>
	///	Sample configuration:
	///	<object id="XmlFilePreferencesProvider" type="Intuit.Spc.Foundations.Component.Preferences.SpcfXmlFilePreferencesProvider, Intuit.Spc.Foundations.Component.Preferences">
	///	 <property name="ConfigurationReader" ref="XmlConfigurationReader" />
	///	</object>
	/// </code>
	/// </summary>
	public abstract class SpcfPreferencesProvider
	{
		/// <summary>
		/// Wrapper that gives the value list a single root object for the XML binder. Its members
		/// are kept non-private, and the List setter is kept, because Deserialize reads the list
		/// back through this type.
		/// </summary>
		private class ListHolder
		{
			/// <summary>
			/// Starts out as an empty list, so a holder that is built without a list still
			/// serializes and deserializes as an empty list rather than null.
			/// </summary>
			private SpcfList<object> mList = SpcfArrayList<object>.CreateInstance<object>();

			public virtual SpcfList<object> List
			{
				get { return mList; }
				set { mList = value; }
			}

		}

		/// <summary>
		/// <c>GetProvider</c> provides functionality to retrieve a
		/// <see cref="SpcfPreferencesProvider"/> object, through Spring.net.
		/// </summary>
		/// <param name="providerID">
		/// The provider id of <see cref="SpcfPreferencesProvider"/>
		/// </param>
		/// <returns>a <see cref="SpcfPreferencesProvider"/> object</returns>
		/// <exception cref="SpcfPreferencesInitializationException">
		/// This exception is thrown if a <see cref="SpcfPreferencesProvider"/>
		/// can not be initialized. This happens if a wrong provider id is used or 
		/// if the <c>XmlConfigurationReader</c> is invalid.
		/// </exception>
		public static T GetProvider<T>(String providerID) where T : SpcfPreferencesProvider
		{
			SpcfParamValidator.CheckIsNotNullOrBlankString(providerID, "providerID");

			try
			{
				// The component factory resolves the id and the type. A wrong id surfaces as
				// SpcfComponentFactoryException, and a component of another type surfaces as
				// InvalidCastException. Both are rewrapped below, so callers see only preferences
				// exceptions.
				return SpcfComponentFactory.Instance.GetComponent<T>(providerID);
			}
			catch (SpcfComponentFactoryException e)
			{
				throw new SpcfPreferencesInitializationException(e);
			}
			catch (InvalidCastException e)
			{
				throw new SpcfClassCastException(e);
			}
		}
		
		/// <summary>
		/// Copies preferences nodes from a source context to a target context.
		/// If the target node already exists, performs a deep copy of subtree 
		/// from source. If the target node does not exist, performs a shallow
		/// copy.
		/// </summary>
		/// <param name="preferencesId">a node id</param>
		/// <param name="sourceContext">source context</param>
		/// <param name="targetContext">target context</param>
		/// <param name="overwrite">
		///	  <c>true</c> if entries in the target context should 
		///   be overwritten with entries from the source context
		///   <c>false</c> otherwise
		/// </param>
		public void Copy(String preferencesId, SpcfPreferencesContext sourceContext, SpcfPreferencesContext targetContext, bool overwrite)
		{
			SpcfParamValidator.CheckIsNotNullOrBlankString(preferencesId, "preferencesId");
			SpcfParamValidator.CheckIsNotNull(sourceContext, "sourceContext");
			SpcfParamValidator.CheckIsNotNull(targetContext, "targetContext");

			// The source context is checked with false and the target with true. Only the target
			// side goes through the stricter check, which can allow wildcards, so the
			// bulk-operation guard below applies to the target only.
			sourceContext.ValidateContext(false);
			targetContext.ValidateContext(true);

			// Providers that cannot do bulk operations reject wildcard targets here. DoCopy is
			// therefore never called with a wildcard target on such providers.
			if (!SupportsBulkOperations && targetContext.HasWildcards)
			{
				throw new SpcfBulkOperationsNotSupportedException("Provider does not support bulk operations.");
			}

			DoCopy(preferencesId, sourceContext, targetContext, overwrite);
		}

		/// <summary>
		/// <para>
		/// Removes the node of a context.
		/// </para>
		/// <para>
		/// Invoking this method renders this context and its descendents
		/// unusable.  Associated resources will be released.
		/// </para>
		/// <para>
		/// Note: if a given provider does not support bulk operations
		/// this method can only be called with a context without any wildcards.
		/// </para>
		/// </summary>
		/// <param name="preferencesId">a node id</param>
		/// <param name="context">the context whose node must be removed</param>
		public void Delete(String preferencesId, SpcfPreferencesContext context)
		{
			SpcfParamValidator.CheckIsNotNullOrBlankString(preferencesId, "preferencesId");
			SpcfParamValidator.CheckIsNotNull(context, "context");

			// A delete may target many nodes, so the context is validated in the same mode as a
			// copy target and then checked against bulk support.
			context.ValidateContext(true);

			if (!SupportsBulkOperations && context.HasWildcards)
			{
				throw new SpcfBulkOperationsNotSupportedException("Provider does not support bulk operations.");
			}

			DoDelete(preferencesId, context);
		}

		/// <summary>
		/// Removes the node and all the entries but leaves the
		/// root node itself undeleted. 
		/// <ul>
		/// <li> While specifying the node path for the root node,
		/// you should use "/" and not an empty string (""). </li>
		/// </ul>
		/// </summary>
		/// <param name="preferencesId">a node id</param>
		public void Delete(String preferencesId)
		{
			SpcfParamValidator.CheckIsNotNullOrBlankString(preferencesId, "preferencesId");

			// Calls the overload that takes no context. No context check or bulk check is run on
			// this path.
			DoDelete(preferencesId);
		}

		/// <summary>
		/// Returns true if the given preferences node exists in the given context;
		/// false otherwise.
		/// </summary>
		/// <param name="preferencesId">a node id</param>
		/// <param name="context">a preferences context</param>
		/// <returns>
		/// Returns <c>true</c> if the preferences node exists;
		/// <c>false</c> otherwise. 
		/// </returns>
		public bool Exists(String preferencesId, SpcfPreferencesContext context)
		{
			SpcfParamValidator.CheckIsNotNullOrBlankString(preferencesId, "preferencesId");
			SpcfParamValidator.CheckIsNotNull(context, "context");

			context.ValidateContext(false);

			return DoExists(preferencesId, context);
		}

		/// <summary>
		/// Returns an entry from the persistent store as an
		/// untyped SpcfList.
		/// </summary>
		/// <param name="key">the key for the entry</param>
		/// <returns>the value of the entry as a list or null
		///          if the entry isn't in the database.</returns>
		public SpcfList<object> GetEntry(String preferencesId, SpcfPreferencesContext context, String key)
		{
			SpcfParamValidator.CheckIsNotNullOrBlankString(preferencesId, "preferencesId");
			SpcfParamValidator.CheckIsNotNull(context, "context");
			SpcfParamValidator.CheckIsNotNullOrBlankString(key, "key");

			context.ValidateContext(false);

			return DoGetEntry(preferencesId, context, key);
		}

		/// <summary>
		/// Stores an entry in the persistent store.
		/// </summary>
		/// <param name="context">a context in which this entry resides</param>
		/// <param name="key">entry key</param>
		/// <param name="vals">a list of untyped objects</param>
		/// <param name="serialize">
		/// if <c>true</c> store the given elements using Xml object serialization 
		/// mechanism, if <c>false</c> then attempt to convert then as atomic values
		/// </param>
		public void SetEntry(String preferencesId, SpcfPreferencesContext context, String key, SpcfList<object> vals, bool serialize)
		{
			SpcfParamValidator.CheckIsNotNullOrBlankString(preferencesId, "preferencesId");
			SpcfParamValidator.CheckIsNotNull(context, "context");
			SpcfParamValidator.CheckIsNotNullOrBlankString(key, "key");
			SpcfParamValidator.CheckIsNotNull(vals, "vals");

      // Entries are single-node operations, so the context is validated in the same mode as a
      // read.
      context.ValidateContext(false);

			DoSetEntry(preferencesId, context, key, vals, serialize);
		}

    /// <summary>
    /// Retrieves the entries for a given context.
    /// </summary>
    /// <param name="preferencesId">a node id</param>
    /// <param name="context">a preferences context</param>
    /// <returns>a map containing name/value pairs for a given context</returns>
    public SpcfPreferencesEntries GetEntries(String preferencesId, SpcfPreferencesContext context)
    {
      SpcfParamValidator.CheckIsNotNullOrBlankString(preferencesId, "preferencesId");
      SpcfParamValidator.CheckIsNotNull(context, "context");

      context.ValidateContext(false);

      return DoGetEntries(preferencesId, context);
    }

    /// <summary>
    /// Sets entries in the persistent store.
    /// </summary>
    /// <param name="preferencesId">a node id</param>
    /// <param name="context">a preferences context</param>
    /// <param name="entries">a structure containing name/value pairs, 
    ///     where value is always a list of atomic objects (i.e. no nesting)
    /// </param>
    public void SetEntries(String preferencesId, SpcfPreferencesContext context, SpcfPreferencesEntries entries)
    {
      SpcfParamValidator.CheckIsNotNullOrBlankString(preferencesId, "preferencesId");
      SpcfParamValidator.CheckIsNotNull(context, "context");
      SpcfParamValidator.CheckIsNotNull(entries, "entries");

      context.ValidateContext(false);

      DoSetEntries(preferencesId, context, entries);
    }

		/// <summary>
		/// Migrates preferences node from one version to another.
		/// </summary>
		/// <param name="preferencesId">a node id</param>
		/// <param name="newVersionId">new version id</param>
		public void Migrate(String preferencesId, String newVersionId)
		{
			SpcfParamValidator.CheckIsNotNullOrBlankString(preferencesId, "preferencesId");
			SpcfParamValidator.CheckIsNotNullOrBlankString(newVersionId, "newVersionId");

			DoMigrate(preferencesId, newVersionId);
		}

		/// <summary>
		/// Gets the version id of the node
		/// </summary>
		/// <param name="preferencesId">a node id</param>
		/// <returns>node version id</returns>
		public String GetVersionId(String preferencesId)
		{
			SpcfParamValidator.CheckIsNotNullOrBlankString(preferencesId, "preferencesId");
			return DoGetVersionId(preferencesId);
		}

		/// <summary>
		/// Sets the version id of the node
		/// </summary>
		/// <param name="preferencesId">a node id</param>
		/// <param name="versionId">a version id</param>
		public void SetVersionId(String preferencesId, String versionId)
		{
			SpcfParamValidator.CheckIsNotNullOrBlankString(preferencesId, "preferencesId");
			// The version id may be blank, since only null is rejected here. Migrate, by contrast,
			// rejects blank ids.
			SpcfParamValidator.CheckIsNotNull(versionId, "versionId");

			DoSetVersionId(preferencesId, versionId);
		}

		/// <summary>
		/// Sub-classes should override this method if they support versioning.
		/// Versioned based providers can migrate a preferences node from one schem
		/// version to another
		/// </summary>
		/// <param name="preferencesId">a node id</param>
		/// <param name="newVersionId">a new version id</param>
		protected virtual void DoMigrate(String preferencesId, String newVersionId)
		{
			throw new SpcfInvalidOperationException();
		}
		
		private static String SerializeObject(Object o)
		{
			// A null object is written as an empty string, and DeserializeObject maps an empty
			// string back to null. The two methods must keep this pairing.
			if (o == null)
			{
				return "";
			}

			SpcfStringBuilder sb = SpcfStringBuilder.CreateInstance();

			SpcfXmlWriter w = SpcfXmlWriter.CreateInstance(sb);
			SpcfXmlBinder b = SpcfXmlBinder.CreateInstance();

			// No link resolver is passed, so the object graph is written without resolving links.
			b.Serialize(w, o, (ISpcfLinkResolver)null);

			return sb.ToString();
		}

		private static Object DeserializeObject(String s)
		{
			// Both null and the empty string mean "no object", which matches what SerializeObject
			// writes for null.
			if (s == "" || s == null)
			{
				return null;
			}

			SpcfXmlBinder b = SpcfXmlBinder.CreateInstance();
			SpcfStringReader sr = SpcfStringReader.CreateInstance(s);
			SpcfXmlReader r = SpcfXmlReader.CreateInstance(new SpcfXmlReaderSettings(), sr);

			return b.Deserialize(r, (ISpcfLinkResolver)null);
		}


		/// <summary>
		/// Converts a list into an XML.serializable string
		/// </summary>
		/// <param name="list">a list to serialize</param>
		/// <returns>an xml string</returns>
		protected static String Serialize(SpcfList<object> list)
		{
			// Always wraps the list in a ListHolder, even when the list is null, so every
			// non-empty string written here has the same root shape that Deserialize casts back to
			// ListHolder. A null list is stored as an empty list rather than as an empty string.
			ListHolder listHolder = new ListHolder();

			if (list != null)
			{
				listHolder.List = list;
			}

			return SerializeObject(listHolder);
		}

		/// <summary>
		/// Converts an xml string into an list
		/// </summary>
		/// <param name="s">a string representation of a list</param>
		/// <returns>list object</returns>
		protected static SpcfList<object> Deserialize(String s)
		{
			// The cast expects the root object of the XML to be a ListHolder, which holds for
			// anything produced by Serialize. Any other root type makes the cast throw
			// InvalidCastException.
			ListHolder listHolder = (ListHolder)DeserializeObject(s);

			// Null or empty input gives back a new empty list, never null, so callers can
			// enumerate the result without a null check.
			if (listHolder == null)
			{
				return SpcfArrayList<object>.CreateInstance<object>();
			}
			else
			{
				return listHolder.List;
			}
		}

		protected abstract void DoCopy(String preferencesId, SpcfPreferencesContext sourceContext, SpcfPreferencesContext targetContext, bool overwrite);

		protected abstract void DoDelete(String preferencesId, SpcfPreferencesContext context);

		protected abstract void DoDelete(String preferencesId);

    protected abstract bool DoExists(String preferencesId, SpcfPreferencesContext context);

    protected abstract void DoSetEntry(String preferencesId, SpcfPreferencesContext context, String key,
                                       SpcfList<object> vals, bool serialize);

    protected abstract SpcfList<object> DoGetEntry(String preferencesId, SpcfPreferencesContext context, String key) ;

    protected abstract SpcfPreferencesEntries DoGetEntries(String preferencesId, SpcfPreferencesContext context);

    protected abstract void DoSetEntries(String preferencesId, SpcfPreferencesContext context, SpcfPreferencesEntries entries);

		protected abstract String DoGetVersionId(String preferencesId);

		protected abstract void DoSetVersionId(String preferencesId, String versionId);

		/// <summary>
		/// Decides whether Copy and Delete accept contexts that contain wildcards.
		/// </summary>
		public abstract bool SupportsBulkOperations { get; }

    public abstract String ProviderId { get; }
  }
}
