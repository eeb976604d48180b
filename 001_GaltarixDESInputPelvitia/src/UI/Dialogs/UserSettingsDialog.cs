/*
 * A service dialog for seven numeric client settings from ApplicationResources: timeouts, refresh
 * and retry intervals, and the minimum free disk space. Save parses every field and requires each
 * interval and timeout to be at least 1 and the disk minimum to be at least 0. It then writes the
 * values back in a fixed order.
 */
using Galtarix.DES.Input.Common;

namespace Galtarix.DES.Input.Pelvitia.UI.Dialogs
{
    /// <summary>
    /// Hidden service page (Ctrl+Shift+C on the entry screen) for the client's timeouts, intervals
    /// and storage limit.
    /// </summary>
    public class UserSettingsDialog : SettingsEntryDialog
    {
        public UserSettingsDialog()
            : base("Settings")
        {
            ApplicationResources res = ApplicationResources.Instance;
            AddField("comm", "Server timeout (s):", res.DesServerCommTimeoutSecs);
            AddField("license", "Licence check interval (s):", res.LicenseCheckIntervalSecs);
            AddField("profile", "Profile refresh interval (s):", res.ProfileRefreshIntervalSecs);
            AddField("users", "User list refresh interval (s):", res.UserListRefreshIntervalSecs);
            AddField("retry", "Message retry interval (s):", res.MessageRetryIntervalSecs);
            AddField("scancomplete", "Scan complete timeout (s):", res.Scancomplete_Timeout);
            AddField("disk", "Minimum free disk (MB):", res.Disk_Space_Minimum_Mb);
        }

        protected override string Save()
        {
            // A non-numeric field throws FormatException before anything is written, and the base
            // dialog shows its message.
            int comm = int.Parse(Fields["comm"].Text), license = int.Parse(Fields["license"].Text);
            int profile = int.Parse(Fields["profile"].Text), users = int.Parse(Fields["users"].Text);
            int retry = int.Parse(Fields["retry"].Text), scanComplete = int.Parse(Fields["scancomplete"].Text);
            // The disk minimum is parsed as a long, so it may exceed the int range.
            long disk = long.Parse(Fields["disk"].Text);
            // A disk minimum of 0 passes this check, while 0 in any interval or timeout is
            // rejected.
            if (comm < 1 || license < 1 || profile < 1 || users < 1 || retry < 1 || scanComplete < 1 || disk < 0)
            {
                return "Intervals and timeouts must be at least 1.";
            }
            // Nothing is written until every field has parsed and passed the check above.
            ApplicationResources res = ApplicationResources.Instance;
            // These two setters do not save; the setters below save all settings.
            res.Scancomplete_Timeout = scanComplete;
            res.Disk_Space_Minimum_Mb = disk;
            res.DesServerCommTimeoutSecs = comm;
            res.LicenseCheckIntervalSecs = license;
            res.ProfileRefreshIntervalSecs = profile;
            res.UserListRefreshIntervalSecs = users;
            res.MessageRetryIntervalSecs = retry;
            return null;
        }
    }
}
