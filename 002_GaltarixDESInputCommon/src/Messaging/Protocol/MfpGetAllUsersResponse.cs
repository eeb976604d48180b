using System;
using System.Text;
using Galtarix.DES.Input.Common.Model.Shortcut;

namespace Galtarix.DES.Input.Common.Messaging.Protocol{
	/// <summary> 
	/// Message from DES Server for given Users. 
	/// </summary> 
    [Serializable] 
    public class MfpGetAllUsersResponse : MfpServerResponse 
    {
		private String[] users = new String[0];
        
		/// <summary>
		/// Gets or sets the Users. 
		/// </summary>
		public virtual string[] Users
		{
			get {return users;}
			set {this.users = value;}
		}

		/// <summary>
		/// toString method
		/// </summary>
		public override String ToString() 
		{ 
			StringBuilder result = new StringBuilder();
			result.Append("\nUsers: ");
			// Every name, including the last, is followed by ", "; for example {"a","b"} gives "a,
			// b, ".
			foreach (string username in users) 
			{
				result.Append(username);
				result.Append(", ");
			}
			result.Append(base.ToString());
			return result.ToString();
		}

	}
}
