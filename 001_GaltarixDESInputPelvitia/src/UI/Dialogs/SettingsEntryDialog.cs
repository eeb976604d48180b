/*
 * The base for service dialogs that edit settings as labelled text boxes, stacked in a scrolling
 * panel above a red message line, with OK and Cancel in the bottom panel. Subclasses call AddField
 * in their constructor and implement Save, which reads Fields by name, checks the values and
 * stores them. OkButton_Click runs Save: a returned text or a FormatException message is shown and
 * the dialog stays open, while null sets DialogResult.OK and closes. Cancel closes through its
 * DialogResult without calling Save.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Galtarix.DES.Input.Pelvitia.Properties;
using Galtarix.DES.Input.Pelvitia.UI.Controls;

namespace Galtarix.DES.Input.Pelvitia.UI.Dialogs
{
    /// <summary>
    /// A dialog of labelled text fields with OK and Cancel, the base of the service pages
    /// SelectHostDialog and UserSettingsDialog. OK runs Save, which returns an error text to keep
    /// the dialog open.
    /// </summary>
    public abstract class SettingsEntryDialog : BaseDialog
    {
        private readonly Panel fieldsPanel = new Panel();
        private readonly Label messageLabel = new Label();
        protected readonly GaltarixButton okButton = new GaltarixButton();
        protected readonly GaltarixButton cancelButton = new GaltarixButton();
        /// <summary>
        /// Maps each name passed to AddField to its text box. Adding the same name twice replaces
        /// the dictionary entry, but both boxes stay on the panel.
        /// </summary>
        protected readonly Dictionary<string, TextBox> Fields = new Dictionary<string, TextBox>();

        protected SettingsEntryDialog(string title)
            : base(DialogConfiguration.DataEntryConfiguration)
        {
            titleLabel.Text = title;
            Font = new Font("Arial", 14F);
            fieldsPanel.Dock = DockStyle.Fill;
            fieldsPanel.AutoScroll = true;
            // fieldsPanel was added first, so it is docked last and fills only the space left
            // above this label.
            messageLabel.Dock = DockStyle.Bottom;
            messageLabel.Height = 30;
            messageLabel.ForeColor = Color.Red;
            contentPanel.Controls.Add(fieldsPanel);
            contentPanel.Controls.Add(messageLabel);

            okButton.Name = "okButton";
            okButton.Text = PelvitiaClientUIText.common_button_name_ok;
            GaltarixButtonUtil.InitializeMediumButton(okButton);
            okButton.Click += new EventHandler(OkButton_Click);
            cancelButton.Name = "cancelButton";
            cancelButton.Text = PelvitiaClientUIText.common_button_name_cancel_formatted;
            GaltarixButtonUtil.InitializeMediumCancelButton(cancelButton);
            // A DialogResult on the button makes a click close a modal dialog with Cancel, with no
            // handler needed.
            cancelButton.DialogResult = DialogResult.Cancel;
            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Fill;
            // Right-to-left flow puts Cancel, added first, at the right edge and OK to its left.
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.BackColor = Color.Transparent;
            buttons.Controls.Add(cancelButton);
            buttons.Controls.Add(okButton);
            bottomPanel.Controls.Add(buttons);
            AcceptButton = okButton;
            CancelButton = cancelButton;
            desHelpButton.Visible = false;
        }

        protected void AddField(string name, string label, object value)
        {
            TextBox box = new TextBox();
            box.Name = name;
            // Convert.ToString turns numbers and enums into text, and a null value gives an empty
            // box.
            box.Text = Convert.ToString(value);
            // Each field sits 42 pixels below the previous one: the first at 15, the third at 15 +
            // 2 * 42 = 99.
            int top = 15 + Fields.Count * 42;
            box.SetBounds(380, top, 300, 30);
            fieldsPanel.Controls.Add(new Label { Text = label, AutoSize = true, Location = new Point(30, top + 3) });
            fieldsPanel.Controls.Add(box);
            Fields[name] = box;
        }

        /// <summary>Stores the fields; returns null on success, else the text to show.</summary>
        protected abstract string Save();

        private void OkButton_Click(object sender, EventArgs e)
        {
            string error;
            try
            {
                error = Save();
            }
            catch (FormatException ex)
            {
                // Only FormatException is caught, which covers int.Parse on non-numeric text. The
                // exception message becomes the error text.
                error = ex.Message;
            }
            if (error != null)
            {
                messageLabel.Text = error;
                // Returns without closing, so the entered values remain for correction.
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
