using System;
using System.Text;

namespace Galtarix.DES.Input.Common.Messaging.Protocol{
	/// <summary> 
	/// Staging DES Server message for sendToMe request. 
	/// </summary> 
	[Serializable] 
	public class MfpSendToMeRequest : MfpSubmitRequest 
	{
		private String inboxUser = ""; 

		/// <summary>
		/// Gets or sets the inboxuser.
		/// </summary>
		public virtual String InboxUser
		{
			get { return inboxUser;}
			set { this.inboxUser = value;}
		}

		/// <summary>
		/// toString method
		/// </summary>
		public override String ToString() 
		{ 
			StringBuilder result = new StringBuilder();
			// The line is omitted only when inboxUser is null; an empty user still prints
			// "inboxUser=".
			if (inboxUser != null) 
			{
				result.Append("\ninboxUser=" + inboxUser);
			}
			result.Append(base.ToString());
			return result.ToString();
		}
	}
}
