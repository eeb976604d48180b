/*
 * Drives a user scan job over repeated batch scans. It reports progress to state listeners and to
 * the ScanJobEventHandler. The first Scan call starts the job; each later call first ends the
 * previous user action, then checks disk space, scans a batch, and sends one SCAN_FILE event per
 * new image file. Done, Cancel and SetFailed end the job: each hands the image files to the
 * handler as pages, deletes them and reports the outcome. Job state lives in a private
 * UserScanJobInfo that is handed out through Clone.
 */
using System;
using System.IO;
using Galtarix.DES.Input.Common;
using Galtarix.DES.Input.Common.Model;
using Galtarix.DES.Input.Common.Scan.Controller;
using Galtarix.DES.Input.Common.Util;
using log4net;
using Galtarix.DES.Input.Common.Model.Shortcut;
using Galtarix.DES.Input.Common.Scan;

namespace Galtarix.DES.Input.Pelvitia.Controller
{
	public class PelvitiaUserScanJob : UserScanJob
    {
        private static ILog logger = LogManager.GetLogger(typeof(PelvitiaUserScanJob));
        protected static PelvitiaApplicationResources pelvitiaResources = PelvitiaApplicationResources.Instance;

        /// <summary>
        /// The job's own state, changed in place by the methods below.
        /// </summary>
        private UserScanJobInfo userScanJobInfo;
        private IPelvitiaScanBatch pelvitiaScanBatch;
        private String jobId;

        /// <summary>
        /// Counts Scan calls that got past the disk space check; it is only logged.
        /// </summary>
        int scanCounter = 0;
        /// <summary>
        /// Set by the first Scan call, so Start runs once and later calls end the previous user
        /// action instead.
        /// </summary>
        bool started;

        public PelvitiaUserScanJob(ScanJobEventHandler scanJobEventHandler) : base(scanJobEventHandler)
        {
            this.userScanJobInfo = new UserScanJobInfo();
            pelvitiaScanBatch = new PelvitiaScanBatch();

            // Reuses an id already on the handler. Otherwise the JobId property generates one,
            // records it as the current scan job id, and the id is written back to the handler.
            jobId = scanJobEventHandler.JobId;
            if (jobId == null)
            {
                jobId = this.JobId;
                scanJobEventHandler.JobId = jobId;
            }
        }

        ///***********************************************************************************
        //* Actions
        ///***********************************************************************************
        public override void Cancel()
        {
            logger.Debug("Cancel() - cancel PelvitiaUserScanJob");
            // Listeners hear the cancellation and the end of the user action before the Cancelled
            // setter hands over the pages, deletes the files and calls ScanCancelled. A repeated
            // Cancel still sends both events.
            NotifyStateChange(UserScanJobInterface.SCAN_CANCELLED, "screen_home_label_msg_scancancel", UserScanJobInfo);
            NotifyStateChange(UserScanJobInterface.USER_ACTION, "", UserScanJobInfo);
            Cancelled = true; // clean up, notify listener
        }

        public override void Done()
        {
            //// user action complete 
            logger.Debug("Done() - finish PelvitiaUserScanJob");
            NotifyStateChange(UserScanJobInterface.USER_ACTION, "", UserScanJobInfo);
            JobDone = true; // clean up, notify listener
            // SCAN_FINISHED is sent only after JobDone has handed over the pages, deleted the
            // files and called ScanCompleted.
            NotifyStateChange(UserScanJobInterface.SCAN_FINISHED, "screen_home_label_msg_scansuccess", UserScanJobInfo);
        }

        public override void Scan()
        {
            if (!this.started)
            {
                Start();
                started = true;
            }
            else
            {
                //// user action complete
                NotifyStateChange(UserScanJobInterface.USER_ACTION, "", UserScanJobInfo);
            }

            logger.Debug("Scan() - scan next pelvitia batch");
            // Resets the flags and reloads PageCount with the current file count, which CountPages
            // then uses as the first index of this batch's new files.
            InitUserScanJobInfo();
            NotifyStateChange(UserScanJobInterface.SCANNING, "", UserScanJobInfo);

            // When space is short, the batch fails before the scanner is touched.
            if (!HasSufficientStorageSpace())
            {
                userScanJobInfo.FailureReason = "dialog_message_low_storage_error";
                userScanJobInfo.Failed = true;
                // Only the event is sent; SetFailed is not called, so no pages are handed over or
                // deleted here.
                NotifyStateChange(UserScanJobInterface.SCAN_FAILED, "dialog_message_low_storage_error", UserScanJobInfo);
                return;
            }

            // The boolean result is not used. The outcome is read from ScanStatus after CountPages
            // has reported any files, even those from a failed batch.
            this.pelvitiaScanBatch.Scan();

            CountPages();

            int scanStatus = this.pelvitiaScanBatch.ScanStatus;
            if (scanStatus == Controller.PelvitiaScanBatch.SCAN_STATUS_FAIL)
            {
                string reason = this.pelvitiaScanBatch.ScanError;
                logger.Error("Scan failed, reason = " + reason);

                userScanJobInfo.FailureReason = reason;
                userScanJobInfo.Failed = true;

                NotifyStateChange(UserScanJobInterface.SCAN_FAILED, reason, UserScanJobInfo);
            }
            else
            {
                //// user action to configure dialog
                if (this.userScanJobInfo.PageCount != 0)
                {
                    // PageCount is the running total after CountPages, so a batch that added
                    // nothing still asks for the next action if earlier batches produced files.
                    NotifyStateChange(UserScanJobInterface.USER_ACTION_REQUIRED, "", UserScanJobInfo);
                }
            }
            scanCounter++;
            logger.Debug("Scan number of times=" + scanCounter);
        }

