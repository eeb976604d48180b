/*
 * Gives a shortcut the SEND_TO_INBOX icon when it is built through the two-string constructor,
 * because the base constructor calls the overridden DeriveShortcutIconType. It also carries an
 * inbox user name.
 */
using System;

namespace Galtarix.DES.Input.Common.Model.Shortcut
{

    [Serializable]
	public class SendToInboxShortcut : Shortcut
	{
		private string inboxUserName = null;

		public SendToInboxShortcut()
		{
		}

		public SendToInboxShortcut(string valueStr, string displayValue) : base(0,null,null,null,null,valueStr,displayValue)
		{
			
		}

		public string InboxUserName
		{
			get
			{
				return inboxUserName;
			}
			set
			{
				this.inboxUserName = value;
			}
		}


		protected override ShortcutIconType DeriveShortcutIconType()
		{
			return ShortcutIconType.SEND_TO_INBOX;
		}
	}
}
