namespace Velvivel.IC.RCNet.Virgo.Method
{
    partial class DialogFormAmperometricDCSettings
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBoxDCPotential = new System.Windows.Forms.TextBox();
            this.comboBoxRange = new System.Windows.Forms.ComboBox();
            this.checkBoxDamping = new System.Windows.Forms.CheckBox();
            this.labelDCPotential = new System.Windows.Forms.Label();
            this.labelRange = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.labelPotentialUnit = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // textBoxDCPotential
            // 
            this.textBoxDCPotential.Location = new System.Drawing.Point(87, 12);
            this.textBoxDCPotential.Name = "textBoxDCPotential";
            this.textBoxDCPotential.Size = new System.Drawing.Size(121, 20);
            this.textBoxDCPotential.TabIndex = 1;
            // 
            // comboBoxRange
            // 
            this.comboBoxRange.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRange.FormattingEnabled = true;
            this.comboBoxRange.Location = new System.Drawing.Point(87, 38);
            this.comboBoxRange.Name = "comboBoxRange";
            this.comboBoxRange.Size = new System.Drawing.Size(121, 21);
            this.comboBoxRange.TabIndex = 3;
            // 
            // checkBoxDamping
            // 
            this.checkBoxDamping.AutoSize = true;
            this.checkBoxDamping.Location = new System.Drawing.Point(15, 73);
            this.checkBoxDamping.Name = "checkBoxDamping";
            this.checkBoxDamping.Size = new System.Drawing.Size(68, 17);
            this.checkBoxDamping.TabIndex = 4;
            this.checkBoxDamping.Text = "Damping";
            this.checkBoxDamping.UseVisualStyleBackColor = true;
            // 
            // labelDCPotential
            // 
            this.labelDCPotential.AutoSize = true;
            this.labelDCPotential.Location = new System.Drawing.Point(12, 15);
            this.labelDCPotential.Name = "labelDCPotential";
            this.labelDCPotential.Size = new System.Drawing.Size(69, 13);
            this.labelDCPotential.TabIndex = 0;
            this.labelDCPotential.Text = "DC Potential:";
            // 
            // labelRange
            // 
            this.labelRange.AutoSize = true;
            this.labelRange.Location = new System.Drawing.Point(12, 41);
            this.labelRange.Name = "labelRange";
            this.labelRange.Size = new System.Drawing.Size(39, 13);
            this.labelRange.TabIndex = 2;
            this.labelRange.Text = "Range";
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(160, 125);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 5;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(241, 125);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // labelPotentialUnit
            // 
            this.labelPotentialUnit.AutoSize = true;
            this.labelPotentialUnit.Location = new System.Drawing.Point(214, 15);
            this.labelPotentialUnit.Name = "labelPotentialUnit";
            this.labelPotentialUnit.Size = new System.Drawing.Size(14, 13);
            this.labelPotentialUnit.TabIndex = 7;
            this.labelPotentialUnit.Text = "V";
            // 
            // DialogFormAmperometricDCSettings
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(328, 160);
            this.ControlBox = false;
            this.Controls.Add(this.labelPotentialUnit);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.labelRange);
            this.Controls.Add(this.labelDCPotential);
            this.Controls.Add(this.checkBoxDamping);
            this.Controls.Add(this.comboBoxRange);
            this.Controls.Add(this.textBoxDCPotential);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "DialogFormAmperometricDCSettings";
            this.Text = "Setup DC Mode";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox textBoxDCPotential;
        private System.Windows.Forms.ComboBox comboBoxRange;
        private System.Windows.Forms.CheckBox checkBoxDamping;
        private System.Windows.Forms.Label labelDCPotential;
        private System.Windows.Forms.Label labelRange;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label labelPotentialUnit;
    }
}
