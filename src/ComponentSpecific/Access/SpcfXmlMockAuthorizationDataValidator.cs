/*
 * Checks a deserialized authorization document before it is used, throwing
 * SpcfAccessModuleException on the first rule any permission breaks. Validate walks the
 * permissions in document order. For each one it requires a non-blank unique id, a parent id that
 * exists somewhere in the array, a parent chain with no loop, and assignments whose access text is
 * exactly Grant or Deny. The private helpers look permissions up by id and follow parent links for
 * the loop check.
 */
using Intuit.Spc.Foundations.ComponentSpecific.Access.Xml;
using Intuit.Spc.Foundations.Component.Access;
using Intuit.Spc.Foundations.PortabilitySpecific.Collections;
using Intuit.Spc.Foundations.Portability.Collections;

namespace Intuit.Spc.Foundations.ComponentSpecific.Access
{
    public class SpcfXmlMockAuthorizationDataValidator
	{
		private const string GrantAccess = "Grant";
		private const string DenyAccess = "Deny";

		public SpcfXmlMockAuthorizationDataValidator()
		{
		}

		public static void Validate(AuthorizationData xmlDataObj)
		{
			Permission[] permissions = xmlDataObj.Permission;

			//basic validation
			SpcfArrayList<string> allPermissions = new SpcfArrayListImpl<string>();
			// A document with no Permission elements passes with nothing checked.
			if (permissions != null)
			{
				foreach (Permission permission in permissions)
				{
					//No null or empty permission Ids
					if (permission.PermissionId == null || permission.PermissionId.Trim().Equals(""))
					{
						throw new SpcfAccessModuleException("Permission Id cannot be an empty string or null");
					}

					//no two permissions with same Id
					if (allPermissions.Contains(permission.PermissionId))
					{
						// Reached on the second of two equal ids, because the list only holds the
						// ids of permissions already visited.
						throw new SpcfAccessModuleException("Two or more Permissions have same permission Id");
					}
					else
					{
						allPermissions.Add(permission.PermissionId);
					}

					//Every parent Id either is null or has a corresponding permission
					if (permission.ParentId != null && GetPermission(permissions, permission.ParentId) == null)
					{
						// The parent lookup searches the whole array, so a parent may appear after
						// its child in the document.
						throw new SpcfAccessModuleException("Parent Permission Id does not exist - " + permission.ParentId);
					}

					//No parent Permission Reference that ends up in circle reference
					if (permission.ParentId != null && HasCircularParentReference(permissions, permission.PermissionId, permission.ParentId))
					{
						throw new SpcfAccessModuleException("Parent Permission Reference ends up in circular reference for the permission - " + permission.PermissionId);
					}

					//No unknown assignment type names
					PermissionAssignment[] assignments = permission.PermissionAssignment;
					if (assignments != null)
					{
						foreach (PermissionAssignment assignment in assignments)
						{
							if (!assignment.Access.Equals(GrantAccess) && !assignment.Access.Equals(DenyAccess))
							{
								throw new SpcfAccessModuleException("Unknown access type - " + assignment.Access);

							}
						}
					}

				}
			}
		}

		/// <summary>
		/// Follows parent links from the given parent, recording each visited id, starting with the
		/// permission itself; meeting any id twice means a loop. For A with parent B and B with
		/// parent A, the set holds A, then B, and the lookup of B's parent returns A, already seen,
		/// so the result is true. A missing or null parent ends the walk with false.
		/// </summary>
		private static bool HasCircularParentReference(Permission[] permissions, string permissionId, string parentId)
		{
			SpcfList<string> usedIds = SpcfArrayList<object>.CreateInstance<string>();
			usedIds.Add(permissionId);
			Permission parentPermission = GetPermission(permissions, parentId);
			while (parentPermission != null)
			{
				if (usedIds.Contains(parentPermission.PermissionId))
				{
					return true;
				}
				else
				{
					usedIds.Add(parentPermission.PermissionId);
				}
				parentPermission = GetPermission(permissions, parentPermission.ParentId);
			}
			return false;
		}

		private static Permission GetPermission(Permission[] permissions, string permissionId)
		{
			if (permissions != null)
			{
				for (int i = 0; i < permissions.Length; i++)
				{
					if (permissions[i].PermissionId.Equals(permissionId))
					{
						return permissions[i];
					}
				}
			}
			return null;
		}
	}
}
