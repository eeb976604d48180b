/*
 * Shows the pages of a finished scan job and returns the user's next step through the Action
 * property. The constructor assigns the data and host, then Init sets texts and button images.
 * OnLoad loads the host's image files into imagePreview1, counts the pages, and opens the preview
 * on the first newly scanned page. The navigation, rotate and delete handlers keep the preview
 * control, previewPageNumber and the count labels in step, pausing the user inactivity timer while
 * they work. A job button, the timer tick, or an Abort passed on from a child dialog sets action
 * before the dialog closes.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using log4net;

using Galtarix.DES.Input.Common.Model.Shortcut;
using Galtarix.DES.Input.Pelvitia.UI.Controls;
using fi6000NS.SDK.Export;

using Galtarix.DES.Input.Pelvitia.Controller;
using Galtarix.DES.Input.Pelvitia.Properties;
using fi6000NS.SDK.Controls;
using Galtarix.DES.Input.Pelvitia.Util;
using Galtarix.DES.Input.Pelvitia.UI.Dialogs;
using Galtarix.DES.Input.Common.Model;

namespace Galtarix.DES.Input.Pelvitia.UI.Forms
{
    /// <summary>
    /// This form is displayed after a scan has been completed.
    /// Allows preview/page tools capability.
    /// </summary>
    public class ScanCompleteForm : BaseThreePanelForm
    {
        /// <summary>
        /// Shared by every instance; it records rotate and delete failures.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(typeof(ScanCompleteForm));
        /// <summary>
        /// Singleton that supplies the exporter host, the timeout and the localized error messages.
        /// </summary>
        private PelvitiaApplicationResources pelvitiaApplicationResources = PelvitiaApplicationResources.Instance;

        /// <summary>
        /// Supplies the image file list and performs rotations. A null host makes
        /// RotateCurrentImage report an error.
        /// </summary>
        private IExporterHost pelvitiaHost;

        /// <summary>
        /// Job details and destination passed in by the caller. Title, OnLoad and OnShown read
        /// them.
        /// </summary>
        private readonly ScanCompleteData data;

        /// <summary>
        /// The result the caller reads through Action once the dialog has closed.
        /// </summary>
        private ScanCompleteData.Action action = ScanCompleteData.Action.Cancel;

        // Number of newly scanned pages in the user's current scan job.
        private int numberOfNewPages;

        // Current page in the preview panel.
        private int previewPageNumber = 1;

        /// <summary>
        /// Container for designer components. Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        
        /// <summary>
        /// Constructor. For initial form creation.
        /// </summary>
        public ScanCompleteForm() : this(new ScanCompleteData(new UserScanJobInfo(), new CoversheetShortcut("", "DisplayValue")))
        {
            // constructor for designer
            data.ScanJobInfo.PageCount = 120;
            data.ScanJobInfo.BatchPages = 10;
        }

        /// <summary>
        /// Public Constructor.
        /// </summary>
        /// <param name="data"></param>
        public ScanCompleteForm(ScanCompleteData data)
        {
            // The controls must exist before Init sets their texts and images.
            InitializeComponent();
            // This must be assigned before Init, because the Title property reads
            // data.Destination.
            this.data = data;
            // Taken once here. The PelvitiaHost setter can replace it before OnLoad loads the
            // files.
            pelvitiaHost = pelvitiaApplicationResources.ExporterHost;
            // This field starts as Cancel, and a button, a timeout or an abort replaces it before
            // the form closes. Closing with Cancel leaves it as Cancel.
            this.action = ScanCompleteData.Action.Cancel;
            // Init runs for both constructors. In the designer constructor it runs before the
            // sample page counts are set, but those counts are only read in OnLoad and OnShown.
            Init();

            // Inside the designer, no timeout is read from the application resources.
            if (!DesignMode)
            {
                TimeoutInterval = PelvitiaApplicationResources.Instance.ScanCompleteTimeout;
            }

        }

        /// <summary>
        /// Initializes the UI with the text values as determined in the upstream code.
        /// </summary>
        private void Init()
        {
            HelpTitle = HelpText.dialog_scancomplete_help_title;
            HelpContent = HelpText.dialog_scancomplete_help_content;
            FormTitle.Text = Title;
            pagesScannedGroupBox.Text = PelvitiaClientUIText.dialog_scancomplete_pages_scanned_group_label;
            pageToolsGroupBox.Text = PelvitiaClientUIText.dialog_scancomplete_pages_tools_group_label;
            navigationGroupBox.Text = PelvitiaClientUIText.dialog_scancomplete_navigation_group_label;
            currentPageLabel.Text = PelvitiaClientUIText.dialog_scancomplete_current_page_label;
            cancelButton.Text = PelvitiaClientUIText.dialog_scancomplete_option_cancel;
            addPagesButton.Text = PelvitiaClientUIText.dialog_scancomplete_option_addmorepages;
            newJobButton.Text = PelvitiaClientUIText.dialog_scancomplete_option_newjob;
            finishJobButton.Text = PelvitiaClientUIText.dialog_scancomplete_option_finishjob;
            InitializeButtons();
        }

        /// <summary>
        /// Get the Action that this scan complete form specifies
        /// </summary>
        public ScanCompleteData.Action Action
        {
            // Callers read this after ShowDialog returns to decide what to do next.
            get { return action; }

            // For sub-classing forms to correctly set the action
            set { action = value; }
        }

        /// <summary>
        /// Get the title of the ScanCompleteForm based on data
        /// </summary>
        protected string Title
        {
            // Inserts the destination's display name into the localized title format, which
            // becomes FormTitle's text.
            get
            {

                StringBuilder titleText = new StringBuilder();
                string destinationName = ShortcutUtil.GetDestinationDisplayName(data.Destination);
                titleText.AppendFormat(PelvitiaClientUIText.dialog_scancomplete_title, destinationName);
                return titleText.ToString();
            }
        }

        /// <summary>
        /// The current page being displayed.
        /// </summary>
        public int PreviewPageNumber
        {
            // 0 means there is no page to show. Otherwise the value is 1-based.
            get { return previewPageNumber; }
            set
            {
                // The setter clamps the value to 0..total. With 5 pages, setting 8 stores 5 and
                // setting -2 stores 0. With no pages, any value becomes 0. Every set also
                // refreshes the navigation label and the enabled states.
                int totalPages = GetTotalPageCount();
                if (value >= 0)
                {
                    if (value <= totalPages)
                    {
                        previewPageNumber = value;
                    }
                    else
                    {
                        previewPageNumber = totalPages;
                    }
                }
                else
                {
                    previewPageNumber = 0;
                }
                SetNavigationPageCountAndEnabledStatus();
            }
        }

        /// <summary>
        /// Lets subclasses swap the exporter host, for example with a test double.
        /// </summary>
        protected IExporterHost PelvitiaHost
        {
            get { return pelvitiaHost; }
            set { pelvitiaHost = value; }
        }

        /// <summary>
        /// Used for setting the preview from within the UI. Used primarily by unit tests.
        /// </summary>
        /// <param name="imagePreview"></param>
        protected void SetImagePreview(ImagePreview imagePreview)
        {
            // Only the field is replaced. The handlers then act on the given control.
            imagePreview1 = imagePreview;
        }

        /// <summary>
        /// Initialize the GaltarixButton images
        /// </summary>
        private void InitializeButtons()
        {
            // Layout is suspended while six buttons get their images. The panels are resumed in
            // the reverse order below.
            SuspendLayout();
            contentMiddlePanel.SuspendLayout();
            contentRightSidePanel.SuspendLayout();
            pageToolsGroupBox.SuspendLayout();
            pageToolsTableLayoutPanel.SuspendLayout();
            navigationGroupBox.SuspendLayout();
            navigationTableLayoutPanel.SuspendLayout();

            // setup rotate left button
            Image btnImageLeft = Resources.TurnLeft90N;
            Image btnImageDisabledLeft = Resources.TurnLeft90D;
            Image btnImageFocusedLeft = Resources.TurnLeft90NF;
            // The mouse-over image reuses the normal image, and the same holds for every button
            // set up here.
            Image btnImageMouseOverLeft = Resources.TurnLeft90N;
            Image btnImagePressedLeft = Resources.TurnLeft90S;
            Image btnImagePressedFocusedLeft = Resources.TurnLeft90SF;
            GaltarixButtonUtil.InitializeGaltarixButton(
                rotateLeft90Button,
                btnImageLeft,
                btnImageDisabledLeft,
                btnImageFocusedLeft,
                btnImageMouseOverLeft,
                btnImagePressedLeft,
                btnImagePressedFocusedLeft);

            // setup rotate right button
            Image btnImageRight = Resources.TurnRight90N;
            Image btnImageDisabledRight = Resources.TurnRight90D;
            Image btnImageFocusedRight = Resources.TurnRight90NF;
            Image btnImageMouseOverRight = Resources.TurnRight90N;
            Image btnImagePressedRight = Resources.TurnRight90S;
            Image btnImagePressedFocusedRight = Resources.TurnRight90SF;
            GaltarixButtonUtil.InitializeGaltarixButton(
                rotateRight90Button,
                btnImageRight,
                btnImageDisabledRight,
                btnImageFocusedRight,
                btnImageMouseOverRight,
                btnImagePressedRight,
                btnImagePressedFocusedRight);

            // setup rotate 180 button
            Image btnImage180 = Resources.Turn180N;
            Image btnImageDisabled180 = Resources.Turn180D;
            Image btnImageFocused180 = Resources.Turn180NF;
            Image btnImageMouseOver180 = Resources.Turn180N;
            Image btnImagePressed180 = Resources.Turn180S;
            Image btnImagePressedFocused180 = Resources.Turn180SF;
            GaltarixButtonUtil.InitializeGaltarixButton(
                rotate180Button,
                btnImage180,
                btnImageDisabled180,
                btnImageFocused180,
                btnImageMouseOver180,
                btnImagePressed180,
                btnImagePressedFocused180);

            // setup previous page button
            Image btnImagePageUp = Resources.PreviousPageN;
            Image btnImageDisabledPageUp = Resources.PreviousPageD;
            Image btnImageFocusedPageUp = Resources.PreviousPageNF;
            Image btnImageMouseOverPageUp = Resources.PreviousPageN;
            Image btnImagePressedPageUp = Resources.PreviousPageS;
            Image btnImagePressedFocusedPageUp = Resources.PreviousPageSF;
            GaltarixButtonUtil.InitializeGaltarixButton(
                previousPageButton,
                btnImagePageUp,
                btnImageDisabledPageUp,
                btnImageFocusedPageUp,
                btnImageMouseOverPageUp,
                btnImagePressedPageUp,
                btnImagePressedFocusedPageUp);

            // setup next page button
            Image btnImageNextPage = Resources.NextPageN;
            Image btnImageDisabledNextPage = Resources.NextPageD;
            Image btnImageFocusedNextPage = Resources.NextPageNF;
            Image btnImageMouseOverNextPage = Resources.NextPageN;
            Image btnImagePressedNextPage = Resources.NextPageS;
            Image btnImagePressedFocusedNextPage = Resources.NextPageSF;
            GaltarixButtonUtil.InitializeGaltarixButton(
                nextPageButton,
                btnImageNextPage,
                btnImageDisabledNextPage,
                btnImageFocusedNextPage,
                btnImageMouseOverNextPage,
                btnImagePressedNextPage,
                btnImagePressedFocusedNextPage);

            // Delete page button, set up with the same six image states as the others.
            Image btnImageDeletePage = Resources.DeletePageN;
            Image btnImageDisabledDeletePage = Resources.DeletePageD;
            Image btnImageFocusedDeletePage = Resources.DeletePageNF;
            Image btnImageMouseOverDeletePage = Resources.DeletePageN;
            Image btnImagePressedDeletePage = Resources.DeletePageS;
            Image btnImagePressedFocusedDeletePage = Resources.DeletePageSF;
            GaltarixButtonUtil.InitializeGaltarixButton(
                deletePageButton,
                btnImageDeletePage,
                btnImageDisabledDeletePage,
                btnImageFocusedDeletePage,
                btnImageMouseOverDeletePage,
                btnImagePressedDeletePage,
                btnImagePressedFocusedDeletePage);

            // Only the group boxes are enabled here. SetNavigationPageCountAndEnabledStatus later
            // decides which buttons inside them are usable.
            pageToolsGroupBox.Enabled = true;
            navigationGroupBox.Enabled = true;

            navigationTableLayoutPanel.ResumeLayout(true);
            navigationGroupBox.ResumeLayout(true);
            pageToolsTableLayoutPanel.ResumeLayout(true);
            pageToolsGroupBox.ResumeLayout(true);
            contentRightSidePanel.ResumeLayout(true);
            contentMiddlePanel.ResumeLayout(true);
            ResumeLayout(true);
        }

        /// <summary>
        /// Order of precedence:
        ///     If newPages is zero, current page is 'last' page
        ///     Otherwise, current page will be the first 'new' page
        /// </summary>
        /// <param name="newPages"></param>
        /// <param name="totalPages"></param>
        private void PopulateCurrentPreviewPage(int newPages, int totalPages)
        {
            int pageNumber;

            // If the batch added no pages, the preview shows the last page of the job.
            if (newPages == 0)
            {
                pageNumber = totalPages;
            }
            else
            {
                // Otherwise it opens on the first new page. With 12 pages in total and 3 new ones,
                // 12 - 3 + 1 = 10. If the new count is larger than the total, the result goes
                // below 1 and the setter clamps it to 0.
                pageNumber = totalPages - newPages + 1;
            }
            PreviewPageNumber = pageNumber;
            // The setter may have clamped the value to 0, and then the control is not asked to go
            // to any page.
            if (PreviewPageNumber > 0)
            {
                imagePreview1.GoTo(PreviewPageNumber);
            }
        }

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// Abort only reaches here through ShowErrorMessage or ShowConfirmMessage passing on a
			// child dialog's Abort.
			if (DialogResult == DialogResult.Abort)
			{
				action = ScanCompleteData.Action.AutoLogOffTimeout;
			}
			base.OnFormClosing(e);
		}

        protected override void OnLoad(EventArgs e)
        {
            // This must run first, because GetTotalPageCount reads imagePreview1.Files, which is
            // set here.
            SetUpImagesForPreview();

            int batchPageCount = data.ScanJobInfo.BatchPages;
            int totalPages = GetTotalPageCount();
            // The batch size seeds the new-page count. Deletions of new pages lower it later.
            numberOfNewPages = batchPageCount;

            SetPageCounts();
            PopulateCurrentPreviewPage(batchPageCount, totalPages);
            // With no pages, finishing or starting a new job is disabled. Nothing here enables
            // those buttons again.
            DisableActionButtons(totalPages);

            // bring up top when dialog is opened
            TopMost = true;
            base.OnLoad(e);

        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // This checks the job's PageCount from data, not the file count in the preview, to
            // choose the default button.
            if (data.ScanJobInfo.PageCount == 0)
            {
                addPagesButton.Focus();
            }
            else
            {
                finishJobButton.Focus();
            }

        }

        protected override void autoLogoutTimer_Tick(object sender, EventArgs e)
        {
            base.autoLogoutTimer_Tick(sender, e);
            // DialogResult is set after the base tick, and the action is overwritten last, so a
            // timeout closes the form as OK with ReturnToMainMenuLoggedOffTimeout rather than leaving
            // Cancel.
            DialogResult = DialogResult.OK;
            // This replaces whatever a button had set, so a timeout always wins.
            action = ScanCompleteData.Action.ReturnToMainMenuLoggedOffTimeout;
        }

        private void DisableActionButtons(int totalPages)
        {
            // This only disables buttons. For any other count, their enabled state stays as the
            // designer left it.
            if (totalPages == 0)
            {
                newJobButton.Enabled = false;
                finishJobButton.Enabled = false;
            }
        }

        private void finishJobButton_Click(object sender, EventArgs e)
        {
            // Finishing needs no storage check, unlike new job and add pages.
            action = ScanCompleteData.Action.FinishJob;
            DialogResult = DialogResult.OK;
        }

        private void newJobButton_Click(object sender, EventArgs e)
        {
            // When storage is low, the error is shown and the action stays unchanged. If that
            // error dialog returned Abort, the form is already closing.
            if (PromptIfNotEnoughStorageSpace())
            {
                return;
            }
            action = ScanCompleteData.Action.NewJob;
            DialogResult = DialogResult.OK;
        }

        private bool PromptIfNotEnoughStorageSpace()
        {
            // Returns true when the caller must stop. The inactivity timer is paused only while
            // the error dialog is open.
            if (!HasSufficientStorageSpace())
            {
                // The resource key is passed on as the reason text as it stands.
                string message = "dialog_message_low_storage_error";
                DisableUserInactivityTimer();
                ShowErrorMessage(pelvitiaApplicationResources.ErrorMessage("dialog_title_low_storage_error"), message);
                EnableUserInactivityTimer();
                return true;
            }
            return false;
        }

        private void addPagesButton_Click(object sender, EventArgs e)
        {
            // Same storage check as for a new job, since adding pages scans more images.
            if (PromptIfNotEnoughStorageSpace())
            {
                return;
            }
            action = ScanCompleteData.Action.AddMorePages;
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Virtual so subclasses and tests can replace the modal dialog. The using block disposes
        /// the dialog after it closes.
        /// </summary>
        protected virtual void ShowErrorMessage(string title, string reason)
        {
            using (ErrorMessageDialog errDlg = new ErrorMessageDialog(title, reason, null))
            {
                errDlg.ShowDialog(this);
                // Abort from the error dialog is passed on so that this form closes with
                // DialogResult.Abort. OnFormClosing then records the action as AutoLogOffTimeout.
                if (errDlg.DialogResult == DialogResult.Abort)
                {
                    DialogResult = errDlg.DialogResult;
                    Close();
                }

            }
        }

        /// <summary>
        /// Virtual seam around the static storage check, so tests can force either result.
        /// </summary>
        protected virtual bool HasSufficientStorageSpace()
        {
            return PelvitiaUserScanJob.HasSufficientStorageSpace();
        }

        private void previousPageButton_Click(object sender, EventArgs e)
        {
            // The inactivity timer is paused during the step and started again at the end.
            DisableUserInactivityTimer();
            // On page 1 the control is not moved. The labels are still refreshed.
            if (PreviewPageNumber > 1)
            {
                // The control's page and previewPageNumber are moved together. Moving only one
                // would make the counter show the wrong page.
                imagePreview1.PrevPage();
                PreviewPageNumber = previewPageNumber - 1;
            }
            SetNavigationPageCountAndEnabledStatus();
            Refresh();
            EnableUserInactivityTimer();
        }

        private void nextPageButton_Click(object sender, EventArgs e)
        {
            DisableUserInactivityTimer();
            // Stops at the last file, for example page 7 of 7.
            if (PreviewPageNumber < GetTotalPageCount())
            {
                imagePreview1.NextPage();
                PreviewPageNumber += 1;
            }
            SetNavigationPageCountAndEnabledStatus();
            Refresh();
            EnableUserInactivityTimer();

        }

        private void rotateLeft90Button_Click(object sender, EventArgs e)
        {
            DisableUserInactivityTimer();
            // A left turn is sent as a 270-degree rotation, and the right button sends 90.
            RotateCurrentImage(270);
            EnableUserInactivityTimer();

        }

        private void RotateCurrentImage(int angle)
        {
            string fileName = imagePreview1.GetCurrentFile();
            // Starts as an error, so a missing current file or host is reported the same way as a
            // failed rotation.
            RotateImageResult rotateResult = RotateImageResult.PARAMETER_ERROR;
            if (fileName != null && pelvitiaHost != null)
            {
                rotateResult = pelvitiaHost.RotateImage(fileName, angle);
            }
            if (rotateResult != RotateImageResult.OK)
            {
                logger.Error("Error rotating image: " + rotateResult);
                ShowErrorMessage(PelvitiaApplicationResources.Instance.ErrorMessage("dialog_title_rotating_image_error"), "dialog_message_rotating_image_error");
            }
            // Refreshes whether or not the rotation worked, so the preview shows the file as it
            // now is.
            imagePreview1.RefreshPreview();
        }

        private void rotateRight90Button_Click(object sender, EventArgs e)
        {
            DisableUserInactivityTimer();
            RotateCurrentImage(90);
            EnableUserInactivityTimer();

        }

        private void rotate180Button_Click(object sender, EventArgs e)
        {
            DisableUserInactivityTimer();
            RotateCurrentImage(180);
            EnableUserInactivityTimer();

        }

        private void deletePageButton_Click(object sender, EventArgs e)
        {
            DisableUserInactivityTimer();
            // A false result covers both a declined delete and an Abort, which has already started
            // closing the form.
            bool deleteConfirmed = ShowConfirmMessage(PelvitiaClientUIText.dialog_title_confirm_delete_page, PelvitiaClientUIText.dialog_label_confirm_delete);
            if (deleteConfirmed)
            {
                int totalPages = GetTotalPageCount();
                // Pages before the new batch. With 10 pages and 4 new, pages 1 to 6 are older
                // ones.
                int previousScannedPages = totalPages - numberOfNewPages;
                try
                {
                    imagePreview1.Delete();
                    // The current page is checked before the deletion takes effect. Deleting page
                    // 8 above drops the new count to 3, while deleting page 5 leaves it at 4. The
                    // count never goes below 0.
                    if (PreviewPageNumber > previousScannedPages)
                    {
                        if (numberOfNewPages > 0)
                        {
                            numberOfNewPages--;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Uses the exception type name when there is no message. The same text fills
                    // the error dialog.
                    logger.Error("Error deleting page: " + (ex.Message ?? ex.GetType().Name));
                    string msg = PelvitiaApplicationResources.Instance.ErrorMessage("dialog_message_deleting_page_error",
                        new string[]{ (ex.Message ?? ex.GetType().Name)});
                    ShowErrorMessage(PelvitiaApplicationResources.Instance.ErrorMessage("dialog_title_deleting_page_error"), msg);
                }
                // Counted again from the preview's file list, whether or not the delete succeeded.
                totalPages = GetTotalPageCount();
                if (totalPages == 0)
                {
                    imagePreview1.Enabled = false;
                    // With no pages left, the preview is disabled and the counter reads 0.
                    PreviewPageNumber = 0;
                }
                else
                {
                    // Deleting the last page, such as page 10 of 10, moves the view back to page
                    // 9.
                    if (PreviewPageNumber > totalPages)
                    {
                        PreviewPageNumber = totalPages;
                    }
                    imagePreview1.GoTo(previewPageNumber);
                }
                // Both labels and the buttons' enabled states are refreshed from the new counts.
                SetPageCounts();
                SetNavigationPageCountAndEnabledStatus();
                Refresh();
            }
            EnableUserInactivityTimer();
        }

        private bool ShowConfirmMessage(string title, string message)
        {
            ConfirmationDialog confirmationDialog = new ConfirmationDialog(title, message);
            DialogResult dr = confirmationDialog.ShowDialog(this);
            // Disposed right after ShowDialog returns, before the result is checked.
            confirmationDialog.Dispose();
            // When the confirmation dialog returns Abort, this form also closes with Abort, and
            // OnFormClosing turns that into AutoLogOffTimeout. In that case the method returns false,
            // so the caller does not act on the result.
            if (dr == DialogResult.Abort)
            {
                DialogResult = dr;
                Close();
            }
            // Only OK counts as consent. Cancel or any other result means no.
            return dr == DialogResult.OK;
        }

        /// <summary>
        /// Initializes file collection for the ImagePreview control.
        /// </summary>
        private void SetUpImagesForPreview()
        {
            // The files come from the host. The page count equals the number of files.
            imagePreview1.Files = pelvitiaHost.GetImageFiles();
            if (GetTotalPageCount() > 0)
            {
                imagePreview1.RefreshPreview();
                // Delete is only possible when at least one page exists.
                deletePageButton.Enabled = true;
            }
            else
            {
                deletePageButton.Enabled = false;
            }
        }

        private void SetPageCounts()
        {
            int totalPages = GetTotalPageCount();
            StringBuilder sb = new StringBuilder();
            // The first label shows numberOfNewPages, which may be lower than the original batch
            // size after deletions.
            sb.AppendFormat(PelvitiaClientUIText.dialog_scancomplete_batchpagecount, numberOfNewPages);
            newPagesScannedLabel.Text = sb.ToString();

            sb = new StringBuilder();
            sb.AppendFormat(PelvitiaClientUIText.dialog_scancomplete_totalpagecount, totalPages);
            totalPagesScannedLabel.Text = sb.ToString();
        }

        private void SetNavigationPageCountAndEnabledStatus()
        {
            int totalPages = GetTotalPageCount();
            StringBuilder sb = new StringBuilder();
            // Fills the page-of-total format, for example 3 and 7.
            sb.AppendFormat(PelvitiaClientUIText.dialog_scancomplete_preview_pagecount, PreviewPageNumber, totalPages);
            navigationPageCount.Text = sb.ToString();
            // On page 1 of 1, both Previous and Next are disabled. On page 0 of 0, the page tools
            // and the preview are disabled as well.
            previousPageButton.Enabled = PreviewPageNumber > 1;
            nextPageButton.Enabled = PreviewPageNumber < totalPages;
            deletePageButton.Enabled = totalPages > 0;
            rotate180Button.Enabled = totalPages > 0;
            rotateLeft90Button.Enabled = totalPages > 0;
            rotateRight90Button.Enabled = totalPages > 0;
            imagePreview1.Enabled = totalPages > 0;
        }

        /// <summary>
        /// Calculates the total page count of the scan job including new scanned pages
        /// NOTE: The batch count is already included and the back pages aren't included
        ///       as this is a count of the individual files.
        /// </summary>
        /// <returns></returns>
        public int GetTotalPageCount()
        {
            // Before OnLoad sets the files, or if the host returned null, the count is 0.
            if (imagePreview1.Files != null)
            {
                return imagePreview1.Files.Length;
            }
            return 0;
        }

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            // Releases designer components only on an explicit Dispose, then lets the base form
            // clean up.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout. cancelButton carries DialogResult.Cancel and is the form's
        /// CancelButton, so pressing it or Escape closes the form with Cancel and no handler runs.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScanCompleteForm));
            this.currentPageLabel = new System.Windows.Forms.Label();
            this.cancelButton = new Galtarix.DES.Input.Pelvitia.UI.Controls.GaltarixButton();
            this.contentRightSidePanel = new System.Windows.Forms.Panel();
            this.pagesScannedGroupBox = new System.Windows.Forms.GroupBox();
            this.pagesScannedTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.totalPagesScannedLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.PictureBox infoStatusIcon = new System.Windows.Forms.PictureBox();
            this.newPagesScannedLabel = new System.Windows.Forms.Label();
            this.pageToolsGroupBox = new System.Windows.Forms.GroupBox();
            this.pageToolsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.rotate180Button = new Galtarix.DES.Input.Pelvitia.UI.Controls.GaltarixButton();
            this.deletePageButton = new Galtarix.DES.Input.Pelvitia.UI.Controls.GaltarixButton();
            this.rotateRight90Button = new Galtarix.DES.Input.Pelvitia.UI.Controls.GaltarixButton();
            this.rotateLeft90Button = new Galtarix.DES.Input.Pelvitia.UI.Controls.GaltarixButton();
            this.navigationGroupBox = new System.Windows.Forms.GroupBox();
            this.navigationTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.nextPageButton = new Galtarix.DES.Input.Pelvitia.UI.Controls.GaltarixButton();
            this.navigationPageCount = new System.Windows.Forms.Label();
            this.previousPageButton = new Galtarix.DES.Input.Pelvitia.UI.Controls.GaltarixButton();
            this.addPagesButton = new Galtarix.DES.Input.Pelvitia.UI.Controls.GaltarixButton();
            this.finishJobButton = new Galtarix.DES.Input.Pelvitia.UI.Controls.GaltarixButton();
            this.newJobButton = new Galtarix.DES.Input.Pelvitia.UI.Controls.GaltarixButton();
            this.contentMiddlePanel = new System.Windows.Forms.Panel();
            this.imagePreview1 = new fi6000NS.SDK.Controls.ImagePreview();
            System.Windows.Forms.Label previewToBeImplementedLabel = new System.Windows.Forms.Label();
            this.scanJobButtonsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.BottomPanel.SuspendLayout();
            this.MiddlePanel.SuspendLayout();
            this.TopPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(infoStatusIcon)).BeginInit();
            this.contentRightSidePanel.SuspendLayout();
            this.pagesScannedGroupBox.SuspendLayout();
            this.pagesScannedTableLayoutPanel.SuspendLayout();
            this.pageToolsGroupBox.SuspendLayout();
            this.pageToolsTableLayoutPanel.SuspendLayout();
            this.navigationGroupBox.SuspendLayout();
            this.navigationTableLayoutPanel.SuspendLayout();
            this.contentMiddlePanel.SuspendLayout();
            this.scanJobButtonsTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // FormTitle
            // 
            resources.ApplyResources(this.FormTitle, "FormTitle");
            // 
            // BottomPanel
            // 
            this.BottomPanel.Controls.Add(this.scanJobButtonsTableLayoutPanel);
            // 
            // MiddlePanel
            // 
            this.MiddlePanel.Controls.Add(this.contentMiddlePanel);
            this.MiddlePanel.Controls.Add(this.contentRightSidePanel);
            // 
            // currentPageLabel
            // 
            resources.ApplyResources(this.currentPageLabel, "currentPageLabel");
            this.currentPageLabel.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.currentPageLabel.Name = "currentPageLabel";
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.BackColor = System.Drawing.Color.Transparent;
            this.cancelButton.BackgroundImage = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.PBCancelN;
            this.cancelButton.BackgroundImageDisabled = Galtarix.DES.Input.Pelvitia.Properties.Resources.PBCancelD;
            this.cancelButton.BackgroundImageFocused = Galtarix.DES.Input.Pelvitia.Properties.Resources.PBCancelNF;
            this.cancelButton.BackgroundImageMouseOver = Galtarix.DES.Input.Pelvitia.Properties.Resources.PBCancelN;
            this.cancelButton.BackgroundImagePressed = Galtarix.DES.Input.Pelvitia.Properties.Resources.PBCancelS;
            this.cancelButton.BackgroundImagePressedFocused = Galtarix.DES.Input.Pelvitia.Properties.Resources.PBCancelSF;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.Window;
            this.cancelButton.FlatAppearance.BorderSize = 0;
            this.cancelButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.cancelButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = false;
            // 
            // contentRightSidePanel
            // 
            this.contentRightSidePanel.Controls.Add(this.pagesScannedGroupBox);
            this.contentRightSidePanel.Controls.Add(this.pageToolsGroupBox);
            this.contentRightSidePanel.Controls.Add(this.navigationGroupBox);
            resources.ApplyResources(this.contentRightSidePanel, "contentRightSidePanel");
            this.contentRightSidePanel.Name = "contentRightSidePanel";
            // 
            // pagesScannedGroupBox
            // 
            this.pagesScannedGroupBox.Controls.Add(this.pagesScannedTableLayoutPanel);
            resources.ApplyResources(this.pagesScannedGroupBox, "pagesScannedGroupBox");
            this.pagesScannedGroupBox.Name = "pagesScannedGroupBox";
            this.pagesScannedGroupBox.TabStop = false;
            // 
            // pagesScannedTableLayoutPanel
            // 
            resources.ApplyResources(this.pagesScannedTableLayoutPanel, "pagesScannedTableLayoutPanel");
            this.pagesScannedTableLayoutPanel.Controls.Add(this.totalPagesScannedLabel, 1, 1);
            this.pagesScannedTableLayoutPanel.Controls.Add(infoStatusIcon, 0, 0);
            this.pagesScannedTableLayoutPanel.Controls.Add(this.newPagesScannedLabel, 1, 0);
            this.pagesScannedTableLayoutPanel.Name = "pagesScannedTableLayoutPanel";
            // 
            // totalPagesScannedLabel
            // 
            resources.ApplyResources(this.totalPagesScannedLabel, "totalPagesScannedLabel");
            this.totalPagesScannedLabel.Name = "totalPagesScannedLabel";
            // 
            // infoStatusIcon
            // 
            resources.ApplyResources(infoStatusIcon, "infoStatusIcon");
            infoStatusIcon.Image = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.statusinfo_medium_c;
            infoStatusIcon.Name = "infoStatusIcon";
            this.pagesScannedTableLayoutPanel.SetRowSpan(infoStatusIcon, 2);
            infoStatusIcon.TabStop = false;
            // 
            // newPagesScannedLabel
            // 
            resources.ApplyResources(this.newPagesScannedLabel, "newPagesScannedLabel");
            this.newPagesScannedLabel.Name = "newPagesScannedLabel";
            // 
            // pageToolsGroupBox
            // 
            resources.ApplyResources(this.pageToolsGroupBox, "pageToolsGroupBox");
            this.pageToolsGroupBox.Controls.Add(this.pageToolsTableLayoutPanel);
            this.pageToolsGroupBox.Name = "pageToolsGroupBox";
            this.pageToolsGroupBox.TabStop = false;
            // 
            // pageToolsTableLayoutPanel
            // 
            resources.ApplyResources(this.pageToolsTableLayoutPanel, "pageToolsTableLayoutPanel");
            this.pageToolsTableLayoutPanel.Controls.Add(this.rotate180Button, 2, 1);
            this.pageToolsTableLayoutPanel.Controls.Add(this.deletePageButton, 1, 0);
            this.pageToolsTableLayoutPanel.Controls.Add(this.rotateRight90Button, 1, 1);
            this.pageToolsTableLayoutPanel.Controls.Add(this.rotateLeft90Button, 0, 1);
            this.pageToolsTableLayoutPanel.Name = "pageToolsTableLayoutPanel";
            // 
            // rotate180Button
            // 
            resources.ApplyResources(this.rotate180Button, "rotate180Button");
            this.rotate180Button.BackgroundImage = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.Turn180N;
            this.rotate180Button.BackgroundImageDisabled = Galtarix.DES.Input.Pelvitia.Properties.Resources.Turn180D;
            this.rotate180Button.BackgroundImageFocused = null;
            this.rotate180Button.BackgroundImageMouseOver = null;
            this.rotate180Button.BackgroundImagePressed = null;
            this.rotate180Button.BackgroundImagePressedFocused = null;
            this.rotate180Button.FlatAppearance.BorderColor = System.Drawing.Color.PowderBlue;
            this.rotate180Button.FlatAppearance.BorderSize = 0;
            this.rotate180Button.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.rotate180Button.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.rotate180Button.Name = "rotate180Button";
            this.rotate180Button.UseVisualStyleBackColor = true;
            this.rotate180Button.Click += new System.EventHandler(this.rotate180Button_Click);
            // 
            // deletePageButton
            // 
            resources.ApplyResources(this.deletePageButton, "deletePageButton");
            this.deletePageButton.BackgroundImage = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.DeletePageN;
            this.deletePageButton.BackgroundImageDisabled = Galtarix.DES.Input.Pelvitia.Properties.Resources.DeletePageD;
            this.deletePageButton.BackgroundImageFocused = null;
            this.deletePageButton.BackgroundImageMouseOver = null;
            this.deletePageButton.BackgroundImagePressed = null;
            this.deletePageButton.BackgroundImagePressedFocused = null;
            this.deletePageButton.FlatAppearance.BorderColor = System.Drawing.Color.PowderBlue;
            this.deletePageButton.FlatAppearance.BorderSize = 0;
            this.deletePageButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.deletePageButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.deletePageButton.Name = "deletePageButton";
            this.deletePageButton.UseVisualStyleBackColor = true;
            this.deletePageButton.Click += new System.EventHandler(this.deletePageButton_Click);
            // 
            // rotateRight90Button
            // 
            resources.ApplyResources(this.rotateRight90Button, "rotateRight90Button");
            this.rotateRight90Button.BackgroundImageDisabled = Galtarix.DES.Input.Pelvitia.Properties.Resources.TurnRight90D;
            this.rotateRight90Button.BackgroundImageFocused = null;
            this.rotateRight90Button.BackgroundImageMouseOver = null;
            this.rotateRight90Button.BackgroundImagePressed = null;
            this.rotateRight90Button.BackgroundImagePressedFocused = null;
            this.rotateRight90Button.FlatAppearance.BorderColor = System.Drawing.Color.PowderBlue;
            this.rotateRight90Button.FlatAppearance.BorderSize = 0;
            this.rotateRight90Button.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.rotateRight90Button.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.rotateRight90Button.Name = "rotateRight90Button";
            this.rotateRight90Button.UseVisualStyleBackColor = true;
            this.rotateRight90Button.Click += new System.EventHandler(this.rotateRight90Button_Click);
            // 
            // rotateLeft90Button
            // 
            resources.ApplyResources(this.rotateLeft90Button, "rotateLeft90Button");
            this.rotateLeft90Button.BackgroundImageDisabled = Galtarix.DES.Input.Pelvitia.Properties.Resources.TurnLeft90D;
            this.rotateLeft90Button.BackgroundImageFocused = null;
            this.rotateLeft90Button.BackgroundImageMouseOver = null;
            this.rotateLeft90Button.BackgroundImagePressed = null;
            this.rotateLeft90Button.BackgroundImagePressedFocused = null;
            this.rotateLeft90Button.FlatAppearance.BorderColor = System.Drawing.Color.PowderBlue;
            this.rotateLeft90Button.FlatAppearance.BorderSize = 0;
            this.rotateLeft90Button.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.rotateLeft90Button.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.rotateLeft90Button.Name = "rotateLeft90Button";
            this.rotateLeft90Button.UseVisualStyleBackColor = true;
            this.rotateLeft90Button.Click += new System.EventHandler(this.rotateLeft90Button_Click);
            // 
            // navigationGroupBox
            // 
            resources.ApplyResources(this.navigationGroupBox, "navigationGroupBox");
            this.navigationGroupBox.Controls.Add(this.navigationTableLayoutPanel);
            this.navigationGroupBox.Name = "navigationGroupBox";
            this.navigationGroupBox.TabStop = false;
            // 
            // navigationTableLayoutPanel
            // 
            resources.ApplyResources(this.navigationTableLayoutPanel, "navigationTableLayoutPanel");
            this.navigationTableLayoutPanel.Controls.Add(this.nextPageButton, 2, 0);
            this.navigationTableLayoutPanel.Controls.Add(this.navigationPageCount, 0, 1);
            this.navigationTableLayoutPanel.Controls.Add(this.previousPageButton, 1, 0);
            this.navigationTableLayoutPanel.Controls.Add(this.currentPageLabel, 0, 0);
            this.navigationTableLayoutPanel.Name = "navigationTableLayoutPanel";
            // 
            // nextPageButton
            // 
            this.nextPageButton.BackgroundImage = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.NextPageN;
            this.nextPageButton.BackgroundImageDisabled = Galtarix.DES.Input.Pelvitia.Properties.Resources.NextPageD;
            this.nextPageButton.BackgroundImageFocused = null;
            resources.ApplyResources(this.nextPageButton, "nextPageButton");
            this.nextPageButton.BackgroundImageMouseOver = null;
            this.nextPageButton.BackgroundImagePressed = null;
            this.nextPageButton.BackgroundImagePressedFocused = null;
            this.nextPageButton.FlatAppearance.BorderColor = System.Drawing.Color.PowderBlue;
            this.nextPageButton.FlatAppearance.BorderSize = 0;
            this.nextPageButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.nextPageButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.nextPageButton.Name = "nextPageButton";
            this.navigationTableLayoutPanel.SetRowSpan(this.nextPageButton, 2);
            this.nextPageButton.UseVisualStyleBackColor = true;
            this.nextPageButton.Click += new System.EventHandler(this.nextPageButton_Click);
            // 
            // navigationPageCount
            // 
            resources.ApplyResources(this.navigationPageCount, "navigationPageCount");
            this.navigationPageCount.Name = "navigationPageCount";
            // 
            // previousPageButton
            // 
            this.previousPageButton.BackgroundImage = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.PreviousPageN;
            this.previousPageButton.BackgroundImageDisabled = Galtarix.DES.Input.Pelvitia.Properties.Resources.PreviousPageD;
            this.previousPageButton.BackgroundImageFocused = null;
            resources.ApplyResources(this.previousPageButton, "previousPageButton");
            this.previousPageButton.BackgroundImageMouseOver = null;
            this.previousPageButton.BackgroundImagePressed = null;
            this.previousPageButton.BackgroundImagePressedFocused = null;
            this.previousPageButton.FlatAppearance.BorderColor = System.Drawing.Color.PowderBlue;
            this.previousPageButton.FlatAppearance.BorderSize = 0;
            this.previousPageButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.previousPageButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.previousPageButton.Name = "previousPageButton";
            this.navigationTableLayoutPanel.SetRowSpan(this.previousPageButton, 2);
            this.previousPageButton.UseVisualStyleBackColor = true;
            this.previousPageButton.Click += new System.EventHandler(this.previousPageButton_Click);
            // 
            // addPagesButton
            // 
            resources.ApplyResources(this.addPagesButton, "addPagesButton");
            this.addPagesButton.BackColor = System.Drawing.Color.Transparent;
            this.addPagesButton.BackgroundImage = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.PBRButtonN;
            this.addPagesButton.BackgroundImageDisabled = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.PBRButtonD;
            this.addPagesButton.BackgroundImageFocused = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.PBRButtonNF;
            this.addPagesButton.BackgroundImageMouseOver = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.PBRButtonN;
            this.addPagesButton.BackgroundImagePressed = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.PBRButtonS;
            this.addPagesButton.BackgroundImagePressedFocused = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.PBRButtonSF;
            this.addPagesButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.Window;
            this.addPagesButton.FlatAppearance.BorderSize = 0;
            this.addPagesButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.addPagesButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.addPagesButton.Name = "addPagesButton";
            this.addPagesButton.UseVisualStyleBackColor = false;
            this.addPagesButton.Click += new System.EventHandler(this.addPagesButton_Click);
            // 
            // finishJobButton
            // 
            resources.ApplyResources(this.finishJobButton, "finishJobButton");
            this.finishJobButton.BackColor = System.Drawing.Color.Transparent;
            this.finishJobButton.BackgroundImage = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.PBRButtonN;
            this.finishJobButton.BackgroundImageDisabled = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.PBRButtonD;
            this.finishJobButton.BackgroundImageFocused = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.PBRButtonNF;
            this.finishJobButton.BackgroundImageMouseOver = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.PBRButtonN;
            this.finishJobButton.BackgroundImagePressed = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.PBRButtonS;
            this.finishJobButton.BackgroundImagePressedFocused = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.PBRButtonSF;
            this.finishJobButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.Window;
            this.finishJobButton.FlatAppearance.BorderSize = 0;
            this.finishJobButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.finishJobButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.finishJobButton.Name = "finishJobButton";
            this.finishJobButton.UseVisualStyleBackColor = false;
            this.finishJobButton.Click += new System.EventHandler(this.finishJobButton_Click);
            // 
            // newJobButton
            // 
            resources.ApplyResources(this.newJobButton, "newJobButton");
            this.newJobButton.BackColor = System.Drawing.Color.Transparent;
            this.newJobButton.BackgroundImage = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.PBRButtonN;
            this.newJobButton.BackgroundImageDisabled = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.PBRButtonD;
            this.newJobButton.BackgroundImageFocused = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.PBRButtonNF;
            this.newJobButton.BackgroundImageMouseOver = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.PBRButtonN;
            this.newJobButton.BackgroundImagePressed = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.PBRButtonS;
            this.newJobButton.BackgroundImagePressedFocused = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.PBRButtonSF;
            this.newJobButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.Window;
            this.newJobButton.FlatAppearance.BorderSize = 0;
            this.newJobButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.newJobButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.newJobButton.Name = "newJobButton";
            this.newJobButton.UseVisualStyleBackColor = false;
            this.newJobButton.Click += new System.EventHandler(this.newJobButton_Click);
            // 
            // contentMiddlePanel
            // 
            this.contentMiddlePanel.BackColor = System.Drawing.Color.PowderBlue;
            this.contentMiddlePanel.Controls.Add(this.imagePreview1);
            this.contentMiddlePanel.Controls.Add(previewToBeImplementedLabel);
            resources.ApplyResources(this.contentMiddlePanel, "contentMiddlePanel");
            this.contentMiddlePanel.Name = "contentMiddlePanel";
            // 
            // imagePreview1
            // 
            resources.ApplyResources(this.imagePreview1, "imagePreview1");
            this.imagePreview1.Name = "imagePreview1";
            // 
            // previewToBeImplementedLabel
            // 
            resources.ApplyResources(previewToBeImplementedLabel, "previewToBeImplementedLabel");
            previewToBeImplementedLabel.Name = "previewToBeImplementedLabel";
            // 
            // scanJobButtonsTableLayoutPanel
            // 
            resources.ApplyResources(this.scanJobButtonsTableLayoutPanel, "scanJobButtonsTableLayoutPanel");
            this.scanJobButtonsTableLayoutPanel.Controls.Add(this.newJobButton, 1, 0);
            this.scanJobButtonsTableLayoutPanel.Controls.Add(this.addPagesButton, 2, 0);
            this.scanJobButtonsTableLayoutPanel.Controls.Add(this.finishJobButton, 3, 0);
            this.scanJobButtonsTableLayoutPanel.Controls.Add(this.cancelButton, 0, 0);
            this.scanJobButtonsTableLayoutPanel.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            this.scanJobButtonsTableLayoutPanel.Name = "scanJobButtonsTableLayoutPanel";
            // 
            // ScanCompleteForm
            // 
            this.CancelButton = this.cancelButton;
            resources.ApplyResources(this, "$this");
            this.Name = "ScanCompleteForm";
            this.BottomPanel.ResumeLayout(false);
            this.MiddlePanel.ResumeLayout(false);
            this.TopPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(infoStatusIcon)).EndInit();
            this.contentRightSidePanel.ResumeLayout(false);
            this.pagesScannedGroupBox.ResumeLayout(false);
            this.pagesScannedTableLayoutPanel.ResumeLayout(false);
            this.pagesScannedTableLayoutPanel.PerformLayout();
            this.pageToolsGroupBox.ResumeLayout(false);
            this.pageToolsTableLayoutPanel.ResumeLayout(false);
            this.pageToolsTableLayoutPanel.PerformLayout();
            this.navigationGroupBox.ResumeLayout(false);
            this.navigationTableLayoutPanel.ResumeLayout(false);
            this.contentMiddlePanel.ResumeLayout(false);
            this.contentMiddlePanel.PerformLayout();
            this.scanJobButtonsTableLayoutPanel.ResumeLayout(false);
            this.scanJobButtonsTableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// The four job buttons are protected so subclasses can reach them. The page tools stay
        /// private.
        /// </summary>
        protected GaltarixButton cancelButton;
        private System.Windows.Forms.Panel contentMiddlePanel;
        private System.Windows.Forms.Panel contentRightSidePanel;
        protected GaltarixButton addPagesButton;
        protected GaltarixButton newJobButton;
        protected GaltarixButton finishJobButton;
        private System.Windows.Forms.Label totalPagesScannedLabel;
        private System.Windows.Forms.GroupBox pageToolsGroupBox;
        private System.Windows.Forms.GroupBox navigationGroupBox;
        private GaltarixButton rotateLeft90Button;
        private GaltarixButton rotateRight90Button;
        private GaltarixButton rotate180Button;
        private GaltarixButton nextPageButton;
        private GaltarixButton previousPageButton;
        private GaltarixButton deletePageButton;
        private System.Windows.Forms.Label navigationPageCount;
        private System.Windows.Forms.TableLayoutPanel scanJobButtonsTableLayoutPanel;
        private System.Windows.Forms.GroupBox pagesScannedGroupBox;
        private System.Windows.Forms.TableLayoutPanel pagesScannedTableLayoutPanel;
        private System.Windows.Forms.Label newPagesScannedLabel;
        private System.Windows.Forms.TableLayoutPanel navigationTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel pageToolsTableLayoutPanel;
        /// <summary>
        /// Holds the image files, so its Files array is the source of every page count in this
        /// form.
        /// </summary>
        private ImagePreview imagePreview1;
        private System.Windows.Forms.Label currentPageLabel;
    }
}
