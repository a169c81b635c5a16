/*
 * Root of the mock authorization XML; its Permission array stays null when the document has no
 * Permission elements.
 */
using System.Xml.Serialization;

namespace Intuit.Spc.Foundations.ComponentSpecific.Access.Xml
{
    [XmlRoot("AuthorizationData")]
    public class AuthorizationData
	{
		private Permission[] permissionField;

		[XmlElement("Permission", typeof(Permission))]
		public Permission[] Permission 
		{
			get 
			{
				return this.permissionField;
			}
			set 
			{
				this.permissionField = value;
			}
		}

	}
}
