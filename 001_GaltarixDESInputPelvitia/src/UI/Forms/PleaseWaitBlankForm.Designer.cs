namespace Galtarix.DES.Input.Pelvitia.UI.Forms
{
    public partial class PleaseWaitBlankForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PleaseWaitBlankForm));
            this.pleaseWaitLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // pleaseWaitLabel
            // 
            resources.ApplyResources(this.pleaseWaitLabel, "pleaseWaitLabel");
            this.pleaseWaitLabel.Name = "pleaseWaitLabel";
            // 
            // PleaseWaitBlankForm
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.BackgroundImage = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.form_background;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.pleaseWaitLabel);
            this.Name = "PleaseWaitBlankForm";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label pleaseWaitLabel;

    }
}
