namespace Galtarix.DES.Input.Pelvitia.UI.Dialogs
{
    partial class HelpDialog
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HelpDialog));
            this.bottomButtonPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.okButton = new Galtarix.DES.Input.Pelvitia.UI.Controls.GaltarixButton();
            this.helpContent = new System.Windows.Forms.Label();
            this.bottomPanel.SuspendLayout();
            this.topPanel.SuspendLayout();
            this.baseFillPanel.SuspendLayout();
            this.contentPanel.SuspendLayout();
            this.bottomButtonPanel.SuspendLayout();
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
            this.contentPanel.Controls.Add(this.helpContent);
            resources.ApplyResources(this.contentPanel, "contentPanel");
            // 
            // titleLabel
            // 
            resources.ApplyResources(this.titleLabel, "titleLabel");
            // 
            // bottomButtonPanel
            // 
            this.bottomButtonPanel.Controls.Add(this.okButton);
            resources.ApplyResources(this.bottomButtonPanel, "bottomButtonPanel");
            this.bottomButtonPanel.Name = "bottomButtonPanel";
            // 
            // okButton
            // 
            this.okButton.BackColor = System.Drawing.Color.Transparent;
            this.okButton.BackgroundImage = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.PBRButtonN;
            this.okButton.BackgroundImageDisabled = null;
            this.okButton.BackgroundImageFocused = null;
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.BackgroundImageMouseOver = null;
            this.okButton.BackgroundImagePressed = null;
            this.okButton.BackgroundImagePressedFocused = null;
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.okButton.FlatAppearance.BorderColor = System.Drawing.Color.PowderBlue;
            this.okButton.FlatAppearance.BorderSize = 0;
            this.okButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.okButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // helpContent
            // 
            resources.ApplyResources(this.helpContent, "helpContent");
            this.helpContent.Name = "helpContent";
            // 
            // HelpDialog
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.Name = "HelpDialog";
            this.bottomPanel.ResumeLayout(false);
            this.topPanel.ResumeLayout(false);
            this.baseFillPanel.ResumeLayout(false);
            this.contentPanel.ResumeLayout(false);
            this.bottomButtonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel bottomButtonPanel;
        private System.Windows.Forms.Label helpContent;
        private Galtarix.DES.Input.Pelvitia.UI.Controls.GaltarixButton okButton;
    }
}
