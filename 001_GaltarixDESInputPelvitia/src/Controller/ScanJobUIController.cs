/*
 * Runs the touch-screen flow around scan jobs for one shortcut destination. ScanJobsWithUI works
 * on a copy of the destination, presets its inbox user, and repeats ScanJobWithUI while the user
 * picks NewJob. Each job checks storage, shows the user-selection or index-field dialog, and
 * creates a scan job through the manager with a tracker attached. It then scans batches until the
 * scan-complete form returns an action other than AddMorePages. Each batch runs on a worker thread
 * while the UI thread pumps messages; the outcome comes back through the volatile scanResult
 * field, whose Result properties are lock-guarded. The virtual members let a subclass swap
 * dialogs, checks and scanning.
 */
namespace Galtarix.DES.Input.Pelvitia.Controller
{
    using Galtarix.DES.Input.Common;
    using Galtarix.DES.Input.Common.Model;
    using Galtarix.DES.Input.Common.Model.Shortcut;
    using Galtarix.DES.Input.Common.Scan;
    using Galtarix.DES.Input.Common.Scan.Controller;
    using Galtarix.DES.Input.Pelvitia;
    using Galtarix.DES.Input.Pelvitia.Properties;
    using Galtarix.DES.Input.Pelvitia.UI.Dialogs;
    using Galtarix.DES.Input.Pelvitia.UI.Forms;
    using log4net;
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Windows.Forms;
    using Shortcut = Galtarix.DES.Input.Common.Model.Shortcut.Shortcut;

    public class ScanJobUIController
    {
        /// <summary>
        /// Working copy set by ScanJobsWithUI from originalDestination; the dialogs, tracker and
        /// scan job read it. It is null until ScanJobsWithUI runs, so the protected helpers need
        /// that call first.
        /// </summary>
        protected Shortcut destination;
        public ExitEventHandler ExitEventCallBack;
        protected BaseMainMenuForm formOwner;
        /// <summary>
        /// Counts jobs created since construction. It is raised only after the manager creates a
        /// job and is never reset in ScanJobsWithUI.
        /// </summary>
        private int jobCount;
        /// <summary>
        /// Volatile because ScanBatchSafely writes it on the worker thread and the UI thread reads
        /// it after Join.
        /// </summary>
        protected volatile Result scanResult;
        protected IUserScanJob userScanJob;
        protected static readonly ILog logger = LogManager.GetLogger(typeof(ScanJobUIController));
        /// <summary>
        /// Never changed, so each ScanJobsWithUI call starts again from the same untouched
        /// shortcut.
        /// </summary>
        protected readonly Shortcut originalDestination;

        public ScanJobUIController(Shortcut destination, BaseMainMenuForm owner)
        {
            this.originalDestination = destination;
            this.formOwner = owner;
            this.jobCount = 0;
        }

        /// <summary>
        /// Builds a tracker keyed by the current scan job id, the logged-in user and the working
        /// destination, then hands it with the job to a listener; no reference to the listener is
        /// kept here.
        /// </summary>
        protected virtual void createDocTracker(IUserScanJob scanJob)
        {
            string currentScanJobId = ApplicationResources.Instance.CurrentScanJobId;
            string currentlyLoggedInUserName = ApplicationResources.Instance.CurrentlyLoggedInUserName;
            ScanJobTracker tracker = new ScanJobTracker(currentScanJobId, currentlyLoggedInUserName, this.destination);
            new DocTrackerScanJobListener(scanJob, tracker);
        }

        protected virtual ScanCompleteForm GetScanCompleteForm(ScanCompleteData scanCompleteData)
        {
            return new ScanCompleteForm(scanCompleteData);
        }

        protected virtual IndexFieldDialog GetIndexFieldDialog()
        {
            return new IndexFieldDialog(this.destination);
        }

        protected virtual SelectUserDialog GetSelectUserDialog()
        {
            // The cast throws if destination is not a SendToInboxShortcut, so ShowIndexDialog
            // calls this only after its type check.
            return new SelectUserDialog((SendToInboxShortcut) this.destination);
        }

