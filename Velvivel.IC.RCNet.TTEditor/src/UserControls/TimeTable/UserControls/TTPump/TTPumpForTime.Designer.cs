namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.TTPump
{
    partial class TTPumpForTime
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Infragistics.Win.Misc.UltraLabel ultraLabelTime;
        private Infragistics.Win.Misc.UltraLabel ultraLabelOnTimeUnit;
        private Infragistics.Win.Misc.UltraLabel ultraLabelPumpForTime;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private System.Windows.Forms.HelpProvider helpProviderTTUI;
        private Infragistics.Win.Misc.UltraLabel ultraLabelNote;
        private TTSelectPumpOptionsControl ttSelectPumpOptionsControl1;
        private Infragistics.Win.Misc.UltraLabel ultraLabelInfo;
        private TallalorNumericEditor ultraNumericEditorDuration;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            Infragistics.Win.UltraWinEditors.SpinEditorButton spinEditorButton1 = new Infragistics.Win.UltraWinEditors.SpinEditorButton();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraNumericEditorDuration = new Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.TallalorNumericEditor();
            this.ultraLabelNote = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabelInfo = new Infragistics.Win.Misc.UltraLabel();
            this.ttSelectPumpOptionsControl1 = new Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.TTPump.TTSelectPumpOptionsControl();
            this.ultraLabelOnTimeUnit = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabelTime = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabelPumpForTime = new Infragistics.Win.Misc.UltraLabel();
            this.helpProviderTTUI = new System.Windows.Forms.HelpProvider();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditorDuration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ttSelectPumpOptionsControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RectangularSolid;
            this.ultraGroupBox1.Controls.Add(this.ultraNumericEditorDuration);
            this.ultraGroupBox1.Controls.Add(this.ultraLabelNote);
            this.ultraGroupBox1.Controls.Add(this.ultraLabelInfo);
            this.ultraGroupBox1.Controls.Add(this.ttSelectPumpOptionsControl1);
            this.ultraGroupBox1.Controls.Add(this.ultraLabelOnTimeUnit);
            this.ultraGroupBox1.Controls.Add(this.ultraLabelTime);
            this.ultraGroupBox1.Controls.Add(this.ultraLabelPumpForTime);
            this.ultraGroupBox1.Location = new System.Drawing.Point(0, 0);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.TabIndex = 0;
            // 
            // ultraNumericEditorDuration
            // 
            this.ultraNumericEditorDuration.ButtonsRight.Add(spinEditorButton1);
            this.ultraNumericEditorDuration.Increment = 0D;
            this.ultraNumericEditorDuration.Location = new System.Drawing.Point(0, 0);
            this.ultraNumericEditorDuration.Name = "ultraNumericEditorDuration";
            this.ultraNumericEditorDuration.PromptChar = ' ';
            this.ultraNumericEditorDuration.Size = new System.Drawing.Size(100, 21);
            this.ultraNumericEditorDuration.TabIndex = 0;
            // 
            // ultraLabelNote
            // 
            this.ultraLabelNote.Location = new System.Drawing.Point(0, 0);
            this.ultraLabelNote.Name = "ultraLabelNote";
            this.ultraLabelNote.TabIndex = 1;
            // 
            // ultraLabelInfo
            // 
            this.ultraLabelInfo.Location = new System.Drawing.Point(0, 0);
            this.ultraLabelInfo.Name = "ultraLabelInfo";
            this.ultraLabelInfo.TabIndex = 2;
            // 
            // ttSelectPumpOptionsControl1
            // 
            this.ttSelectPumpOptionsControl1.BackColor = System.Drawing.Color.Transparent;
            this.ttSelectPumpOptionsControl1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ttSelectPumpOptionsControl1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.26F);
            this.ttSelectPumpOptionsControl1.Location = new System.Drawing.Point(0, 0);
            this.ttSelectPumpOptionsControl1.Margin = new System.Windows.Forms.Padding(0);
            this.ttSelectPumpOptionsControl1.MinimumSize = new System.Drawing.Size(262, 82);
            this.ttSelectPumpOptionsControl1.Name = "ttSelectPumpOptionsControl1";
            this.ttSelectPumpOptionsControl1.Size = new System.Drawing.Size(262, 82);
            this.ttSelectPumpOptionsControl1.TabIndex = 3;
            // 
            // ultraLabelOnTimeUnit
            // 
            this.ultraLabelOnTimeUnit.Location = new System.Drawing.Point(0, 0);
            this.ultraLabelOnTimeUnit.Name = "ultraLabelOnTimeUnit";
            this.ultraLabelOnTimeUnit.TabIndex = 4;
            // 
            // ultraLabelTime
            // 
            this.ultraLabelTime.Location = new System.Drawing.Point(0, 0);
            this.ultraLabelTime.Name = "ultraLabelTime";
            this.ultraLabelTime.TabIndex = 5;
            // 
            // ultraLabelPumpForTime
            // 
            this.ultraLabelPumpForTime.Location = new System.Drawing.Point(0, 0);
            this.ultraLabelPumpForTime.Name = "ultraLabelPumpForTime";
            this.ultraLabelPumpForTime.TabIndex = 6;
            // 
            // TTPumpForTime
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ultraGroupBox1);
            this.MaximumSize = new System.Drawing.Size(376, 201);
            this.MinimumSize = new System.Drawing.Size(376, 201);
            this.Name = "TTPumpForTime";
            this.Size = new System.Drawing.Size(374, 199);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditorDuration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ttSelectPumpOptionsControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
