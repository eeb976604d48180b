/*
 * Translates the state events of one user scan job into calls on a ScanJobTracker. The constructor
 * subscribes to the job's state event, so every state change reaches HandleStateChanged. That
 * method maps scan starts, per-file events, cancellations, failures and user-action boundaries
 * onto the tracker's start and end calls.
 */
using System;
using Galtarix.DES.Input.Common.Scan.Controller;
using Galtarix.DES.Input.Common.Scan;

namespace Galtarix.DES.Input.Pelvitia.Controller
{
    public class DocTrackerScanJobListener
    {
        private readonly ScanJobTracker tracker;

        /// <summary>
        /// Counts SCANNING events for this job, so the job-level start is tracked once across
        /// several batches.
        /// </summary>
        private int batchCounter;
        private readonly IUserScanJob userScanJob;

        public DocTrackerScanJobListener(IUserScanJob userScanJob, ScanJobTracker tracker)
        {
            this.tracker = tracker;

            this.userScanJob = userScanJob;
            userScanJob.StateEventHandler += HandleStateChanged;
        }

        public virtual void HandleStateChanged(Object sender, UserScanJobEvent usjEvent)
        {
            switch (usjEvent.State)
            {
                case UserScanJobInterface.SCAN_FILE:
                    // Each scanned file is tracked as a page that starts and ends at the same
                    // timestamp, the one carried by the event.
                    tracker.TrackPageScanStart(usjEvent.UserScanJobInfo.Timestamp);
                    tracker.TrackPageScanEnd(true, null, usjEvent.UserScanJobInfo.Timestamp); // Page scanning cannot fail or be cancelled
                    break;
                case UserScanJobInterface.SCANNING:
                    // Post-increment: the test sees the old value, so only the first SCANNING
                    // event (counter 0) opens the scan job; every batch still opens a scan.
                    if (batchCounter++ == 0)
                    {
                        tracker.TrackScanJobStart();
                    }
                    tracker.TrackScanStart();
                    break;
                case UserScanJobInterface.SCAN_CANCELLED:
                    tracker.TrackScanCancelled();
                    break;
                case UserScanJobInterface.SCAN_FAILED:
                    tracker.TrackScanFailed("Scan failed: " + usjEvent.Message);
                    break;
                case UserScanJobInterface.USER_ACTION:
                    tracker.TrackScanEnd(true, null); // Scan will not report failure at this point
                    break;
            }
        }
    }
}
