/*
 * Builds the label shown for a shortcut's destination. Send-to-inbox shortcuts get a localized
 * format string filled with the inbox user's name, and every other shortcut uses its own
 * DisplayValue.
 */
using System.Text;
using Galtarix.DES.Input.Common.Model.Shortcut;
using Galtarix.DES.Input.Pelvitia.Properties;

namespace Galtarix.DES.Input.Pelvitia.UI {
    public class ShortcutUtil {
        public static string GetDestinationDisplayName(Shortcut destination) {
            if (destination is SendToInboxShortcut) {
                SendToInboxShortcut inboxShortcut = (SendToInboxShortcut)destination;
                StringBuilder builder = new StringBuilder();
                builder.AppendFormat(PelvitiaClientUIText.name_destinationtype_sendtoinbox, inboxShortcut.InboxUserName);
                return builder.ToString();
            }
            else {
                return destination.DisplayValue;
            }
        }
    }


}
