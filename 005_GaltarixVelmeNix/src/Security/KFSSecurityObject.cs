/*
 * Holds the identity data shared by users and groups: object ID, account ID, display name,
 * description, profile, SID, domain, and the local, linked and admin flags. The constructor turns
 * a null name or description into an empty string and starts SID and Domain empty.
 */
using System;
using Galtarix.IKFSLib.Security;
using System.Text;


namespace Galtarix.VelmeNix.Security
{
	public class KFSSecurityObject: KFSObject, IKFSSecurityObject
	{
		public KFSSecurityObject(String objectID, String userID, String name, String description)
		{
			this.ObjectID = objectID;
			this.UserID = userID;
			if (name == null)
			{
				name = String.Empty;
			}
			this.Name = name;
			if (description == null)
			{
				description = String.Empty;
			}
			this.Description = description;
			this.SID = String.Empty;
			this.Domain = String.Empty;
		}

		public String ObjectID { get; set; }

		private string userID;

		public String UserID
		{
			get
			{
			  if (String.IsNullOrEmpty(Domain))
          return userID;
			  return String.Format("{0}\\{1}", Domain, userID);
			}
			set
			{
				userID = value;
			}
		}

    public String Name { get; set; }

    public String Description { get; set; }

    public Int32 ProfileID { get; set; }
	
		public bool IsLinked { get; set; }

		public String Domain { get; set; }

		public String SID { get; set; }

		public bool IsLocal { get; set; }

    public bool IsAdmin { get; set; }

    public bool IsAdminUtil { get; set; }

		/// <summary>
		/// Local is tested before linked, so an object that is both reports Local; with neither
		/// flag set it reports Internal.
		/// </summary>
		public override string ToString()
		{
			StringBuilder result = new StringBuilder();
			result.AppendFormat("Object ID: {0}\tName: {1}\tProfileID: {2}\tType: ", ObjectID, Name, ProfileID);
			if (IsLocal)
			{
				result.Append("Local");
			}
			else if (IsLinked)
			{
				result.Append("Domain");
			}
			else
			{
				result.Append("Internal");

			}

			return result.ToString();
		}
	}
}
