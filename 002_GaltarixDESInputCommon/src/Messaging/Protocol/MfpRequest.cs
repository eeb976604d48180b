/*
 * Abstract base of the request types, holding the credentials, device identity, job id and extra
 * properties sent with each message. String fields default to empty strings and the property array
 * to an empty array, though the setters accept null. Subclasses can override DataFiles to list
 * files that FileRequestQueue deletes once the request is consumed.
 */
using System;
using System.Collections;
using System.Text;
using Galtarix.DES.Input.Common.Model.Shortcut;

namespace Galtarix.DES.Input.Common.Messaging.Protocol 
{
    [Serializable]
    public abstract class MfpRequest : MfpMessage 
    {
        private String userName = "";

        private String password = "";

        private String deviceId = "";

        private String deviceIp = "";

        private String jobId = "";

        private Property[] properties = new Property[0];

        public virtual String UserName {
            get {
                return userName;
            }

            set {
                userName = value;
            }
        }


        public virtual String Password {
            get {
                return password;
            }

            set {
                password = value;
            }


        }

        public virtual String DeviceId {
            get {
                return deviceId;
            }

            set {
                deviceId = value;
            }
        }

        public virtual String DeviceIp {
            get {
                return deviceIp;
            }

            set {
                deviceIp = value;
            }
        }

        public virtual Property[] Properties {
            get { return properties; }
            set { properties = value; }
        }

        public virtual IList PropertiesAsList {
            get {
                IList propertyList;
                Property[] propertyArray = Properties;
                if (propertyArray != null) {
                    propertyList = new ArrayList(propertyArray);
                } else {
                    // A null array yields a read-only empty list, so Add on it throws
                    // NotSupportedException. A non-null array is copied, so edits to the list
                    // never reach Properties.
                    propertyList = ArrayList.ReadOnly(new ArrayList());
                }
                return propertyList;
            }
        }

        /// <remarks>
        /// default value=""
        /// </remarks>
        public virtual String JobId {
            get {
                return jobId;
            }

            set {
                jobId = value;
            }
        }

        public virtual IList DataFiles {
            get {
                // Returns a new empty list on each call, so the base request reports no data
                // files.
                return new ArrayList();
            }
        }

        public override String ToString() 
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(base.ToString());
            if (userName != null)
                sb.Append("\nuserName=" + userName);
            // Shows only that a password is set, never its value; an empty password still prints
            // the mask.
            if (password != null) {
                sb.Append("\npassword=*******");
            }
            if (deviceId != null)
                sb.Append("\ndeviceId=" + deviceId);
            if (deviceIp != null)
                sb.Append("\ndeviceIp=" + deviceIp);
            if (jobId != null) sb.Append("\njobId=" + jobId);
            if (properties != null) sb.Append("\nproperties=" + properties);
            return sb.ToString();
        }
    }
}
