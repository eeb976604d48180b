namespace Galtarix.DES.Input.Pelvitia.UI.Dialogs
{
    partial class IndexFieldDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IndexFieldDialog));
            this.warningIcon = new System.Windows.Forms.PictureBox();
            this.bottomButtonPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.cancelButton = new Galtarix.DES.Input.Pelvitia.UI.Controls.GaltarixButton();
            this.resetButton = new Galtarix.DES.Input.Pelvitia.UI.Controls.GaltarixButton();
            this.scanButton = new Galtarix.DES.Input.Pelvitia.UI.Controls.GaltarixButton();
            this.validationErrorPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.validationErrorLabel = new System.Windows.Forms.Label();
            this.indexFieldContentPanel = new System.Windows.Forms.Panel();
            this.indexFieldsPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.pageControl = new Galtarix.DES.Input.Pelvitia.UI.Controls.PageControl();
            this.bottomPanel.SuspendLayout();
            this.topPanel.SuspendLayout();
            this.baseFillPanel.SuspendLayout();
            this.contentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.warningIcon)).BeginInit();
            this.bottomButtonPanel.SuspendLayout();
            this.validationErrorPanel.SuspendLayout();
            this.indexFieldContentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // bottomPanel
            // 
            this.bottomPanel.Controls.Add(this.bottomButtonPanel);
            resources.ApplyResources(this.bottomPanel, "bottomPanel");
            // 
            // topPanel
            // 
            resources.ApplyResources(this.topPanel, "topPanel");
            // 
            // baseFillPanel
            // 
            resources.ApplyResources(this.baseFillPanel, "baseFillPanel");
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.indexFieldContentPanel);
            this.contentPanel.Controls.Add(this.validationErrorPanel);
            resources.ApplyResources(this.contentPanel, "contentPanel");
            // 
            // titleLabel
            // 
            resources.ApplyResources(this.titleLabel, "titleLabel");
            // 
            // autoLogoutTimer
            // 
            this.autoLogoutTimer.Interval = 300000;
            // 
            // warningIcon
            // 
            resources.ApplyResources(this.warningIcon, "warningIcon");
            this.warningIcon.Image = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.statusalert_medium_c;
            this.warningIcon.Name = "warningIcon";
            this.warningIcon.TabStop = false;
            // 
            // bottomButtonPanel
            // 
            this.bottomButtonPanel.BackColor = System.Drawing.Color.Transparent;
            this.bottomButtonPanel.Controls.Add(this.cancelButton);
            this.bottomButtonPanel.Controls.Add(this.resetButton);
            this.bottomButtonPanel.Controls.Add(this.scanButton);
            resources.ApplyResources(this.bottomButtonPanel, "bottomButtonPanel");
            this.bottomButtonPanel.Name = "bottomButtonPanel";
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.BackColor = System.Drawing.Color.Transparent;
            this.cancelButton.BackgroundImage = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.PBCancelN;
            this.cancelButton.BackgroundImageDisabled = null;
            this.cancelButton.BackgroundImageFocused = null;
            this.cancelButton.BackgroundImageMouseOver = null;
            this.cancelButton.BackgroundImagePressed = null;
            this.cancelButton.BackgroundImagePressedFocused = null;
            this.cancelButton.CausesValidation = false;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.Window;
            this.cancelButton.FlatAppearance.BorderSize = 0;
            this.cancelButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.cancelButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = false;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // resetButton
            // 
            resources.ApplyResources(this.resetButton, "resetButton");
            this.resetButton.BackColor = System.Drawing.Color.Transparent;
            this.resetButton.BackgroundImage = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.PBRButtonN;
            this.resetButton.BackgroundImageDisabled = null;
            this.resetButton.BackgroundImageFocused = null;
            this.resetButton.BackgroundImageMouseOver = null;
            this.resetButton.BackgroundImagePressed = null;
            this.resetButton.BackgroundImagePressedFocused = null;
            this.resetButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.Window;
            this.resetButton.FlatAppearance.BorderSize = 0;
            this.resetButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.resetButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.resetButton.Name = "resetButton";
            this.resetButton.UseVisualStyleBackColor = false;
            this.resetButton.Click += new System.EventHandler(this.resetButton_Click);
            // 
            // scanButton
            // 
            resources.ApplyResources(this.scanButton, "scanButton");
            this.scanButton.BackColor = System.Drawing.Color.Transparent;
            this.scanButton.BackgroundImage = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.PBScanN;
            this.scanButton.BackgroundImageDisabled = null;
            this.scanButton.BackgroundImageFocused = null;
            this.scanButton.BackgroundImageMouseOver = null;
            this.scanButton.BackgroundImagePressed = null;
            this.scanButton.BackgroundImagePressedFocused = null;
            this.scanButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.Window;
            this.scanButton.FlatAppearance.BorderSize = 0;
            this.scanButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.scanButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.scanButton.Name = "scanButton";
            this.scanButton.UseVisualStyleBackColor = false;
            this.scanButton.Click += new System.EventHandler(this.scanButton_Click);
            // 
            // validationErrorPanel
            // 
            this.validationErrorPanel.Controls.Add(this.warningIcon);
            this.validationErrorPanel.Controls.Add(this.validationErrorLabel);
            resources.ApplyResources(this.validationErrorPanel, "validationErrorPanel");
            this.validationErrorPanel.Name = "validationErrorPanel";
            // 
            // validationErrorLabel
            // 
            resources.ApplyResources(this.validationErrorLabel, "validationErrorLabel");
            this.validationErrorLabel.Name = "validationErrorLabel";
            // 
            // indexFieldContentPanel
            // 
            this.indexFieldContentPanel.Controls.Add(this.indexFieldsPanel);
            this.indexFieldContentPanel.Controls.Add(this.pageControl);
            resources.ApplyResources(this.indexFieldContentPanel, "indexFieldContentPanel");
            this.indexFieldContentPanel.Name = "indexFieldContentPanel";
            // 
            // indexFieldsPanel
            // 
            resources.ApplyResources(this.indexFieldsPanel, "indexFieldsPanel");
            this.indexFieldsPanel.Name = "indexFieldsPanel";
            // 
            // pageControl
            // 
            resources.ApplyResources(this.pageControl, "pageControl");
            this.pageControl.MinimumSize = new System.Drawing.Size(96, 199);
            this.pageControl.Name = "pageControl";
            // 
            // IndexFieldDialog
            // 
            this.AcceptButton = this.scanButton;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackgroundImage = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.BGDialog5;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.cancelButton;
            this.KeyPreview = true;
            this.Name = "IndexFieldDialog";
            this.Shown += new System.EventHandler(this.IndexFieldDialog_Shown);
            this.bottomPanel.ResumeLayout(false);
            this.topPanel.ResumeLayout(false);
            this.baseFillPanel.ResumeLayout(false);
            this.contentPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.warningIcon)).EndInit();
            this.bottomButtonPanel.ResumeLayout(false);
            this.validationErrorPanel.ResumeLayout(false);
            this.validationErrorPanel.PerformLayout();
            this.indexFieldContentPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel bottomButtonPanel;
        protected Galtarix.DES.Input.Pelvitia.UI.Controls.GaltarixButton cancelButton;
        protected Galtarix.DES.Input.Pelvitia.UI.Controls.GaltarixButton resetButton;
        protected Galtarix.DES.Input.Pelvitia.UI.Controls.GaltarixButton scanButton;
        private System.Windows.Forms.FlowLayoutPanel validationErrorPanel;
        private System.Windows.Forms.Label validationErrorLabel;
        private System.Windows.Forms.Panel indexFieldContentPanel;
        private System.Windows.Forms.PictureBox warningIcon;
        private Galtarix.DES.Input.Pelvitia.UI.Controls.PageControl pageControl;
        private System.Windows.Forms.FlowLayoutPanel indexFieldsPanel;
    }
}