        protected virtual bool HasSufficientStorageSpace()
        {
            return PelvitiaUserScanJob.HasSufficientStorageSpace();
        }

        /// <summary>
        /// Presets the inbox user to the one remembered from the previous job, such as after a
        /// NewJob. If nothing is remembered, it falls back to the logged-in user: with "" stored, a
        /// user logged in as "kim" gets "kim".
        /// </summary>
        private void InitSendToInboxShortcut()
        {
            SendToInboxShortcut shortcut = this.destination as SendToInboxShortcut;
            if (shortcut != null)
            {
                shortcut.InboxUserName = ApplicationResources.Instance.CurrentInboxUserName;
                if (string.IsNullOrEmpty(shortcut.InboxUserName))
                {
                    shortcut.InboxUserName = ApplicationResources.Instance.CurrentlyLoggedInUserName;
                }
            }
        }

        /// <summary>
        /// SendToMe always targets the logged-in user, whatever was remembered earlier.
        /// </summary>
        private void InitSendToMeShortcut()
        {
            SendToMeShortcut shortcut = this.destination as SendToMeShortcut;
            if (shortcut != null)
            {
                shortcut.InboxUserName = ApplicationResources.Instance.CurrentlyLoggedInUserName;
            }
        }

        protected virtual bool IsServerConnectionOk()
        {
            return ApplicationResources.Instance.ServerConnectionOk;
        }

        /// <summary>
        /// Hands subscribers the current scanResult, including its Action; it does nothing when no
        /// handler is attached.
        /// </summary>
        private void CallExitEventCallback()
        {
            logger.Debug("-> CallExitEventCallback");
            if (this.ExitEventCallBack != null)
            {
                this.ExitEventCallBack(this.scanResult);
            }
            logger.Debug("<- CallExitEventCallback");
        }

        /// <summary>
        /// Blocks on the worker thread until Scan returns, then rebuilds the result from the job's
        /// info so a cancelled or failed job shows up in Action or IsSuccess.
        /// </summary>
        protected virtual void ScanBatch(IUserScanJob scanJob)
        {
            logger.Debug("-> userScanJob.Scan: " + scanJob.UserScanJobInfo);
            scanJob.Scan();
            logger.Debug("<- userScanJob.Scan: " + scanJob.UserScanJobInfo);
            this.scanResult = new Result(scanJob);
        }

        /// <summary>
        /// Blocks the caller until the scan finishes, but still lets the UI respond.
        /// </summary>
        protected virtual void ScanBatchInNewThread()
        {
            logger.Debug("-> ScanBatchInNewThread");
            Thread thread = new Thread(new ThreadStart(this.ScanBatchSafely));
            thread.Start();
            // The UI thread waits up to 100 ms at a time for the worker, then pumps pending window
            // messages so the in-progress dialog keeps painting. The loop ends only when the
            // thread exits.
            int timeout = 100;
            while (!thread.Join(timeout))
            {
                Application.DoEvents();
            }
            logger.Debug("<- ScanBatchInNewThread: scanResult: " + this.scanResult);
        }

        /// <summary>
        /// Catches everything so an exception cannot escape the worker thread, since an unhandled
        /// one there would end the process. It becomes a failure result holding the message
        /// instead.
        /// </summary>
        protected virtual void ScanBatchSafely()
        {
            logger.Debug("-> ScanBatchSafely");
            try
            {
                this.ScanBatch(this.userScanJob);
            }
            catch (Exception exception)
            {
                logger.Error("ScanBatchSafely", exception);
                this.scanResult = Result.CreateFailureResult(this.userScanJob, exception.Message);
            }
            logger.Debug("<- ScanBatchSafely: scanResult: " + this.scanResult);
        }

