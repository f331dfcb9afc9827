using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable;

namespace Velvivel.IC.RCNet.TTEditor
{
    partial class TimeTableUI
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private TimeTableUserCtrl timeTableUserCtrl1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timeTableUserCtrl1 = new TimeTableUserCtrl();
            ((System.ComponentModel.ISupportInitialize)(this.timeTableUserCtrl1)).BeginInit();
            this.SuspendLayout();
            // 
            // timeTableUserCtrl1
            // 
            this.timeTableUserCtrl1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.timeTableUserCtrl1.BackColor = System.Drawing.SystemColors.Control;
            this.timeTableUserCtrl1.Location = new System.Drawing.Point(1, 1);
            this.timeTableUserCtrl1.Name = "timeTableUserCtrl1";
            this.timeTableUserCtrl1.Size = new System.Drawing.Size(807, 148);
            this.timeTableUserCtrl1.TabIndex = 1;
            // 
            // TimeTableUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.timeTableUserCtrl1);
            this.Name = "TimeTableUI";
            this.Size = new System.Drawing.Size(808, 152);
            ((System.ComponentModel.ISupportInitialize)(this.timeTableUserCtrl1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
