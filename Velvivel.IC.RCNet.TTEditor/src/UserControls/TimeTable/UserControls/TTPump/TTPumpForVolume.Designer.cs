namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.TTPump
{
    partial class TTPumpForVolume
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TTPumpForVolume));
            Infragistics.Win.UltraWinEditors.SpinEditorButton spinEditorButton1 = new Infragistics.Win.UltraWinEditors.SpinEditorButton();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraNumericEditorVolume = new TallalorNumericEditor();
            this.ultraLabelNote = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabelInfo = new Infragistics.Win.Misc.UltraLabel();
            this.ttSelectPumpOptionsControl1 = new TTSelectPumpOptionsControl();
            this.ultraLabelVolumeUnit = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabelVolume = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.helpProviderTTUI = new System.Windows.Forms.HelpProvider();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditorVolume)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ttSelectPumpOptionsControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraGroupBox1
            // 
            resources.ApplyResources(this.ultraGroupBox1, "ultraGroupBox1");
            this.ultraGroupBox1.BorderStyle = (Infragistics.Win.Misc.GroupBoxBorderStyle)4;
            this.ultraGroupBox1.Controls.Add(this.ultraNumericEditorVolume);
            this.ultraGroupBox1.Controls.Add(this.ultraLabelNote);
            this.ultraGroupBox1.Controls.Add(this.ultraLabelInfo);
            this.ultraGroupBox1.Controls.Add(this.ttSelectPumpOptionsControl1);
            this.ultraGroupBox1.Controls.Add(this.ultraLabelVolumeUnit);
            this.ultraGroupBox1.Controls.Add(this.ultraLabelVolume);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel1);
            this.helpProviderTTUI.SetHelpKeyword(this.ultraGroupBox1, resources.GetString("ultraGroupBox1.HelpKeyword"));
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            // 
            // ultraNumericEditorVolume
            // 
            resources.ApplyResources(this.ultraNumericEditorVolume, "ultraNumericEditorVolume");
            this.ultraNumericEditorVolume.ButtonsRight.Add(spinEditorButton1);
            this.helpProviderTTUI.SetHelpKeyword(this.ultraNumericEditorVolume, resources.GetString("ultraNumericEditorVolume.HelpKeyword"));
            this.ultraNumericEditorVolume.Increment = 0D;
            this.ultraNumericEditorVolume.Name = "ultraNumericEditorVolume";
            this.ultraNumericEditorVolume.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this.ultraNumericEditorVolume.PromptChar = ' ';
            // 
            // ultraLabelNote
            // 
            resources.ApplyResources(this.ultraLabelNote, "ultraLabelNote");
            this.helpProviderTTUI.SetHelpKeyword(this.ultraLabelNote, resources.GetString("ultraLabelNote.HelpKeyword"));
            this.ultraLabelNote.Name = "ultraLabelNote";
            // 
            // ultraLabelInfo
            // 
            resources.ApplyResources(this.ultraLabelInfo, "ultraLabelInfo");
            this.helpProviderTTUI.SetHelpKeyword(this.ultraLabelInfo, resources.GetString("ultraLabelInfo.HelpKeyword"));
            this.ultraLabelInfo.Name = "ultraLabelInfo";
            // 
            // ttSelectPumpOptionsControl1
            // 
            resources.ApplyResources(this.ttSelectPumpOptionsControl1, "ttSelectPumpOptionsControl1");
            this.ttSelectPumpOptionsControl1.BackColor = System.Drawing.Color.Transparent;
            this.helpProviderTTUI.SetHelpKeyword(this.ttSelectPumpOptionsControl1, resources.GetString("ttSelectPumpOptionsControl1.HelpKeyword"));
            this.ttSelectPumpOptionsControl1.Name = "ttSelectPumpOptionsControl1";
            // 
            // ultraLabelVolumeUnit
            // 
            resources.ApplyResources(this.ultraLabelVolumeUnit, "ultraLabelVolumeUnit");
            resources.ApplyResources(appearance1, "appearance1");
            this.ultraLabelVolumeUnit.Appearance = appearance1;
            this.helpProviderTTUI.SetHelpKeyword(this.ultraLabelVolumeUnit, resources.GetString("ultraLabelVolumeUnit.HelpKeyword"));
            this.ultraLabelVolumeUnit.Name = "ultraLabelVolumeUnit";
            // 
            // ultraLabelVolume
            // 
            resources.ApplyResources(this.ultraLabelVolume, "ultraLabelVolume");
            resources.ApplyResources(appearance2, "appearance2");
            this.ultraLabelVolume.Appearance = appearance2;
            this.helpProviderTTUI.SetHelpKeyword(this.ultraLabelVolume, resources.GetString("ultraLabelVolume.HelpKeyword"));
            this.ultraLabelVolume.Name = "ultraLabelVolume";
            // 
            // ultraLabel1
            // 
            resources.ApplyResources(this.ultraLabel1, "ultraLabel1");
            this.helpProviderTTUI.SetHelpKeyword(this.ultraLabel1, resources.GetString("ultraLabel1.HelpKeyword"));
            this.ultraLabel1.Name = "ultraLabel1";
            // 
            // helpProviderTTUI
            // 
            resources.ApplyResources(this.helpProviderTTUI, "helpProviderTTUI");
            // 
            // TTPumpForVolume
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ultraGroupBox1);
            this.helpProviderTTUI.SetHelpKeyword(this, resources.GetString("$HelpKeyword"));
            this.MaximumSize = new System.Drawing.Size(376, 201);
            this.MinimumSize = new System.Drawing.Size(376, 201);
            this.Name = "TTPumpForVolume";
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditorVolume)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ttSelectPumpOptionsControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private System.Windows.Forms.HelpProvider helpProviderTTUI;
        private Infragistics.Win.Misc.UltraLabel ultraLabelVolumeUnit;
        private Infragistics.Win.Misc.UltraLabel ultraLabelVolume;
        private Infragistics.Win.Misc.UltraLabel ultraLabelNote;
        private Infragistics.Win.Misc.UltraLabel ultraLabelInfo;
        private TTSelectPumpOptionsControl ttSelectPumpOptionsControl1;
        private TallalorNumericEditor ultraNumericEditorVolume;
    }
}
