/*
 * Extends Shortcut with a user name and password, set through the long constructor or the two
 * properties. The shorter constructor fills in an empty shortcut name and
 * ShortcutTypeEnum.UNKNOWN. Equals and GetHashCode are inherited from Shortcut, so the credentials
 * play no part in equality or hashing.
 */
using System;
using System.Text;

namespace Galtarix.DES.Input.Common.Model.Shortcut
{

	[Serializable]
	public class GroupShortcut : Shortcut
	{

		private string password = null;
		private string userName = null;

		public GroupShortcut()
		{
		}

		public GroupShortcut(sbyte backendType, string id, string backendId, string dataStoreName, string formTypeId, string valueStr, string displayValue, string shortcutName, ShortcutTypeEnum shortcutType, string userName, string password) : base(backendType, id, backendId, dataStoreName, formTypeId, valueStr, displayValue, shortcutName, shortcutType)
		{
			this.userName = userName;
			this.password = password;
		}

		public GroupShortcut(sbyte backendType, string id, string backendId, string dataStoreName, string formTypeId, string valueStr, string displayValue, string userName, string password) : this(backendType, id, backendId, dataStoreName, formTypeId, valueStr, displayValue, "", ShortcutTypeEnum.UNKNOWN, userName, password)
		{
		}

		public string Password
		{
			get
			{
				return password;
			}
			set
			{
				this.password = value;
			}
		}


		public string UserName
		{
			get
			{
				return userName;
			}
			set
			{
				this.userName = value;
			}
		}


		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			// The password's text never appears in the result: a non-null password is shown as
			// asterisks and a null one as <null>.
			sb.Append("\nGroupShortcut: {userName='").Append(userName != null ? userName : "<null>").Append("', password='").Append(password != null ? "******', " : "<null>', ");
			sb.Append(base.ToString());
			sb.Append("}");
			return sb.ToString();
		}
	}
}
