/*
 * Reply to a user-name validation query, carrying a validity flag and a user name string from the
 * server. ToString lists these two fields before the inherited response fields.
 */
using System;
using System.Text;
using Galtarix.DES.Input.Common.Model.Shortcut;
namespace Galtarix.DES.Input.Common.Messaging.Protocol
{

	[Serializable]
	public class MfpValidateUserNameResponse:MfpServerResponse
	{
		public bool Valid
		{
			get
			{
				return valid;
			}
            set
            {
                this.valid = value;
            }
		}
		public String CorrectCaseUserName
		{
			get
			{
				return correctCaseUserName;
			}
            set
            {
                this.correctCaseUserName = value;
            }
		}
		public override String ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("\nvalid=" + valid + "\n");
			sb.Append("\ncorrectCaseUserName=" + correctCaseUserName + "\n");
			sb.Append(base.ToString());
			return sb.ToString();
		}
		private bool valid;
		private String correctCaseUserName;
	}
}
