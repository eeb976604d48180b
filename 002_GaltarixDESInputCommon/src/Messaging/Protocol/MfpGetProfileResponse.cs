/*
 * Server reply to a profile query, carrying the profile id, its global shortcuts, a timestamp,
 * three feature flags and a ProfileState value. The id and shortcuts start non-null, as an empty
 * string and an empty array, but the setters accept null.
 */
using System;
using System.Text;
using Galtarix.DES.Input.Common.Model.Shortcut;
namespace Galtarix.DES.Input.Common.Messaging.Protocol
{


	[Serializable]
	public class MfpGetProfileResponse:MfpServerResponse
	{
		
		public bool HasCoversheet
		{
			get
			{
				return hasCoversheet;
			}

			set
			{
				this.hasCoversheet = value;
			}
		}
		
		
		public bool HasSendToMe
		{
			get
			{
				return hasSendToMe;
			}

			set
			{
				this.hasSendToMe = value;
			}
		}
		
		
		public bool HasSendToInbox
		{
			get
			{
				return hasSendToInbox;
			}

			set
			{
				this.hasSendToInbox = value;
			}
		}

		public enum ProfileState { Unknown, ProfileReceived, UseCurrent, NoneAssigned };

		private String profileId = "";
        private Galtarix.DES.Input.Common.Model.Shortcut.GlobalShortcut[] shortcuts = new Galtarix.DES.Input.Common.Model.Shortcut.GlobalShortcut[0];
		/// <summary>
		/// Int16.MinValue widened to long, which is -32768. ProfileTimestamp returns this until a
		/// value is set.
		/// </summary>
		private const long DefaultTimestamp = Int16.MinValue;
		private long profileTimestamp = DefaultTimestamp;
		private bool hasCoversheet;
		private bool hasSendToMe; 
		private bool hasSendToInbox;
		/// <summary>
		/// Stays Unknown until the setter assigns one of the other states.
		/// </summary>
		private ProfileState deviceProfileState = ProfileState.Unknown;

        /// <remarks>
        /// default value=""
        /// </remarks>
        public String ProfileId
        {
            get
            {
                return profileId;
            }

            set
            {
                profileId = value;
            }
        }
        /// <remarks>
        /// default value=GlobalShortcut[0]
        /// </remarks>
		public GlobalShortcut[] Shortcuts
		{
			get
			{
				return shortcuts;
			}

			set
			{
                shortcuts = value;
			} 
		}

		/// <remarks>
		/// default value=Int16.MinValue
		/// </remarks>    
		public long ProfileTimestamp
		{
			get
			{
				return profileTimestamp;
			}

			set
			{
                profileTimestamp = value;
			} 
		}

		public ProfileState DeviceProfileState
		{
			get
			{
				return deviceProfileState;
			}

			set
			{
				deviceProfileState = value;
			}
		}

		/// <summary>
		/// A null id prints &lt;null&gt;. A null or empty shortcut array prints shortcuts[]=[];
		/// otherwise each shortcut gets its own indexed line. The three flags and
		/// DeviceProfileState are not included.
		/// </summary>
		public override String ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("\nprofileId=");
			if (ProfileId != null)
			{
				sb.Append(profileId);
			}
			else
			{
				sb.Append("<null>");
			}
			if (Shortcuts != null && Shortcuts.Length > 0)
			{
				for (int i = 0; i < Shortcuts.Length; i++)
				{
					sb.Append("\nshortcuts[" + i + "]=" + Shortcuts[i]);
				}
			}
			else
			{
				sb.Append("\nshortcuts[]=[]");
			}
			sb.Append("\nprofileTimestamp=" + ProfileTimestamp);
			sb.Append(base.ToString());
			return sb.ToString();
		}


		public MfpGetProfileResponse()
		{
		}
	}
}
