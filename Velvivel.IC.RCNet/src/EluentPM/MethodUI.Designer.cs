namespace Velvivel.IC.RCNet.EluentPM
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
      if (disposing && this.components != null)
      {
        this.components.Dispose();
      }

      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MethodUI));
      Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
      Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup10 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
      Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
      this.ultraExplorerBarContainerControl1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
      this.tableLayoutPanelSensors = new System.Windows.Forms.TableLayoutPanel();
      this.groupBoxSensor1 = new System.Windows.Forms.GroupBox();
      this.textBoxSensor1Name = new System.Windows.Forms.TextBox();
      this.labelSensor1Name = new System.Windows.Forms.Label();
      this.comboBoxSensor1Action = new System.Windows.Forms.ComboBox();
      this.labelSensor1Action = new System.Windows.Forms.Label();
      this.comboBoxSensor1Mode = new System.Windows.Forms.ComboBox();
      this.checkBoxSensor1On = new System.Windows.Forms.CheckBox();
      this.labelSensor1WaitingTimeUnits = new System.Windows.Forms.Label();
      this.textBoxSensor1WaitingTime = new Velvivel.IC.RCNet.Generic.NumericWindowsTextBox();
      this.labelSensor1WaitingTime = new System.Windows.Forms.Label();
      this.labelSensor1EluentVolumeUnits = new System.Windows.Forms.Label();
      this.textBoxSensor1EluentVolume = new Velvivel.IC.RCNet.Generic.NumericWindowsTextBox();
      this.labelSensor1EluentVolume = new System.Windows.Forms.Label();
      this.textBoxSensor1DilutionFactor = new Velvivel.IC.RCNet.Generic.NumericWindowsTextBox();
      this.labelSensor1DilutionFactor = new System.Windows.Forms.Label();
      this.labelSensor1Mode = new System.Windows.Forms.Label();
      this.groupBoxSensor2 = new System.Windows.Forms.GroupBox();
      this.textBoxSensor2Name = new System.Windows.Forms.TextBox();
      this.labelSensor2Name = new System.Windows.Forms.Label();
      this.comboBoxSensor2Action = new System.Windows.Forms.ComboBox();
      this.labelSensor2Action = new System.Windows.Forms.Label();
      this.comboBoxSensor2Mode = new System.Windows.Forms.ComboBox();
      this.checkBoxSensor2On = new System.Windows.Forms.CheckBox();
      this.labelSensor2WaitingTimeUnits = new System.Windows.Forms.Label();
      this.textBoxSensor2WaitingTime = new Velvivel.IC.RCNet.Generic.NumericWindowsTextBox();
      this.labelSensor2WaitingTime = new System.Windows.Forms.Label();
      this.labelSensor2EluentVolumeUnits = new System.Windows.Forms.Label();
      this.textBoxSensor2EluentVolume = new Velvivel.IC.RCNet.Generic.NumericWindowsTextBox();
      this.labelSensor2EluentVolume = new System.Windows.Forms.Label();
      this.textBoxSensor2DilutionFactor = new Velvivel.IC.RCNet.Generic.NumericWindowsTextBox();
      this.labelSensor2DilutionFactor = new System.Windows.Forms.Label();
      this.labelSensor2Mode = new System.Windows.Forms.Label();
      this.groupBoxSensor3 = new System.Windows.Forms.GroupBox();
      this.textBoxSensor3Name = new System.Windows.Forms.TextBox();
      this.labelSensor3Name = new System.Windows.Forms.Label();
      this.comboBoxSensor3Action = new System.Windows.Forms.ComboBox();
      this.labelSensor3Action = new System.Windows.Forms.Label();
      this.comboBoxSensor3Mode = new System.Windows.Forms.ComboBox();
      this.checkBoxSensor3On = new System.Windows.Forms.CheckBox();
      this.labelSensor3WaitingTimeUnits = new System.Windows.Forms.Label();
      this.textBoxSensor3WaitingTime = new Velvivel.IC.RCNet.Generic.NumericWindowsTextBox();
      this.labelSensor3WaitingTime = new System.Windows.Forms.Label();
      this.labelSensor3EluentVolumeUnits = new System.Windows.Forms.Label();
      this.textBoxSensor3EluentVolume = new Velvivel.IC.RCNet.Generic.NumericWindowsTextBox();
      this.labelSensor3EluentVolume = new System.Windows.Forms.Label();
      this.textBoxSensor3DilutionFactor = new Velvivel.IC.RCNet.Generic.NumericWindowsTextBox();
      this.labelSensor3DilutionFactor = new System.Windows.Forms.Label();
      this.labelSensor3Mode = new System.Windows.Forms.Label();
      this.groupBoxSensor4 = new System.Windows.Forms.GroupBox();
      this.textBoxSensor4Name = new System.Windows.Forms.TextBox();
      this.labelSensor4Name = new System.Windows.Forms.Label();
      this.comboBoxSensor4Action = new System.Windows.Forms.ComboBox();
      this.labelSensor4Action = new System.Windows.Forms.Label();
      this.comboBoxSensor4Mode = new System.Windows.Forms.ComboBox();
      this.checkBoxSensor4On = new System.Windows.Forms.CheckBox();
      this.labelSensor4WaitingTimeUnits = new System.Windows.Forms.Label();
      this.textBoxSensor4WaitingTime = new Velvivel.IC.RCNet.Generic.NumericWindowsTextBox();
      this.labelSensor4WaitingTime = new System.Windows.Forms.Label();
      this.labelSensor4EluentVolumeUnits = new System.Windows.Forms.Label();
      this.textBoxSensor4EluentVolume = new Velvivel.IC.RCNet.Generic.NumericWindowsTextBox();
      this.labelSensor4EluentVolume = new System.Windows.Forms.Label();
      this.textBoxSensor4DilutionFactor = new Velvivel.IC.RCNet.Generic.NumericWindowsTextBox();
      this.labelSensor4DilutionFactor = new System.Windows.Forms.Label();
      this.labelSensor4Mode = new System.Windows.Forms.Label();
      this.ultraExplorerBarContainerControl10 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
      this.timeTableUI1 = new Velvivel.IC.RCNet.TTEditor.TimeTableUI();
      this.deviceNamePanel = new Velvivel.IC.RCNet.UserControls.DeviceNamePanel();
      this.ultraExplorerBarContainerControlTT = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar();
      this.ultraExplorerBarContainerControl1.SuspendLayout();
      this.tableLayoutPanelSensors.SuspendLayout();
      this.groupBoxSensor1.SuspendLayout();
      this.groupBoxSensor2.SuspendLayout();
      this.groupBoxSensor3.SuspendLayout();
      this.groupBoxSensor4.SuspendLayout();
      this.ultraExplorerBarContainerControl10.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.ultraExplorerBarContainerControlTT)).BeginInit();
      this.ultraExplorerBarContainerControlTT.SuspendLayout();
      this.SuspendLayout();
      // 
      // ultraExplorerBarContainerControl1
      // 
      this.ultraExplorerBarContainerControl1.Controls.Add(this.tableLayoutPanelSensors);
      resources.ApplyResources(this.ultraExplorerBarContainerControl1, "ultraExplorerBarContainerControl1");
      this.ultraExplorerBarContainerControl1.Name = "ultraExplorerBarContainerControl1";
      // 
      // tableLayoutPanelSensors
      // 
      resources.ApplyResources(this.tableLayoutPanelSensors, "tableLayoutPanelSensors");
      this.tableLayoutPanelSensors.Controls.Add(this.groupBoxSensor1, 0, 0);
      this.tableLayoutPanelSensors.Controls.Add(this.groupBoxSensor2, 1, 0);
      this.tableLayoutPanelSensors.Controls.Add(this.groupBoxSensor3, 2, 0);
      this.tableLayoutPanelSensors.Controls.Add(this.groupBoxSensor4, 3, 0);
      this.tableLayoutPanelSensors.Name = "tableLayoutPanelSensors";
      // 
      // groupBoxSensor1
      // 
      resources.ApplyResources(this.groupBoxSensor1, "groupBoxSensor1");
      this.groupBoxSensor1.Controls.Add(this.textBoxSensor1Name);
      this.groupBoxSensor1.Controls.Add(this.labelSensor1Name);
      this.groupBoxSensor1.Controls.Add(this.comboBoxSensor1Action);
      this.groupBoxSensor1.Controls.Add(this.labelSensor1Action);
      this.groupBoxSensor1.Controls.Add(this.comboBoxSensor1Mode);
      this.groupBoxSensor1.Controls.Add(this.checkBoxSensor1On);
      this.groupBoxSensor1.Controls.Add(this.labelSensor1WaitingTimeUnits);
      this.groupBoxSensor1.Controls.Add(this.textBoxSensor1WaitingTime);
      this.groupBoxSensor1.Controls.Add(this.labelSensor1WaitingTime);
      this.groupBoxSensor1.Controls.Add(this.labelSensor1EluentVolumeUnits);
      this.groupBoxSensor1.Controls.Add(this.textBoxSensor1EluentVolume);
      this.groupBoxSensor1.Controls.Add(this.labelSensor1EluentVolume);
      this.groupBoxSensor1.Controls.Add(this.textBoxSensor1DilutionFactor);
      this.groupBoxSensor1.Controls.Add(this.labelSensor1DilutionFactor);
      this.groupBoxSensor1.Controls.Add(this.labelSensor1Mode);
      this.groupBoxSensor1.Name = "groupBoxSensor1";
      this.groupBoxSensor1.TabStop = false;
      // 
      // textBoxSensor1Name
      // 
      resources.ApplyResources(this.textBoxSensor1Name, "textBoxSensor1Name");
      this.textBoxSensor1Name.Name = "textBoxSensor1Name";
      this.textBoxSensor1Name.TextChanged += new System.EventHandler(this.MethodChanged);
      // 
      // labelSensor1Name
      // 
      resources.ApplyResources(this.labelSensor1Name, "labelSensor1Name");
      this.labelSensor1Name.Name = "labelSensor1Name";
      // 
      // comboBoxSensor1Action
      // 
      resources.ApplyResources(this.comboBoxSensor1Action, "comboBoxSensor1Action");
      this.comboBoxSensor1Action.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxSensor1Action.Name = "comboBoxSensor1Action";
      this.comboBoxSensor1Action.SelectedIndexChanged += new System.EventHandler(this.MethodChanged);
      // 
      // labelSensor1Action
      // 
      resources.ApplyResources(this.labelSensor1Action, "labelSensor1Action");
      this.labelSensor1Action.Name = "labelSensor1Action";
      // 
      // comboBoxSensor1Mode
      // 
      resources.ApplyResources(this.comboBoxSensor1Mode, "comboBoxSensor1Mode");
      this.comboBoxSensor1Mode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxSensor1Mode.Name = "comboBoxSensor1Mode";
      this.comboBoxSensor1Mode.SelectedIndexChanged += new System.EventHandler(this.MethodChanged);
      // 
      // checkBoxSensor1On
      // 
      resources.ApplyResources(this.checkBoxSensor1On, "checkBoxSensor1On");
      this.checkBoxSensor1On.Name = "checkBoxSensor1On";
      this.checkBoxSensor1On.UseVisualStyleBackColor = true;
      this.checkBoxSensor1On.CheckedChanged += new System.EventHandler(this.MethodChanged);
      // 
      // labelSensor1WaitingTimeUnits
      // 
      resources.ApplyResources(this.labelSensor1WaitingTimeUnits, "labelSensor1WaitingTimeUnits");
      this.labelSensor1WaitingTimeUnits.Name = "labelSensor1WaitingTimeUnits";
      // 
      // textBoxSensor1WaitingTime
      // 
      resources.ApplyResources(this.textBoxSensor1WaitingTime, "textBoxSensor1WaitingTime");
      this.textBoxSensor1WaitingTime.Name = "textBoxSensor1WaitingTime";
      this.textBoxSensor1WaitingTime.TextChanged += new System.EventHandler(this.MethodChanged);
      // 
      // labelSensor1WaitingTime
      // 
      resources.ApplyResources(this.labelSensor1WaitingTime, "labelSensor1WaitingTime");
      this.labelSensor1WaitingTime.Name = "labelSensor1WaitingTime";
      // 
      // labelSensor1EluentVolumeUnits
      // 
      resources.ApplyResources(this.labelSensor1EluentVolumeUnits, "labelSensor1EluentVolumeUnits");
      this.labelSensor1EluentVolumeUnits.Name = "labelSensor1EluentVolumeUnits";
      // 
      // textBoxSensor1EluentVolume
      // 
      resources.ApplyResources(this.textBoxSensor1EluentVolume, "textBoxSensor1EluentVolume");
      this.textBoxSensor1EluentVolume.Name = "textBoxSensor1EluentVolume";
      this.textBoxSensor1EluentVolume.TextChanged += new System.EventHandler(this.MethodChanged);
      // 
      // labelSensor1EluentVolume
      // 
      resources.ApplyResources(this.labelSensor1EluentVolume, "labelSensor1EluentVolume");
      this.labelSensor1EluentVolume.Name = "labelSensor1EluentVolume";
      // 
      // textBoxSensor1DilutionFactor
      // 
      resources.ApplyResources(this.textBoxSensor1DilutionFactor, "textBoxSensor1DilutionFactor");
      this.textBoxSensor1DilutionFactor.Name = "textBoxSensor1DilutionFactor";
      this.textBoxSensor1DilutionFactor.TextChanged += new System.EventHandler(this.MethodChanged);
      // 
      // labelSensor1DilutionFactor
      // 
      resources.ApplyResources(this.labelSensor1DilutionFactor, "labelSensor1DilutionFactor");
      this.labelSensor1DilutionFactor.Name = "labelSensor1DilutionFactor";
      // 
      // labelSensor1Mode
      // 
      resources.ApplyResources(this.labelSensor1Mode, "labelSensor1Mode");
      this.labelSensor1Mode.Name = "labelSensor1Mode";
      // 
      // groupBoxSensor2
      // 
      resources.ApplyResources(this.groupBoxSensor2, "groupBoxSensor2");
      this.groupBoxSensor2.Controls.Add(this.textBoxSensor2Name);
      this.groupBoxSensor2.Controls.Add(this.labelSensor2Name);
      this.groupBoxSensor2.Controls.Add(this.comboBoxSensor2Action);
      this.groupBoxSensor2.Controls.Add(this.labelSensor2Action);
      this.groupBoxSensor2.Controls.Add(this.comboBoxSensor2Mode);
      this.groupBoxSensor2.Controls.Add(this.checkBoxSensor2On);
      this.groupBoxSensor2.Controls.Add(this.labelSensor2WaitingTimeUnits);
      this.groupBoxSensor2.Controls.Add(this.textBoxSensor2WaitingTime);
      this.groupBoxSensor2.Controls.Add(this.labelSensor2WaitingTime);
      this.groupBoxSensor2.Controls.Add(this.labelSensor2EluentVolumeUnits);
      this.groupBoxSensor2.Controls.Add(this.textBoxSensor2EluentVolume);
      this.groupBoxSensor2.Controls.Add(this.labelSensor2EluentVolume);
      this.groupBoxSensor2.Controls.Add(this.textBoxSensor2DilutionFactor);
      this.groupBoxSensor2.Controls.Add(this.labelSensor2DilutionFactor);
      this.groupBoxSensor2.Controls.Add(this.labelSensor2Mode);
      this.groupBoxSensor2.Name = "groupBoxSensor2";
      this.groupBoxSensor2.TabStop = false;
      // 
      // textBoxSensor2Name
      // 
      resources.ApplyResources(this.textBoxSensor2Name, "textBoxSensor2Name");
      this.textBoxSensor2Name.Name = "textBoxSensor2Name";
      this.textBoxSensor2Name.TextChanged += new System.EventHandler(this.MethodChanged);
      // 
      // labelSensor2Name
      // 
      resources.ApplyResources(this.labelSensor2Name, "labelSensor2Name");
      this.labelSensor2Name.Name = "labelSensor2Name";
      // 
      // comboBoxSensor2Action
      // 
      resources.ApplyResources(this.comboBoxSensor2Action, "comboBoxSensor2Action");
      this.comboBoxSensor2Action.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxSensor2Action.Name = "comboBoxSensor2Action";
      this.comboBoxSensor2Action.SelectedIndexChanged += new System.EventHandler(this.MethodChanged);
      // 
      // labelSensor2Action
      // 
      resources.ApplyResources(this.labelSensor2Action, "labelSensor2Action");
      this.labelSensor2Action.Name = "labelSensor2Action";
      // 
      // comboBoxSensor2Mode
      // 
      resources.ApplyResources(this.comboBoxSensor2Mode, "comboBoxSensor2Mode");
      this.comboBoxSensor2Mode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxSensor2Mode.Name = "comboBoxSensor2Mode";
      this.comboBoxSensor2Mode.SelectedIndexChanged += new System.EventHandler(this.MethodChanged);
      // 
      // checkBoxSensor2On
      // 
      resources.ApplyResources(this.checkBoxSensor2On, "checkBoxSensor2On");
      this.checkBoxSensor2On.Name = "checkBoxSensor2On";
      this.checkBoxSensor2On.UseVisualStyleBackColor = true;
      this.checkBoxSensor2On.CheckedChanged += new System.EventHandler(this.MethodChanged);
      // 
      // labelSensor2WaitingTimeUnits
      // 
      resources.ApplyResources(this.labelSensor2WaitingTimeUnits, "labelSensor2WaitingTimeUnits");
      this.labelSensor2WaitingTimeUnits.Name = "labelSensor2WaitingTimeUnits";
      // 
      // textBoxSensor2WaitingTime
      // 
      resources.ApplyResources(this.textBoxSensor2WaitingTime, "textBoxSensor2WaitingTime");
      this.textBoxSensor2WaitingTime.Name = "textBoxSensor2WaitingTime";
      this.textBoxSensor2WaitingTime.TextChanged += new System.EventHandler(this.MethodChanged);
      // 
      // labelSensor2WaitingTime
      // 
      resources.ApplyResources(this.labelSensor2WaitingTime, "labelSensor2WaitingTime");
      this.labelSensor2WaitingTime.Name = "labelSensor2WaitingTime";
      // 
      // labelSensor2EluentVolumeUnits
      // 
      resources.ApplyResources(this.labelSensor2EluentVolumeUnits, "labelSensor2EluentVolumeUnits");
      this.labelSensor2EluentVolumeUnits.Name = "labelSensor2EluentVolumeUnits";
      // 
      // textBoxSensor2EluentVolume
      // 
      resources.ApplyResources(this.textBoxSensor2EluentVolume, "textBoxSensor2EluentVolume");
      this.textBoxSensor2EluentVolume.Name = "textBoxSensor2EluentVolume";
      this.textBoxSensor2EluentVolume.TextChanged += new System.EventHandler(this.MethodChanged);
      // 
      // labelSensor2EluentVolume
      // 
      resources.ApplyResources(this.labelSensor2EluentVolume, "labelSensor2EluentVolume");
      this.labelSensor2EluentVolume.Name = "labelSensor2EluentVolume";
      // 
      // textBoxSensor2DilutionFactor
      // 
      resources.ApplyResources(this.textBoxSensor2DilutionFactor, "textBoxSensor2DilutionFactor");
      this.textBoxSensor2DilutionFactor.Name = "textBoxSensor2DilutionFactor";
      this.textBoxSensor2DilutionFactor.TextChanged += new System.EventHandler(this.MethodChanged);
      // 
      // labelSensor2DilutionFactor
      // 
      resources.ApplyResources(this.labelSensor2DilutionFactor, "labelSensor2DilutionFactor");
      this.labelSensor2DilutionFactor.Name = "labelSensor2DilutionFactor";
      // 
      // labelSensor2Mode
      // 
      resources.ApplyResources(this.labelSensor2Mode, "labelSensor2Mode");
      this.labelSensor2Mode.Name = "labelSensor2Mode";
      // 
      // groupBoxSensor3
      // 
      resources.ApplyResources(this.groupBoxSensor3, "groupBoxSensor3");
      this.groupBoxSensor3.Controls.Add(this.textBoxSensor3Name);
      this.groupBoxSensor3.Controls.Add(this.labelSensor3Name);
      this.groupBoxSensor3.Controls.Add(this.comboBoxSensor3Action);
      this.groupBoxSensor3.Controls.Add(this.labelSensor3Action);
      this.groupBoxSensor3.Controls.Add(this.comboBoxSensor3Mode);
      this.groupBoxSensor3.Controls.Add(this.checkBoxSensor3On);
      this.groupBoxSensor3.Controls.Add(this.labelSensor3WaitingTimeUnits);
      this.groupBoxSensor3.Controls.Add(this.textBoxSensor3WaitingTime);
      this.groupBoxSensor3.Controls.Add(this.labelSensor3WaitingTime);
      this.groupBoxSensor3.Controls.Add(this.labelSensor3EluentVolumeUnits);
      this.groupBoxSensor3.Controls.Add(this.textBoxSensor3EluentVolume);
      this.groupBoxSensor3.Controls.Add(this.labelSensor3EluentVolume);
      this.groupBoxSensor3.Controls.Add(this.textBoxSensor3DilutionFactor);
      this.groupBoxSensor3.Controls.Add(this.labelSensor3DilutionFactor);
      this.groupBoxSensor3.Controls.Add(this.labelSensor3Mode);
      this.groupBoxSensor3.Name = "groupBoxSensor3";
      this.groupBoxSensor3.TabStop = false;
      // 
      // textBoxSensor3Name
      // 
      resources.ApplyResources(this.textBoxSensor3Name, "textBoxSensor3Name");
      this.textBoxSensor3Name.Name = "textBoxSensor3Name";
      this.textBoxSensor3Name.TextChanged += new System.EventHandler(this.MethodChanged);
      // 
      // labelSensor3Name
      // 
      resources.ApplyResources(this.labelSensor3Name, "labelSensor3Name");
      this.labelSensor3Name.Name = "labelSensor3Name";
      // 
      // comboBoxSensor3Action
      // 
      resources.ApplyResources(this.comboBoxSensor3Action, "comboBoxSensor3Action");
      this.comboBoxSensor3Action.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxSensor3Action.Name = "comboBoxSensor3Action";
      this.comboBoxSensor3Action.SelectedIndexChanged += new System.EventHandler(this.MethodChanged);
      // 
      // labelSensor3Action
      // 
      resources.ApplyResources(this.labelSensor3Action, "labelSensor3Action");
      this.labelSensor3Action.Name = "labelSensor3Action";
      // 
      // comboBoxSensor3Mode
      // 
      resources.ApplyResources(this.comboBoxSensor3Mode, "comboBoxSensor3Mode");
      this.comboBoxSensor3Mode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxSensor3Mode.Name = "comboBoxSensor3Mode";
      this.comboBoxSensor3Mode.SelectedIndexChanged += new System.EventHandler(this.MethodChanged);
      // 
      // checkBoxSensor3On
      // 
      resources.ApplyResources(this.checkBoxSensor3On, "checkBoxSensor3On");
      this.checkBoxSensor3On.Name = "checkBoxSensor3On";
      this.checkBoxSensor3On.UseVisualStyleBackColor = true;
      this.checkBoxSensor3On.CheckedChanged += new System.EventHandler(this.MethodChanged);
      // 
      // labelSensor3WaitingTimeUnits
      // 
      resources.ApplyResources(this.labelSensor3WaitingTimeUnits, "labelSensor3WaitingTimeUnits");
      this.labelSensor3WaitingTimeUnits.Name = "labelSensor3WaitingTimeUnits";
      // 
      // textBoxSensor3WaitingTime
      // 
      resources.ApplyResources(this.textBoxSensor3WaitingTime, "textBoxSensor3WaitingTime");
      this.textBoxSensor3WaitingTime.Name = "textBoxSensor3WaitingTime";
      this.textBoxSensor3WaitingTime.TextChanged += new System.EventHandler(this.MethodChanged);
      // 
      // labelSensor3WaitingTime
      // 
      resources.ApplyResources(this.labelSensor3WaitingTime, "labelSensor3WaitingTime");
      this.labelSensor3WaitingTime.Name = "labelSensor3WaitingTime";
      // 
      // labelSensor3EluentVolumeUnits
      // 
      resources.ApplyResources(this.labelSensor3EluentVolumeUnits, "labelSensor3EluentVolumeUnits");
      this.labelSensor3EluentVolumeUnits.Name = "labelSensor3EluentVolumeUnits";
      // 
      // textBoxSensor3EluentVolume
      // 
      resources.ApplyResources(this.textBoxSensor3EluentVolume, "textBoxSensor3EluentVolume");
      this.textBoxSensor3EluentVolume.Name = "textBoxSensor3EluentVolume";
      this.textBoxSensor3EluentVolume.TextChanged += new System.EventHandler(this.MethodChanged);
      // 
      // labelSensor3EluentVolume
      // 
      resources.ApplyResources(this.labelSensor3EluentVolume, "labelSensor3EluentVolume");
      this.labelSensor3EluentVolume.Name = "labelSensor3EluentVolume";
      // 
      // textBoxSensor3DilutionFactor
      // 
      resources.ApplyResources(this.textBoxSensor3DilutionFactor, "textBoxSensor3DilutionFactor");
      this.textBoxSensor3DilutionFactor.Name = "textBoxSensor3DilutionFactor";
      this.textBoxSensor3DilutionFactor.TextChanged += new System.EventHandler(this.MethodChanged);
      // 
      // labelSensor3DilutionFactor
      // 
      resources.ApplyResources(this.labelSensor3DilutionFactor, "labelSensor3DilutionFactor");
      this.labelSensor3DilutionFactor.Name = "labelSensor3DilutionFactor";
      // 
      // labelSensor3Mode
      // 
      resources.ApplyResources(this.labelSensor3Mode, "labelSensor3Mode");
      this.labelSensor3Mode.Name = "labelSensor3Mode";
      // 
      // groupBoxSensor4
      // 
      resources.ApplyResources(this.groupBoxSensor4, "groupBoxSensor4");
      this.groupBoxSensor4.Controls.Add(this.textBoxSensor4Name);
      this.groupBoxSensor4.Controls.Add(this.labelSensor4Name);
      this.groupBoxSensor4.Controls.Add(this.comboBoxSensor4Action);
      this.groupBoxSensor4.Controls.Add(this.labelSensor4Action);
      this.groupBoxSensor4.Controls.Add(this.comboBoxSensor4Mode);
      this.groupBoxSensor4.Controls.Add(this.checkBoxSensor4On);
      this.groupBoxSensor4.Controls.Add(this.labelSensor4WaitingTimeUnits);
      this.groupBoxSensor4.Controls.Add(this.textBoxSensor4WaitingTime);
      this.groupBoxSensor4.Controls.Add(this.labelSensor4WaitingTime);
      this.groupBoxSensor4.Controls.Add(this.labelSensor4EluentVolumeUnits);
      this.groupBoxSensor4.Controls.Add(this.textBoxSensor4EluentVolume);
      this.groupBoxSensor4.Controls.Add(this.labelSensor4EluentVolume);
      this.groupBoxSensor4.Controls.Add(this.textBoxSensor4DilutionFactor);
      this.groupBoxSensor4.Controls.Add(this.labelSensor4DilutionFactor);
      this.groupBoxSensor4.Controls.Add(this.labelSensor4Mode);
      this.groupBoxSensor4.Name = "groupBoxSensor4";
      this.groupBoxSensor4.TabStop = false;
      // 
      // textBoxSensor4Name
      // 
      resources.ApplyResources(this.textBoxSensor4Name, "textBoxSensor4Name");
      this.textBoxSensor4Name.Name = "textBoxSensor4Name";
      this.textBoxSensor4Name.TextChanged += new System.EventHandler(this.MethodChanged);
      // 
      // labelSensor4Name
      // 
      resources.ApplyResources(this.labelSensor4Name, "labelSensor4Name");
      this.labelSensor4Name.Name = "labelSensor4Name";
      // 
      // comboBoxSensor4Action
      // 
      resources.ApplyResources(this.comboBoxSensor4Action, "comboBoxSensor4Action");
      this.comboBoxSensor4Action.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxSensor4Action.Name = "comboBoxSensor4Action";
      this.comboBoxSensor4Action.SelectedIndexChanged += new System.EventHandler(this.MethodChanged);
      // 
      // labelSensor4Action
      // 
      resources.ApplyResources(this.labelSensor4Action, "labelSensor4Action");
      this.labelSensor4Action.Name = "labelSensor4Action";
      // 
      // comboBoxSensor4Mode
      // 
      resources.ApplyResources(this.comboBoxSensor4Mode, "comboBoxSensor4Mode");
      this.comboBoxSensor4Mode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxSensor4Mode.Name = "comboBoxSensor4Mode";
      this.comboBoxSensor4Mode.SelectedIndexChanged += new System.EventHandler(this.MethodChanged);
      // 
      // checkBoxSensor4On
      // 
      resources.ApplyResources(this.checkBoxSensor4On, "checkBoxSensor4On");
      this.checkBoxSensor4On.Name = "checkBoxSensor4On";
      this.checkBoxSensor4On.UseVisualStyleBackColor = true;
      this.checkBoxSensor4On.CheckedChanged += new System.EventHandler(this.MethodChanged);
      // 
      // labelSensor4WaitingTimeUnits
      // 
      resources.ApplyResources(this.labelSensor4WaitingTimeUnits, "labelSensor4WaitingTimeUnits");
      this.labelSensor4WaitingTimeUnits.Name = "labelSensor4WaitingTimeUnits";
      // 
      // textBoxSensor4WaitingTime
      // 
      resources.ApplyResources(this.textBoxSensor4WaitingTime, "textBoxSensor4WaitingTime");
      this.textBoxSensor4WaitingTime.Name = "textBoxSensor4WaitingTime";
      this.textBoxSensor4WaitingTime.TextChanged += new System.EventHandler(this.MethodChanged);
      // 
      // labelSensor4WaitingTime
      // 
      resources.ApplyResources(this.labelSensor4WaitingTime, "labelSensor4WaitingTime");
      this.labelSensor4WaitingTime.Name = "labelSensor4WaitingTime";
      // 
      // labelSensor4EluentVolumeUnits
      // 
      resources.ApplyResources(this.labelSensor4EluentVolumeUnits, "labelSensor4EluentVolumeUnits");
      this.labelSensor4EluentVolumeUnits.Name = "labelSensor4EluentVolumeUnits";
      // 
      // textBoxSensor4EluentVolume
      // 
      resources.ApplyResources(this.textBoxSensor4EluentVolume, "textBoxSensor4EluentVolume");
      this.textBoxSensor4EluentVolume.Name = "textBoxSensor4EluentVolume";
      this.textBoxSensor4EluentVolume.TextChanged += new System.EventHandler(this.MethodChanged);
      // 
      // labelSensor4EluentVolume
      // 
      resources.ApplyResources(this.labelSensor4EluentVolume, "labelSensor4EluentVolume");
      this.labelSensor4EluentVolume.Name = "labelSensor4EluentVolume";
      // 
      // textBoxSensor4DilutionFactor
      // 
      resources.ApplyResources(this.textBoxSensor4DilutionFactor, "textBoxSensor4DilutionFactor");
      this.textBoxSensor4DilutionFactor.Name = "textBoxSensor4DilutionFactor";
      this.textBoxSensor4DilutionFactor.TextChanged += new System.EventHandler(this.MethodChanged);
      // 
      // labelSensor4DilutionFactor
      // 
      resources.ApplyResources(this.labelSensor4DilutionFactor, "labelSensor4DilutionFactor");
      this.labelSensor4DilutionFactor.Name = "labelSensor4DilutionFactor";
      // 
      // labelSensor4Mode
      // 
      resources.ApplyResources(this.labelSensor4Mode, "labelSensor4Mode");
      this.labelSensor4Mode.Name = "labelSensor4Mode";
      // 
      // ultraExplorerBarContainerControl10
      // 
      this.ultraExplorerBarContainerControl10.Controls.Add(this.timeTableUI1);
      resources.ApplyResources(this.ultraExplorerBarContainerControl10, "ultraExplorerBarContainerControl10");
      this.ultraExplorerBarContainerControl10.Name = "ultraExplorerBarContainerControl10";
      // 
      // timeTableUI1
      // 
      resources.ApplyResources(this.timeTableUI1, "timeTableUI1");
      this.timeTableUI1.ConfigurationObject = null;
      this.timeTableUI1.Dirty = false;
      this.timeTableUI1.Name = "timeTableUI1";
      // 
      // deviceNamePanel
      // 
      this.deviceNamePanel.BackColor = System.Drawing.SystemColors.InactiveCaption;
      this.deviceNamePanel.DeviceImage = null;
      this.deviceNamePanel.DeviceName = "";
      resources.ApplyResources(this.deviceNamePanel, "deviceNamePanel");
      this.deviceNamePanel.Name = "deviceNamePanel";
      // 
      // ultraExplorerBarContainerControlTT
      // 
      this.ultraExplorerBarContainerControlTT.Controls.Add(this.ultraExplorerBarContainerControl1);
      this.ultraExplorerBarContainerControlTT.Controls.Add(this.ultraExplorerBarContainerControl10);
      resources.ApplyResources(this.ultraExplorerBarContainerControlTT, "ultraExplorerBarContainerControlTT");
      ultraExplorerBarGroup1.Container = this.ultraExplorerBarContainerControl1;
      ultraExplorerBarGroup1.Key = "Sensor";
      resources.ApplyResources(ultraExplorerBarGroup1, "ultraExplorerBarGroup1");
      ultraExplorerBarGroup1.ForceApplyResources = "";
      ultraExplorerBarGroup10.Container = this.ultraExplorerBarContainerControl10;
      ultraExplorerBarGroup10.Key = "TimeProgram";
      resources.ApplyResources(ultraExplorerBarGroup10, "ultraExplorerBarGroup10");
      ultraExplorerBarGroup10.Visible = false;
      ultraExplorerBarGroup10.ForceApplyResources = "";
      this.ultraExplorerBarContainerControlTT.Groups.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup[] {
            ultraExplorerBarGroup1,
            ultraExplorerBarGroup10});
      resources.ApplyResources(appearance1, "appearance1");
      this.ultraExplorerBarContainerControlTT.GroupSettings.AppearancesSmall.HeaderAppearance = appearance1;
      this.ultraExplorerBarContainerControlTT.GroupSettings.ShowExpansionIndicator = Infragistics.Win.DefaultableBoolean.True;
      this.ultraExplorerBarContainerControlTT.GroupSettings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.ControlContainer;
      this.ultraExplorerBarContainerControlTT.Name = "ultraExplorerBarContainerControlTT";
      this.ultraExplorerBarContainerControlTT.ShowDefaultContextMenu = false;
      this.ultraExplorerBarContainerControlTT.Style = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarStyle.ExplorerBar;
      // 
      // MethodUI
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.ultraExplorerBarContainerControlTT);
      this.Controls.Add(this.deviceNamePanel);
      this.Name = "MethodUI";
      this.ultraExplorerBarContainerControl1.ResumeLayout(false);
      this.tableLayoutPanelSensors.ResumeLayout(false);
      this.groupBoxSensor1.ResumeLayout(false);
      this.groupBoxSensor1.PerformLayout();
      this.groupBoxSensor2.ResumeLayout(false);
      this.groupBoxSensor2.PerformLayout();
      this.groupBoxSensor3.ResumeLayout(false);
      this.groupBoxSensor3.PerformLayout();
      this.groupBoxSensor4.ResumeLayout(false);
      this.groupBoxSensor4.PerformLayout();
      this.ultraExplorerBarContainerControl10.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.ultraExplorerBarContainerControlTT)).EndInit();
      this.ultraExplorerBarContainerControlTT.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    #endregion

    private Velvivel.IC.RCNet.UserControls.DeviceNamePanel deviceNamePanel;
    private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl10;
    private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl1;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanelSensors;
    private System.Windows.Forms.GroupBox groupBoxSensor2;
    private System.Windows.Forms.Label labelSensor2WaitingTimeUnits;
    private Velvivel.IC.RCNet.Generic.NumericWindowsTextBox textBoxSensor2WaitingTime;
    private System.Windows.Forms.Label labelSensor2WaitingTime;
    private System.Windows.Forms.Label labelSensor2EluentVolumeUnits;
    private Velvivel.IC.RCNet.Generic.NumericWindowsTextBox textBoxSensor2EluentVolume;
    private System.Windows.Forms.Label labelSensor2EluentVolume;
    private Velvivel.IC.RCNet.Generic.NumericWindowsTextBox textBoxSensor2DilutionFactor;
    private System.Windows.Forms.Label labelSensor2DilutionFactor;
    private System.Windows.Forms.Label labelSensor2Mode;
    private System.Windows.Forms.GroupBox groupBoxSensor1;
    private System.Windows.Forms.Label labelSensor1WaitingTimeUnits;
    private Velvivel.IC.RCNet.Generic.NumericWindowsTextBox textBoxSensor1WaitingTime;
    private System.Windows.Forms.Label labelSensor1WaitingTime;
    private System.Windows.Forms.Label labelSensor1EluentVolumeUnits;
    private Velvivel.IC.RCNet.Generic.NumericWindowsTextBox textBoxSensor1EluentVolume;
    private System.Windows.Forms.Label labelSensor1EluentVolume;
    private Velvivel.IC.RCNet.Generic.NumericWindowsTextBox textBoxSensor1DilutionFactor;
    private System.Windows.Forms.Label labelSensor1DilutionFactor;
    private System.Windows.Forms.Label labelSensor1Mode;
    private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar ultraExplorerBarContainerControlTT;
    private System.Windows.Forms.CheckBox checkBoxSensor2On;
    private System.Windows.Forms.CheckBox checkBoxSensor1On;
    private System.Windows.Forms.GroupBox groupBoxSensor4;
    private System.Windows.Forms.CheckBox checkBoxSensor4On;
    private System.Windows.Forms.Label labelSensor4WaitingTimeUnits;
    private System.Windows.Forms.Label labelSensor4WaitingTime;
    private System.Windows.Forms.Label labelSensor4EluentVolumeUnits;
    private System.Windows.Forms.Label labelSensor4EluentVolume;
    private System.Windows.Forms.Label labelSensor4DilutionFactor;
    private System.Windows.Forms.Label labelSensor4Mode;
    private System.Windows.Forms.GroupBox groupBoxSensor3;
    private System.Windows.Forms.CheckBox checkBoxSensor3On;
    private System.Windows.Forms.Label labelSensor3WaitingTimeUnits;
    private System.Windows.Forms.Label labelSensor3WaitingTime;
    private System.Windows.Forms.Label labelSensor3EluentVolumeUnits;
    private System.Windows.Forms.Label labelSensor3EluentVolume;
    private System.Windows.Forms.Label labelSensor3DilutionFactor;
    private System.Windows.Forms.Label labelSensor3Mode;
    private Velvivel.IC.RCNet.TTEditor.TimeTableUI timeTableUI1;
    private Velvivel.IC.RCNet.Generic.NumericWindowsTextBox textBoxSensor4WaitingTime;
    private Velvivel.IC.RCNet.Generic.NumericWindowsTextBox textBoxSensor4EluentVolume;
    private Velvivel.IC.RCNet.Generic.NumericWindowsTextBox textBoxSensor4DilutionFactor;
    private Velvivel.IC.RCNet.Generic.NumericWindowsTextBox textBoxSensor3WaitingTime;
    private Velvivel.IC.RCNet.Generic.NumericWindowsTextBox textBoxSensor3EluentVolume;
    private Velvivel.IC.RCNet.Generic.NumericWindowsTextBox textBoxSensor3DilutionFactor;
    private System.Windows.Forms.ComboBox comboBoxSensor4Action;
    private System.Windows.Forms.Label labelSensor4Action;
    private System.Windows.Forms.ComboBox comboBoxSensor4Mode;
    private System.Windows.Forms.ComboBox comboBoxSensor3Action;
    private System.Windows.Forms.Label labelSensor3Action;
    private System.Windows.Forms.ComboBox comboBoxSensor3Mode;
    private System.Windows.Forms.ComboBox comboBoxSensor1Action;
    private System.Windows.Forms.Label labelSensor1Action;
    private System.Windows.Forms.ComboBox comboBoxSensor1Mode;
    private System.Windows.Forms.ComboBox comboBoxSensor2Action;
    private System.Windows.Forms.Label labelSensor2Action;
    private System.Windows.Forms.ComboBox comboBoxSensor2Mode;
    private System.Windows.Forms.TextBox textBoxSensor1Name;
    private System.Windows.Forms.Label labelSensor1Name;
    private System.Windows.Forms.TextBox textBoxSensor2Name;
    private System.Windows.Forms.Label labelSensor2Name;
    private System.Windows.Forms.TextBox textBoxSensor3Name;
    private System.Windows.Forms.Label labelSensor3Name;
    private System.Windows.Forms.TextBox textBoxSensor4Name;
    private System.Windows.Forms.Label labelSensor4Name;
  }
}
