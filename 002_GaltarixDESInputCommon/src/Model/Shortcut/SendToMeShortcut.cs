/*
 * A shortcut built from only a value string and a display value, with zero and nulls for the
 * backend and form fields. It reports the SEND_TO_ME icon type and has an inbox user name that
 * neither constructor sets.
 */
using System;

namespace Galtarix.DES.Input.Common.Model.Shortcut {
    [Serializable]
    public class SendToMeShortcut : Shortcut {
        private string inboxUserName;

        public SendToMeShortcut() {
        }

        public SendToMeShortcut(string valueStr, string displayValue): 
            base(0, null, null, null, null, valueStr, displayValue) {
        }

        public string InboxUserName {
            get { return inboxUserName; }
            set { inboxUserName = value; }
        }

        // send-to-me has a special icon
        protected override ShortcutIconType DeriveShortcutIconType() {
            return ShortcutIconType.SEND_TO_ME;
        }
    }
}
