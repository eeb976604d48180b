// Stand-in for the scanner device's SDK (fi6000NS.SDK.Forms): the base classes of the panel's full
// screens and dialogs. On the device they are sized to the panel; here plain borderless forms.
using System.Drawing;
using System.Windows.Forms;

namespace fi6000NS.SDK.Forms
{
    public class FormBase : Form
    {
        public FormBase()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(1024, 600);
        }
    }

    public class FormDialog : Form
    {
        public FormDialog()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
        }
    }
}