        /// <summary>
        /// Repeats one batch scan while the user picks Retry after a failure. It then sets
        /// scanResult.Action either to the auto-log-off timeout or to the choice made on the
        /// scan-complete form.
        /// </summary>
        protected virtual void ScanBatchWithUI()
        {
            logger.Debug("-> ScanBatchWithUI");
            // Stays None when the first attempt succeeds, which leads to the else branch and the
            // scan-complete form.
            DialogResult error = DialogResult.None;
            do
            {
                // A new dialog is built for each attempt because every attempt closes and disposes
                // it.
                ScanInProgressDialog dialog = new ScanInProgressDialog(this.destination);
                this.ShowScanInProgressDialog(dialog);
                this.ScanBatchInNewThread();
                if (this.scanResult.IsSuccess)
                {
                    dialog.ShowProgressComplete();
                }
                dialog.Close();
                dialog.Dispose();
                // This check comes after the dialog is closed and disposed, so a success exits
                // without leaving a dialog open.
                if (this.scanResult.IsSuccess)
                {
                    break;
                }
                // Shows the failure reason with a Retry button. Retry loops, Abort is treated as a
                // timeout below, and any other answer falls through to the scan-complete form.
                error = this.ShowResultMessageWithRetry(this.scanResult);
                // Clears the failure once the user has seen it. The result passed on to the
                // complete form and to callers then reads as success; a Retry replaces scanResult
                // anyway.
                this.scanResult.IsSuccess = true;
                this.scanResult.FailureReason = null;
            }
            while (error == DialogResult.Retry);
            if (error == DialogResult.Abort)
            {
                this.scanResult.Action = ScanCompleteData.Action.AutoLogOffTimeout;
                logger.Debug("ShowResultMessageWithRetry timed out. scanResult=" + this.scanResult);
            }
            else
            {
                // Built from the job behind the current result, so pages from all batches of this
                // job are summarised together.
                ScanCompleteData scanCompleteData = new ScanCompleteData(this.scanResult.ScanJob.UserScanJobInfo, this.destination);
                ScanCompleteForm form = this.GetScanCompleteForm(scanCompleteData);
                this.ShowScanCompleteForm(form);
                // The user's choice here becomes the action that ScanJobWithUI switches on.
                this.scanResult.Action = form.Action;
                form.Close();
                form.Dispose();
            }
            logger.Debug("<- ScanBatchWithUI: scanResult: " + this.scanResult);
        }

        /// <summary>
        /// Entry point for one session. It returns the last job's result, whose Action tells the
        /// caller why the loop ended.
        /// </summary>
        public virtual Result ScanJobsWithUI()
        {
            logger.Info("-> ScanJobsWithUI: destination: " + this.originalDestination.DisplayValue);
            // Copying keeps the inbox-user changes below off the original shortcut.
            this.destination = this.originalDestination.Copy;
            // Each init acts only when the working destination is of its type.
            this.InitSendToMeShortcut();
            this.InitSendToInboxShortcut();
            Result result;
            do
            {
                logger.Info("-> ScanJobWithUI: destination: " + this.destination.DisplayValue);
                result = this.ScanJobWithUI();
                logger.Info("<- ScanJobWithUI: result: " + result);
            }
            while (result.Action == ScanCompleteData.Action.NewJob);
            // Clears the remembered inbox user once the NewJob loop ends, so the next session does
            // not inherit it.
            ApplicationResources.Instance.CurrentInboxUserName = "";
            logger.Info("<- ScanJobsWithUI: result: " + result);
            return result;
        }

