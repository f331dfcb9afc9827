/*
 * A fixed-size dialog for editing one Dosino: a serial-number box and a volume drop-down sit above
 * an embedded Dosino control, which holds the method object being edited. Assigning MethodDosino
 * fills both inputs and re-checks the OK button. Later serial-number edits write straight into
 * that object, while a new volume replaces it with a copy built through CreateNew. OK stays
 * disabled until the serial number has 4 to 6 characters and a volume is selected. Closing with OK
 * is refused while the port check fails.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Velvivel.IC.RCNet.DosinoSettings
{
    public class DosinoSettings : Form
    {
        System.ComponentModel.IContainer components;
        Dosino dosinoParameters;
        ComboBox comboBoxVolume;
        TextBox textBoxSerialNumber;
        Label labelSerialNumber;
        Label labelVolume;
        Label labelVolumeUnits;
        Button buttonOK;
        Button buttonCancel;

        /// <summary>
        /// Assign this before the user edits anything, because the handlers below dereference it
        /// without a null check.
        /// </summary>
        public Method.Instruments.MSBDevices.Dosino MethodDosino
        {
            get { return dosinoParameters.MethodDosino; }

            set
            {
                dosinoParameters.MethodDosino = value;
                textBoxSerialNumber.Text = value.SerialNumber;
                comboBoxVolume.Text = value.Volume.ToString();
                buttonOK.Enabled = isValidParameters();
            }
        }

        public DosinoSettings()
        {
            InitializeComponent();
        }

        void comboBoxVolume_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Check whether comboBoxVolume currently has any text over writable
            int volume;
            // The list holds only 2, 5, 10, 20 and 50, so parsing fails only when nothing is
            // selected and the text is empty.
            if (int.TryParse(comboBoxVolume.Text, out volume))
            {
                // Check whether new volume is different from current volume
                if (volume != MethodDosino.Volume)
                {
                    // Update to new volume
                    dosinoParameters.MethodDosino = Clone(MethodDosino, volume);
                    buttonOK.Enabled = isValidParameters();
                }
            }
        }

        /// <summary>
        /// Builds a new Dosino that copies every field from method except the volume, which takes
        /// the given value.
        /// </summary>
        Method.Instruments.MSBDevices.Dosino Clone(Method.Instruments.MSBDevices.Dosino method, int volume)
        {
            return Method.Instruments.MSBDevices.Dosino.CreateNew(method.InstrumentID, method.InstrumentType,
                                                                  method.DeviceID, method.Index,
                                                                  method.Description, method.SerialNumber,
                                                                  method.Type, volume);
        }

        /// <summary>
        /// Blocks every printable character that is not a digit, and every printable character once
        /// six are typed; control keys such as Backspace always pass. For example, with 12345
        /// typed, 6 is accepted and a following 7 is blocked.
        /// </summary>
        void textBoxSerialNumber_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((!char.IsControl(e.KeyChar)) && (!char.IsDigit(e.KeyChar))
                || (textBoxSerialNumber.Text.Length >= 6 && (!char.IsControl(e.KeyChar))))
            {
                e.Handled = true;
            }
        }

        void textBoxSerialNumber_TextChanged(object sender, EventArgs e)
        {
            MethodDosino.SerialNumber = textBoxSerialNumber.Text;
            buttonOK.Enabled = isValidParameters();
        }

        bool isValidParameters()
        {
            if (!isValidSerialnumber())
                return false;
            if (comboBoxVolume.SelectedIndex == -1)
                return false;

            return true;
        }

        bool isValidSerialnumber()
        {
            return !string.IsNullOrEmpty(MethodDosino.SerialNumber) && MethodDosino.SerialNumber.Length >= 4 &&
                   MethodDosino.SerialNumber.Length <= 6;
        }

        /// <summary>
        /// When ValidatePorts fails, the close is cancelled only if it came from OK, so Cancel
        /// still closes the dialog.
        /// </summary>
        void DosinoSettings_FormClosing(object sender, FormClosingEventArgs e)
        {
            // check for validity of ports
            if (!dosinoParameters.ValidatePorts())
            {
                dosinoParameters.ShowInvalidEntries();
                // only keep the dialog open when the Acceptbutton was triggered
                e.Cancel = DialogResult == DialogResult.OK;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        void InitializeComponent()
        {
            comboBoxVolume = new ComboBox();
            textBoxSerialNumber = new TextBox();
            labelSerialNumber = new Label();
            labelVolume = new Label();
            labelVolumeUnits = new Label();
            buttonOK = new Button();
            buttonCancel = new Button();
            dosinoParameters = new Dosino();
            SuspendLayout();
            //
            // comboBoxVolume
            //
            comboBoxVolume.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxVolume.FormattingEnabled = true;
            comboBoxVolume.Items.AddRange(new object[] { "2", "5", "10", "20", "50" });
            comboBoxVolume.Location = new Point(94, 32);
            comboBoxVolume.Name = "comboBoxVolume";
            comboBoxVolume.Size = new Size(100, 21);
            comboBoxVolume.TabIndex = 3;
            comboBoxVolume.SelectedIndexChanged += comboBoxVolume_SelectedIndexChanged;
            //
            // textBoxSerialNumber
            //
            textBoxSerialNumber.Location = new Point(94, 6);
            textBoxSerialNumber.Name = "textBoxSerialNumber";
            textBoxSerialNumber.Size = new Size(100, 20);
            textBoxSerialNumber.TabIndex = 1;
            textBoxSerialNumber.TextChanged += textBoxSerialNumber_TextChanged;
            textBoxSerialNumber.KeyPress += textBoxSerialNumber_KeyPress;
            //
            // labelSerialNumber
            //
            labelSerialNumber.AutoSize = true;
            labelSerialNumber.Location = new Point(12, 9);
            labelSerialNumber.Name = "labelSerialNumber";
            labelSerialNumber.Size = new Size(76, 13);
            labelSerialNumber.TabIndex = 0;
            labelSerialNumber.Text = "Serial Number:";
            //
            // labelVolume
            //
            labelVolume.AutoSize = true;
            labelVolume.Location = new Point(12, 35);
            labelVolume.Name = "labelVolume";
            labelVolume.Size = new Size(45, 13);
            labelVolume.TabIndex = 2;
            labelVolume.Text = "Volume:";
            //
            // labelVolumeUnits
            //
            labelVolumeUnits.AutoSize = true;
            labelVolumeUnits.Location = new Point(200, 35);
            labelVolumeUnits.Name = "labelVolumeUnits";
            labelVolumeUnits.Size = new Size(17, 13);
            labelVolumeUnits.TabIndex = 5;
            labelVolumeUnits.Text = "ml";
            //
            // buttonOK
            //
            buttonOK.DialogResult = DialogResult.OK;
            buttonOK.Enabled = false;
            buttonOK.Location = new Point(344, 350);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new Size(82, 24);
            buttonOK.TabIndex = 6;
            buttonOK.Text = "OK";
            buttonOK.UseVisualStyleBackColor = true;
            //
            // buttonCancel
            //
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(256, 350);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(82, 24);
            buttonCancel.TabIndex = 7;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = true;
            //
            // dosinoParameters
            //
            dosinoParameters.AutoScroll = true;
            dosinoParameters.AutoScrollMinSize = new Size(442, 284);
            dosinoParameters.Location = new Point(-2, 60);
            dosinoParameters.Margin = new Padding(4, 5, 4, 5);
            dosinoParameters.MethodDosino = null;
            dosinoParameters.Name = "dosinoParameters";
            dosinoParameters.Size = new Size(442, 284);
            dosinoParameters.TabIndex = 4;
            //
            // DosinoSettings
            //
            AcceptButton = buttonOK;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            ClientSize = new Size(438, 388);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOK);
            Controls.Add(labelVolumeUnits);
            Controls.Add(labelVolume);
            Controls.Add(labelSerialNumber);
            Controls.Add(textBoxSerialNumber);
            Controls.Add(comboBoxVolume);
            Controls.Add(dosinoParameters);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Name = "DosinoSettings";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Dosino Settings";
            FormClosing += DosinoSettings_FormClosing;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
