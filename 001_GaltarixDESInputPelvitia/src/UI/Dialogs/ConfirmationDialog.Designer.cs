using System.ComponentModel;
using System.Windows.Forms;

using Galtarix.DES.Input.Pelvitia.Properties;
using Galtarix.DES.Input.Pelvitia.UI.Controls;

namespace Galtarix.DES.Input.Pelvitia.UI.Dialogs
{
    public partial class ConfirmationDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            ((System.ComponentModel.ISupportInitialize)(this.messageIcon)).BeginInit();
            this.topPanel.SuspendLayout();
            this.baseFillPanel.SuspendLayout();
            this.contentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // ConfirmationDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(662, 361);
            this.Name = "ConfirmationDialog";
            this.Text = "ConfirmationDialog";
            ((System.ComponentModel.ISupportInitialize)(this.messageIcon)).EndInit();
            this.topPanel.ResumeLayout(false);
            this.baseFillPanel.ResumeLayout(false);
            this.contentPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
