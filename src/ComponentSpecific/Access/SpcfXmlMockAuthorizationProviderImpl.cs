/*
 * Answers permission checks for the current principal from an authorization document held in
 * configuration. Initialize reads the XML string from a configuration module, deserializes it into
 * AuthorizationData and validates it. CheckPermission and the Permissions property both read that
 * parsed object, so Initialize must run first. Access for a role comes from the permission's own
 * assignments or, failing that, from the nearest ancestor that assigns the role. Across a user's
 * roles, a single Grant is enough.
 */
using System;
using Intuit.Spc.Foundations.Portability.Security;
using Spring.Objects.Factory;
using System.Xml.Serialization;
using System.IO;
using Intuit.Spc.Foundations.Portability.Collections;
using Intuit.Spc.Foundations.PortabilitySpecific.Collections;
using Intuit.Spc.Foundations.Primary.Config;
using Intuit.Spc.Foundations.ComponentSpecific.Access.Xml;
using Intuit.Spc.Foundations.Component.Access;
using System.Xml;

namespace Intuit.Spc.Foundations.ComponentSpecific.Access
{
	public class SpcfXmlMockAuthorizationProviderImpl : ISpcfAuthorizationProvider
	{
		/// <summary>
		/// Module Id of the SpcfXmlMockAuthorizationData Configuration Object
		/// </summary>
		private const string SpcfMockXmlAuthorizationDataModuleId = "SpcfMockXmlAuthorizationData_2_1";

		/// <summary>
		/// Key by which the mock authorization xml is retrieved from the Configuration Object
		/// </summary>
		private const string SpcfAuthorizationDataMockXmlKey = "SpcfAuthorizationDataMockXml";

		/// <summary>
		/// Parsed document shared by every lookup below; it stays null until Initialize succeeds.
		/// </summary>
		private AuthorizationData mAuthorizationDataObject;

		private string mAuthorizationXmlChunk = "";

		#region IInitializingObject Members

		public virtual void Initialize()
		{
			try
			{
				//Loading data
				ISpcfConfiguration _configuration = SpcfConfigurationManager.Instance.GetConfiguration(SpcfMockXmlAuthorizationDataModuleId);
				this.mAuthorizationXmlChunk = _configuration.GetString(SpcfAuthorizationDataMockXmlKey);

				//Parsing document
				XmlSerializer serializer = new XmlSerializer(typeof(AuthorizationData));
				// Unknown elements are turned into an error instead of being skipped, which is
				// what the serializer does by default.
				serializer.UnknownElement += new XmlElementEventHandler(this.serializer_UnknownElement);
				using (var stringReader = new StringReader(this.mAuthorizationXmlChunk))
				{
					this.mAuthorizationDataObject = (AuthorizationData) serializer.Deserialize(stringReader);
				}

				//Validate Data
				SpcfXmlMockAuthorizationDataValidator.Validate(this.mAuthorizationDataObject);
			}
			catch(SpcfAccessModuleException)
			{
				throw;
			}
			catch(Exception e)
			{
				// An access-module exception raised during deserialization, such as one from the
				// unknown-element handler, can arrive wrapped in the serializer's own exception.
				// It is unwrapped here so callers see the original message.
				if (e.InnerException is SpcfAccessModuleException)
				{
					// if inner exception is a SpcfAccessModuleException thrown during validation rethrow it.
					throw e.InnerException;
				}
				else
				{
					// if is not one of exceptions that must be rethrow, set it as the inner one of a new SpcfAccessModuleException.
				throw new SpcfAccessModuleException("Error initializing Mock Xml Authorization Provider: " + e.Message, e);
				}
			}
		}

		/// <summary>
		/// Reports the element name and its position from the event arguments, so a malformed
		/// configuration entry can be located.
		/// </summary>
		void serializer_UnknownElement(object sender, XmlElementEventArgs e)
		{
			throw new SpcfAccessModuleException("Invalid Xml Mock Authorization Data: Unknown Element \"" + e.Element.Name + "\" in the mock authorization xml data at line " + e.LineNumber + " and position " + e.LinePosition+".");
		}

		#endregion

		#region ISpcfAuthorizationProvider Members

