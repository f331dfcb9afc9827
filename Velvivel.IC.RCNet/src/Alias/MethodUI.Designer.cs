namespace Velvivel.IC.RCNet.Alias
{
    partial class MethodUI
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MethodUI));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup coolingUltraExplorerBarGroup = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup injectorUltraExplorerBarGroup = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup compressorUltraExplorerBarGroup = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup timeProgramUltraExplorerBarGroup = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            this.ultraExplorerBarContainerControlCooling = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.tableLayoutPanelCooling = new System.Windows.Forms.TableLayoutPanel();
            this.groupBoxCooling = new System.Windows.Forms.GroupBox();
            this.checkBoxWaitForStableTemp = new System.Windows.Forms.CheckBox();
            this.labelCoolingTempC = new System.Windows.Forms.Label();
            this.textBoxCoolingTemperature = new System.Windows.Forms.TextBox();
            this.labelCoolingTemp = new System.Windows.Forms.Label();
            this.checkBoxCoolingOn = new System.Windows.Forms.CheckBox();
            this.ultraExplorerBarContainerControlInjector = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.tableLayoutPanelInjector = new System.Windows.Forms.TableLayoutPanel();
            this.groupBoxInjector = new System.Windows.Forms.GroupBox();
            this.comboBoxInjectorPosition = new System.Windows.Forms.ComboBox();
            this.labelInjectorPosition = new System.Windows.Forms.Label();
            this.ultraExplorerBarContainerControlCompressor = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.tableLayoutPanelCompressor = new System.Windows.Forms.TableLayoutPanel();
            this.groupBoxCompressor = new System.Windows.Forms.GroupBox();
            this.checkBoxCompressorOn = new System.Windows.Forms.CheckBox();
            this.ultraExplorerBarContainerControlTT = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.timeTableUI1 = new Velvivel.IC.RCNet.TTEditor.TimeTableUI();
            this.dataGridViewTimeProgram = new System.Windows.Forms.DataGridView();
            this.deviceNamePanel = new Velvivel.IC.RCNet.UserControls.DeviceNamePanel();
            this.ultraExplorerBar1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.ultraExplorerBarContainerControlCooling.SuspendLayout();
            this.tableLayoutPanelCooling.SuspendLayout();
            this.groupBoxCooling.SuspendLayout();
            this.ultraExplorerBarContainerControlInjector.SuspendLayout();
            this.tableLayoutPanelInjector.SuspendLayout();
            this.groupBoxInjector.SuspendLayout();
            this.ultraExplorerBarContainerControlCompressor.SuspendLayout();
            this.tableLayoutPanelCompressor.SuspendLayout();
            this.groupBoxCompressor.SuspendLayout();
            this.ultraExplorerBarContainerControlTT.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTimeProgram)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraExplorerBar1)).BeginInit();
            this.ultraExplorerBar1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraExplorerBarContainerControlCooling
            // 
            this.ultraExplorerBarContainerControlCooling.Controls.Add(this.tableLayoutPanelCooling);
            resources.ApplyResources(this.ultraExplorerBarContainerControlCooling, "ultraExplorerBarContainerControlCooling");
            this.ultraExplorerBarContainerControlCooling.Name = "ultraExplorerBarContainerControlCooling";
            // 
            // tableLayoutPanelCooling
            // 
            resources.ApplyResources(this.tableLayoutPanelCooling, "tableLayoutPanelCooling");
            this.tableLayoutPanelCooling.Controls.Add(this.groupBoxCooling, 0, 0);
            this.tableLayoutPanelCooling.Name = "tableLayoutPanelCooling";
            // 
            // groupBoxCooling
            // 
            this.groupBoxCooling.Controls.Add(this.checkBoxWaitForStableTemp);
            this.groupBoxCooling.Controls.Add(this.labelCoolingTempC);
            this.groupBoxCooling.Controls.Add(this.textBoxCoolingTemperature);
            this.groupBoxCooling.Controls.Add(this.labelCoolingTemp);
            this.groupBoxCooling.Controls.Add(this.checkBoxCoolingOn);
            resources.ApplyResources(this.groupBoxCooling, "groupBoxCooling");
            this.groupBoxCooling.Name = "groupBoxCooling";
            this.groupBoxCooling.TabStop = false;
            // 
            // checkBoxWaitForStableTemp
            // 
            resources.ApplyResources(this.checkBoxWaitForStableTemp, "checkBoxWaitForStableTemp");
            this.checkBoxWaitForStableTemp.Name = "checkBoxWaitForStableTemp";
            this.checkBoxWaitForStableTemp.UseVisualStyleBackColor = true;
            this.checkBoxWaitForStableTemp.CheckedChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelCoolingTempC
            // 
            resources.ApplyResources(this.labelCoolingTempC, "labelCoolingTempC");
            this.labelCoolingTempC.Name = "labelCoolingTempC";
            // 
            // textBoxCoolingTemperature
            // 
            resources.ApplyResources(this.textBoxCoolingTemperature, "textBoxCoolingTemperature");
            this.textBoxCoolingTemperature.Name = "textBoxCoolingTemperature";
            this.textBoxCoolingTemperature.TextChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelCoolingTemp
            // 
            resources.ApplyResources(this.labelCoolingTemp, "labelCoolingTemp");
            this.labelCoolingTemp.Name = "labelCoolingTemp";
            // 
            // checkBoxCoolingOn
            // 
            resources.ApplyResources(this.checkBoxCoolingOn, "checkBoxCoolingOn");
            this.checkBoxCoolingOn.Name = "checkBoxCoolingOn";
            this.checkBoxCoolingOn.UseVisualStyleBackColor = true;
            this.checkBoxCoolingOn.CheckedChanged += new System.EventHandler(this.MethodChanged);
            // 
            // ultraExplorerBarContainerControlInjector
            // 
            this.ultraExplorerBarContainerControlInjector.Controls.Add(this.tableLayoutPanelInjector);
            resources.ApplyResources(this.ultraExplorerBarContainerControlInjector, "ultraExplorerBarContainerControlInjector");
            this.ultraExplorerBarContainerControlInjector.Name = "ultraExplorerBarContainerControlInjector";
            // 
            // tableLayoutPanelInjector
            // 
            resources.ApplyResources(this.tableLayoutPanelInjector, "tableLayoutPanelInjector");
            this.tableLayoutPanelInjector.Controls.Add(this.groupBoxInjector, 0, 0);
            this.tableLayoutPanelInjector.Name = "tableLayoutPanelInjector";
            // 
            // groupBoxInjector
            // 
            this.groupBoxInjector.Controls.Add(this.comboBoxInjectorPosition);
            this.groupBoxInjector.Controls.Add(this.labelInjectorPosition);
            resources.ApplyResources(this.groupBoxInjector, "groupBoxInjector");
            this.groupBoxInjector.Name = "groupBoxInjector";
            this.groupBoxInjector.TabStop = false;
            // 
            // comboBoxInjectorPosition
            // 
            resources.ApplyResources(this.comboBoxInjectorPosition, "comboBoxInjectorPosition");
            this.comboBoxInjectorPosition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxInjectorPosition.Name = "comboBoxInjectorPosition";
            this.comboBoxInjectorPosition.SelectedIndexChanged += new System.EventHandler(this.InjectorPositionSelectedIndexChanged);
            // 
            // labelInjectorPosition
            // 
            resources.ApplyResources(this.labelInjectorPosition, "labelInjectorPosition");
            this.labelInjectorPosition.Name = "labelInjectorPosition";
            // 
            // ultraExplorerBarContainerControlCompressor
            // 
            this.ultraExplorerBarContainerControlCompressor.Controls.Add(this.tableLayoutPanelCompressor);
            resources.ApplyResources(this.ultraExplorerBarContainerControlCompressor, "ultraExplorerBarContainerControlCompressor");
            this.ultraExplorerBarContainerControlCompressor.Name = "ultraExplorerBarContainerControlCompressor";
            // 
            // tableLayoutPanelCompressor
            // 
            resources.ApplyResources(this.tableLayoutPanelCompressor, "tableLayoutPanelCompressor");
            this.tableLayoutPanelCompressor.Controls.Add(this.groupBoxCompressor, 0, 0);
            this.tableLayoutPanelCompressor.Name = "tableLayoutPanelCompressor";
            // 
            // groupBoxCompressor
            // 
            this.groupBoxCompressor.Controls.Add(this.checkBoxCompressorOn);
            resources.ApplyResources(this.groupBoxCompressor, "groupBoxCompressor");
            this.groupBoxCompressor.Name = "groupBoxCompressor";
            this.groupBoxCompressor.TabStop = false;
            // 
            // checkBoxCompressorOn
            // 
            resources.ApplyResources(this.checkBoxCompressorOn, "checkBoxCompressorOn");
            this.checkBoxCompressorOn.Name = "checkBoxCompressorOn";
            this.checkBoxCompressorOn.UseVisualStyleBackColor = true;
            this.checkBoxCompressorOn.CheckedChanged += new System.EventHandler(this.MethodChanged);
            // 
            // ultraExplorerBarContainerControlTT
            // 
            this.ultraExplorerBarContainerControlTT.Controls.Add(this.timeTableUI1);
            this.ultraExplorerBarContainerControlTT.Controls.Add(this.dataGridViewTimeProgram);
            resources.ApplyResources(this.ultraExplorerBarContainerControlTT, "ultraExplorerBarContainerControlTT");
            this.ultraExplorerBarContainerControlTT.Name = "ultraExplorerBarContainerControlTT";
            // 
            // timeTableUI1
            // 
            this.timeTableUI1.ConfigurationObject = null;
            this.timeTableUI1.Dirty = false;
            resources.ApplyResources(this.timeTableUI1, "timeTableUI1");
            this.timeTableUI1.Name = "timeTableUI1";
            // 
            // dataGridViewTimeProgram
            // 
            this.dataGridViewTimeProgram.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            resources.ApplyResources(this.dataGridViewTimeProgram, "dataGridViewTimeProgram");
            this.dataGridViewTimeProgram.Name = "dataGridViewTimeProgram";
            this.dataGridViewTimeProgram.RowTemplate.Height = 28;
            // 
            // deviceNamePanel
            // 
            this.deviceNamePanel.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.deviceNamePanel.DeviceImage = null;
            this.deviceNamePanel.DeviceName = "";
            resources.ApplyResources(this.deviceNamePanel, "deviceNamePanel");
            this.deviceNamePanel.Name = "deviceNamePanel";
            // 
            // ultraExplorerBar1
            // 
            resources.ApplyResources(appearance1, "appearance1");
            this.ultraExplorerBar1.Appearance = appearance1;
            this.ultraExplorerBar1.ColumnCount = 2;
            this.ultraExplorerBar1.Controls.Add(this.ultraExplorerBarContainerControlTT);
            this.ultraExplorerBar1.Controls.Add(this.ultraExplorerBarContainerControlInjector);
            this.ultraExplorerBar1.Controls.Add(this.ultraExplorerBarContainerControlCooling);
            this.ultraExplorerBar1.Controls.Add(this.ultraExplorerBarContainerControlCompressor);
            resources.ApplyResources(this.ultraExplorerBar1, "ultraExplorerBar1");
            coolingUltraExplorerBarGroup.Container = this.ultraExplorerBarContainerControlCooling;
            coolingUltraExplorerBarGroup.Key = "Cooling";
            resources.ApplyResources(coolingUltraExplorerBarGroup, "coolingUltraExplorerBarGroup");
            coolingUltraExplorerBarGroup.ForceApplyResources = "";
            injectorUltraExplorerBarGroup.Container = this.ultraExplorerBarContainerControlInjector;
            injectorUltraExplorerBarGroup.Key = "Injector";
            resources.ApplyResources(injectorUltraExplorerBarGroup, "injectorUltraExplorerBarGroup");
            injectorUltraExplorerBarGroup.ForceApplyResources = "";
            compressorUltraExplorerBarGroup.Container = this.ultraExplorerBarContainerControlCompressor;
            compressorUltraExplorerBarGroup.Key = "Compressor";
            resources.ApplyResources(compressorUltraExplorerBarGroup, "compressorUltraExplorerBarGroup");
            compressorUltraExplorerBarGroup.ForceApplyResources = "";
            timeProgramUltraExplorerBarGroup.Container = this.ultraExplorerBarContainerControlTT;
            timeProgramUltraExplorerBarGroup.Key = "Time Program";
            resources.ApplyResources(timeProgramUltraExplorerBarGroup, "timeProgramUltraExplorerBarGroup");
            timeProgramUltraExplorerBarGroup.ForceApplyResources = "";
            this.ultraExplorerBar1.Groups.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup[] {
            coolingUltraExplorerBarGroup,
            injectorUltraExplorerBarGroup,
            compressorUltraExplorerBarGroup,
            timeProgramUltraExplorerBarGroup});
            this.ultraExplorerBar1.GroupSettings.ShowExpansionIndicator = Infragistics.Win.DefaultableBoolean.True;
            this.ultraExplorerBar1.GroupSettings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.ControlContainer;
            this.ultraExplorerBar1.Name = "ultraExplorerBar1";
            this.ultraExplorerBar1.ShowDefaultContextMenu = false;
            this.ultraExplorerBar1.Style = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarStyle.ExplorerBar;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // MethodUI
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ultraExplorerBar1);
            this.Controls.Add(this.deviceNamePanel);
            this.Name = "MethodUI";
            this.Load += new System.EventHandler(this.MethodUILoad);
            this.ultraExplorerBarContainerControlCooling.ResumeLayout(false);
            this.tableLayoutPanelCooling.ResumeLayout(false);
            this.groupBoxCooling.ResumeLayout(false);
            this.groupBoxCooling.PerformLayout();
            this.ultraExplorerBarContainerControlInjector.ResumeLayout(false);
            this.tableLayoutPanelInjector.ResumeLayout(false);
            this.groupBoxInjector.ResumeLayout(false);
            this.groupBoxInjector.PerformLayout();
            this.ultraExplorerBarContainerControlCompressor.ResumeLayout(false);
            this.tableLayoutPanelCompressor.ResumeLayout(false);
            this.groupBoxCompressor.ResumeLayout(false);
            this.ultraExplorerBarContainerControlTT.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTimeProgram)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraExplorerBar1)).EndInit();
            this.ultraExplorerBar1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Velvivel.IC.RCNet.UserControls.DeviceNamePanel deviceNamePanel;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControlCooling;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelCooling;
        private System.Windows.Forms.GroupBox groupBoxCooling;
        private System.Windows.Forms.Label labelCoolingTempC;
        private System.Windows.Forms.TextBox textBoxCoolingTemperature;
        private System.Windows.Forms.Label labelCoolingTemp;
        private System.Windows.Forms.CheckBox checkBoxCoolingOn;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControlInjector;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelInjector;
        private System.Windows.Forms.GroupBox groupBoxInjector;
        private System.Windows.Forms.ComboBox comboBoxInjectorPosition;
        private System.Windows.Forms.Label labelInjectorPosition;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControlCompressor;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelCompressor;
        private System.Windows.Forms.GroupBox groupBoxCompressor;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControlTT;
        private Velvivel.IC.RCNet.TTEditor.TimeTableUI timeTableUI1;
        private System.Windows.Forms.DataGridView dataGridViewTimeProgram;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar ultraExplorerBar1;
        private System.Windows.Forms.CheckBox checkBoxCompressorOn;
        private System.Windows.Forms.CheckBox checkBoxWaitForStableTemp;
        private System.Windows.Forms.ErrorProvider errorProvider1;
    }
}