        /// <summary>
        /// Only logs; no batch is stopped here.
        /// </summary>
        public override void Stop()
        {
            logger.Debug("stop() - stop current pelvitia batch");
        }

        ///***********************************************************************************
        //* Properties
        ///***********************************************************************************
        public override UserScanJobInfo UserScanJobInfo
        {
            get {
                // Every read calls Clone, so callers and listeners get the clone rather than the
                // private field.
                return (UserScanJobInfo) this.userScanJobInfo.Clone(); }
        }

        String JobId
        {
            get
            {
                // Each read calls Utils.GenerateJobId again and overwrites CurrentScanJobId.
                string id = Utils.GenerateJobId();
                ApplicationResources.Instance.CurrentScanJobId = id;
                return id;
            }
        }

        public virtual IPelvitiaScanBatch PelvitiaScanBatch
        {
            // Write-only; replaces the batch created in the constructor with another
            // IPelvitiaScanBatch.
            set { this.pelvitiaScanBatch = value; }
        }

        ///***********************************************************************************
        //* Internal methods
        ///***********************************************************************************
        public static bool HasSufficientStorageSpace()
        {
            // Both drives must pass, and && skips D: when C: already fails.
            var ok = CheckFreeSpace(pelvitiaResources.MinFreeDiskMB, "C:") && CheckFreeSpace(pelvitiaResources.MinFreeDiskMB, "D:");

            return ok;
        }

        private static bool CheckFreeSpace(long minFreeDiskMB, string drive)
        {
            bool ok = true;

            long availableDiskSpace = Utils.GetAvailableDiskSpace_MB(drive);
            // A negative value means the space could not be read; the check then passes and only
            // logs an error.
            if (availableDiskSpace >= 0)
            {
                logger.Debug("Free disk space on " + drive + " = " + availableDiskSpace + " MB");

                // Strictly greater: with a 500 MB minimum, exactly 500 MB free fails.
                ok = availableDiskSpace > minFreeDiskMB;
                if (!ok)
                {
                    logger.Error("Insufficient storage space on " + drive + ", required = " + minFreeDiskMB + " MB, available = " + availableDiskSpace + " MB");
                }
            }
            else
            {
                logger.Error("Could not get free disk space on " + drive);
            }
            return ok;
        }

        public virtual void NotifyStateChange(short state, string message)
        {
            base.NotifyStateChange(state, message, this.UserScanJobInfo);
        }

        public virtual void Start()
        {
            // start user actions
            this.InitUserScanJobInfo();
            // Reached from Scan only on the first call.
            this.ScanJobEventHandler.ScanStarted();
        }

        private void InitUserScanJobInfo()
        {
            this.userScanJobInfo.Started = true;
            this.userScanJobInfo.Cancelled = false;
            this.userScanJobInfo.Failed = false;
            this.userScanJobInfo.Done = false;
            this.userScanJobInfo.FailureReason = "";

            // If the host returns null, PageCount keeps its previous value.
            string[] allImageFilePaths = pelvitiaScanBatch.ImageFiles;
            if (allImageFilePaths != null)
            {
                this.userScanJobInfo.PageCount = allImageFilePaths.Length;
            }
            this.userScanJobInfo.BatchPages = 0;
        }

        public virtual void NoMoreFiles()
        {
            //// handle when is appropriate, send action only once
            if (this.Failed)
            {
                // Failure is checked before cancellation, and completion is reported only when
                // neither flag is set.
                this.ScanJobEventHandler.ScanFailed(this.userScanJobInfo.FailureReason);
                return;
            }
            if (this.Cancelled)
            {
                this.ScanJobEventHandler.ScanCancelled();
                return;
            }

            this.ScanJobEventHandler.ScanCompleted();
        }

