/*
 * An application-wide message filter that timestamps the latest keyboard or mouse message and
 * reports the time elapsed since then. Instance creates the monitor and registers it with
 * Application.AddMessageFilter on first use, and again after Dispose has cleared it. The timestamp
 * is static, so it survives the replacement of an instance.
 */
using System;
using System.Windows.Forms;

namespace Galtarix.DES.Input.Pelvitia.UI
{
    /// <summary>
    /// Records the time of the last key or mouse input anywhere in the application, through an
    /// application message filter. Every UserInactivityTimer disposes the shared instance, so
    /// Instance installs a fresh monitor after a Dispose.
    /// </summary>
    public class UserActivityMonitor : IMessageFilter, IDisposable
    {
        private const int WM_KEYDOWN = 0x100, WM_KEYUP = 0x101, WM_SYSKEYDOWN = 0x104, WM_SYSKEYUP = 0x105;
        private const int WM_MOUSEMOVE = 0x200, WM_LBUTTONDOWN = 0x201, WM_LBUTTONUP = 0x202, WM_RBUTTONDOWN = 0x204, WM_MOUSEWHEEL = 0x20A;

        private static readonly object sync = new object();
        private static UserActivityMonitor instance;
        /// <summary>
        /// Set when the type initializes, so until input arrives, elapsed time counts from the
        /// first use of the class.
        /// </summary>
        private static DateTime lastActivity = DateTime.Now;

        public static UserActivityMonitor Instance
        {
            get
            {
                // The lock ensures concurrent callers create and register no more than one
                // instance.
                lock (sync)
                {
                    if (instance == null)
                    {
                        instance = new UserActivityMonitor();
                        Application.AddMessageFilter(instance);
                    }
                    return instance;
                }
            }
        }

        public TimeSpan ElapsedTimeSinceLastUserActivity
        {
            get { return DateTime.Now - lastActivity; }
        }

        public bool PreFilterMessage(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_KEYDOWN: case WM_KEYUP: case WM_SYSKEYDOWN: case WM_SYSKEYUP:
                case WM_MOUSEMOVE: case WM_LBUTTONDOWN: case WM_LBUTTONUP: case WM_RBUTTONDOWN: case WM_MOUSEWHEEL:
                    // Only the messages listed above update the timestamp.
                    lastActivity = DateTime.Now;
                    break;
            }
            // Returning false passes every message on, so the filter only observes input and never
            // consumes it.
            return false;
        }

        public void Dispose()
        {
            lock (sync)
            {
                // The filter is removed first. The shared instance is cleared only if it is this
                // object, so disposing an older monitor does not drop a newer registered one.
                Application.RemoveMessageFilter(this);
                if (instance == this)
                {
                    instance = null;
                }
            }
        }
    }
}
