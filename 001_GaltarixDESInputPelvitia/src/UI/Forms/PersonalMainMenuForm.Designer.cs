namespace Galtarix.DES.Input.Pelvitia.UI.Forms
{
    public partial class PersonalMainMenuForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PersonalMainMenuForm));
            this.topAuthenticationStatusPanel.SuspendLayout();
            this.formDescriptionPanel.SuspendLayout();
            this.formTitlePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // PersonalMainMenuForm
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "PersonalMainMenuForm";
            this.topAuthenticationStatusPanel.ResumeLayout(false);
            this.topAuthenticationStatusPanel.PerformLayout();
            this.formDescriptionPanel.ResumeLayout(false);
            this.formTitlePanel.ResumeLayout(false);
            this.formTitlePanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
