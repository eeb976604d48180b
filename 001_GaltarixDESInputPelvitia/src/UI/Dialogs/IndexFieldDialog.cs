using Galtarix.DES.Input.Common.Model.Shortcut;
using Galtarix.DES.Input.Common.Util;
using Galtarix.DES.Input.Pelvitia.Properties;
using Galtarix.DES.Input.Pelvitia.UI.Controls;
using Galtarix.DES.Input.Pelvitia.Util;
using System;
using System.Drawing;
using System.Windows.Forms;
using Shortcut = Galtarix.DES.Input.Common.Model.Shortcut.Shortcut;


namespace Galtarix.DES.Input.Pelvitia.UI.Dialogs
{
    public partial class IndexFieldDialog : BaseDialog
    {
        #region Constants

        private const int indexFieldControlPadding = 5;
        /// <summary>
        /// This is the Win32 key-down message id. Only key-down messages are paged in
        /// ProcessCmdKey.
        /// </summary>
        private const int WM_KEYDOWN = 0x100;

        #endregion

        #region Fields

        private Shortcut destination;

        #endregion

        #region Properties

        public Shortcut Destination
        {
            get { return destination; }
            set { destination = value; }
        }

        /// <summary>
        /// This reports the label's visibility; ShowDetailedErrorMessage shows and hides the label
        /// and the icon together.
        /// </summary>
        public bool ErrorMessageVisible
        {
            get { return validationErrorLabel.Visible; }
        }

        #endregion

        private IndexFieldControlCollection indexFieldControls;
        private PageControlWrapper<IndexFieldControl> paginationControl;

        #region Construction
        /// <summary>
        /// Default constructor.
        /// </summary>
        public IndexFieldDialog()
        {
            // Use global shortcut by default
            Destination = new GlobalShortcut(0, "id",
                "ascent", "JSample", "JSample", "JSample", "JSample");

            InitializeComponent(); 
        }

        /// <summary>
        /// destination must not be null, because the debug log reads DisplayValue before anything
        /// else.
        /// </summary>
        public IndexFieldDialog(Shortcut destination)
            : base(DialogConfiguration.IndexFieldConfiguration)
        {
            logger.Debug("IndexFieldDialog constructor for destination '" + destination.DisplayValue + "'");
            this.Destination = destination;

            InitializeComponent();

           // Building the field controls is skipped in the designer, where no real destination
           // exists.
           if (!this.DesignMode)
           {
               this.SuspendLayout();
               
               // Create all controls for the Dialog
               Init();
               this.ResumeLayout();
           }
        }

        #endregion
        #region Private Methods

        /// <summary>
        /// The order matters here. The controls must exist and sit in indexFieldsPanel before
        /// IndexFieldsPerPage measures them and the pager takes them.
        /// </summary>
        private void Init()
        {
            // Initialize the titleLabel.
            this.titleLabel.Text = String.Format(PelvitiaClientUIText.dialog_title_edit_index_fields,
                ShortcutUtil.GetDestinationDisplayName(this.destination));

            // Initialize the validationMessage.
            ShowDetailedErrorMessage("");
           
            // Initialize the control buttons.
            scanButton.Text = PelvitiaClientUIText.common_button_name_scan_formatted;
            resetButton.Text = PelvitiaClientUIText.common_button_name_reset;
            cancelButton.Text = PelvitiaClientUIText.common_button_name_cancel_formatted;
            GaltarixButtonUtil.InitializeMediumScanButton(scanButton);
            GaltarixButtonUtil.InitializeMediumButton(resetButton);
            GaltarixButtonUtil.InitializeMediumCancelButton(cancelButton);

            // Initialize the help information
            HelpTitle = HelpText.dialog_indexfields_help_title;
            HelpContent = HelpText.dialog_indexfields_help_content;
            ClientHelpButton.Click += HelpButton_Click;
            // Initialize all the controls.
            InitializeIndexFieldControls();
            AddIndexFieldControlsToForm();
            paginationControl = new PageControlWrapper<IndexFieldControl>(pageControl, indexFieldControls.Controls, IndexFieldsPerPage());
            paginationControl.PreScrollEvent += PreScrollEvent;
            paginationControl.PostScrollEvent += PostScrollEvent;
            paginationControl.ShowControls();

        }