        /// <summary>
        /// Runs one scan job from the entry dialog to its end. A storage failure returns a failure
        /// with no job, Action None and no exit callback; the index-dialog result picks the branch.
        /// </summary>
        protected virtual Result ScanJobWithUI()
        {
            if (!this.HasSufficientStorageSpace())
            {
                string message = PelvitiaApplicationResources.Instance.ErrorMessage("dialog_message_low_storage_error");
                this.ShowErrorMessage(PelvitiaApplicationResources.Instance.ErrorMessage("dialog_title_low_storage_error"), message);
                return Result.CreateFailureResult(null, message);
            }
            DialogResult result = this.ShowIndexDialog();
            switch (result)
            {
                // Abort means a timeout in the entry dialog. scanResult was freshly reset by
                // ShowIndexDialog, so only its Action changes.
                case DialogResult.Abort:
                    this.scanResult.Action = ScanCompleteData.Action.AutoLogOffTimeout;
                    return this.scanResult;

                case DialogResult.Cancel:
                    this.scanResult.Action = ScanCompleteData.Action.Cancel;
                    this.CallExitEventCallback();
                    return this.scanResult;

                case DialogResult.OK:
                    try
                    {
                        // The manager creates the job and exposes it as current. The state handler
                        // and tracker must be attached before any batch scans.
                        PelvitiaUserScanJobManager.Instance.CreateNewCurrentUserScanJob(this.destination);
                        this.userScanJob = PelvitiaUserScanJobManager.Instance.CurrentUserScanJob;
                        this.userScanJob.StateEventHandler += new ScanJobStateEventHandler(this.HandleStateChanged);
                        this.createDocTracker(this.userScanJob);
                        this.scanResult = new Result(this.userScanJob);
                    }
                    catch (Exception exception)
                    {
                        // A creation failure is shown and returned; jobCount is not raised and no
                        // callback runs.
                        logger.Error("ScanJobWithUI caught an exception.", exception);
                        this.ShowErrorMessage(null, exception.Message);
                        return Result.CreateFailureResult(null, exception.Message);
                    }
                    this.jobCount++;
                    // Repeats ScanBatchWithUI for each AddMorePages choice within the same scan job.
                    // Every other action ends the job, either through Cancel or through Done, and
                    // returns.
                    while (true)
                    {
                        try
                        {
                            this.ScanBatchWithUI();
                        }
                        catch (Exception batchException)
                        {
                            logger.Error("ScanBatchWithUI threw an exception.", batchException);
                            this.scanResult = Result.CreateFailureResult(this.userScanJob, batchException.Message);
                            this.ShowErrorMessage(null, batchException.Message);
                            this.scanResult.Action = ScanCompleteData.Action.Cancel;
                        }
                        // Every action except AddMorePages calls the exit callback and then ends
                        // the job before returning.
                        switch (this.scanResult.Action)
                        {
                            case ScanCompleteData.Action.Cancel:
                                this.CallExitEventCallback();
                                // The server warning on cancel is shown only from the second job
                                // onward; FinishJob always checks the connection.
                                if (this.jobCount > 1)
                                {
                                    this.ShowServerConnectionWarning();
                                }
                                // Cancel discards the job, while every other ending action
                                // completes it with Done.
                                this.userScanJob.Cancel();
                                return this.scanResult;

                            case ScanCompleteData.Action.FinishJob:
                                this.CallExitEventCallback();
                                // Unlike Cancel, finishing warns about an unreachable server even
                                // for the first job.
                                this.ShowServerConnectionWarning();
                                this.userScanJob.Done();
                                return this.scanResult;

                            // NewJob finishes this job; ScanJobsWithUI then loops and starts
                            // another one with the same destination copy.
                            case ScanCompleteData.Action.NewJob:
                                this.CallExitEventCallback();
                                this.userScanJob.Done();
                                return this.scanResult;

                            case ScanCompleteData.Action.AddMorePages:
                                break;

                            case ScanCompleteData.Action.AutoLogOffTimeout:
                                this.CallExitEventCallback();
                                this.userScanJob.Done();
                                return this.scanResult;

                            case ScanCompleteData.Action.ReturnToMainMenuLoggedOffTimeout:
                                this.CallExitEventCallback();
                                this.userScanJob.Done();
                                return this.scanResult;

                            default:
                                throw new InvalidOperationException("Invalid ScanCompleteData.Action=" + this.scanResult.Action);
                        }
                        // Lets pending UI messages run before the next AddMorePages batch opens
                        // its dialog.
                        Application.DoEvents();
                    }

                // Reached for any other dialog answer, such as Yes or No.
                default:
                    return Result.CreateFailureResult(null, "Invalid DialogResult from the IndexFieldDialog.");
            }
        }

