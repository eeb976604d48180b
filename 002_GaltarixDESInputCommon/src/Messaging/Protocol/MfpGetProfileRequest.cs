/*
 * Profile query request that tells the server which profile the device holds: its id, its
 * timestamp and whether no profile is assigned.
 */
using System;
using System.Text;
using Galtarix.DES.Input.Common.Model.Shortcut;
namespace Galtarix.DES.Input.Common.Messaging.Protocol
{
	[Serializable]
	public class MfpGetProfileRequest:MfpQueryRequest
	{
		public String CurrentProfileId
		{
			get
			{
				return currentProfileId;
			}
            set
            {
                currentProfileId = value;
            }
		}
		public long CurrentProfileTimestamp
		{
			get
			{
				return currentProfileTimestamp;
			}
            set
            {
                currentProfileTimestamp = value;
            }
		}
		public bool NoProfileAssigned
		{
			get
			{
				return noProfileAssigned;
			}
            set
            {
                this.noProfileAssigned = value;
            }
		}
		
		
		/// <summary>
		/// A null profile id is left out, but the timestamp is always shown. NoProfileAssigned is
		/// not printed, and the inherited request fields follow.
		/// </summary>
		public override String ToString()
		{
			StringBuilder sb = new StringBuilder();
			
			if (currentProfileId != null)
				sb.Append("\ncurrentProfileId=" + currentProfileId);
			
			sb.Append("\ncurrentProfileTimestamp=" + currentProfileTimestamp);
			sb.Append(base.ToString());
			return sb.ToString();
		}
		private String currentProfileId;
		private long currentProfileTimestamp;
		private bool noProfileAssigned;
	}
}
