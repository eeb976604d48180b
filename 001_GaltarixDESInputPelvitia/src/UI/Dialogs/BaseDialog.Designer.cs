using System.Drawing;
using System.Windows.Forms;

using Galtarix.DES.Input.Pelvitia.Properties;

namespace Galtarix.DES.Input.Pelvitia.UI.Dialogs
{
    public partial class BaseDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        protected System.Windows.Forms.Panel bottomPanel;
        protected System.Windows.Forms.Panel topPanel;
        protected System.Windows.Forms.Panel baseFillPanel;
        protected System.Windows.Forms.Panel contentPanel;
        protected System.Windows.Forms.FlowLayoutPanel topButtonPanel;
        protected System.Windows.Forms.Label titleLabel;
        protected Galtarix.DES.Input.Pelvitia.UI.Controls.GaltarixButton desHelpButton;

        protected UserInactivityTimer autoLogoutTimer;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseDialog));
            this.bottomPanel = new System.Windows.Forms.Panel();
            this.baseFillPanel = new System.Windows.Forms.Panel();
            this.contentPanel = new System.Windows.Forms.Panel();
            this.topPanel = new System.Windows.Forms.Panel();
            this.titleLabel = new System.Windows.Forms.Label();
            this.topButtonPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.desHelpButton = new Galtarix.DES.Input.Pelvitia.UI.Controls.GaltarixButton();
            this.autoLogoutTimer = new UserInactivityTimer(this.components);
            this.baseFillPanel.SuspendLayout();
            this.topPanel.SuspendLayout();
            this.topButtonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // bottomPanel
            // 
            this.bottomPanel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.bottomPanel, "bottomPanel");
            this.bottomPanel.Name = "bottomPanel";
            // 
            // baseFillPanel
            // 
            this.baseFillPanel.BackColor = System.Drawing.Color.Transparent;
            this.baseFillPanel.Controls.Add(this.contentPanel);
            this.baseFillPanel.Controls.Add(this.topPanel);
            resources.ApplyResources(this.baseFillPanel, "baseFillPanel");
            this.baseFillPanel.Name = "baseFillPanel";
            // 
            // contentPanel
            // 
            this.contentPanel.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.contentPanel, "contentPanel");
            this.contentPanel.Name = "contentPanel";
            // 
            // topPanel
            // 
            this.topPanel.BackColor = System.Drawing.Color.Transparent;
            this.topPanel.Controls.Add(this.titleLabel);
            this.topPanel.Controls.Add(this.topButtonPanel);
            resources.ApplyResources(this.topPanel, "topPanel");
            this.topPanel.Name = "topPanel";
            // 
            // titleLabel
            // 
            this.titleLabel.AutoEllipsis = true;
            this.titleLabel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            // 
            // topButtonPanel
            // 
            this.topButtonPanel.BackColor = System.Drawing.Color.Transparent;
            this.topButtonPanel.Controls.Add(this.desHelpButton);
            resources.ApplyResources(this.topButtonPanel, "topButtonPanel");
            this.topButtonPanel.Name = "topButtonPanel";
            // 
            // desHelpButton
            // 
            this.desHelpButton.BackColor = System.Drawing.Color.Transparent;
            this.desHelpButton.BackgroundImage = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.DES_titlebar_normal;
            this.desHelpButton.BackgroundImageDisabled = null;
            this.desHelpButton.BackgroundImageFocused = null;
            resources.ApplyResources(this.desHelpButton, "desHelpButton");
            this.desHelpButton.BackgroundImageMouseOver = null;
            this.desHelpButton.BackgroundImagePressed = null;
            this.desHelpButton.BackgroundImagePressedFocused = null;
            this.desHelpButton.FlatAppearance.BorderColor = System.Drawing.Color.PowderBlue;
            this.desHelpButton.FlatAppearance.BorderSize = 0;
            this.desHelpButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.desHelpButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.desHelpButton.Name = "desHelpButton";
            this.desHelpButton.UseVisualStyleBackColor = true;
            this.autoLogoutTimer.Tick += new System.EventHandler(this.AutoLogoutTimer_Tick);
            // 
            // BaseDialog
            // 
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.BackColor = System.Drawing.Color.Purple;
            this.BackgroundImage = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.BGDialog3;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.baseFillPanel);
            this.Controls.Add(this.bottomPanel);
            this.Name = "BaseDialog";
            this.TransparencyKey = System.Drawing.Color.Purple;
            this.BackgroundImageChanged += new System.EventHandler(this.BaseDialog_BackgroundImageChanged);
            this.baseFillPanel.ResumeLayout(false);
            this.topPanel.ResumeLayout(false);
            this.topButtonPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
