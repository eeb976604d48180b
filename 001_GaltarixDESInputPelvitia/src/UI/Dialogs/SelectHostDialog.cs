/*
 * A service dialog with three text fields for the server host, port and protocol, prefilled from
 * ApplicationResources. Save trims and checks the fields, writes all three values back and calls
 * UpdateConfiguration. It returns an error text, which keeps the dialog open, when the host is
 * empty or the port is outside 1 to 65535.
 */
using System;

using Galtarix.DES.Input.Common;
using Galtarix.DES.Input.Common.Messaging.WebServices;
using Galtarix.DES.Input.Pelvitia.Properties;

namespace Galtarix.DES.Input.Pelvitia.UI.Dialogs
{
    /// <summary>
    /// Edits the DES server's host, port and protocol and applies them with UpdateConfiguration.
    /// </summary>
    public class SelectHostDialog : SettingsEntryDialog
    {
        public SelectHostDialog()
            : base(PelvitiaClientUIText.screen_entry_change_server_host)
        {
            ApplicationResources res = ApplicationResources.Instance;
            AddField("host", "Host:", res.DesServerHost);
            AddField("port", "Port:", res.DesServerPort);
            AddField("protocol", "Protocol (http, https):", res.DesServerProtocol);
        }

        protected override string Save()
        {
            ApplicationResources res = ApplicationResources.Instance;
            string host = Fields["host"].Text.Trim();
            // A non-numeric port makes int.Parse throw FormatException. OkButton_Click in the base
            // class catches it and shows its message.
            int port = int.Parse(Fields["port"].Text.Trim());
            if (host.Length == 0 || port <= 0 || port > 65535)
            {
                return "Host and port (1-65535) are required.";
            }
            // The protocol name is matched ignoring case, so HTTPS is accepted as well as https.
            TransportProtocol protocol = (TransportProtocol)Enum.Parse(typeof(TransportProtocol), Fields["protocol"].Text.Trim(), true);
            res.DesServerHost = host;
            res.DesServerPort = port;
            res.DesServerProtocol = protocol;
            // UpdateConfiguration is called only after all three values have been assigned.
            res.UpdateConfiguration();
            return null;
        }
    }
}
