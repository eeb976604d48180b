/*
 * Blank waiting screen whose only content is a label showing the contacting-server message.
 */
using Galtarix.DES.Input.Pelvitia.Properties;
using fi6000NS.SDK.Forms;

namespace Galtarix.DES.Input.Pelvitia.UI.Forms
{
    public partial class PleaseWaitBlankForm : FormBase
    {
        public PleaseWaitBlankForm()
        {
            InitializeComponent();
            pleaseWaitLabel.Text = PelvitiaClientUIText.msg_contacting_server;
        }
    }
}