        ///***********************************************************************************
        //* Done property
        ///***********************************************************************************
        public virtual bool JobDone
        {
            get { return this.userScanJobInfo.Done; }
            set
            {
                this.userScanJobInfo.Done = value;
                // Setting true clears Failed and Cancelled, so NoMoreFiles reports completion.
                // Setting false only resets the three flags.
                this.userScanJobInfo.Failed = false;
                this.userScanJobInfo.Cancelled = false;
                if (value)
                {
                    this.GetAllPages();
                    this.CleanUp();
                    this.NoMoreFiles();
                }
            }
        }

        ///***********************************************************************************
        //* Cancelled property
        ///***********************************************************************************
        public virtual bool Cancelled
        {
            get { return this.userScanJobInfo.Cancelled; }
            set
            {
                // Only the first true assignment acts, so through this setter the pages are handed
                // over and deleted once per job.
                if (value && !this.userScanJobInfo.Cancelled)
                {
                    this.userScanJobInfo.Cancelled = true;
                    this.userScanJobInfo.Failed = false;
                    this.userScanJobInfo.Done = false;
                    this.GetAllPages();
                    this.CleanUp();
                    this.NoMoreFiles();
                }
            }
        }

        ///***********************************************************************************
        //* Failed property
        ///***********************************************************************************
        public virtual bool Failed
        {
            get { return this.userScanJobInfo.Failed; }
        }

        public void SetFailed(string reason)
        {
            // Ignored once the job has failed, so the first reason is kept.
            if (!this.userScanJobInfo.Failed)
            {
                this.userScanJobInfo.Failed = true;
                this.userScanJobInfo.Cancelled = false;
                this.userScanJobInfo.Done = false;
                this.userScanJobInfo.FailureReason = reason;
                this.GetAllPages();
                this.CleanUp();
                this.NoMoreFiles();
            }
        }

        ///***********************************************************************************
        //* File handling
        ///***********************************************************************************
        public virtual void GetAllPages()
        {
            string[] allImageFilePaths = this.pelvitiaScanBatch.ImageFiles;
            if (allImageFilePaths == null)
            {
                return;
            }
            foreach (var imageFilePath in allImageFilePaths)
            {
                // Each image file the host still lists becomes a scanned page for the handler;
                // callers run this before CleanUp deletes them.
                this.ScanJobEventHandler.PageScanned(new FileInfo(imageFilePath));
            }
        }

        private void CleanUp()
        {
            this.DeleteImages();
        }

        public void DeleteImages()
        {
            this.pelvitiaScanBatch.DeleteImageFiles();
        }

        public void CountPages()
        {
            try
            {
                string[] allImageFilePaths = pelvitiaScanBatch.ImageFiles;

                if (allImageFilePaths != null)
                {
                    var n = allImageFilePaths.Length;
                    logger.DebugFormat("files.Length={0}", n);
                    int initialPageCount = this.userScanJobInfo.PageCount;

                    // Visits only files beyond the count recorded before the scan. For example, 3
                    // files before and 5 now give events with PageCount 4 and 5 and BatchPages 1
                    // and 2, each stamped with its file's creation time.
                    for (int i = initialPageCount; i < allImageFilePaths.Length; i++)
                    {
                        logger.Debug("ImageFile[" + i + "]: " + allImageFilePaths[i]);
                        var fi = new FileInfo(allImageFilePaths[i]);
                        // Each event gets its own object from the UserScanJobInfo getter; the
                        // job's totals are written after the loop.
                        var usj = this.UserScanJobInfo;
                        usj.PageCount = i + 1;
                        usj.BatchPages = i - initialPageCount + 1;
                        usj.Timestamp = fi.CreationTime;
                        this.NotifyStateChange(UserScanJobInterface.SCAN_FILE, "", usj);
                    }

                    // For example, 5 files after 3 gives delta 2, so BatchPages becomes 2 and
                    // PageCount 5. With no new files, both keep the values InitUserScanJobInfo
                    // set.
                    var delta = n - this.userScanJobInfo.PageCount;
                    logger.DebugFormat("delta={0}", delta);

                    if (delta > 0)
                    {
                        this.userScanJobInfo.BatchPages = delta;
                        this.userScanJobInfo.PageCount = n;
                    }
                        
                    logger.DebugFormat("userScanJobInfo updated: {0}", this.userScanJobInfo);
                }
                else
                {
                    logger.Debug("No image files found.");
                }

            }
            catch (Exception e)
            {
                // Any exception here is only logged, so Scan goes on to the status check.
                logger.Error(e);
            }
        }
    }
}
