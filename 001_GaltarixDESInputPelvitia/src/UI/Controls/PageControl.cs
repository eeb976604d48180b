/*
 * A composite control of two image buttons, up docked at the top and down docked at the bottom.
 * Their clicks become PageUp and PageDown events raised with the PageControl itself as sender. The
 * buttons' Enabled flags are exposed as PageUpEnabled and PageDownEnabled, so a pager can disable
 * a direction at either end of its list.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Galtarix.DES.Input.Pelvitia.Properties;

namespace Galtarix.DES.Input.Pelvitia.UI.Controls
{
    /// <summary>
    /// A page-up button above a page-down button; PageControlWrapper pages a list of controls with
    /// them.
    /// </summary>
    public class PageControl : UserControl
    {
        private readonly GaltarixButton upButton = new GaltarixButton();
        private readonly GaltarixButton downButton = new GaltarixButton();

        public event EventHandler PageUp;
        public event EventHandler PageDown;

        public PageControl()
        {
            GaltarixButtonUtil.InitializeGaltarixButton(upButton, Resources.UpN, Resources.UpD, Resources.UpN_F, Resources.UpN, Resources.UpP, Resources.UpP_F);
            GaltarixButtonUtil.InitializeGaltarixButton(downButton, Resources.DownN, Resources.DownD, Resources.DownN_F, Resources.DownN, Resources.DownP, Resources.DownP_F);
            upButton.Name = "upButton";
            downButton.Name = "downButton";
            upButton.Text = "Up";
            downButton.Text = "Down";
            // With CausesValidation false, moving focus to these buttons does not raise validation
            // on the control that had focus, so an invalid field does not block paging.
            upButton.CausesValidation = false;
            downButton.CausesValidation = false;
            // Both buttons are 96x96, and the control's own height sets the gap between them.
            upButton.Size = downButton.Size = new Size(96, 96);
            upButton.Dock = DockStyle.Top;
            downButton.Dock = DockStyle.Bottom;
            // The sender is replaced with this, so subscribers see the PageControl rather than the
            // inner button.
            upButton.Click += (s, e) => { if (PageUp != null) PageUp(this, e); };
            downButton.Click += (s, e) => { if (PageDown != null) PageDown(this, e); };
            Controls.Add(upButton);
            Controls.Add(downButton);
        }

        public bool PageUpEnabled
        {
            get { return upButton.Enabled; }
            set { upButton.Enabled = value; }
        }

        public bool PageDownEnabled
        {
            get { return downButton.Enabled; }
            set { downButton.Enabled = value; }
        }
    }
}