        /// <summary>
        /// Uses the localized Retry label and the large-message layout. Its DialogResult drives the
        /// retry loop in ScanBatchWithUI.
        /// </summary>
        protected virtual DialogResult ShowErrorMessageWithRetry(string title, string message)
        {
            return RetryMessageDialog.ShowRetryMessage(title, message, PelvitiaClientUIText.screen_home_button_retry_name, DialogConfiguration.LargeMessageConfiguration);
        }

        /// <summary>
        /// An inbox shortcut always gets the user-selection dialog. Otherwise the index-field
        /// dialog appears only when visible fields exist, and with none the job starts with OK and
        /// no dialog.
        /// </summary>
        protected virtual DialogResult ShowIndexDialog()
        {
            DialogResult result;
            try
            {
                IList<IndexField> indexFields = this.destination.VisibleIndexFields;
                if (this.destination is SendToInboxShortcut)
                {
                    // Each dialog path resets scanResult so the Abort and Cancel branches of
                    // ScanJobWithUI have an object to set Action on.
                    this.scanResult = new Result(null);
                    using (SelectUserDialog selectUserDialog = this.GetSelectUserDialog())
                    {
                        result = selectUserDialog.ShowDialog(this.formOwner);
                        if (result == DialogResult.OK)
                        {
                            // Remembered so that a NewJob run starts with the same inbox user
                            // selected.
                            ApplicationResources.Instance.CurrentInboxUserName = selectUserDialog.Destination.InboxUserName;
                        }
                        return result;
                    }
                }
                if ((indexFields != null) && (indexFields.Count > 0))
                {
                    this.scanResult = new Result(null);
                    using (IndexFieldDialog indexFieldDialog = this.GetIndexFieldDialog())
                    {
                        return indexFieldDialog.ShowDialog(this.formOwner);
                    }
                }
                result = DialogResult.OK;
            }
            catch (Exception exception)
            {
                logger.Error("Error showing index dialog.", exception);
                this.scanResult = new Result(null);
                this.ShowErrorMessage(null, "dialog_index_dialog_exception");
                result = DialogResult.Cancel;
            }
            return result;
        }

        /// <summary>
        /// Shows nothing on success; on failure it shows the stored reason with no title.
        /// </summary>
        protected virtual void ShowResultMessage(Result result)
        {
            if (!result.IsSuccess)
            {
                this.ShowErrorMessage(null, result.FailureReason);
            }
        }

        /// <summary>
        /// Returns Cancel on success so a caller never retries a successful scan.
        /// </summary>
        protected virtual DialogResult ShowResultMessageWithRetry(Result result)
        {
            DialogResult dialogResult = DialogResult.Cancel;
            if (!result.IsSuccess)
            {
                dialogResult = this.ShowErrorMessageWithRetry(null, result.FailureReason);
            }
            return dialogResult;
        }

        protected virtual void ShowScanCompleteForm(ScanCompleteForm scanCompleteForm)
        {
            scanCompleteForm.ShowDialog(this.formOwner);
        }

        /// <summary>
        /// Shown modelessly so the UI thread can go on to start the scan. Refresh paints it before
        /// the wait loop begins.
        /// </summary>
        protected virtual void ShowScanInProgressDialog(ScanInProgressDialog scanInProgressDialog)
        {
            scanInProgressDialog.Show(this.formOwner);
            scanInProgressDialog.Refresh();
        }

        /// <summary>
        /// Warns only when the connection flag reports a problem. The title and message strings are
        /// passed on unchanged.
        /// </summary>
        protected virtual void ShowServerConnectionWarning()
        {
            if (!this.IsServerConnectionOk())
            {
                string title = "dialog_title_server_unreachable_warning";
                string message = "dialog_message_server_unreachable_warning";
                this.ShowWarningMessage(title, message);
            }
        }

        protected virtual void ShowWarningMessage(string title, string message)
        {
            using (WarningMessageDialog dialog = new WarningMessageDialog(title, message, null))
            {
                dialog.ShowDialog(this.formOwner);
            }
        }

