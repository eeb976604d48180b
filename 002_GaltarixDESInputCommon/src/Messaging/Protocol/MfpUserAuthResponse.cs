using System;
using Galtarix.DES.Input.Common.Model.Shortcut;
using System.Text;

namespace Galtarix.DES.Input.Common.Messaging.Protocol
{
	/// <summary> 
	/// Message from DES Server for given Personal and Group Shortcuts. 
	/// </summary> 
	[Serializable] 
	public class MfpUserAuthResponse : MfpServerResponse 
	{ 
		/// <summary>
		/// Starts empty; the setter accepts null, which ToString skips.
		/// </summary>
		private Shortcut[] personalAndGroupShortcuts = new Shortcut[0];

		private bool loggedIn;

		/// <summary>Getter and setter for user case</summary>
		private String correctCaseUserName;
        
		/// <summary>
		/// Gets or sets the personalAndGroupShortcut. 
		/// </summary>
		public virtual Shortcut[] PersonalAndGroupShortcuts
		{
			get { return personalAndGroupShortcuts;}
			set { personalAndGroupShortcuts = value;}
		}

		/// <summary>
		/// False until set.
		/// </summary>
		public bool LoggedIn
		{
			get { return loggedIn; }
			set { loggedIn = value; }
		}
		
		/// <summary>The user name with correct case sens. </summary>
		public String CorrectCaseUserName 
		{
			set{ correctCaseUserName = value; } 
			// Null until set; holds the user name as the server spells it.
			get{ return correctCaseUserName; }
		}

		/// <summary>
		/// toString method
		/// </summary>
		public override String ToString() 
		{
			StringBuilder result = new StringBuilder();
			if (personalAndGroupShortcuts != null) 
			{
				for (int i = 0; i < personalAndGroupShortcuts.Length; i++) 
				{
					result.Append("\nshortcut[" + i + "]=").Append(personalAndGroupShortcuts[i]);
				}
			}
			// These lines end with an extra newline, so a blank line separates them in the output.
			result.Append("\nloggedIn=" + this.loggedIn + "\n");
			result.Append("\ncorrectCaseUserName=" + this.correctCaseUserName + "\n");
			result.Append(base.ToString());
			return result.ToString();
		}
	}
}
