namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.RemoteBox
{
    partial class TTScanLinesControl
    {
        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraComboEditorIndex = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ultraCheckEditorScanLinesUseTimeout = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.labelScanLinesTimeoutUnits = new System.Windows.Forms.Label();
            this.ultraTextEditorScanLinesTimeout = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraTextEditorScanLinesInputSignal = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabelScanLinesInputSignal = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabelScanLinesIndex = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabelHeader = new Infragistics.Win.Misc.UltraLabel();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboEditorIndex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraCheckEditorScanLinesUseTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditorScanLinesTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditorScanLinesInputSignal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.AccessibleName = "ultraGroupBox1";
            this.ultraGroupBox1.BorderStyle = (Infragistics.Win.Misc.GroupBoxBorderStyle)4;
            this.ultraGroupBox1.Controls.Add(this.ultraComboEditorIndex);
            this.ultraGroupBox1.Controls.Add(this.ultraCheckEditorScanLinesUseTimeout);
            this.ultraGroupBox1.Controls.Add(this.labelScanLinesTimeoutUnits);
            this.ultraGroupBox1.Controls.Add(this.ultraTextEditorScanLinesTimeout);
            this.ultraGroupBox1.Controls.Add(this.ultraTextEditorScanLinesInputSignal);
            this.ultraGroupBox1.Controls.Add(this.ultraLabelScanLinesInputSignal);
            this.ultraGroupBox1.Controls.Add(this.ultraLabelScanLinesIndex);
            this.ultraGroupBox1.Controls.Add(this.ultraLabelHeader);
            this.ultraGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGroupBox1.Location = new System.Drawing.Point(0, 0);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(386, 129);
            this.ultraGroupBox1.TabIndex = 0;
            // 
            // ultraComboEditorIndex
            // 
            this.ultraComboEditorIndex.AccessibleName = "ultraComboEditorStartPosition";
            this.ultraComboEditorIndex.DropDownStyle = (Infragistics.Win.DropDownStyle)1;
            this.ultraComboEditorIndex.Location = new System.Drawing.Point(193, 29);
            this.ultraComboEditorIndex.Name = "ultraComboEditorIndex";
            this.ultraComboEditorIndex.Size = new System.Drawing.Size(135, 21);
            this.ultraComboEditorIndex.TabIndex = 2;
            this.ultraComboEditorIndex.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnBaseKeyUp);
            // 
            // ultraCheckEditorScanLinesUseTimeout
            // 
            this.ultraCheckEditorScanLinesUseTimeout.Location = new System.Drawing.Point(32, 80);
            this.ultraCheckEditorScanLinesUseTimeout.Name = "ultraCheckEditorScanLinesUseTimeout";
            this.ultraCheckEditorScanLinesUseTimeout.Size = new System.Drawing.Size(120, 20);
            this.ultraCheckEditorScanLinesUseTimeout.TabIndex = 5;
            this.ultraCheckEditorScanLinesUseTimeout.Text = "Timeout";
            this.ultraCheckEditorScanLinesUseTimeout.CheckedChanged += new System.EventHandler(this.UltraCheckEditorScanLinesUseTimeout_CheckedChanged);
            // 
            // labelScanLinesTimeoutUnits
            // 
            this.labelScanLinesTimeoutUnits.AutoSize = true;
            this.labelScanLinesTimeoutUnits.Location = new System.Drawing.Point(332, 80);
            this.labelScanLinesTimeoutUnits.Name = "labelScanLinesTimeoutUnits";
            this.labelScanLinesTimeoutUnits.Size = new System.Drawing.Size(23, 13);
            this.labelScanLinesTimeoutUnits.TabIndex = 7;
            this.labelScanLinesTimeoutUnits.Text = "min";
            // 
            // ultraTextEditorScanLinesTimeout
            // 
            appearance1.TextHAlignAsString = "Right";
            this.ultraTextEditorScanLinesTimeout.Appearance = appearance1;
            this.ultraTextEditorScanLinesTimeout.Location = new System.Drawing.Point(193, 79);
            this.ultraTextEditorScanLinesTimeout.Margin = new System.Windows.Forms.Padding(2);
            this.ultraTextEditorScanLinesTimeout.Name = "ultraTextEditorScanLinesTimeout";
            this.ultraTextEditorScanLinesTimeout.Size = new System.Drawing.Size(135, 21);
            this.ultraTextEditorScanLinesTimeout.TabIndex = 6;
            this.ultraTextEditorScanLinesTimeout.Text = "0";
            this.ultraTextEditorScanLinesTimeout.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnBaseKeyUp);
            // 
            // ultraTextEditorScanLinesInputSignal
            // 
            this.ultraTextEditorScanLinesInputSignal.Location = new System.Drawing.Point(193, 55);
            this.ultraTextEditorScanLinesInputSignal.Margin = new System.Windows.Forms.Padding(2);
            this.ultraTextEditorScanLinesInputSignal.Name = "ultraTextEditorScanLinesInputSignal";
            this.ultraTextEditorScanLinesInputSignal.Size = new System.Drawing.Size(135, 21);
            this.ultraTextEditorScanLinesInputSignal.TabIndex = 4;
            this.ultraTextEditorScanLinesInputSignal.Text = "1";
            this.ultraTextEditorScanLinesInputSignal.KeyDown += new System.Windows.Forms.KeyEventHandler(this.UltraTextEditorScanLinesInputSignal_KeyDown);
            this.ultraTextEditorScanLinesInputSignal.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.UltraTextEditorScanLinesInputSignal_KeyPress);
            this.ultraTextEditorScanLinesInputSignal.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnBaseKeyUp);
            // 
            // ultraLabelScanLinesInputSignal
            // 
            this.ultraLabelScanLinesInputSignal.AccessibleName = "ultraLabelScanLinesInputSignal";
            appearance2.TextHAlignAsString = "Left";
            appearance2.TextVAlignAsString = "Middle";
            this.ultraLabelScanLinesInputSignal.Appearance = appearance2;
            this.ultraLabelScanLinesInputSignal.Location = new System.Drawing.Point(30, 53);
            this.ultraLabelScanLinesInputSignal.Name = "ultraLabelScanLinesInputSignal";
            this.ultraLabelScanLinesInputSignal.Size = new System.Drawing.Size(158, 23);
            this.ultraLabelScanLinesInputSignal.TabIndex = 3;
            this.ultraLabelScanLinesInputSignal.Text = "Input signal";
            // 
            // ultraLabelScanLinesIndex
            // 
            this.ultraLabelScanLinesIndex.AccessibleName = "ultraLabelScanLinesIndex";
            appearance3.TextHAlignAsString = "Left";
            appearance3.TextVAlignAsString = "Middle";
            this.ultraLabelScanLinesIndex.Appearance = appearance3;
            this.ultraLabelScanLinesIndex.Location = new System.Drawing.Point(30, 29);
            this.ultraLabelScanLinesIndex.Name = "ultraLabelScanLinesIndex";
            this.ultraLabelScanLinesIndex.Size = new System.Drawing.Size(158, 23);
            this.ultraLabelScanLinesIndex.TabIndex = 1;
            this.ultraLabelScanLinesIndex.Text = "MSB";
            // 
            // ultraLabelHeader
            // 
            this.ultraLabelHeader.AccessibleName = "ultraLabel1";
            this.ultraLabelHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.ultraLabelHeader.Location = new System.Drawing.Point(3, 3);
            this.ultraLabelHeader.Name = "ultraLabelHeader";
            this.ultraLabelHeader.Size = new System.Drawing.Size(193, 19);
            this.ultraLabelHeader.TabIndex = 0;
            this.ultraLabelHeader.Text = "Enter Scan Lines parameters";
            // 
            // TTScanLinesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ultraGroupBox1);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "TTScanLinesControl";
            this.Size = new System.Drawing.Size(386, 129);
            this.Load += new System.EventHandler(this.TTScanLinesControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboEditorIndex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraCheckEditorScanLinesUseTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditorScanLinesTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditorScanLinesInputSignal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }

        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditorScanLinesTimeout;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditorScanLinesInputSignal;
        private Infragistics.Win.Misc.UltraLabel ultraLabelScanLinesInputSignal;
        private Infragistics.Win.Misc.UltraLabel ultraLabelScanLinesIndex;
        private Infragistics.Win.Misc.UltraLabel ultraLabelHeader;
        private System.Windows.Forms.Label labelScanLinesTimeoutUnits;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor ultraCheckEditorScanLinesUseTimeout;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor ultraComboEditorIndex;
    }
}
