using System;
using System.Text;
using Galtarix.DES.Input.Common.Model.Shortcut;

namespace Galtarix.DES.Input.Common.Model {

    /// <summary>
    /// Holds a Profile object which will be used to keep Shortcut and Profile data up to date
    /// in the backend. The Profile object is returned to the clients in response to their requests.
    /// </summary>
    public class Profile {

        /// <summary>
        /// Status of the Profile object
        /// </summary>
        public enum Status {
            OK, NoLicense, ServerUnreachable, ServerError
        }

        private readonly Status status;
        private readonly string errorMessage;
        // the shortcuts
        private readonly GlobalShortcut[] shortcuts;
        private readonly long deviceProfileTimestamp;
        private bool hasCoversheet;
        private bool hasSendToMe;
        private bool hasSendToInbox;

        /// <summary>
        /// Construct a response with some result code.
        /// </summary>
        /// <param name="shortcuts">List of Global Shortcuts</param>
        /// <param name="status">status of the request</param>
        /// <param name="errorMessage">non-empty if the request failed for some reason</param>
        /// <param name="deviceProfileTimestamp">Last time the device profile was modified in epoch milliseconds</param>
        public Profile(GlobalShortcut[] shortcuts, Status status, string errorMessage, long deviceProfileTimestamp, bool hasCoversheet, bool hasSendToMe, bool hasSendToInbox) {
            // A null shortcut array becomes empty and a null message becomes "", so the getters
            // never return null for these.
            this.shortcuts = shortcuts ?? new GlobalShortcut[0];
            this.deviceProfileTimestamp = deviceProfileTimestamp;
            this.status = status;
            this.errorMessage = errorMessage ?? "";
            this.hasCoversheet = hasCoversheet;
            this.hasSendToMe = hasSendToMe;
            this.hasSendToInbox = hasSendToInbox;
        }

        /// <summary>
        /// List of all global Shortcuts
        /// </summary>
        public GlobalShortcut[] Shortcuts {
            get { return shortcuts; }
        }

        /// <summary>
        /// Status of the Profile
        /// </summary>
        public Status ProfileStatus {
            get { return status; }
        }

        /// <summary>
        /// Error message that describes if/why the profile could not be retrieved
        /// </summary>
        public string ErrorMessage {
            get { return errorMessage; }
        }

        /// <summary>
        /// Last time the Profile data was modified in epoch milliseconds
        /// </summary>
        public long DeviceProfileTimestamp {
            get { return deviceProfileTimestamp; }
        }
       
        /// <summary>
        /// indicates if the backend supports coversheets
        /// </summary>
        public bool HasCoversheet {
            get { return hasCoversheet; }
        }

        /// <summary>
        /// indicates if the backend supports send-to-me
        /// </summary>
        public bool HasSendToMe {
            get { return hasSendToMe; }
        }

        /// <summary>
        /// indicates if the backend supports the send-to-inbox provider
        /// </summary>
        public bool HasSendToInbox {
            get { return hasSendToInbox; }
        }        
        /// <summary>
        /// The feature flags are not included in this text.
        /// </summary>
        public override String ToString() {
            StringBuilder sb = new StringBuilder();
            sb.Append("\nProfile:");
            sb.Append("\ndeviceProfileTimestamp=" + deviceProfileTimestamp);
            sb.Append("\nstatus=" + status);
            sb.Append("\nerrorMessage=" + errorMessage);

            for (int i = 0; i < shortcuts.Length; i++) {
                sb.Append("\nshortcut[" + i + "]=").Append(shortcuts[i]);
            }

            return sb.ToString();
        }
    }
}
