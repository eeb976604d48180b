/*
 * A progress window for a running scan. It shows a title naming the destination, a fixed progress
 * text and a marquee bar, laid out on a background image whose size sets the client area.
 * ShowProgressComplete switches the bar to a full, continuous bar and repaints it at once.
 */
using System.Drawing;
using System.Windows.Forms;

using Galtarix.DES.Input.Pelvitia.Properties;
using Shortcut = Galtarix.DES.Input.Common.Model.Shortcut.Shortcut;

namespace Galtarix.DES.Input.Pelvitia.UI.Dialogs
{
    /// <summary>
    /// Modeless notice shown while a batch scans. It has no inactivity timer: the scan controller
    /// closes it when the batch ends.
    /// </summary>
    public class ScanInProgressDialog : fi6000NS.SDK.Forms.FormDialog
    {
        private readonly Label titleLabel = new Label();
        private readonly Label progressLabel = new Label();
        private readonly ProgressBar progressBar = new ProgressBar();

        public ScanInProgressDialog(Shortcut destination)
        {
            BackgroundImage = Resources.BGDialog2;
            BackgroundImageLayout = ImageLayout.Stretch;
            // The client area equals the background image size. The widths below, ClientSize.Width
            // - 40, therefore start at x = 20 and leave a 20-pixel margin on each side.
            ClientSize = BackgroundImage.Size;
            StartPosition = FormStartPosition.CenterScreen;
            Font = new Font("Arial", 16F);

            // The destination shortcut is used only for its display name, inserted into the title
            // format string.
            titleLabel.Text = string.Format(PelvitiaClientUIText.dialog_scaninprogress_title, ShortcutUtil.GetDestinationDisplayName(destination));
            titleLabel.Font = new Font("Arial", 18F, FontStyle.Bold);
            titleLabel.BackColor = Color.Transparent;
            titleLabel.SetBounds(20, 15, ClientSize.Width - 40, 40);
            progressLabel.Text = PelvitiaClientUIText.dialog_scaninprogress_label_scanprogress;
            progressLabel.BackColor = Color.Transparent;
            progressLabel.SetBounds(20, 80, ClientSize.Width - 40, 40);
            // A marquee bar animates continuously and ignores Value, so no progress numbers are
            // needed while the scan runs.
            progressBar.Style = ProgressBarStyle.Marquee;
            progressBar.SetBounds(20, 140, ClientSize.Width - 40, 30);
            Controls.Add(titleLabel);
            Controls.Add(progressLabel);
            Controls.Add(progressBar);
        }

        /// <summary>Shows the bar full once the batch has been scanned.</summary>
        public void ShowProgressComplete()
        {
            // The style has to leave Marquee first, because a marquee bar does not display Value.
            progressBar.Style = ProgressBarStyle.Continuous;
            progressBar.Value = progressBar.Maximum;
            // Refresh paints the control immediately rather than waiting for the next paint
            // message.
            progressBar.Refresh();
        }
    }
}
