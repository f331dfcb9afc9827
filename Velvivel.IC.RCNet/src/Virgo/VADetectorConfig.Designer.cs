using System;
using System.Collections.Generic;

namespace Velvivel.IC.RCNet.Virgo
{
    public partial class VADetectorConfig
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
            this.labelCellType = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.comboBoxCellType = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // labelCellType
            // 
            this.labelCellType.AutoSize = true;
            this.labelCellType.Location = new System.Drawing.Point(19, 29);
            this.labelCellType.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelCellType.Name = "labelCellType";
            this.labelCellType.Size = new System.Drawing.Size(51, 13);
            this.labelCellType.TabIndex = 0;
            this.labelCellType.Text = "Cell Type";
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Enabled = false;
            this.buttonOK.Location = new System.Drawing.Point(174, 105);
            this.buttonOK.Margin = new System.Windows.Forms.Padding(2);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(67, 25);
            this.buttonOK.TabIndex = 2;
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
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // comboBoxCellType
            // 
            this.comboBoxCellType.FormattingEnabled = true;
            this.comboBoxCellType.Items.AddRange(new object[] {
            "Wall Jet",
            "Thin Layer"});
            this.comboBoxCellType.Location = new System.Drawing.Point(75, 26);
            this.comboBoxCellType.Name = "comboBoxCellType";
            this.comboBoxCellType.Size = new System.Drawing.Size(121, 21);
            this.comboBoxCellType.TabIndex = 1;
            this.comboBoxCellType.SelectedIndexChanged += new System.EventHandler(this.comboBoxCellType_SelectedIndexChanged);
            // 
            // VADetectorConfig
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(334, 167);
            this.ControlBox = false;
            this.Controls.Add(this.comboBoxCellType);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.labelCellType);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "VADetectorConfig";
            this.Text = "Amperometric Detector Configuration";
            this.Load += new System.EventHandler(this.VADetectorConfig_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelCellType;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.ComboBox comboBoxCellType;
    }
}
