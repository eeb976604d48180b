/*
 * Builds one row of a data-entry form for a single index field: a name label, an input control, an
 * alert icon and a message label. The constructor picks a TextBox or a ComboBox from the field's
 * value choices and data type, then shows the field's stored value in localized form. On
 * validation the typed text goes through an IndexFieldValidator; a failure shows the icon and
 * message and cancels, and a success writes the normalized value back. SaveIndexField converts the
 * text back into a typed value on the IndexField, and ResetValue reloads the stored value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using log4net;

using Galtarix.DES.Input.Common.Model.Shortcut;
using Galtarix.DES.Input.Pelvitia.Properties;

namespace Galtarix.DES.Input.Pelvitia.UI.Controls
{
    /// <summary>
    /// Wraps one IndexField; the field is kept and updated only by SaveIndexField.
    /// </summary>
    public class IndexFieldControl : UserControl
    {
        public const string DATA_ENTRY_CONTROL_NAME = "dataEntryControl";
        /// <summary>
        /// Blank item added at the top of an optional field's combo box, so the user can pick "no
        /// value".
        /// </summary>
        private const string EMPTY_CHOICE_VALUE = "";
        private const string EMPTY_STRING = "";
        private readonly ILog logger = LogManager.GetLogger(typeof(IndexFieldControl));
        private readonly Control dataEntryControl;
        private readonly IndexField indexFieldData;
        private readonly IndexFieldValidator indexFieldValidator;
        /// <summary>
        /// Copied from MustMatchValueChoice; when true, SetComboBoxValue ignores text that matches
        /// no list item.
        /// </summary>
        private readonly bool itemMustBeInList;
        /// <summary>
        /// Format arguments from the last failed validation, read by callers together with
        /// DetailedErrorMessage.
        /// </summary>
        private string[] messageArgs = new string[] { };
        /// <summary>
        /// Set while ResizeDataEntryControl runs, so the SizeChanged events it triggers do not run
        /// it again.
        /// </summary>
        private bool dataEntryPanelResizing;
        /// <summary>
        /// Message key from the last failed validation; empty after a success or a reset.
        /// </summary>
        private string detailedErrorMessage;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel namePanel;
        private System.Windows.Forms.Panel messagePanel;
        private System.Windows.Forms.Panel iconPanel;
        private System.Windows.Forms.Panel dataEntryPanel;
        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.PictureBox iconPictureBox;
        private System.Windows.Forms.Label messageLabel;

        /// <summary>
        /// Gives the parameterless constructor the Windows Forms designer needs.
        /// </summary>
        public IndexFieldControl() : this(new IndexField("Default constructor", "")) { }

        public IndexFieldControl(IndexField indexField)
        {
            InitializeComponent();
            indexFieldData = indexField;
            SuspendLayout();
            // The input control is built once and never replaced, which is why IndexFieldValue
            // only has to handle TextBox and ComboBox.
            dataEntryControl = CreateDataInputControl(indexField);
            dataEntryPanel.Controls.Add(dataEntryControl);

            detailedErrorMessage = EMPTY_STRING;

            indexFieldData = indexField;

            // The factory is a shared instance, so the localized boolean words are set on it
            // before the validator is made, letting it read "true"/"false" text in the UI
            // language.
            IndexFieldValidatorFactory.Instance.LocalizedFalse = PelvitiaClientUIText.boolean_false;
            IndexFieldValidatorFactory.Instance.LocalizedTrue = PelvitiaClientUIText.boolean_true;
            indexFieldValidator = IndexFieldValidatorFactory.Instance.NewIndexFieldValidator(indexFieldData);

            string nameText = IndexFieldData.NameToDisplay;
            // Required fields are marked with a leading star, e.g. "Amount" becomes "*Amount".
            if (indexFieldData.Required)
            {
                nameText = "*" + nameText;
            }
            nameLabel.Text = nameText;

            // Stored values are converted to display text first, so booleans show as the localized
            // words that the combo box lists.
            IndexFieldValue = IndexField.GetLocalizedValue(IndexFieldData.Value, PelvitiaClientUIText.boolean_true, PelvitiaClientUIText.boolean_false);
            itemMustBeInList = IndexFieldData.MustMatchValueChoice;

            // Starts with no alert icon; optional fields still show the optional-value
            // instruction.
            HideWarning();
            ResumeLayout();
        }

        #region Properties

        [Category("Appearance")]
        [Description("The font size for the data entry area.")]
        public Font DataEntryFont
        {
            get
            {
                return dataEntryPanel.Font;
            }
            set
            {
                dataEntryPanel.Font = value;
            }
        }

        [Browsable(false)]
        public IndexField IndexFieldData
        {
            get
            {
                return indexFieldData;
            }
        }

        [Category("Appearance")]
        [Description("The index field value.")]
        public string IndexFieldValue
        {
            get
            {
                // A ComboBox is not handled here, because its value may come from the selected
                // item rather than its text.
                if (dataEntryControl is TextBox)
                {
                    return dataEntryControl.Text;
                }
                else if (dataEntryControl is ComboBox)
                {
                    var cb = (ComboBox)dataEntryControl;
                    return GetComboBoxValue(cb);
                }
                else
                {
                    logger.Error("Unknown type for dataEntryControl: " + dataEntryControl);
                    throw new InvalidOperationException("Unknown type for dataEntryControl: " + dataEntryControl);
                }
            }
            set
            {
                // Null is treated as empty, so clearing a field never fails.
                value = value ?? EMPTY_STRING;
                if (dataEntryControl is TextBox)
                {
                    dataEntryControl.Text = value;
                }
                else if (dataEntryControl is ComboBox)
                {
                    SetComboBoxValue((ComboBox)dataEntryControl, value);
                }
                else
                {
                    throw new InvalidOperationException("Unknown type for dataEntryControl: " + dataEntryControl);
                }
            }
        }

        [Browsable(false)]
        public string MessageText
        {
            get
            {
                return messageLabel.Text;
            }
        }

        [Browsable(false)]
        public string NameLabel
        {
            get
            {
                return nameLabel.Text;
            }
        }

        [Browsable(false)]
        public string DetailedErrorMessage
        {
            get
            {
                return detailedErrorMessage;
            }
        }

        public string[] MessageArgs
        {
            get
            {
                return messageArgs;
            }
        }

        #endregion Properties

        /// <summary>
        /// Follows the Reset&lt;Property&gt; pattern the Windows Forms designer uses to restore
        /// DataEntryFont, here to the control's own font.
        /// </summary>
        public void ResetDataEntryFont()
        {
            DataEntryFont = Font;
        }

        /// <summary>
        /// Prefers the selected item and falls back to the typed text when nothing is selected; the
        /// result is trimmed, so " Yes " reads as "Yes".
        /// </summary>
        private static string GetComboBoxValue(ComboBox cb)
        {
            var comboBoxText = cb.SelectedItem as string ?? cb.Text;
            return comboBoxText.Trim();
        }

        private Control CreateDataInputControl(IndexField field)
        {
            logger.Debug("CreateDataInputControl for field: " + field);

            Control dataInputControl;

            // Any value choices win over the data type, so even an INT field with choices gets a
            // combo box.
            if (field.ValueChoices != null && field.ValueChoices.Length > 0)
            {
                var comboBoxChoices = IndexField.GetLocalStringArray(field.ValueChoices, PelvitiaClientUIText.boolean_true, PelvitiaClientUIText.boolean_false);
                // DropDown keeps the combo box editable, so typed text that is not in the list can
                // still be entered.
                dataInputControl = CreateComboBox(field, ComboBoxStyle.DropDown, comboBoxChoices);
            }
            else
            {
                switch (field.GetDataType)
                {
                    // Booleans with no choices get a combo box holding the localized true and
                    // false words.
                    case IndexField.DataType.BOOLEAN:
                        string[] boolChoices = new[] { PelvitiaClientUIText.boolean_true, PelvitiaClientUIText.boolean_false };
                        dataInputControl = CreateComboBox(field, ComboBoxStyle.DropDown, boolChoices);
                        break;
                    case IndexField.DataType.STRING:
                    case IndexField.DataType.INT:
                    case IndexField.DataType.DATE:
                    case IndexField.DataType.FLOAT:
                    default:
                        dataInputControl = new TextBox
                        {
                            Text = IndexField.GetLocalizedValue(field.Value, PelvitiaClientUIText.boolean_true, PelvitiaClientUIText.boolean_false)
                        };
                        break;
                }
            }

            dataInputControl.Name = DATA_ENTRY_CONTROL_NAME;
            // No docking or anchoring, so position and width come only from
            // ResizeDataEntryControl.
            dataInputControl.Dock = DockStyle.None;
            dataInputControl.Anchor = AnchorStyles.None;

            // A control that changes its own height, such as a font change, is centred again.
            dataInputControl.SizeChanged += inputControl_SizeChanged;
            return dataInputControl;
        }

        private void inputControl_SizeChanged(object sender, EventArgs e)
        {
            ResizeDataEntryControl();
        }

        private void HideWarning()
        {
            iconPictureBox.Visible = false;
            // Optional fields show the optional-value instruction while valid; required fields
            // show no message.
            if (!IndexFieldData.Required)
            {
                ShowInstruction(IndexFieldFailureReasonKey.OptionalValue);
            }
            else
            {
                HideInstruction();
            }
        }

        /// <summary>
        /// The text is passed on as a key, the same way HideWarning passes
        /// IndexFieldFailureReasonKey values.
        /// </summary>
        private void ShowWarning(string warningText)
        {
            iconPictureBox.Visible = true;
            ShowInstruction( warningText);
        }

        private void ShowInstruction(string textValue)
        {
            // The message shown is whatever ErrorMessage returns for the key, not the key itself.
            messageLabel.Text = PelvitiaApplicationResources.Instance.ErrorMessage(textValue);
        }

        private void HideInstruction()
        {
            messageLabel.Text = EMPTY_STRING;
        }

        private ComboBox CreateComboBox(IndexField field, ComboBoxStyle dropDownStyle, string[] comboBoxChoices)
        {
            var comboBox = new ComboBox();
            comboBox.DropDownStyle = dropDownStyle;
            // A drop-down shows at most three items before it scrolls.
            comboBox.MaxDropDownItems = 3;
            comboBox.DropDownHeight = 124;
            // Unsorted keeps the choices in the given order, with the blank entry for optional
            // fields first.
            comboBox.Sorted = false;
            if (!field.Required)
            {
                comboBox.Items.Add(EMPTY_CHOICE_VALUE);
            }
            logComboBoxChoices(field, comboBoxChoices);
            comboBox.Items.AddRange(comboBoxChoices);

            comboBox.Click += comboBox_Click;
            // The first selection waits until the control's Load event, when the combo box has
            // been added and its items are in place.
            Load += (sender, e) => SetComboBoxInitialSelectedItem(field, comboBox);
            return comboBox;
        }

        private void logComboBoxChoices(IndexField field, string[] comboBoxChoices)
        {
            // The check skips building per-item messages when debug logging is off.
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Adding combo box items for field: " + field.Name);
                for (int cbIdx = 0; cbIdx < comboBoxChoices.Length; cbIdx++)
                {
                    logger.Debug(string.Format("{0}: choice[{1}] = '{2}'", field.Name, cbIdx, comboBoxChoices[cbIdx] ?? "<null>"));
                }
            }
        }

        /// <summary>
        /// Opens the list on any click; a non-ComboBox sender, such as the TextBox passed by the
        /// label and panel click handlers, is ignored.
        /// </summary>
        private static void comboBox_Click(object sender, EventArgs e)
        {
            var combobox = sender as ComboBox;
            if (combobox != null) combobox.DroppedDown = true;
        }

        private void SetComboBoxInitialSelectedItem(IndexField field, ComboBox comboBox)
        {
            string value = field.GetLocalizedValue();
            SetComboBoxValue(comboBox, value);
        }

        private void SetComboBoxValue(ComboBox comboBox, string value)
        {
            value = value ?? EMPTY_STRING;
            value = value.Trim();
            // An exact item match is tried first: with items ["", "Yes", "No"], "Yes" selects
            // index 1.
            int valueIndex = comboBox.Items.IndexOf(value);

            bool valueFound = valueIndex >= 0;
            if (valueFound)
            {
                comboBox.SelectedIndex = valueIndex;
            }
            else if (value.Equals(EMPTY_STRING) )
            {
                comboBox.Text = value;
                comboBox.SelectedIndex = -1;
            }
            else if (!itemMustBeInList)
            {
                comboBox.SelectedIndex = valueIndex;
                comboBox.Text = value;
            }
        }

        /// <summary>
        /// With AutoValidate set to EnableAllowFocusChange, cancelling still lets focus move away,
        /// but the warning stays on screen.
        /// </summary>
        protected override void OnValidating(CancelEventArgs e)
        {
            logger.Debug("-> OnValidating " + this);
            base.OnValidating(e);
            // The current text is checked, not the stored IndexField value, which changes only in
            // SaveIndexField.
            IndexFieldValidator.Result result = indexFieldValidator.Validate(IndexFieldValue);
            if (!result.Valid)
            {
                ShowWarning(result.FailureReasonKey);
                detailedErrorMessage = result.DetailedMessageKey;
                messageArgs = result.Args;
                e.Cancel = true;
            }
            else
            {
                HideWarning();
                detailedErrorMessage = EMPTY_STRING;
                
                // Writes the validator's normalized value back into the input, so the control
                // shows it in that form.
                IndexFieldValue = result.Value;
            }
            logger.Debug("<- OnValidating: with result " + result);
        }

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("IndexField: ").Append(indexFieldData);
            sb.Append("; User entered value: ").Append(IndexFieldValue);
            return sb.ToString();
        }
        #region Save Documents

        /// <summary>
        /// The displayed string is turned into a typed object using the field's data type, with the
        /// localized boolean words mapped back.
        /// </summary>
        public void SaveIndexField()
        {
            logger.Debug("SaveIndexField() called");
            indexFieldData.Value = IndexField.GetObjectFromLocalString(IndexFieldValue, indexFieldData.GetDataType, 
                PelvitiaClientUIText.boolean_true, PelvitiaClientUIText.boolean_false);
        }

        /// <summary>
        /// Discards unsaved edits and any warning by showing the stored value again.
        /// </summary>
        public void ResetValue()
        {
            IndexFieldValue = indexFieldData.GetLocalizedValue();
            HideWarning();
            detailedErrorMessage = EMPTY_STRING;
        }

        #endregion Save Documents

        private void dataEntryPanel_SizeChanged(object sender, EventArgs e)
        {
            ResizeDataEntryControl();
        }

        /// <summary>
        /// Centres the input vertically and stretches it to the panel width; with a panel height of
        /// 52 and an input height of 20, the top is (52 - 20) / 2 = 16.
        /// </summary>
        private void ResizeDataEntryControl()
        {
            if (!dataEntryPanelResizing)
            {
                dataEntryPanelResizing = true;
                if (dataEntryControl != null)
                {
                    int dataEntryPanelHeight = dataEntryPanel.Height;
                    int dataEntryHeight = dataEntryControl.Height;
                    int topOffset = (dataEntryPanelHeight - dataEntryHeight) / 2;
                    dataEntryControl.Top = topOffset;
                    dataEntryControl.Left = 0;
                    dataEntryControl.Width = dataEntryPanel.Width;
                }
                dataEntryPanelResizing = false;
            }
        }

        /// <summary>
        /// Clicking the name moves focus into the input and opens a combo box list.
        /// </summary>
        private void indexFieldNameLabel_Click(object sender, EventArgs e)
        {
            dataEntryControl.Focus();
            comboBox_Click(dataEntryControl, e);
        }

        private void dataEntryPanel_Click(object sender, EventArgs e)
        {
            dataEntryControl.Focus();
            comboBox_Click(dataEntryControl, e);
        }

        #region Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Docking follows the reverse of the add order: namePanel (200) docks left, messagePanel
        /// (165) right, iconPanel (40) beside it, and dataEntryPanel fills the 726 - 405 = 321
        /// pixels left over.
        /// </summary>
        private void InitializeComponent()
        {
            namePanel = new System.Windows.Forms.Panel();
            nameLabel = new System.Windows.Forms.Label();
            messagePanel = new System.Windows.Forms.Panel();
            messageLabel = new System.Windows.Forms.Label();
            iconPanel = new System.Windows.Forms.Panel();
            iconPictureBox = new System.Windows.Forms.PictureBox();
            dataEntryPanel = new System.Windows.Forms.Panel();
            namePanel.SuspendLayout();
            messagePanel.SuspendLayout();
            iconPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(iconPictureBox)).BeginInit();
            SuspendLayout();
            // 
            // namePanel
            // 
            namePanel.Controls.Add(nameLabel);
            namePanel.Dock = System.Windows.Forms.DockStyle.Left;
            namePanel.Location = new System.Drawing.Point(0, 0);
            namePanel.Name = "namePanel";
            namePanel.Padding = new System.Windows.Forms.Padding(5);
            namePanel.Size = new System.Drawing.Size(200, 52);
            namePanel.TabIndex = 0;
            // 
            // nameLabel
            // 
            nameLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            nameLabel.Location = new System.Drawing.Point(5, 5);
            nameLabel.Name = "nameLabel";
            nameLabel.Size = new System.Drawing.Size(190, 42);
            nameLabel.TabIndex = 0;
            nameLabel.Text = "Name";
            nameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            nameLabel.Click += new System.EventHandler(indexFieldNameLabel_Click);
            // 
            // messagePanel
            // 
            messagePanel.Controls.Add(messageLabel);
            messagePanel.Dock = System.Windows.Forms.DockStyle.Right;
            messagePanel.Location = new System.Drawing.Point(561, 0);
            messagePanel.Name = "messagePanel";
            messagePanel.Padding = new System.Windows.Forms.Padding(5);
            messagePanel.Size = new System.Drawing.Size(165, 52);
            messagePanel.TabIndex = 1;
            // 
            // messageLabel
            // 
            messageLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            messageLabel.Location = new System.Drawing.Point(5, 5);
            messageLabel.Name = "messageLabel";
            messageLabel.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            messageLabel.Size = new System.Drawing.Size(155, 42);
            messageLabel.TabIndex = 0;
            messageLabel.Text = "(optional)";
            messageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // iconPanel
            // 
            iconPanel.Controls.Add(iconPictureBox);
            iconPanel.Dock = System.Windows.Forms.DockStyle.Right;
            iconPanel.Location = new System.Drawing.Point(521, 0);
            iconPanel.Name = "iconPanel";
            iconPanel.Padding = new System.Windows.Forms.Padding(5);
            iconPanel.Size = new System.Drawing.Size(40, 52);
            iconPanel.TabIndex = 2;
            // 
            // iconPictureBox
            // 
            iconPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            iconPictureBox.Image = Resources.statusalert_medium_c;
            iconPictureBox.Location = new System.Drawing.Point(5, 5);
            iconPictureBox.Margin = new System.Windows.Forms.Padding(0);
            iconPictureBox.Name = "iconPictureBox";
            iconPictureBox.Padding = new System.Windows.Forms.Padding(3);
            iconPictureBox.Size = new System.Drawing.Size(30, 42);
            iconPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            iconPictureBox.TabIndex = 0;
            iconPictureBox.TabStop = false;
            // 
            // dataEntryPanel
            // 
            dataEntryPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            dataEntryPanel.Location = new System.Drawing.Point(200, 0);
            dataEntryPanel.Name = "dataEntryPanel";
            dataEntryPanel.Padding = new System.Windows.Forms.Padding(5);
            dataEntryPanel.Size = new System.Drawing.Size(321, 52);
            dataEntryPanel.TabIndex = 3;
            dataEntryPanel.SizeChanged += new System.EventHandler(dataEntryPanel_SizeChanged);
            dataEntryPanel.Click += new System.EventHandler(dataEntryPanel_Click);
            // 
            // IndexFieldControl
            // 
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            BackColor = System.Drawing.Color.Transparent;
            Controls.Add(dataEntryPanel);
            Controls.Add(iconPanel);
            Controls.Add(messagePanel);
            Controls.Add(namePanel);
            MinimumSize = new System.Drawing.Size(675, 40);
            Name = "IndexFieldControl";
            Size = new System.Drawing.Size(726, 52);
            namePanel.ResumeLayout(false);
            messagePanel.ResumeLayout(false);
            iconPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(iconPictureBox)).EndInit();
            ResumeLayout(false);
        }

        #endregion

    }
}