        /// <summary>
        /// Only logs the event and the current result; it changes nothing.
        /// </summary>
        protected virtual void HandleStateChanged(object sender, UserScanJobEvent userScanJobEvent)
        {
            logger.Debug("sender: " + sender + ", userScanJobEvent: " + userScanJobEvent);
            logger.Debug("this.scanResult: " + this.scanResult);
        }

        protected virtual void ShowErrorMessage(string title, string message)
        {
            ErrorMessageDialog.ShowErrorMessage(this.formOwner, title, message);
        }

        /// <summary>
        /// Signature of ExitEventCallBack, which receives the result at each job end.
        /// </summary>
        public delegate void ExitEventHandler(Result result);

        /// <summary>
        /// Outcome of one job or batch: success flag, failure reason, chosen action and the job
        /// itself. The mutable properties lock on the instance because the worker and UI threads
        /// both touch it.
        /// </summary>
        public class Result
        {
            private ScanCompleteData.Action action;
            private string failureReason;
            private bool isSuccess;
            private readonly IUserScanJob scanJob;

            /// <summary>
            /// Starts as success with Action None and reads the job's info. A cancelled job gets
            /// Action Cancel and a failed one gets isSuccess false with the job's reason; a null
            /// job or info keeps the defaults.
            /// </summary>
            public Result(IUserScanJob scanJob)
            {
                this.scanJob = scanJob;
                this.action = ScanCompleteData.Action.None;
                this.IsSuccess = true;
                if ((scanJob != null) && (scanJob.UserScanJobInfo != null))
                {
                    if (scanJob.UserScanJobInfo.Cancelled)
                    {
                        this.action = ScanCompleteData.Action.Cancel;
                    }
                    else if (scanJob.UserScanJobInfo.Failed)
                    {
                        this.isSuccess = false;
                        this.failureReason = scanJob.UserScanJobInfo.FailureReason;
                    }
                }
            }

            public static Result CreateFailureResult(IUserScanJob scanJob, string reason)
            {
                // The constructor may first set Action Cancel from a cancelled job. The
                // initializer then forces failure whatever the job's info said.
                return new Result(scanJob) { isSuccess = false, FailureReason = reason };
            }

            /// <summary>
            /// Gives a log line such as "IsSuccess=False, FailureReason=No paper, Action=None". The
            /// job info is appended in brackets when present.
            /// </summary>
            public override string ToString()
            {
                System.Text.StringBuilder builder = new System.Text.StringBuilder();
                builder.Append("IsSuccess=").Append(this.isSuccess);
                if (!this.isSuccess)
                {
                    builder.Append(", FailureReason=").Append(this.failureReason);
                }
                builder.Append(", Action=").Append(Enum.GetName(typeof(ScanCompleteData.Action), this.action));
                if ((this.scanJob != null) && (this.scanJob.UserScanJobInfo != null))
                {
                    builder.Append(", userScanJob.UserScanJobInfo: [").Append(this.scanJob.UserScanJobInfo.ToString()).Append("]");
                }
                return builder.ToString();
            }

            public ScanCompleteData.Action Action
            {
                get
                {
                    lock (this)
                    {
                        return this.action;
                    }
                }
                set
                {
                    lock (this)
                    {
                        this.action = value;
                    }
                }
            }

            public IUserScanJob ScanJob
            {
                get
                {
                    lock (this)
                    {
                        return this.scanJob;
                    }
                }
            }

            public bool IsSuccess
            {
                get
                {
                    lock (this)
                    {
                        return this.isSuccess;
                    }
                }
                set
                {
                    lock (this)
                    {
                        this.isSuccess = value;
                    }
                }
            }

            public string FailureReason
            {
                get
                {
                    lock (this)
                    {
                        return this.failureReason;
                    }
                }
                set
                {
                    lock (this)
                    {
                        this.failureReason = value;
                    }
                }
            }
        }
    }
}