		public virtual bool CheckPermission(SpcfPermission permission)
		{
			// get current user
			SpcfPrincipal user = SpcfPrincipal.Current;

			if (user == null)
			{
				throw new SpcfAccessModuleException("Current user not set!");
			}

			SpcfList<SpcfRole> roles = user.Roles;
			if (roles != null)
			{
				// Roles are tried in list order. A Grant returns at once, while a Deny or a
				// missing assignment moves on to the next role, so a Deny on one role never
				// overrides a Grant on another. A null or empty role list ends in false.
				for (int i = 0; i < roles.Size; i++)
				{
					AccessType access = this.GetAccessAfterCheckingAnchestors(permission, roles.GetItem(i).Name);
					// A permission absent from the document is raised as an error rather than
					// treated as a refusal.
					if (access.Equals(AccessType.PermissionNotFound))
					{
						throw new SpcfAccessModuleException("Permission not Found!");
					}
					if (access.Equals(AccessType.Grant))
					{
						return true;
					}
				}	
			}
			return false;
		}

		public virtual SpcfList<SpcfPermission> Permissions
		{
			get 
			{
				// get current user
				SpcfPrincipal user = SpcfPrincipal.Current;

				if (user == null)
				{
					throw new SpcfAccessModuleException("Current user not set!");
				}

				SpcfList<SpcfRole> roles = user.Roles;
				SpcfList<SpcfPermission> effectivePermissions =  SpcfArrayList<object>.CreateInstance<SpcfPermission>();

				// A user with null Roles gets an empty list, as CheckPermission refuses such a user.
				for (int i = 0; roles != null && i < roles.Size; i++)
				{
					// Includes permissions granted only through an ancestor; the Contains check
					// below skips any already collected for an earlier role.
					SpcfList<string> effectivePermissionsForRole = this.GetEffectivePermissionsForRole(roles.GetItem(i).Name);
					foreach (string permissionName in effectivePermissionsForRole)
					{
						SpcfPermission spcfPermission = new SpcfPermission(permissionName);
						if (!effectivePermissions.Contains(spcfPermission))
						{
							effectivePermissions.Add(spcfPermission);
						}
					}
				}
				return effectivePermissions;
			}
		}

