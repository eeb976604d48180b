/*
 * A Shortcut that also carries a user name and a password, both of which can be set after
 * construction. The shorter constructor supplies an empty shortcut name and
 * ShortcutTypeEnum.UNKNOWN. ToString masks any non-null password as six asterisks, writes <null>
 * for a missing user name or password, then appends the base Shortcut text.
 */
using System;
using System.Text;

namespace Galtarix.DES.Input.Common.Model.Shortcut {
    [Serializable]
    public class PersonalShortcut : Shortcut {
        private string password;
        private string userName;

        public PersonalShortcut() {
        }

        public PersonalShortcut(sbyte backendType, string id, string backendId, string dataStoreName, string formTypeId, 
            string valueStr, string displayValue, string shortcutName, ShortcutTypeEnum shortcutType, string userName, string password):
            base(backendType, id, backendId, dataStoreName, formTypeId, valueStr, displayValue, shortcutName, shortcutType) {
            this.userName = userName;
            this.password = password;
        }

        public PersonalShortcut(sbyte backendType, string id, string backendId, string dataStoreName, string formTypeId, 
            string valueStr, string displayValue, string userName, string password):
            this(backendType, id, backendId, dataStoreName, formTypeId, valueStr, displayValue, "", ShortcutTypeEnum.UNKNOWN, userName, password) {
        }
        
        public string Password {
            get { return password; }
            set {
                password = value;
            }
        }

        public string UserName {
            get { return userName; }
            set {
                userName = value;
            }
        }

        public override String ToString() {
            StringBuilder sb = new StringBuilder();
            // The quote and comma that close the password part sit inside both ternary strings, so
            // either branch ends the same way. For example, user name "u1" with any password gives
            // {userName='u1', password='******', followed by the base text and }.
            sb.Append("\nPersonalShortcut: {userName='").Append(userName == null ? "<null>" : userName)
                                            .Append("', password='")
                                            .Append(password == null ? "<null>', " : "******', ");
            sb.Append(base.ToString());
            sb.Append("}");
            return sb.ToString();
        }
    }
}
