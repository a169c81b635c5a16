/*
 * Maps one Permission element. PermissionId, Name and ParentId come from attributes, and nested
 * PermissionAssignment elements fill the array. ParentId links to another permission's
 * PermissionId, while the provider looks up requested permissions by Name.
 */
using System.Xml.Serialization;

namespace Intuit.Spc.Foundations.ComponentSpecific.Access.Xml
{
	[XmlRoot("Permission")]
	public class Permission 
	{
		private PermissionAssignment[] permissionAssignmentField;

		private string permissionIdField;

		private string nameField;

		private string parentIdField;

		/// <summary>
		/// Null when the element has no assignments; the provider treats that as no assignment for
		/// any role.
		/// </summary>
		[XmlElement("PermissionAssignment", typeof(PermissionAssignment))]
		public PermissionAssignment[] PermissionAssignment 
		{
			get 
			{
				return this.permissionAssignmentField;
			}
			set 
			{
				this.permissionAssignmentField = value;
			}
		}

		[XmlAttribute("PermissionId")]
		public string PermissionId 
		{
			get 
			{
				return this.permissionIdField;
			}
			set 
			{
				this.permissionIdField = value;
			}
		}

		[XmlAttribute("Name")]
		public string Name 
		{
			get 
			{
				return this.nameField;
			}
			set 
			{
				this.nameField = value;
			}
		}
				
		[XmlAttribute("ParentId")]
		public string ParentId 
		{
			get 
			{
				return this.parentIdField;
			}
			set 
			{
				this.parentIdField = value;
			}
		}
	}
}
