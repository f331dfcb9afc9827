using System;

namespace Velvivel.IC.RCNet.Virgo
{
    public partial class DetectorConfig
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
            this.textBoxCellConstant = new System.Windows.Forms.TextBox();
            this.labelCellConstant = new System.Windows.Forms.Label();
            this.labelThermostat = new System.Windows.Forms.Label();
            this.numericUpDownThermostat = new System.Windows.Forms.NumericUpDown();
            this.labelCellConstantUnit = new System.Windows.Forms.Label();
            this.labelThermstatUnit = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownThermostat)).BeginInit();
            this.SuspendLayout();
            // 
            // textBoxCellConstant
            // 
            this.textBoxCellConstant.Location = new System.Drawing.Point(92, 27);
            this.textBoxCellConstant.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxCellConstant.Name = "textBoxCellConstant";
            this.textBoxCellConstant.Size = new System.Drawing.Size(93, 20);
            this.textBoxCellConstant.TabIndex = 0;
            this.textBoxCellConstant.Text = "-";
            this.textBoxCellConstant.TextChanged += new System.EventHandler(this.textBoxCellConstant_TextChanged);
            // 
            // labelCellConstant
            // 
            this.labelCellConstant.AutoSize = true;
            this.labelCellConstant.Location = new System.Drawing.Point(19, 29);
            this.labelCellConstant.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelCellConstant.Name = "labelCellConstant";
            this.labelCellConstant.Size = new System.Drawing.Size(69, 13);
            this.labelCellConstant.TabIndex = 1;
            this.labelCellConstant.Text = "Cell Constant";
            // 
            // labelThermostat
            // 
            this.labelThermostat.AutoSize = true;
            this.labelThermostat.Location = new System.Drawing.Point(19, 64);
            this.labelThermostat.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelThermostat.Name = "labelThermostat";
            this.labelThermostat.Size = new System.Drawing.Size(60, 13);
            this.labelThermostat.TabIndex = 2;
            this.labelThermostat.Text = "Thermostat";
            // 
            // numericUpDownThermostat
            // 
            this.numericUpDownThermostat.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numericUpDownThermostat.Location = new System.Drawing.Point(92, 63);
            this.numericUpDownThermostat.Margin = new System.Windows.Forms.Padding(2);
            this.numericUpDownThermostat.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numericUpDownThermostat.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.numericUpDownThermostat.Name = "numericUpDownThermostat";
            this.numericUpDownThermostat.Size = new System.Drawing.Size(92, 20);
            this.numericUpDownThermostat.TabIndex = 3;
            this.numericUpDownThermostat.Value = new decimal(new int[] {
            40,
            0,
            0,
            0});
            this.numericUpDownThermostat.ValueChanged += new System.EventHandler(this.numericUpDownThermostat_ValueChanged);
            // 
            // labelCellConstantUnit
            // 
            this.labelCellConstantUnit.AutoSize = true;
            this.labelCellConstantUnit.Location = new System.Drawing.Point(188, 29);
            this.labelCellConstantUnit.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelCellConstantUnit.Name = "labelCellConstantUnit";
            this.labelCellConstantUnit.Size = new System.Drawing.Size(26, 13);
            this.labelCellConstantUnit.TabIndex = 4;
            this.labelCellConstantUnit.Text = "/cm";
            // 
            // labelThermstatUnit
            // 
            this.labelThermstatUnit.AutoSize = true;
            this.labelThermstatUnit.Location = new System.Drawing.Point(188, 64);
            this.labelThermstatUnit.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelThermstatUnit.Name = "labelThermstatUnit";
            this.labelThermstatUnit.Size = new System.Drawing.Size(18, 13);
            this.labelThermstatUnit.TabIndex = 5;
            this.labelThermstatUnit.Text = "°C";
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Enabled = false;
            this.buttonOK.Location = new System.Drawing.Point(174, 105);
            this.buttonOK.Margin = new System.Windows.Forms.Padding(2);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(67, 25);
            this.buttonOK.TabIndex = 6;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(257, 105);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(2);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(67, 25);
            this.buttonCancel.TabIndex = 7;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // DetectorConfig
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(334, 167);
            this.ControlBox = false;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.labelThermstatUnit);
            this.Controls.Add(this.labelCellConstantUnit);
            this.Controls.Add(this.numericUpDownThermostat);
            this.Controls.Add(this.labelThermostat);
            this.Controls.Add(this.labelCellConstant);
            this.Controls.Add(this.textBoxCellConstant);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "DetectorConfig";
            this.Text = "Conductivity Detector Configuration";
            this.Load += new System.EventHandler(this.DetectorConfig_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownThermostat)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.TextBox textBoxCellConstant;
        private System.Windows.Forms.Label labelCellConstant;
        private System.Windows.Forms.Label labelThermostat;
        private System.Windows.Forms.NumericUpDown numericUpDownThermostat;
        private System.Windows.Forms.Label labelCellConstantUnit;
        private System.Windows.Forms.Label labelThermstatUnit;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
