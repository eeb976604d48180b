/*
 * Raises Tick only once its interval has passed without user activity, as measured by the shared
 * UserActivityMonitor. Each underlying tick compares idle time with the requested interval. If the
 * user was active in between, it re-arms base.Interval for just the remaining time instead of
 * firing. Enable starts it, and disposing also disposes the shared monitor.
 */
using System;
using System.Windows.Forms;
using log4net;

namespace Galtarix.DES.Input.Pelvitia.UI {
    public class UserInactivityTimer : Timer {
        /// <summary>
        /// The interval the caller asked for, since base.Interval may hold a shorter remaining
        /// wait.
        /// </summary>
        private int originalInterval;
        private static readonly ILog logger = LogManager.GetLogger(typeof(UserInactivityTimer));
        
        public UserInactivityTimer() {
            this.originalInterval = base.Interval;
        }

        public UserInactivityTimer(System.ComponentModel.IContainer container) : base(container) {
            this.originalInterval = base.Interval;
        }

        public void Enable() {
            // Reads the shared monitor only for its side effect, before the first tick relies on
            // it.
            var ignored = UserActivityMonitor.Instance;

            this.Enabled = true;
            this.Start();
            logger.DebugFormat("UserInactivityTimer ENABLED - Interval={0}.", this.Interval);
        }

        public void Disable() {
            this.Stop();
            this.Enabled = false;
            logger.Debug("UserInactivityTimer DISABLED.");
        }

        /// <summary>
        /// Returns the requested interval, not the possibly shortened base.Interval.
        /// </summary>
        public new int Interval {
            get {
                return this.originalInterval;
            }
            set {
                base.Interval = value;
                this.originalInterval = value;
            }
        }

        public TimeSpan ElapsedTimeSinceLastUserActivity {
            get {
                return UserActivityMonitor.Instance.ElapsedTimeSinceLastUserActivity;
            }
        }

        protected override void OnTick(EventArgs e) {
            var interval = TimeSpan.FromMilliseconds(this.originalInterval);
            var timeSinceLastUserActivity = UserActivityMonitor.Instance.ElapsedTimeSinceLastUserActivity;
            logger.Debug("ElapsedTimeSinceLastUserActivity = " + timeSinceLastUserActivity);
            var delta = interval.Subtract(timeSinceLastUserActivity);
            logger.Debug("delta.TotalMilliseconds: " + delta.TotalMilliseconds);

            // The tolerance is a tenth of the interval, capped at 50 ms. For 60000 ms, 6000 is
            // capped to 50, so a tick after 59980 ms idle (delta 20) fires.
            var tenth = originalInterval / 10;
            tenth = Math.Min(50, tenth);
            if (delta.TotalMilliseconds <= tenth) {
                logger.Debug("Calling OnTick");
                base.OnTick(e);
            }
            else {
                this.Stop();
                // remaining interval
                int intInterval = 0;
                // Fractional or non-positive remainders fall back to the full interval; for
                // example, a delta of 0.6 floors to 0.
                if (int.TryParse(Math.Floor(delta.TotalMilliseconds).ToString(), out intInterval) && intInterval > 0) {
                }
                else {
                    intInterval = originalInterval;
                }
                logger.Debug("Setting remaining interval to " + intInterval);
                base.Interval = intInterval;
                this.Start();
            }
        }

        protected override void Dispose(bool disposing) {
            logger.Info("-> Dispose");
            if (disposing) {
                UserActivityMonitor.Instance.Dispose();
            }
            base.Dispose(disposing);
            logger.Debug("<- Dispose");
        }
    }
}