        /// <summary>
        /// This needs at least one visible index field, or Controls[0] throws. Integer division
        /// drops a partial row: 60 px height plus 5+5 margin gives 70 per row, and 400 px minus 5+5
        /// padding leaves 390, so 390/70 = 5 rows.
        /// </summary>
        public int IndexFieldsPerPage()
        {
            // Index Field Padding is the same on the page control.
            Control c = indexFieldControls.Controls[0];
            int singleControlHeight = c.Height + c.Margin.Top + c.Margin.Bottom;
            int panelSpace =  this.indexFieldsPanel.ClientSize.Height - this.indexFieldsPanel.Padding.Top -
                this.indexFieldsPanel.Padding.Bottom;
            int count = panelSpace / singleControlHeight;
            return count;
        }

        private void InitializeIndexFieldControls()
        {
            indexFieldControls = new IndexFieldControlCollection();
            indexFieldControls.ControlEnterFocusCallBack += ControlEnterFocus;

            // Create IndexFieldControl for each index field in the destination.
            foreach (IndexField indexField in Destination.VisibleIndexFields)
            {
                // Create the control.
                IndexFieldControl control = new IndexFieldControl(indexField);
                control.Margin = new Padding(indexFieldControlPadding, indexFieldControlPadding, indexFieldControlPadding, indexFieldControlPadding);
                control.DataEntryFont = new Font(this.Font.FontFamily, 18);
                // For example, a 900 px panel minus 10+10 padding and 5+5 margin gives an 870 px
                // control.
                // Width = Panel Width - Panel Left Padding - Panel Right Padding - Control Left Margin - Control Right Margin.
                int controlWidth = indexFieldsPanel.ClientSize.Width - this.indexFieldsPanel.Padding.Left - 
                    this.indexFieldsPanel.Padding.Right - control.Margin.Left - 
                    control.Margin.Right;
                control.Size = new Size(controlWidth, control.Size.Height);
                control.Name = indexField.Name;

                // Add the control to the collection.
                indexFieldControls.Add(control);
            }
        }

        private void AddIndexFieldControlsToForm()
        {
            this.indexFieldsPanel.SuspendLayout();
            foreach (Control control in indexFieldControls.Controls)
            {
                indexFieldsPanel.Controls.Add(control);
            }
            this.indexFieldsPanel.ResumeLayout();
        }

        /// <summary>
        /// An empty string clears the warning, and the label and icon are hidden together.
        /// </summary>
        private void ShowDetailedErrorMessage(string errorMessage)
        {
            // Display no message if there is no error. Otherwise display localized error message.
            validationErrorLabel.Text = PelvitiaApplicationResources.Instance.ErrorMessage(errorMessage);

            // The warning icon and error message need to be visible or not visible at the same time because
            // the client doesn't want an empty warning icon.
            var isVisible = errorMessage.Length > 0;
            validationErrorLabel.Visible = isVisible;
            warningIcon.Visible = isVisible;
        }