		/// <summary>
		/// Evaluates every permission in the document by its Name, keeping those that resolve to
		/// Grant for the role. When two entries share a Name, both resolve to the first one, and
		/// the Contains check keeps that name once.
		/// </summary>
		private SpcfList<string> GetEffectivePermissionsForRole(string roleName)
		{
			Permission[] permissions = this.mAuthorizationDataObject.Permission;
			SpcfList<string> effectivePermissionsForRole = SpcfArrayList<object>.CreateInstance<string>();
			if (permissions == null)
			{
				return effectivePermissionsForRole;
			}
			for(int i=0; i<permissions.Length; i++)
			{
				AccessType access = this.GetAccessAfterCheckingAnchestors(permissions[i].Name, roleName);
				if (access.Equals(AccessType.Grant) && !effectivePermissionsForRole.Contains(permissions[i].Name))
				{
					effectivePermissionsForRole.Add(permissions[i].Name);
				}
			}
			return effectivePermissionsForRole;
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Matches the SpcfPermission's Id against the Name attribute in the document, not against
		/// PermissionId. The permission's own assignment for the role decides first, and the parent
		/// chain is consulted only when it has none. A Deny on the permission itself therefore
		/// outranks a Grant on any ancestor.
		/// </summary>
		private AccessType GetAccessAfterCheckingAnchestors(SpcfPermission permission, string roleName)
		{
			string permissionID = permission.Id;
			Permission fPermission = this.GetPermissionByName(permissionID);

			if (fPermission == null)
			{
				return AccessType.PermissionNotFound;
			}

			AccessType accessTypeForThisPermission = this.GetAccess(fPermission.PermissionAssignment, roleName);
			if (!accessTypeForThisPermission.Equals(AccessType.PermissionAssignmentNotFound))
			{
				return accessTypeForThisPermission;
			}

			AccessType accessTypeForNextPermissionInHierarchy = this.IsPermissionHierarchyAssignedToRole(fPermission.PermissionId, roleName);
			if (!accessTypeForNextPermissionInHierarchy.Equals(AccessType.PermissionAssignmentNotFound))
			{
				return accessTypeForNextPermissionInHierarchy;
			}
			return AccessType.PermissionAssignmentNotFound;
		}

		private AccessType GetAccessAfterCheckingAnchestors(string permissionName, string roleName)
		{
			Permission fPermission = this.GetPermissionByName(permissionName);

			if (fPermission == null)
			{
				return AccessType.PermissionNotFound;
			}

			AccessType accessTypeForThisPermission = this.GetAccess(fPermission.PermissionAssignment, roleName);

			if (!accessTypeForThisPermission.Equals(AccessType.PermissionAssignmentNotFound))
			{
				return accessTypeForThisPermission;
			}

			AccessType accessTypeForNextPermissionInHierarchy = this.IsPermissionHierarchyAssignedToRole(fPermission.PermissionId, roleName);
			if (!accessTypeForNextPermissionInHierarchy.Equals(AccessType.PermissionAssignmentNotFound))
			{
				return accessTypeForNextPermissionInHierarchy;
			}
			return AccessType.PermissionAssignmentNotFound;
		}

		/**
		 * loop through array list and return the one that matches 
		 */
		private AccessType GetAccess(PermissionAssignment[] assignment, string roleName)
		{
			if (assignment != null)
			{
				for (int i = 0; i < assignment.Length; i++)
				{
					if (assignment[i].RoleName.Equals(roleName))
					{
						// Only the exact text Grant, the enum member's name, grants access; any
						// other value on a matching assignment counts as Deny. The first
						// assignment naming the role wins.
						if (assignment[i].Access.Equals(AccessType.Grant.ToString()))
						{
							return AccessType.Grant;
						}
						else
						{
							return AccessType.Deny;
						}
					}
				}
			}
			return AccessType.PermissionAssignmentNotFound;
		}

		/// <summary>
		/// Starts at the parent, not at the permission itself, and returns the access of the
		/// nearest ancestor with an assignment for the role. For C under B under A, with B denying
		/// the role and A granting it, C without its own assignment gets Deny from B. The walk
		/// stops at a null or empty parent id and relies on Validate having rejected circular
		/// chains.
		/// </summary>
		private AccessType IsPermissionHierarchyAssignedToRole(string permissionId, string roleName)
		{
			Permission permission = this.GetPermissionById(permissionId);

			if (permission == null)
			{
				return AccessType.PermissionNotFound;
			}

			string id = permission.ParentId;
			permission = this.GetPermissionById(id);

			while (permission != null)
			{
				id = permission.ParentId;

				AccessType access = this.GetAccess(permission.PermissionAssignment, roleName);

				if (!access.Equals(AccessType.PermissionAssignmentNotFound))
				{
					return access;
				}
				permission = this.GetPermissionById(id);	
			}

			return AccessType.PermissionAssignmentNotFound;
		}

		/// <summary>
		/// A null or empty id returns null, which is how the ancestor walk stops at the root.
		/// </summary>
		private Permission GetPermissionById(string permissionId)
		{
			if (permissionId == null || permissionId.Equals(""))
			{
				return null;
			}

			Permission[] permissions = this.mAuthorizationDataObject.Permission;

			if(permissions != null)
			{
				for(int i=0; i<permissions.Length; i++)
				{
					if (permissions[i].PermissionId.Equals(permissionId))
					{
						return permissions[i];
					}
				}
			}

			return null;
		}

		private Permission GetPermissionByName(string name)
		{
			if(name == null || name.Equals(""))
			{
				return null;
			}

			Permission[] permissions = this.mAuthorizationDataObject.Permission;

			if(permissions != null)
			{
				for(int i=0; i<permissions.Length; i++)
				{
					if(permissions[i].Name.Equals(name))
					{
						return permissions[i];
					}
				}
			}

			return null;
		}

		#endregion
		#region Internal Classes

		/// <summary>
		/// PermissionNotFound means the requested permission is not in the document.
		/// PermissionAssignmentNotFound means neither the permission nor any ancestor mentions the
		/// role.
		/// </summary>
		internal enum AccessType
		{
			Grant,
			Deny,
			PermissionNotFound,
			PermissionAssignmentNotFound
		}

        #endregion
    }
}
