/*
 * Maps one role's access on a permission from the RoleName and Access attributes; Access must read
 * exactly Grant or Deny to pass validation.
 */
using System.Xml.Serialization;

namespace Intuit.Spc.Foundations.ComponentSpecific.Access.Xml
{
	[XmlRoot("PermissionAssignment")]
	public class PermissionAssignment 
	{

		private string roleNameField;

		private string accessField;

		[XmlAttribute("RoleName")]
		public string RoleName 
		{
			get 
			{
				return this.roleNameField;
			}
			set 
			{
				this.roleNameField = value;
			}
		}

		[XmlAttribute("Access")]
		public string Access 
		{
			get 
			{
				return this.accessField;
			}
			set 
			{
				this.accessField = value;
			}
		}
	}
}
