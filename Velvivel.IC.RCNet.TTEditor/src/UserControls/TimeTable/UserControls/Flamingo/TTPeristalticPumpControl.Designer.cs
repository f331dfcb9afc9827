using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Flamingo
{
    partial class TTPeristalticPumpControl
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraCheckEditorOnOff = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraTextEditorRate = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabelRate = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraCheckEditorOnOff)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditorRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.AccessibleName = "ultraGroupBox1";
            this.ultraGroupBox1.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangle;
            this.ultraGroupBox1.Controls.Add(this.ultraCheckEditorOnOff);
            this.ultraGroupBox1.Controls.Add(this.ultraTextEditorRate);
            this.ultraGroupBox1.Controls.Add(this.ultraLabelRate);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel1);
            this.ultraGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGroupBox1.Location = new System.Drawing.Point(0, 0);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(374, 128);
            this.ultraGroupBox1.TabIndex = 0;
            // 
            // ultraCheckEditorOnOff
            // 
            this.ultraCheckEditorOnOff.AccessibleName = "ultraCheckEditorOnOff";
            this.ultraCheckEditorOnOff.Location = new System.Drawing.Point(28, 35);
            this.ultraCheckEditorOnOff.Name = "ultraCheckEditorOnOff";
            this.ultraCheckEditorOnOff.Size = new System.Drawing.Size(120, 20);
            this.ultraCheckEditorOnOff.TabIndex = 1;
            this.ultraCheckEditorOnOff.Text = "Pump on";
            this.ultraCheckEditorOnOff.CheckedChanged += new System.EventHandler(this.UltraCheckEditorOnOff_CheckedChanged);
            this.ultraCheckEditorOnOff.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnBaseKeyUp);
            // 
            // ultraTextEditorRate
            // 
            this.ultraTextEditorRate.AccessibleName = "ultraTextEditorRate";
            this.ultraTextEditorRate.Location = new System.Drawing.Point(141, 72);
            this.ultraTextEditorRate.Name = "ultraTextEditorRate";
            this.ultraTextEditorRate.Size = new System.Drawing.Size(71, 21);
            this.ultraTextEditorRate.TabIndex = 3;
            this.ultraTextEditorRate.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnBaseKeyUp);
            // 
            // ultraLabelRate
            // 
            this.ultraLabelRate.AccessibleName = "ultraLabelRate";
            appearance1.TextHAlignAsString = "Left";
            appearance1.TextVAlignAsString = "Middle";
            this.ultraLabelRate.Appearance = appearance1;
            this.ultraLabelRate.Location = new System.Drawing.Point(28, 72);
            this.ultraLabelRate.Name = "ultraLabelRate";
            this.ultraLabelRate.Size = new System.Drawing.Size(105, 23);
            this.ultraLabelRate.TabIndex = 2;
            this.ultraLabelRate.Text = "Rate";
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AccessibleName = "ultraLabel1";
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.ultraLabel1.Location = new System.Drawing.Point(3, 3);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(170, 14);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "Switch pump on for specific rate";
            // 
            // TTPeristalticPumpControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ultraGroupBox1);
            this.Name = "TTPeristalticPumpControl";
            this.Size = new System.Drawing.Size(374, 128);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraCheckEditorOnOff)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditorRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        private UltraGroupBox ultraGroupBox1;
        private UltraLabel ultraLabel1;
        private UltraLabel ultraLabelRate;
        private UltraCheckEditor ultraCheckEditorOnOff;
        private UltraTextEditor ultraTextEditorRate;
    }
}