        private void ShowDetailedErrorMessage(string errorMessage, string[] args)
        {
            // A control with no message arguments passes null. That is replaced here with an empty
            // array.
            args = args ?? new string[0];

            // Display no message if there is no error. Otherwise display localized error message.
            validationErrorLabel.Text = PelvitiaApplicationResources.Instance.ErrorMessage(errorMessage, args);

            // The warning icon and error message need to be visible or not visible at the same time because
            // the client doesn't want an empty warning icon.
            var isVisible = errorMessage.Length > 0;
            validationErrorLabel.Visible = isVisible;
            warningIcon.Visible = isVisible;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// The inactivity timer is stopped first so the auto-logout cannot fire while validation or
        /// saving runs.
        /// </summary>
        private void scanButton_Click(object sender, System.EventArgs e)
        {
            DisableUserInactivityTimer();

            // Values are saved only after every child validates. On failure the dialog stays open
            // with a None result.
            if (!ValidateChildren())
            {
                // Prevent the DialogResult from being set to OK. We want to
                // return to the dialog after the user views the error message.
                this.DialogResult = DialogResult.None;

                // focus on first error to let user fix the inputs
                FocusOnFirstError();

                // Dialog will stay open so we need to start the timer back up.
                EnableUserInactivityTimer();
                return;
            }

            indexFieldControls.Save();
             logger.Debug("After saving: " + destination);
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Jumps to the first failing field in collection order, paging it into view. If no field
        /// has a message, nothing happens.
        /// </summary>
        private void FocusOnFirstError()
        {
            for (int indexFieldIndex = 0; indexFieldIndex < this.indexFieldControls.Controls.Count; indexFieldIndex++)
            {
                var indexField = this.indexFieldControls.Controls[indexFieldIndex];

                if (indexField.DetailedErrorMessage.Length > 0)
                {
                    paginationControl.JumpToControl(indexFieldIndex);
                    return;
                }
            }
        }

        private void resetButton_Click(object sender, System.EventArgs e)
        {
            indexFieldControls.Reset();
            ShowDetailedErrorMessage("");
        }

        /// <summary>
        /// Closing is done by the button's DialogResult of Cancel. This handler only stops the
        /// timer.
        /// </summary>
        private void cancelButton_Click(object sender, System.EventArgs e)
        {
            DisableUserInactivityTimer();
        }

        private void ControlEnterFocus(object sender, EventArgs e)
        {
            IndexFieldControl control = sender as IndexFieldControl;

            if (control != null)
            {
                // Display no message if there is no error. Otherwise display localized error message.
                ShowDetailedErrorMessage(control.DetailedErrorMessage, control.MessageArgs);
            }
        }

        private void PreScrollEvent()
        {
            this.indexFieldsPanel.SuspendLayout();
        }

        private void PostScrollEvent()
        {
            this.indexFieldsPanel.ResumeLayout();
        }

        #endregion
        /// <summary>
        /// The finally block passes any key we did not take to the base class, even if our own
        /// handling throws.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            bool handled = false;

            try
            {
                
                if (msg.Msg == WM_KEYDOWN)
                {
                    handled = ProcessSystemKey(keyData);
                }
            }
            finally
            {
                // If we didn't handle the key ourselves, let the base class have a try
                if (!handled)
                    handled = base.ProcessCmdKey(ref msg, keyData);
            }
            return handled;
        }
        /// <summary>
        /// Tab paging applies only when an index field has focus. Other controls keep the normal
        /// Tab order.
        /// </summary>
        private bool ProcessSystemKey(Keys data)
        {
            bool handled = false;

            Control ctl = this.ActiveControl;
            IndexFieldControl ctlIndex = ctl as IndexFieldControl;

            if (ctlIndex != null)
            {
                switch (data)
                {
                    case Keys.Tab:
                        handled = ScrollPageDown(ctlIndex);
                        break;
                    case Keys.Tab | Keys.Shift:
                        handled = ScrollPageUp(ctlIndex);
                        break;
                    default:
                        break;
                }
            }
            return handled;

        }

        /// <summary>
        /// On the first field this returns false, so Shift+Tab falls back to the default focus
        /// move.
        /// </summary>
        private bool ScrollPageUp(IndexFieldControl control)
        {
            var index = indexFieldControls.Controls.IndexOf(control);

            if (index > 0)
            {
                var prevControl = indexFieldControls.Controls[index - 1];
                paginationControl.JumpToControl(prevControl);
                return true;
            }
            return false;
        }

        /// <summary>
        /// On the last field this returns false, so Tab leaves the fields by normal tab order, for
        /// example to the buttons.
        /// </summary>
        private bool ScrollPageDown(IndexFieldControl control)
        {
            var index = indexFieldControls.Controls.IndexOf(control);

            if (index < indexFieldControls.Controls.Count - 1)
            {
                var nextControl = indexFieldControls.Controls[index + 1];
                paginationControl.JumpToControl(nextControl);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Like IndexFieldsPerPage, this assumes the destination has at least one visible index
        /// field.
        /// </summary>
        private void IndexFieldDialog_Shown(object sender, EventArgs e)
        {
            indexFieldControls.Controls[0].Focus();
        }
    }
}
