namespace Velvivel.IC.RCNet.Virgo.Method
{
    using Infragistics.Win;
    using Infragistics.Win.UltraWinExplorerBar;
    using Velvivel.IC.RCNet.Generic;
    using Velvivel.IC.RCNet.Helper;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;

    partial class MethodUI
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MethodUI));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup11 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup2 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup3 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup4 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup5 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup6 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup7 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup8 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup9 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup10 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            this.ultraExplorerBarContainerControl1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.tableLayoutPanelPumps = new System.Windows.Forms.TableLayoutPanel();
            this.groupBoxPump4 = new System.Windows.Forms.GroupBox();
            this.labelPump4DoseInGradient = new System.Windows.Forms.Label();
            this.buttonPump4DoseInGradient = new System.Windows.Forms.Button();
            this.checkBoxPump4On = new System.Windows.Forms.CheckBox();
            this.labelPump4PMaxUnits = new System.Windows.Forms.Label();
            this.textBoxPump4PMax = new Velvivel.IC.RCNet.Generic.NumericWindowsTextBox();
            this.labelPump4PMax = new System.Windows.Forms.Label();
            this.labelPump4PMinUnits = new System.Windows.Forms.Label();
            this.textBoxPump4PMin = new Velvivel.IC.RCNet.Generic.NumericWindowsTextBox();
            this.labelPump4PMin = new System.Windows.Forms.Label();
            this.labelPump4StartTimeUnits = new System.Windows.Forms.Label();
            this.textBoxPump4StartTime = new Velvivel.IC.RCNet.Generic.NumericWindowsTextBox();
            this.labelPump4StartTime = new System.Windows.Forms.Label();
            this.labelPump4FlowUnits = new System.Windows.Forms.Label();
            this.textBoxPump4Flow = new Velvivel.IC.RCNet.Generic.NumericWindowsTextBox();
            this.labelPump4Flow = new System.Windows.Forms.Label();
            this.groupBoxPump3 = new System.Windows.Forms.GroupBox();
            this.labelPump3DoseInGradient = new System.Windows.Forms.Label();
            this.buttonPump3DoseInGradient = new System.Windows.Forms.Button();
            this.checkBoxPump3On = new System.Windows.Forms.CheckBox();
            this.labelPump3PMaxUnits = new System.Windows.Forms.Label();
            this.textBoxPump3PMax = new Velvivel.IC.RCNet.Generic.NumericWindowsTextBox();
            this.labelPump3PMax = new System.Windows.Forms.Label();
            this.labelPump3PMinUnits = new System.Windows.Forms.Label();
            this.textBoxPump3PMin = new Velvivel.IC.RCNet.Generic.NumericWindowsTextBox();
            this.labelPump3PMin = new System.Windows.Forms.Label();
            this.labelPump3StartTimeUnits = new System.Windows.Forms.Label();
            this.textBoxPump3StartTime = new Velvivel.IC.RCNet.Generic.NumericWindowsTextBox();
            this.labelPump3StartTime = new System.Windows.Forms.Label();
            this.labelPump3FlowUnits = new System.Windows.Forms.Label();
            this.textBoxPump3Flow = new Velvivel.IC.RCNet.Generic.NumericWindowsTextBox();
            this.labelPump3Flow = new System.Windows.Forms.Label();
            this.groupBoxPump1 = new System.Windows.Forms.GroupBox();
            this.labelPump1DoseInGradient = new System.Windows.Forms.Label();
            this.buttonPump1DoseInGradient = new System.Windows.Forms.Button();
            this.checkBoxPump1On = new System.Windows.Forms.CheckBox();
            this.labelPump1PMaxUnits = new System.Windows.Forms.Label();
            this.textBoxPump1PMax = new Velvivel.IC.RCNet.Generic.NumericWindowsTextBox();
            this.labelPump1PMax = new System.Windows.Forms.Label();
            this.labelPump1PMinUnits = new System.Windows.Forms.Label();
            this.textBoxPump1PMin = new Velvivel.IC.RCNet.Generic.NumericWindowsTextBox();
            this.labelPump1PMin = new System.Windows.Forms.Label();
            this.labelPump1StartTimeUnits = new System.Windows.Forms.Label();
            this.textBoxPump1StartTime = new Velvivel.IC.RCNet.Generic.NumericWindowsTextBox();
            this.labelPump1StartTime = new System.Windows.Forms.Label();
            this.labelPump1FlowUnits = new System.Windows.Forms.Label();
            this.textBoxPump1Flow = new Velvivel.IC.RCNet.Generic.NumericWindowsTextBox();
            this.labelPump1Flow = new System.Windows.Forms.Label();
            this.groupBoxPump2 = new System.Windows.Forms.GroupBox();
            this.labelPump2DoseInGradient = new System.Windows.Forms.Label();
            this.buttonPump2DoseInGradient = new System.Windows.Forms.Button();
            this.checkBoxPump2On = new System.Windows.Forms.CheckBox();
            this.labelPump2PMaxUnits = new System.Windows.Forms.Label();
            this.textBoxPump2PMax = new Velvivel.IC.RCNet.Generic.NumericWindowsTextBox();
            this.labelPump2PMax = new System.Windows.Forms.Label();
            this.labelPump2PMinUnits = new System.Windows.Forms.Label();
            this.textBoxPump2PMin = new Velvivel.IC.RCNet.Generic.NumericWindowsTextBox();
            this.labelPump2PMin = new System.Windows.Forms.Label();
            this.labelPump2StartTimeUnits = new System.Windows.Forms.Label();
            this.textBoxPump2StartTime = new Velvivel.IC.RCNet.Generic.NumericWindowsTextBox();
            this.labelPump2StartTime = new System.Windows.Forms.Label();
            this.labelPump2FlowUnits = new System.Windows.Forms.Label();
            this.textBoxPump2Flow = new Velvivel.IC.RCNet.Generic.NumericWindowsTextBox();
            this.labelPump2Flow = new System.Windows.Forms.Label();
            this.ultraExplorerBarContainerControl11 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.tableLayoutPanelGradientPumps = new System.Windows.Forms.TableLayoutPanel();
            this.groupBoxGradientPump = new System.Windows.Forms.GroupBox();
            this.labelEluentDUnit = new System.Windows.Forms.Label();
            this.textBoxEluentDPercentage = new System.Windows.Forms.TextBox();
            this.labelEluentD = new System.Windows.Forms.Label();
            this.labelEluentCUnit = new System.Windows.Forms.Label();
            this.textBoxEluentCPercentage = new System.Windows.Forms.TextBox();
            this.labelEluentC = new System.Windows.Forms.Label();
            this.labelEluentBUnit = new System.Windows.Forms.Label();
            this.textBoxEluentBPercentage = new System.Windows.Forms.TextBox();
            this.labelEluentB = new System.Windows.Forms.Label();
            this.labelEluentAUnit = new System.Windows.Forms.Label();
            this.textBoxEluentAPercentage = new System.Windows.Forms.TextBox();
            this.labelEluentA = new System.Windows.Forms.Label();
            this.labelGradientPumpEluent = new System.Windows.Forms.Label();
            this.buttonGradientPumpEluent = new System.Windows.Forms.Button();
            this.checkBoxGradientPumpOn = new System.Windows.Forms.CheckBox();
            this.labelGradientPumpPMaxUnits = new System.Windows.Forms.Label();
            this.textBoxGradientPumpPMax = new Velvivel.IC.RCNet.Generic.NumericWindowsTextBox();
            this.labelGradientPumpPMax = new System.Windows.Forms.Label();
            this.labelGradientPumpPMinUnits = new System.Windows.Forms.Label();
            this.textBoxGradientPumpPMin = new Velvivel.IC.RCNet.Generic.NumericWindowsTextBox();
            this.labelGradientPumpPMin = new System.Windows.Forms.Label();
            this.labelGradientPumpStartTimeUnits = new System.Windows.Forms.Label();
            this.textBoxGradientPumpStartTime = new Velvivel.IC.RCNet.Generic.NumericWindowsTextBox();
            this.labelGradientPumpStartTime = new System.Windows.Forms.Label();
            this.labelGradientPumpFlowUnits = new System.Windows.Forms.Label();
            this.textBoxGradientPumpFlow = new Velvivel.IC.RCNet.Generic.NumericWindowsTextBox();
            this.labelGradientPumpFlow = new System.Windows.Forms.Label();
            this.ultraExplorerBarContainerControl2 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.tableLayoutPanelInjectors = new System.Windows.Forms.TableLayoutPanel();
            this.groupBoxInjector4 = new System.Windows.Forms.GroupBox();
            this.comboBoxInjector4Position = new System.Windows.Forms.ComboBox();
            this.labelInjector4Position = new System.Windows.Forms.Label();
            this.groupBoxInjector3 = new System.Windows.Forms.GroupBox();
            this.comboBoxInjector3Position = new System.Windows.Forms.ComboBox();
            this.labelInjector3Position = new System.Windows.Forms.Label();
            this.groupBoxInjector1 = new System.Windows.Forms.GroupBox();
            this.comboBoxInjector1Position = new System.Windows.Forms.ComboBox();
            this.labelInjector1Position = new System.Windows.Forms.Label();
            this.groupBoxInjector2 = new System.Windows.Forms.GroupBox();
            this.comboBoxInjector2Position = new System.Windows.Forms.ComboBox();
            this.labelInjector2Position = new System.Windows.Forms.Label();
            this.ultraExplorerBarContainerControl4 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.tableLayoutPanelMSM = new System.Windows.Forms.TableLayoutPanel();
            this.ultraGroupBoxMSM1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.groupBoxDosinoRegenerationMSM1 = new System.Windows.Forms.GroupBox();
            this.checkBoxSolution2ActiveMSM1 = new System.Windows.Forms.CheckBox();
            this.labelDosingDeviceMSM1 = new System.Windows.Forms.Label();
            this.comboBoxDosingDeviceMSM1 = new System.Windows.Forms.ComboBox();
            this.groupBoxSolution2MSM1 = new System.Windows.Forms.GroupBox();
            this.comboBoxFillPortSolution2MSM1 = new System.Windows.Forms.ComboBox();
            this.labelFillPortSolution2MSM1 = new System.Windows.Forms.Label();
            this.comboBoxDosingPortSolution2MSM1 = new System.Windows.Forms.ComboBox();
            this.textBoxDosingRateSolution2MSM1 = new System.Windows.Forms.TextBox();
            this.labelDosingRateSolution2UnitMSM1 = new System.Windows.Forms.Label();
            this.labelDosingRateSolution2MSM1 = new System.Windows.Forms.Label();
            this.textBoxDosingTimeSolution2MSM1 = new System.Windows.Forms.TextBox();
            this.labelDosingTimeSolution2UnitMSM1 = new System.Windows.Forms.Label();
            this.labelDosingTimeSolution2MSM1 = new System.Windows.Forms.Label();
            this.textBoxDosingVolumeSolution2MSM1 = new System.Windows.Forms.TextBox();
            this.labelDosingVolumeSolution2UnitMSM1 = new System.Windows.Forms.Label();
            this.labelDosingVolumeSolution2MSM1 = new System.Windows.Forms.Label();
            this.labelDosingPortSolution2MSM1 = new System.Windows.Forms.Label();
            this.groupBoxSolution1MSM1 = new System.Windows.Forms.GroupBox();
            this.comboBoxFillPortSolution1MSM1 = new System.Windows.Forms.ComboBox();
            this.labelFillPortSolution1MSM1 = new System.Windows.Forms.Label();
            this.comboBoxDosingPortSolution1MSM1 = new System.Windows.Forms.ComboBox();
            this.textBoxDosingRateSolution1MSM1 = new System.Windows.Forms.TextBox();
            this.labelDosingRateSolution1UnitMSM1 = new System.Windows.Forms.Label();
            this.labelDosingRateSolution1MSM1 = new System.Windows.Forms.Label();
            this.textBoxDosingTimeSolution1MSM1 = new System.Windows.Forms.TextBox();
            this.labelDosingTimeSolution1UnitMSM1 = new System.Windows.Forms.Label();
            this.labelDosingTimeSolution1MSM1 = new System.Windows.Forms.Label();
            this.textBoxDosingVolumeSolution1MSM1 = new System.Windows.Forms.TextBox();
            this.labelDosingVolumeSolution1UnitMSM1 = new System.Windows.Forms.Label();
            this.labelDosingVolumeSolution1MSM1 = new System.Windows.Forms.Label();
            this.labelDosingPortSolution1MSM1 = new System.Windows.Forms.Label();
            this.ultraLabelMSM1IntervalUnits = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTextEditorMSM1Interval = new Velvivel.IC.RCNet.Generic.NumericWindowsTextBox();
            this.ultraCheckEditorMSM1AutoStep = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.labelICMsmAutoStepInterval = new System.Windows.Forms.Label();
            this.ultraGroupBoxMSM2 = new Infragistics.Win.Misc.UltraGroupBox();
            this.groupBoxDosinoRegenerationMSM2 = new System.Windows.Forms.GroupBox();
            this.checkBoxSolution2ActiveMSM2 = new System.Windows.Forms.CheckBox();
            this.labelDosingDeviceMSM2 = new System.Windows.Forms.Label();
            this.comboBoxDosingDeviceMSM2 = new System.Windows.Forms.ComboBox();
            this.groupBoxSolution2MSM2 = new System.Windows.Forms.GroupBox();
            this.comboBoxFillPortSolution2MSM2 = new System.Windows.Forms.ComboBox();
            this.labelFillPortSolution2MSM2 = new System.Windows.Forms.Label();
            this.comboBoxDosingPortSolution2MSM2 = new System.Windows.Forms.ComboBox();
            this.textBoxDosingRateSolution2MSM2 = new System.Windows.Forms.TextBox();
            this.labelDosingRateSolution2UnitMSM2 = new System.Windows.Forms.Label();
            this.labelDosingRateSolution2MSM2 = new System.Windows.Forms.Label();
            this.textBoxDosingTimeSolution2MSM2 = new System.Windows.Forms.TextBox();
            this.labelDosingTimeSolution2UnitMSM2 = new System.Windows.Forms.Label();
            this.labelDosingTimeSolution2MSM2 = new System.Windows.Forms.Label();
            this.textBoxDosingVolumeSolution2MSM2 = new System.Windows.Forms.TextBox();
            this.labelDosingVolumeSolution2UnitMSM2 = new System.Windows.Forms.Label();
            this.labelDosingVolumeSolution2MSM2 = new System.Windows.Forms.Label();
            this.labelDosingPortSolution2MSM2 = new System.Windows.Forms.Label();
            this.groupBoxSolution1MSM2 = new System.Windows.Forms.GroupBox();
            this.comboBoxFillPortSolution1MSM2 = new System.Windows.Forms.ComboBox();
            this.labelFillPortSolution1MSM2 = new System.Windows.Forms.Label();
            this.comboBoxDosingPortSolution1MSM2 = new System.Windows.Forms.ComboBox();
            this.textBoxDosingRateSolution1MSM2 = new System.Windows.Forms.TextBox();
            this.labelDosingRateSolution1UnitMSM2 = new System.Windows.Forms.Label();
            this.labelDosingRateSolution1MSM2 = new System.Windows.Forms.Label();
            this.textBoxDosingTimeSolution1MSM2 = new System.Windows.Forms.TextBox();
            this.labelDosingTimeSolution1UnitMSM2 = new System.Windows.Forms.Label();
            this.labelDosingTimeSolution1MSM2 = new System.Windows.Forms.Label();
            this.textBoxDosingVolumeSolution1MSM2 = new System.Windows.Forms.TextBox();
            this.labelDosingVolumeSolution1UnitMSM2 = new System.Windows.Forms.Label();
            this.labelDosingVolumeSolution1MSM2 = new System.Windows.Forms.Label();
            this.labelDosingPortSolution1MSM2 = new System.Windows.Forms.Label();
            this.ultraLabelMSM2IntervalUnits = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTextEditorMSM2Interval = new Velvivel.IC.RCNet.Generic.NumericWindowsTextBox();
            this.ultraCheckEditorMSM2AutoStep = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.label1 = new System.Windows.Forms.Label();
            this.ultraExplorerBarContainerControl5 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.tableLayoutPanelMCS = new System.Windows.Forms.TableLayoutPanel();
            this.groupBoxMCS4 = new System.Windows.Forms.GroupBox();
            this.checkBoxMCS4On = new System.Windows.Forms.CheckBox();
            this.groupBoxMCS3 = new System.Windows.Forms.GroupBox();
            this.checkBoxMCS3On = new System.Windows.Forms.CheckBox();
            this.groupBoxMCS1 = new System.Windows.Forms.GroupBox();
            this.checkBoxMCS1On = new System.Windows.Forms.CheckBox();
            this.groupBoxMCS2 = new System.Windows.Forms.GroupBox();
            this.checkBoxMCS2On = new System.Windows.Forms.CheckBox();
            this.ultraExplorerBarContainerControl6 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.tableLayoutPanelDegasser = new System.Windows.Forms.TableLayoutPanel();
            this.groupBoxDegasser4 = new System.Windows.Forms.GroupBox();
            this.checkBoxDegasser4On = new System.Windows.Forms.CheckBox();
            this.groupBoxDegasser3 = new System.Windows.Forms.GroupBox();
            this.checkBoxDegasser3On = new System.Windows.Forms.CheckBox();
            this.groupBoxDegasser1 = new System.Windows.Forms.GroupBox();
            this.checkBoxDegasser1On = new System.Windows.Forms.CheckBox();
            this.groupBoxDegasser2 = new System.Windows.Forms.GroupBox();
            this.checkBoxDegasser2On = new System.Windows.Forms.CheckBox();
            this.ultraExplorerBarContainerControl7 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.tableLayoutPanelPerPump = new System.Windows.Forms.TableLayoutPanel();
            this.groupBoxPerPump4 = new System.Windows.Forms.GroupBox();
            this.textBoxPerPump4Rate = new Velvivel.IC.RCNet.Generic.NumericWindowsTextBox();
            this.labelPerPump4Rate = new System.Windows.Forms.Label();
            this.checkBoxPerPump4On = new System.Windows.Forms.CheckBox();
            this.groupBoxPerPump3 = new System.Windows.Forms.GroupBox();
            this.textBoxPerPump3Rate = new Velvivel.IC.RCNet.Generic.NumericWindowsTextBox();
            this.labelPerPump3Rate = new System.Windows.Forms.Label();
            this.checkBoxPerPump3On = new System.Windows.Forms.CheckBox();
            this.groupBoxPerPump1 = new System.Windows.Forms.GroupBox();
            this.textBoxPerPump1Rate = new Velvivel.IC.RCNet.Generic.NumericWindowsTextBox();
            this.labelPerPump1Rate = new System.Windows.Forms.Label();
            this.checkBoxPerPump1On = new System.Windows.Forms.CheckBox();
            this.groupBoxPerPump2 = new System.Windows.Forms.GroupBox();
            this.textBoxPerPump2Rate = new Velvivel.IC.RCNet.Generic.NumericWindowsTextBox();
            this.labelPerPump2Rate = new System.Windows.Forms.Label();
            this.checkBoxPerPump2On = new System.Windows.Forms.CheckBox();
            this.ultraExplorerBarContainerControl3 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.tableLayoutPanelColumnHeater = new System.Windows.Forms.TableLayoutPanel();
            this.groupBoxColumnHeater = new System.Windows.Forms.GroupBox();
            this.checkBoxColumnHeaterWaitForStableTemp = new System.Windows.Forms.CheckBox();
            this.labelColumnHeaterTemperatureUnit = new System.Windows.Forms.Label();
            this.textBoxColumnHeaterTemp = new Velvivel.IC.RCNet.Generic.NumericWindowsTextBox();
            this.labelColumnHeaterTemp = new System.Windows.Forms.Label();
            this.checkBoxColumnHeaterOn = new System.Windows.Forms.CheckBox();
            this.ultraExplorerBarContainerControl8 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.tableLayoutPanelCondDetector = new System.Windows.Forms.TableLayoutPanel();
            this.groupBoxCondDetector1 = new System.Windows.Forms.GroupBox();
            this.comboBoxCondDetector1Polarity = new System.Windows.Forms.ComboBox();
            this.labelCondDetector1Polarity = new System.Windows.Forms.Label();
            this.labelCondDetector1TempCoeeficient = new System.Windows.Forms.Label();
            this.labelCondDetector1TempCoeeficientUnit = new System.Windows.Forms.Label();
            this.textBoxCondDetector1TempCoeeficient = new Velvivel.IC.RCNet.Generic.NumericWindowsTextBox();
            this.groupBoxCondDetector2 = new System.Windows.Forms.GroupBox();
            this.comboBoxCondDetector2Polarity = new System.Windows.Forms.ComboBox();
            this.labelCondDetector2Polarity = new System.Windows.Forms.Label();
            this.labelCondDetector2TempCoeeficient = new System.Windows.Forms.Label();
            this.labelCondDetector2TempCoeeficientUnit = new System.Windows.Forms.Label();
            this.textBoxCondDetector2TempCoeeficient = new Velvivel.IC.RCNet.Generic.NumericWindowsTextBox();
            this.ultraExplorerBarContainerControl9 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.groupBoxAmperometricDetector = new System.Windows.Forms.GroupBox();
            this.comboBoxCellState = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.checkBoxMonitorTemperatureStability = new System.Windows.Forms.CheckBox();
            this.buttonSettings = new System.Windows.Forms.Button();
            this.labelCellTemperatureUnits = new System.Windows.Forms.Label();
            this.textBoxCellTemperature = new System.Windows.Forms.TextBox();
            this.comboBoxMeasuringMode = new System.Windows.Forms.ComboBox();
            this.labelCellTemperature = new System.Windows.Forms.Label();
            this.labelMeasuringMode = new System.Windows.Forms.Label();
            this.ultraExplorerBarContainerControl10 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.timeTableUI1 = new Velvivel.IC.RCNet.TTEditor.TimeTableUI();
            this.deviceNamePanel = new Velvivel.IC.RCNet.UserControls.DeviceNamePanel();
            this.labelRecordingTimeUnits = new System.Windows.Forms.Label();
            this.textBoxRecordingTime = new Velvivel.IC.RCNet.Generic.NumericWindowsTextBox();
            this.labelRecordingTime = new System.Windows.Forms.Label();
            this.ultraGroupBoxBasicSettings = new Infragistics.Win.Misc.UltraGroupBox();
            this.textBoxPostTime = new Velvivel.IC.RCNet.Generic.NumericWindowsTextBox();
            this.labelPostTime = new System.Windows.Forms.Label();
            this.labelPostTimeUnits = new System.Windows.Forms.Label();
            this.ultraExplorerBarContainerControlTT = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar();
            this.ultraExplorerBarContainerControl1.SuspendLayout();
            this.tableLayoutPanelPumps.SuspendLayout();
            this.groupBoxPump4.SuspendLayout();
            this.groupBoxPump3.SuspendLayout();
            this.groupBoxPump1.SuspendLayout();
            this.groupBoxPump2.SuspendLayout();
            this.ultraExplorerBarContainerControl11.SuspendLayout();
            this.tableLayoutPanelGradientPumps.SuspendLayout();
            this.groupBoxGradientPump.SuspendLayout();
            this.ultraExplorerBarContainerControl2.SuspendLayout();
            this.tableLayoutPanelInjectors.SuspendLayout();
            this.groupBoxInjector4.SuspendLayout();
            this.groupBoxInjector3.SuspendLayout();
            this.groupBoxInjector1.SuspendLayout();
            this.groupBoxInjector2.SuspendLayout();
            this.ultraExplorerBarContainerControl4.SuspendLayout();
            this.tableLayoutPanelMSM.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxMSM1)).BeginInit();
            this.ultraGroupBoxMSM1.SuspendLayout();
            this.groupBoxDosinoRegenerationMSM1.SuspendLayout();
            this.groupBoxSolution2MSM1.SuspendLayout();
            this.groupBoxSolution1MSM1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraCheckEditorMSM1AutoStep)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxMSM2)).BeginInit();
            this.ultraGroupBoxMSM2.SuspendLayout();
            this.groupBoxDosinoRegenerationMSM2.SuspendLayout();
            this.groupBoxSolution2MSM2.SuspendLayout();
            this.groupBoxSolution1MSM2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraCheckEditorMSM2AutoStep)).BeginInit();
            this.ultraExplorerBarContainerControl5.SuspendLayout();
            this.tableLayoutPanelMCS.SuspendLayout();
            this.groupBoxMCS4.SuspendLayout();
            this.groupBoxMCS3.SuspendLayout();
            this.groupBoxMCS1.SuspendLayout();
            this.groupBoxMCS2.SuspendLayout();
            this.ultraExplorerBarContainerControl6.SuspendLayout();
            this.tableLayoutPanelDegasser.SuspendLayout();
            this.groupBoxDegasser4.SuspendLayout();
            this.groupBoxDegasser3.SuspendLayout();
            this.groupBoxDegasser1.SuspendLayout();
            this.groupBoxDegasser2.SuspendLayout();
            this.ultraExplorerBarContainerControl7.SuspendLayout();
            this.tableLayoutPanelPerPump.SuspendLayout();
            this.groupBoxPerPump4.SuspendLayout();
            this.groupBoxPerPump3.SuspendLayout();
            this.groupBoxPerPump1.SuspendLayout();
            this.groupBoxPerPump2.SuspendLayout();
            this.ultraExplorerBarContainerControl3.SuspendLayout();
            this.tableLayoutPanelColumnHeater.SuspendLayout();
            this.groupBoxColumnHeater.SuspendLayout();
            this.ultraExplorerBarContainerControl8.SuspendLayout();
            this.tableLayoutPanelCondDetector.SuspendLayout();
            this.groupBoxCondDetector1.SuspendLayout();
            this.groupBoxCondDetector2.SuspendLayout();
            this.ultraExplorerBarContainerControl9.SuspendLayout();
            this.groupBoxAmperometricDetector.SuspendLayout();
            this.ultraExplorerBarContainerControl10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxBasicSettings)).BeginInit();
            this.ultraGroupBoxBasicSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraExplorerBarContainerControlTT)).BeginInit();
            this.ultraExplorerBarContainerControlTT.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraExplorerBarContainerControl1
            // 
            this.ultraExplorerBarContainerControl1.Controls.Add(this.tableLayoutPanelPumps);
            resources.ApplyResources(this.ultraExplorerBarContainerControl1, "ultraExplorerBarContainerControl1");
            this.ultraExplorerBarContainerControl1.Name = "ultraExplorerBarContainerControl1";
            // 
            // tableLayoutPanelPumps
            // 
            resources.ApplyResources(this.tableLayoutPanelPumps, "tableLayoutPanelPumps");
            this.tableLayoutPanelPumps.Controls.Add(this.groupBoxPump4, 3, 0);
            this.tableLayoutPanelPumps.Controls.Add(this.groupBoxPump3, 2, 0);
            this.tableLayoutPanelPumps.Controls.Add(this.groupBoxPump1, 0, 0);
            this.tableLayoutPanelPumps.Controls.Add(this.groupBoxPump2, 1, 0);
            this.tableLayoutPanelPumps.Name = "tableLayoutPanelPumps";
            // 
            // groupBoxPump4
            // 
            resources.ApplyResources(this.groupBoxPump4, "groupBoxPump4");
            this.groupBoxPump4.Controls.Add(this.labelPump4DoseInGradient);
            this.groupBoxPump4.Controls.Add(this.buttonPump4DoseInGradient);
            this.groupBoxPump4.Controls.Add(this.checkBoxPump4On);
            this.groupBoxPump4.Controls.Add(this.labelPump4PMaxUnits);
            this.groupBoxPump4.Controls.Add(this.textBoxPump4PMax);
            this.groupBoxPump4.Controls.Add(this.labelPump4PMax);
            this.groupBoxPump4.Controls.Add(this.labelPump4PMinUnits);
            this.groupBoxPump4.Controls.Add(this.textBoxPump4PMin);
            this.groupBoxPump4.Controls.Add(this.labelPump4PMin);
            this.groupBoxPump4.Controls.Add(this.labelPump4StartTimeUnits);
            this.groupBoxPump4.Controls.Add(this.textBoxPump4StartTime);
            this.groupBoxPump4.Controls.Add(this.labelPump4StartTime);
            this.groupBoxPump4.Controls.Add(this.labelPump4FlowUnits);
            this.groupBoxPump4.Controls.Add(this.textBoxPump4Flow);
            this.groupBoxPump4.Controls.Add(this.labelPump4Flow);
            this.groupBoxPump4.Name = "groupBoxPump4";
            this.groupBoxPump4.TabStop = false;
            // 
            // labelPump4DoseInGradient
            // 
            resources.ApplyResources(this.labelPump4DoseInGradient, "labelPump4DoseInGradient");
            this.labelPump4DoseInGradient.Name = "labelPump4DoseInGradient";
            // 
            // buttonPump4DoseInGradient
            // 
            resources.ApplyResources(this.buttonPump4DoseInGradient, "buttonPump4DoseInGradient");
            this.buttonPump4DoseInGradient.Name = "buttonPump4DoseInGradient";
            this.buttonPump4DoseInGradient.UseVisualStyleBackColor = true;
            this.buttonPump4DoseInGradient.Click += new System.EventHandler(this.ButtonPump4DoseInGradient_Click);
            // 
            // checkBoxPump4On
            // 
            resources.ApplyResources(this.checkBoxPump4On, "checkBoxPump4On");
            this.checkBoxPump4On.Name = "checkBoxPump4On";
            this.checkBoxPump4On.UseVisualStyleBackColor = true;
            this.checkBoxPump4On.CheckedChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelPump4PMaxUnits
            // 
            resources.ApplyResources(this.labelPump4PMaxUnits, "labelPump4PMaxUnits");
            this.labelPump4PMaxUnits.Name = "labelPump4PMaxUnits";
            // 
            // textBoxPump4PMax
            // 
            resources.ApplyResources(this.textBoxPump4PMax, "textBoxPump4PMax");
            this.textBoxPump4PMax.Name = "textBoxPump4PMax";
            this.textBoxPump4PMax.TextChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelPump4PMax
            // 
            resources.ApplyResources(this.labelPump4PMax, "labelPump4PMax");
            this.labelPump4PMax.Name = "labelPump4PMax";
            // 
            // labelPump4PMinUnits
            // 
            resources.ApplyResources(this.labelPump4PMinUnits, "labelPump4PMinUnits");
            this.labelPump4PMinUnits.Name = "labelPump4PMinUnits";
            // 
            // textBoxPump4PMin
            // 
            resources.ApplyResources(this.textBoxPump4PMin, "textBoxPump4PMin");
            this.textBoxPump4PMin.Name = "textBoxPump4PMin";
            this.textBoxPump4PMin.TextChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelPump4PMin
            // 
            resources.ApplyResources(this.labelPump4PMin, "labelPump4PMin");
            this.labelPump4PMin.Name = "labelPump4PMin";
            // 
            // labelPump4StartTimeUnits
            // 
            resources.ApplyResources(this.labelPump4StartTimeUnits, "labelPump4StartTimeUnits");
            this.labelPump4StartTimeUnits.Name = "labelPump4StartTimeUnits";
            // 
            // textBoxPump4StartTime
            // 
            resources.ApplyResources(this.textBoxPump4StartTime, "textBoxPump4StartTime");
            this.textBoxPump4StartTime.Name = "textBoxPump4StartTime";
            this.textBoxPump4StartTime.TextChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelPump4StartTime
            // 
            resources.ApplyResources(this.labelPump4StartTime, "labelPump4StartTime");
            this.labelPump4StartTime.Name = "labelPump4StartTime";
            // 
            // labelPump4FlowUnits
            // 
            resources.ApplyResources(this.labelPump4FlowUnits, "labelPump4FlowUnits");
            this.labelPump4FlowUnits.Name = "labelPump4FlowUnits";
            // 
            // textBoxPump4Flow
            // 
            resources.ApplyResources(this.textBoxPump4Flow, "textBoxPump4Flow");
            this.textBoxPump4Flow.Name = "textBoxPump4Flow";
            this.textBoxPump4Flow.TextChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelPump4Flow
            // 
            resources.ApplyResources(this.labelPump4Flow, "labelPump4Flow");
            this.labelPump4Flow.Name = "labelPump4Flow";
            // 
            // groupBoxPump3
            // 
            resources.ApplyResources(this.groupBoxPump3, "groupBoxPump3");
            this.groupBoxPump3.Controls.Add(this.labelPump3DoseInGradient);
            this.groupBoxPump3.Controls.Add(this.buttonPump3DoseInGradient);
            this.groupBoxPump3.Controls.Add(this.checkBoxPump3On);
            this.groupBoxPump3.Controls.Add(this.labelPump3PMaxUnits);
            this.groupBoxPump3.Controls.Add(this.textBoxPump3PMax);
            this.groupBoxPump3.Controls.Add(this.labelPump3PMax);
            this.groupBoxPump3.Controls.Add(this.labelPump3PMinUnits);
            this.groupBoxPump3.Controls.Add(this.textBoxPump3PMin);
            this.groupBoxPump3.Controls.Add(this.labelPump3PMin);
            this.groupBoxPump3.Controls.Add(this.labelPump3StartTimeUnits);
            this.groupBoxPump3.Controls.Add(this.textBoxPump3StartTime);
            this.groupBoxPump3.Controls.Add(this.labelPump3StartTime);
            this.groupBoxPump3.Controls.Add(this.labelPump3FlowUnits);
            this.groupBoxPump3.Controls.Add(this.textBoxPump3Flow);
            this.groupBoxPump3.Controls.Add(this.labelPump3Flow);
            this.groupBoxPump3.Name = "groupBoxPump3";
            this.groupBoxPump3.TabStop = false;
            // 
            // labelPump3DoseInGradient
            // 
            resources.ApplyResources(this.labelPump3DoseInGradient, "labelPump3DoseInGradient");
            this.labelPump3DoseInGradient.Name = "labelPump3DoseInGradient";
            // 
            // buttonPump3DoseInGradient
            // 
            resources.ApplyResources(this.buttonPump3DoseInGradient, "buttonPump3DoseInGradient");
            this.buttonPump3DoseInGradient.Name = "buttonPump3DoseInGradient";
            this.buttonPump3DoseInGradient.UseVisualStyleBackColor = true;
            this.buttonPump3DoseInGradient.Click += new System.EventHandler(this.ButtonPump3DoseInGradient_Click);
            // 
            // checkBoxPump3On
            // 
            resources.ApplyResources(this.checkBoxPump3On, "checkBoxPump3On");
            this.checkBoxPump3On.Name = "checkBoxPump3On";
            this.checkBoxPump3On.UseVisualStyleBackColor = true;
            this.checkBoxPump3On.CheckedChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelPump3PMaxUnits
            // 
            resources.ApplyResources(this.labelPump3PMaxUnits, "labelPump3PMaxUnits");
            this.labelPump3PMaxUnits.Name = "labelPump3PMaxUnits";
            // 
            // textBoxPump3PMax
            // 
            resources.ApplyResources(this.textBoxPump3PMax, "textBoxPump3PMax");
            this.textBoxPump3PMax.Name = "textBoxPump3PMax";
            this.textBoxPump3PMax.TextChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelPump3PMax
            // 
            resources.ApplyResources(this.labelPump3PMax, "labelPump3PMax");
            this.labelPump3PMax.Name = "labelPump3PMax";
            // 
            // labelPump3PMinUnits
            // 
            resources.ApplyResources(this.labelPump3PMinUnits, "labelPump3PMinUnits");
            this.labelPump3PMinUnits.Name = "labelPump3PMinUnits";
            // 
            // textBoxPump3PMin
            // 
            resources.ApplyResources(this.textBoxPump3PMin, "textBoxPump3PMin");
            this.textBoxPump3PMin.Name = "textBoxPump3PMin";
            this.textBoxPump3PMin.TextChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelPump3PMin
            // 
            resources.ApplyResources(this.labelPump3PMin, "labelPump3PMin");
            this.labelPump3PMin.Name = "labelPump3PMin";
            // 
            // labelPump3StartTimeUnits
            // 
            resources.ApplyResources(this.labelPump3StartTimeUnits, "labelPump3StartTimeUnits");
            this.labelPump3StartTimeUnits.Name = "labelPump3StartTimeUnits";
            // 
            // textBoxPump3StartTime
            // 
            resources.ApplyResources(this.textBoxPump3StartTime, "textBoxPump3StartTime");
            this.textBoxPump3StartTime.Name = "textBoxPump3StartTime";
            this.textBoxPump3StartTime.TextChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelPump3StartTime
            // 
            resources.ApplyResources(this.labelPump3StartTime, "labelPump3StartTime");
            this.labelPump3StartTime.Name = "labelPump3StartTime";
            // 
            // labelPump3FlowUnits
            // 
            resources.ApplyResources(this.labelPump3FlowUnits, "labelPump3FlowUnits");
            this.labelPump3FlowUnits.Name = "labelPump3FlowUnits";
            // 
            // textBoxPump3Flow
            // 
            resources.ApplyResources(this.textBoxPump3Flow, "textBoxPump3Flow");
            this.textBoxPump3Flow.Name = "textBoxPump3Flow";
            this.textBoxPump3Flow.TextChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelPump3Flow
            // 
            resources.ApplyResources(this.labelPump3Flow, "labelPump3Flow");
            this.labelPump3Flow.Name = "labelPump3Flow";
            // 
            // groupBoxPump1
            // 
            resources.ApplyResources(this.groupBoxPump1, "groupBoxPump1");
            this.groupBoxPump1.Controls.Add(this.labelPump1DoseInGradient);
            this.groupBoxPump1.Controls.Add(this.buttonPump1DoseInGradient);
            this.groupBoxPump1.Controls.Add(this.checkBoxPump1On);
            this.groupBoxPump1.Controls.Add(this.labelPump1PMaxUnits);
            this.groupBoxPump1.Controls.Add(this.textBoxPump1PMax);
            this.groupBoxPump1.Controls.Add(this.labelPump1PMax);
            this.groupBoxPump1.Controls.Add(this.labelPump1PMinUnits);
            this.groupBoxPump1.Controls.Add(this.textBoxPump1PMin);
            this.groupBoxPump1.Controls.Add(this.labelPump1PMin);
            this.groupBoxPump1.Controls.Add(this.labelPump1StartTimeUnits);
            this.groupBoxPump1.Controls.Add(this.textBoxPump1StartTime);
            this.groupBoxPump1.Controls.Add(this.labelPump1StartTime);
            this.groupBoxPump1.Controls.Add(this.labelPump1FlowUnits);
            this.groupBoxPump1.Controls.Add(this.textBoxPump1Flow);
            this.groupBoxPump1.Controls.Add(this.labelPump1Flow);
            this.groupBoxPump1.Name = "groupBoxPump1";
            this.groupBoxPump1.TabStop = false;
            // 
            // labelPump1DoseInGradient
            // 
            resources.ApplyResources(this.labelPump1DoseInGradient, "labelPump1DoseInGradient");
            this.labelPump1DoseInGradient.Name = "labelPump1DoseInGradient";
            // 
            // buttonPump1DoseInGradient
            // 
            resources.ApplyResources(this.buttonPump1DoseInGradient, "buttonPump1DoseInGradient");
            this.buttonPump1DoseInGradient.Name = "buttonPump1DoseInGradient";
            this.buttonPump1DoseInGradient.UseVisualStyleBackColor = true;
            this.buttonPump1DoseInGradient.Click += new System.EventHandler(this.ButtonPump1DoseInGradient_Click);
            // 
            // checkBoxPump1On
            // 
            resources.ApplyResources(this.checkBoxPump1On, "checkBoxPump1On");
            this.checkBoxPump1On.Name = "checkBoxPump1On";
            this.checkBoxPump1On.UseVisualStyleBackColor = true;
            this.checkBoxPump1On.CheckedChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelPump1PMaxUnits
            // 
            resources.ApplyResources(this.labelPump1PMaxUnits, "labelPump1PMaxUnits");
            this.labelPump1PMaxUnits.Name = "labelPump1PMaxUnits";
            // 
            // textBoxPump1PMax
            // 
            resources.ApplyResources(this.textBoxPump1PMax, "textBoxPump1PMax");
            this.textBoxPump1PMax.Name = "textBoxPump1PMax";
            this.textBoxPump1PMax.TextChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelPump1PMax
            // 
            resources.ApplyResources(this.labelPump1PMax, "labelPump1PMax");
            this.labelPump1PMax.Name = "labelPump1PMax";
            // 
            // labelPump1PMinUnits
            // 
            resources.ApplyResources(this.labelPump1PMinUnits, "labelPump1PMinUnits");
            this.labelPump1PMinUnits.Name = "labelPump1PMinUnits";
            // 
            // textBoxPump1PMin
            // 
            resources.ApplyResources(this.textBoxPump1PMin, "textBoxPump1PMin");
            this.textBoxPump1PMin.Name = "textBoxPump1PMin";
            this.textBoxPump1PMin.TextChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelPump1PMin
            // 
            resources.ApplyResources(this.labelPump1PMin, "labelPump1PMin");
            this.labelPump1PMin.Name = "labelPump1PMin";
            // 
            // labelPump1StartTimeUnits
            // 
            resources.ApplyResources(this.labelPump1StartTimeUnits, "labelPump1StartTimeUnits");
            this.labelPump1StartTimeUnits.Name = "labelPump1StartTimeUnits";
            // 
            // textBoxPump1StartTime
            // 
            resources.ApplyResources(this.textBoxPump1StartTime, "textBoxPump1StartTime");
            this.textBoxPump1StartTime.Name = "textBoxPump1StartTime";
            this.textBoxPump1StartTime.TextChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelPump1StartTime
            // 
            resources.ApplyResources(this.labelPump1StartTime, "labelPump1StartTime");
            this.labelPump1StartTime.Name = "labelPump1StartTime";
            // 
            // labelPump1FlowUnits
            // 
            resources.ApplyResources(this.labelPump1FlowUnits, "labelPump1FlowUnits");
            this.labelPump1FlowUnits.Name = "labelPump1FlowUnits";
            // 
            // textBoxPump1Flow
            // 
            resources.ApplyResources(this.textBoxPump1Flow, "textBoxPump1Flow");
            this.textBoxPump1Flow.Name = "textBoxPump1Flow";
            this.textBoxPump1Flow.Tag = "Pump1Flow";
            this.textBoxPump1Flow.TextChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelPump1Flow
            // 
            resources.ApplyResources(this.labelPump1Flow, "labelPump1Flow");
            this.labelPump1Flow.Name = "labelPump1Flow";
            // 
            // groupBoxPump2
            // 
            resources.ApplyResources(this.groupBoxPump2, "groupBoxPump2");
            this.groupBoxPump2.Controls.Add(this.labelPump2DoseInGradient);
            this.groupBoxPump2.Controls.Add(this.buttonPump2DoseInGradient);
            this.groupBoxPump2.Controls.Add(this.checkBoxPump2On);
            this.groupBoxPump2.Controls.Add(this.labelPump2PMaxUnits);
            this.groupBoxPump2.Controls.Add(this.textBoxPump2PMax);
            this.groupBoxPump2.Controls.Add(this.labelPump2PMax);
            this.groupBoxPump2.Controls.Add(this.labelPump2PMinUnits);
            this.groupBoxPump2.Controls.Add(this.textBoxPump2PMin);
            this.groupBoxPump2.Controls.Add(this.labelPump2PMin);
            this.groupBoxPump2.Controls.Add(this.labelPump2StartTimeUnits);
            this.groupBoxPump2.Controls.Add(this.textBoxPump2StartTime);
            this.groupBoxPump2.Controls.Add(this.labelPump2StartTime);
            this.groupBoxPump2.Controls.Add(this.labelPump2FlowUnits);
            this.groupBoxPump2.Controls.Add(this.textBoxPump2Flow);
            this.groupBoxPump2.Controls.Add(this.labelPump2Flow);
            this.groupBoxPump2.Name = "groupBoxPump2";
            this.groupBoxPump2.TabStop = false;
            // 
            // labelPump2DoseInGradient
            // 
            resources.ApplyResources(this.labelPump2DoseInGradient, "labelPump2DoseInGradient");
            this.labelPump2DoseInGradient.Name = "labelPump2DoseInGradient";
            // 
            // buttonPump2DoseInGradient
            // 
            resources.ApplyResources(this.buttonPump2DoseInGradient, "buttonPump2DoseInGradient");
            this.buttonPump2DoseInGradient.Name = "buttonPump2DoseInGradient";
            this.buttonPump2DoseInGradient.UseVisualStyleBackColor = true;
            this.buttonPump2DoseInGradient.Click += new System.EventHandler(this.ButtonPump2DoseInGradient_Click);
            // 
            // checkBoxPump2On
            // 
            resources.ApplyResources(this.checkBoxPump2On, "checkBoxPump2On");
            this.checkBoxPump2On.Name = "checkBoxPump2On";
            this.checkBoxPump2On.UseVisualStyleBackColor = true;
            this.checkBoxPump2On.CheckedChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelPump2PMaxUnits
            // 
            resources.ApplyResources(this.labelPump2PMaxUnits, "labelPump2PMaxUnits");
            this.labelPump2PMaxUnits.Name = "labelPump2PMaxUnits";
            // 
            // textBoxPump2PMax
            // 
            resources.ApplyResources(this.textBoxPump2PMax, "textBoxPump2PMax");
            this.textBoxPump2PMax.Name = "textBoxPump2PMax";
            this.textBoxPump2PMax.TextChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelPump2PMax
            // 
            resources.ApplyResources(this.labelPump2PMax, "labelPump2PMax");
            this.labelPump2PMax.Name = "labelPump2PMax";
            // 
            // labelPump2PMinUnits
            // 
            resources.ApplyResources(this.labelPump2PMinUnits, "labelPump2PMinUnits");
            this.labelPump2PMinUnits.Name = "labelPump2PMinUnits";
            // 
            // textBoxPump2PMin
            // 
            resources.ApplyResources(this.textBoxPump2PMin, "textBoxPump2PMin");
            this.textBoxPump2PMin.Name = "textBoxPump2PMin";
            this.textBoxPump2PMin.TextChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelPump2PMin
            // 
            resources.ApplyResources(this.labelPump2PMin, "labelPump2PMin");
            this.labelPump2PMin.Name = "labelPump2PMin";
            // 
            // labelPump2StartTimeUnits
            // 
            resources.ApplyResources(this.labelPump2StartTimeUnits, "labelPump2StartTimeUnits");
            this.labelPump2StartTimeUnits.Name = "labelPump2StartTimeUnits";
            // 
            // textBoxPump2StartTime
            // 
            resources.ApplyResources(this.textBoxPump2StartTime, "textBoxPump2StartTime");
            this.textBoxPump2StartTime.Name = "textBoxPump2StartTime";
            this.textBoxPump2StartTime.TextChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelPump2StartTime
            // 
            resources.ApplyResources(this.labelPump2StartTime, "labelPump2StartTime");
            this.labelPump2StartTime.Name = "labelPump2StartTime";
            // 
            // labelPump2FlowUnits
            // 
            resources.ApplyResources(this.labelPump2FlowUnits, "labelPump2FlowUnits");
            this.labelPump2FlowUnits.Name = "labelPump2FlowUnits";
            // 
            // textBoxPump2Flow
            // 
            resources.ApplyResources(this.textBoxPump2Flow, "textBoxPump2Flow");
            this.textBoxPump2Flow.Name = "textBoxPump2Flow";
            this.textBoxPump2Flow.TextChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelPump2Flow
            // 
            resources.ApplyResources(this.labelPump2Flow, "labelPump2Flow");
            this.labelPump2Flow.Name = "labelPump2Flow";
            // 
            // ultraExplorerBarContainerControl11
            // 
            this.ultraExplorerBarContainerControl11.Controls.Add(this.tableLayoutPanelGradientPumps);
            resources.ApplyResources(this.ultraExplorerBarContainerControl11, "ultraExplorerBarContainerControl11");
            this.ultraExplorerBarContainerControl11.Name = "ultraExplorerBarContainerControl11";
            // 
            // tableLayoutPanelGradientPumps
            // 
            resources.ApplyResources(this.tableLayoutPanelGradientPumps, "tableLayoutPanelGradientPumps");
            this.tableLayoutPanelGradientPumps.Controls.Add(this.groupBoxGradientPump, 0, 0);
            this.tableLayoutPanelGradientPumps.Name = "tableLayoutPanelGradientPumps";
            // 
            // groupBoxGradientPump
            // 
            resources.ApplyResources(this.groupBoxGradientPump, "groupBoxGradientPump");
            this.groupBoxGradientPump.Controls.Add(this.labelEluentDUnit);
            this.groupBoxGradientPump.Controls.Add(this.textBoxEluentDPercentage);
            this.groupBoxGradientPump.Controls.Add(this.labelEluentD);
            this.groupBoxGradientPump.Controls.Add(this.labelEluentCUnit);
            this.groupBoxGradientPump.Controls.Add(this.textBoxEluentCPercentage);
            this.groupBoxGradientPump.Controls.Add(this.labelEluentC);
            this.groupBoxGradientPump.Controls.Add(this.labelEluentBUnit);
            this.groupBoxGradientPump.Controls.Add(this.textBoxEluentBPercentage);
            this.groupBoxGradientPump.Controls.Add(this.labelEluentB);
            this.groupBoxGradientPump.Controls.Add(this.labelEluentAUnit);
            this.groupBoxGradientPump.Controls.Add(this.textBoxEluentAPercentage);
            this.groupBoxGradientPump.Controls.Add(this.labelEluentA);
            this.groupBoxGradientPump.Controls.Add(this.labelGradientPumpEluent);
            this.groupBoxGradientPump.Controls.Add(this.buttonGradientPumpEluent);
            this.groupBoxGradientPump.Controls.Add(this.checkBoxGradientPumpOn);
            this.groupBoxGradientPump.Controls.Add(this.labelGradientPumpPMaxUnits);
            this.groupBoxGradientPump.Controls.Add(this.textBoxGradientPumpPMax);
            this.groupBoxGradientPump.Controls.Add(this.labelGradientPumpPMax);
            this.groupBoxGradientPump.Controls.Add(this.labelGradientPumpPMinUnits);
            this.groupBoxGradientPump.Controls.Add(this.textBoxGradientPumpPMin);
            this.groupBoxGradientPump.Controls.Add(this.labelGradientPumpPMin);
            this.groupBoxGradientPump.Controls.Add(this.labelGradientPumpStartTimeUnits);
            this.groupBoxGradientPump.Controls.Add(this.textBoxGradientPumpStartTime);
            this.groupBoxGradientPump.Controls.Add(this.labelGradientPumpStartTime);
            this.groupBoxGradientPump.Controls.Add(this.labelGradientPumpFlowUnits);
            this.groupBoxGradientPump.Controls.Add(this.textBoxGradientPumpFlow);
            this.groupBoxGradientPump.Controls.Add(this.labelGradientPumpFlow);
            this.groupBoxGradientPump.Name = "groupBoxGradientPump";
            this.groupBoxGradientPump.TabStop = false;
            // 
            // labelEluentDUnit
            // 
            resources.ApplyResources(this.labelEluentDUnit, "labelEluentDUnit");
            this.labelEluentDUnit.Name = "labelEluentDUnit";
            // 
            // textBoxEluentDPercentage
            // 
            resources.ApplyResources(this.textBoxEluentDPercentage, "textBoxEluentDPercentage");
            this.textBoxEluentDPercentage.Name = "textBoxEluentDPercentage";
            this.textBoxEluentDPercentage.TextChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelEluentD
            // 
            resources.ApplyResources(this.labelEluentD, "labelEluentD");
            this.labelEluentD.Name = "labelEluentD";
            // 
            // labelEluentCUnit
            // 
            resources.ApplyResources(this.labelEluentCUnit, "labelEluentCUnit");
            this.labelEluentCUnit.Name = "labelEluentCUnit";
            // 
            // textBoxEluentCPercentage
            // 
            resources.ApplyResources(this.textBoxEluentCPercentage, "textBoxEluentCPercentage");
            this.textBoxEluentCPercentage.Name = "textBoxEluentCPercentage";
            this.textBoxEluentCPercentage.TextChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelEluentC
            // 
            resources.ApplyResources(this.labelEluentC, "labelEluentC");
            this.labelEluentC.Name = "labelEluentC";
            // 
            // labelEluentBUnit
            // 
            resources.ApplyResources(this.labelEluentBUnit, "labelEluentBUnit");
            this.labelEluentBUnit.Name = "labelEluentBUnit";
            // 
            // textBoxEluentBPercentage
            // 
            resources.ApplyResources(this.textBoxEluentBPercentage, "textBoxEluentBPercentage");
            this.textBoxEluentBPercentage.Name = "textBoxEluentBPercentage";
            this.textBoxEluentBPercentage.TextChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelEluentB
            // 
            resources.ApplyResources(this.labelEluentB, "labelEluentB");
            this.labelEluentB.Name = "labelEluentB";
            // 
            // labelEluentAUnit
            // 
            resources.ApplyResources(this.labelEluentAUnit, "labelEluentAUnit");
            this.labelEluentAUnit.Name = "labelEluentAUnit";
            // 
            // textBoxEluentAPercentage
            // 
            resources.ApplyResources(this.textBoxEluentAPercentage, "textBoxEluentAPercentage");
            this.textBoxEluentAPercentage.Name = "textBoxEluentAPercentage";
            this.textBoxEluentAPercentage.TextChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelEluentA
            // 
            resources.ApplyResources(this.labelEluentA, "labelEluentA");
            this.labelEluentA.Name = "labelEluentA";
            // 
            // labelGradientPumpEluent
            // 
            resources.ApplyResources(this.labelGradientPumpEluent, "labelGradientPumpEluent");
            this.labelGradientPumpEluent.Name = "labelGradientPumpEluent";
            // 
            // buttonGradientPumpEluent
            // 
            resources.ApplyResources(this.buttonGradientPumpEluent, "buttonGradientPumpEluent");
            this.buttonGradientPumpEluent.Name = "buttonGradientPumpEluent";
            this.buttonGradientPumpEluent.UseVisualStyleBackColor = true;
            this.buttonGradientPumpEluent.Click += new System.EventHandler(this.ButtonGradientPump1Eluent_Click);
            // 
            // checkBoxGradientPumpOn
            // 
            resources.ApplyResources(this.checkBoxGradientPumpOn, "checkBoxGradientPumpOn");
            this.checkBoxGradientPumpOn.Name = "checkBoxGradientPumpOn";
            this.checkBoxGradientPumpOn.UseVisualStyleBackColor = true;
            this.checkBoxGradientPumpOn.CheckedChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelGradientPumpPMaxUnits
            // 
            resources.ApplyResources(this.labelGradientPumpPMaxUnits, "labelGradientPumpPMaxUnits");
            this.labelGradientPumpPMaxUnits.Name = "labelGradientPumpPMaxUnits";
            // 
            // textBoxGradientPumpPMax
            // 
            resources.ApplyResources(this.textBoxGradientPumpPMax, "textBoxGradientPumpPMax");
            this.textBoxGradientPumpPMax.Name = "textBoxGradientPumpPMax";
            this.textBoxGradientPumpPMax.TextChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelGradientPumpPMax
            // 
            resources.ApplyResources(this.labelGradientPumpPMax, "labelGradientPumpPMax");
            this.labelGradientPumpPMax.Name = "labelGradientPumpPMax";
            // 
            // labelGradientPumpPMinUnits
            // 
            resources.ApplyResources(this.labelGradientPumpPMinUnits, "labelGradientPumpPMinUnits");
            this.labelGradientPumpPMinUnits.Name = "labelGradientPumpPMinUnits";
            // 
            // textBoxGradientPumpPMin
            // 
            resources.ApplyResources(this.textBoxGradientPumpPMin, "textBoxGradientPumpPMin");
            this.textBoxGradientPumpPMin.Name = "textBoxGradientPumpPMin";
            this.textBoxGradientPumpPMin.TextChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelGradientPumpPMin
            // 
            resources.ApplyResources(this.labelGradientPumpPMin, "labelGradientPumpPMin");
            this.labelGradientPumpPMin.Name = "labelGradientPumpPMin";
            // 
            // labelGradientPumpStartTimeUnits
            // 
            resources.ApplyResources(this.labelGradientPumpStartTimeUnits, "labelGradientPumpStartTimeUnits");
            this.labelGradientPumpStartTimeUnits.Name = "labelGradientPumpStartTimeUnits";
            // 
            // textBoxGradientPumpStartTime
            // 
            resources.ApplyResources(this.textBoxGradientPumpStartTime, "textBoxGradientPumpStartTime");
            this.textBoxGradientPumpStartTime.Name = "textBoxGradientPumpStartTime";
            this.textBoxGradientPumpStartTime.TextChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelGradientPumpStartTime
            // 
            resources.ApplyResources(this.labelGradientPumpStartTime, "labelGradientPumpStartTime");
            this.labelGradientPumpStartTime.Name = "labelGradientPumpStartTime";
            // 
            // labelGradientPumpFlowUnits
            // 
            resources.ApplyResources(this.labelGradientPumpFlowUnits, "labelGradientPumpFlowUnits");
            this.labelGradientPumpFlowUnits.Name = "labelGradientPumpFlowUnits";
            // 
            // textBoxGradientPumpFlow
            // 
            resources.ApplyResources(this.textBoxGradientPumpFlow, "textBoxGradientPumpFlow");
            this.textBoxGradientPumpFlow.Name = "textBoxGradientPumpFlow";
            this.textBoxGradientPumpFlow.Tag = "Pump1Flow";
            this.textBoxGradientPumpFlow.TextChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelGradientPumpFlow
            // 
            resources.ApplyResources(this.labelGradientPumpFlow, "labelGradientPumpFlow");
            this.labelGradientPumpFlow.Name = "labelGradientPumpFlow";
            // 
            // ultraExplorerBarContainerControl2
            // 
            this.ultraExplorerBarContainerControl2.Controls.Add(this.tableLayoutPanelInjectors);
            resources.ApplyResources(this.ultraExplorerBarContainerControl2, "ultraExplorerBarContainerControl2");
            this.ultraExplorerBarContainerControl2.Name = "ultraExplorerBarContainerControl2";
            // 
            // tableLayoutPanelInjectors
            // 
            resources.ApplyResources(this.tableLayoutPanelInjectors, "tableLayoutPanelInjectors");
            this.tableLayoutPanelInjectors.Controls.Add(this.groupBoxInjector4, 3, 0);
            this.tableLayoutPanelInjectors.Controls.Add(this.groupBoxInjector3, 2, 0);
            this.tableLayoutPanelInjectors.Controls.Add(this.groupBoxInjector1, 0, 0);
            this.tableLayoutPanelInjectors.Controls.Add(this.groupBoxInjector2, 1, 0);
            this.tableLayoutPanelInjectors.Name = "tableLayoutPanelInjectors";
            // 
            // groupBoxInjector4
            // 
            resources.ApplyResources(this.groupBoxInjector4, "groupBoxInjector4");
            this.groupBoxInjector4.Controls.Add(this.comboBoxInjector4Position);
            this.groupBoxInjector4.Controls.Add(this.labelInjector4Position);
            this.groupBoxInjector4.Name = "groupBoxInjector4";
            this.groupBoxInjector4.TabStop = false;
            // 
            // comboBoxInjector4Position
            // 
            resources.ApplyResources(this.comboBoxInjector4Position, "comboBoxInjector4Position");
            this.comboBoxInjector4Position.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxInjector4Position.Name = "comboBoxInjector4Position";
            this.comboBoxInjector4Position.SelectedIndexChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelInjector4Position
            // 
            resources.ApplyResources(this.labelInjector4Position, "labelInjector4Position");
            this.labelInjector4Position.Name = "labelInjector4Position";
            // 
            // groupBoxInjector3
            // 
            resources.ApplyResources(this.groupBoxInjector3, "groupBoxInjector3");
            this.groupBoxInjector3.Controls.Add(this.comboBoxInjector3Position);
            this.groupBoxInjector3.Controls.Add(this.labelInjector3Position);
            this.groupBoxInjector3.Name = "groupBoxInjector3";
            this.groupBoxInjector3.TabStop = false;
            // 
            // comboBoxInjector3Position
            // 
            resources.ApplyResources(this.comboBoxInjector3Position, "comboBoxInjector3Position");
            this.comboBoxInjector3Position.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxInjector3Position.Name = "comboBoxInjector3Position";
            this.comboBoxInjector3Position.SelectedIndexChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelInjector3Position
            // 
            resources.ApplyResources(this.labelInjector3Position, "labelInjector3Position");
            this.labelInjector3Position.Name = "labelInjector3Position";
            // 
            // groupBoxInjector1
            // 
            resources.ApplyResources(this.groupBoxInjector1, "groupBoxInjector1");
            this.groupBoxInjector1.Controls.Add(this.comboBoxInjector1Position);
            this.groupBoxInjector1.Controls.Add(this.labelInjector1Position);
            this.groupBoxInjector1.Name = "groupBoxInjector1";
            this.groupBoxInjector1.TabStop = false;
            // 
            // comboBoxInjector1Position
            // 
            resources.ApplyResources(this.comboBoxInjector1Position, "comboBoxInjector1Position");
            this.comboBoxInjector1Position.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxInjector1Position.Name = "comboBoxInjector1Position";
            this.comboBoxInjector1Position.SelectedIndexChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelInjector1Position
            // 
            resources.ApplyResources(this.labelInjector1Position, "labelInjector1Position");
            this.labelInjector1Position.Name = "labelInjector1Position";
            // 
            // groupBoxInjector2
            // 
            resources.ApplyResources(this.groupBoxInjector2, "groupBoxInjector2");
            this.groupBoxInjector2.Controls.Add(this.comboBoxInjector2Position);
            this.groupBoxInjector2.Controls.Add(this.labelInjector2Position);
            this.groupBoxInjector2.Name = "groupBoxInjector2";
            this.groupBoxInjector2.TabStop = false;
            // 
            // comboBoxInjector2Position
            // 
            resources.ApplyResources(this.comboBoxInjector2Position, "comboBoxInjector2Position");
            this.comboBoxInjector2Position.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxInjector2Position.Name = "comboBoxInjector2Position";
            this.comboBoxInjector2Position.SelectedIndexChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelInjector2Position
            // 
            resources.ApplyResources(this.labelInjector2Position, "labelInjector2Position");
            this.labelInjector2Position.Name = "labelInjector2Position";
            // 
            // ultraExplorerBarContainerControl4
            // 
            this.ultraExplorerBarContainerControl4.Controls.Add(this.tableLayoutPanelMSM);
            resources.ApplyResources(this.ultraExplorerBarContainerControl4, "ultraExplorerBarContainerControl4");
            this.ultraExplorerBarContainerControl4.Name = "ultraExplorerBarContainerControl4";
            // 
            // tableLayoutPanelMSM
            // 
            resources.ApplyResources(this.tableLayoutPanelMSM, "tableLayoutPanelMSM");
            this.tableLayoutPanelMSM.Controls.Add(this.ultraGroupBoxMSM1, 0, 0);
            this.tableLayoutPanelMSM.Controls.Add(this.ultraGroupBoxMSM2, 1, 0);
            this.tableLayoutPanelMSM.Name = "tableLayoutPanelMSM";
            // 
            // ultraGroupBoxMSM1
            // 
            appearance1.BackColor = System.Drawing.Color.Transparent;
            this.ultraGroupBoxMSM1.Appearance = appearance1;
            this.ultraGroupBoxMSM1.Controls.Add(this.groupBoxDosinoRegenerationMSM1);
            this.ultraGroupBoxMSM1.Controls.Add(this.ultraLabelMSM1IntervalUnits);
            this.ultraGroupBoxMSM1.Controls.Add(this.ultraTextEditorMSM1Interval);
            this.ultraGroupBoxMSM1.Controls.Add(this.ultraCheckEditorMSM1AutoStep);
            this.ultraGroupBoxMSM1.Controls.Add(this.labelICMsmAutoStepInterval);
            resources.ApplyResources(this.ultraGroupBoxMSM1, "ultraGroupBoxMSM1");
            this.ultraGroupBoxMSM1.Name = "ultraGroupBoxMSM1";
            // 
            // groupBoxDosinoRegenerationMSM1
            // 
            resources.ApplyResources(this.groupBoxDosinoRegenerationMSM1, "groupBoxDosinoRegenerationMSM1");
            this.groupBoxDosinoRegenerationMSM1.Controls.Add(this.checkBoxSolution2ActiveMSM1);
            this.groupBoxDosinoRegenerationMSM1.Controls.Add(this.labelDosingDeviceMSM1);
            this.groupBoxDosinoRegenerationMSM1.Controls.Add(this.comboBoxDosingDeviceMSM1);
            this.groupBoxDosinoRegenerationMSM1.Controls.Add(this.groupBoxSolution2MSM1);
            this.groupBoxDosinoRegenerationMSM1.Controls.Add(this.groupBoxSolution1MSM1);
            this.groupBoxDosinoRegenerationMSM1.Name = "groupBoxDosinoRegenerationMSM1";
            this.groupBoxDosinoRegenerationMSM1.TabStop = false;
            // 
            // checkBoxSolution2ActiveMSM1
            // 
            resources.ApplyResources(this.checkBoxSolution2ActiveMSM1, "checkBoxSolution2ActiveMSM1");
            this.checkBoxSolution2ActiveMSM1.BackColor = System.Drawing.SystemColors.Control;
            this.checkBoxSolution2ActiveMSM1.Name = "checkBoxSolution2ActiveMSM1";
            this.checkBoxSolution2ActiveMSM1.UseVisualStyleBackColor = true;
            this.checkBoxSolution2ActiveMSM1.CheckedChanged += new System.EventHandler(this.MethodChanged);
            this.checkBoxSolution2ActiveMSM1.CheckStateChanged += new System.EventHandler(this.CheckBoxSolution2ActiveMSM1_CheckStateChanged);
            // 
            // labelDosingDeviceMSM1
            // 
            resources.ApplyResources(this.labelDosingDeviceMSM1, "labelDosingDeviceMSM1");
            this.labelDosingDeviceMSM1.Name = "labelDosingDeviceMSM1";
            // 
            // comboBoxDosingDeviceMSM1
            // 
            this.comboBoxDosingDeviceMSM1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDosingDeviceMSM1.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxDosingDeviceMSM1, "comboBoxDosingDeviceMSM1");
            this.comboBoxDosingDeviceMSM1.Name = "comboBoxDosingDeviceMSM1";
            this.comboBoxDosingDeviceMSM1.SelectedIndexChanged += new System.EventHandler(this.ComboBoxDosingDeviceMSM1_SelectedIndexChanged);
            // 
            // groupBoxSolution2MSM1
            // 
            resources.ApplyResources(this.groupBoxSolution2MSM1, "groupBoxSolution2MSM1");
            this.groupBoxSolution2MSM1.Controls.Add(this.comboBoxFillPortSolution2MSM1);
            this.groupBoxSolution2MSM1.Controls.Add(this.labelFillPortSolution2MSM1);
            this.groupBoxSolution2MSM1.Controls.Add(this.comboBoxDosingPortSolution2MSM1);
            this.groupBoxSolution2MSM1.Controls.Add(this.textBoxDosingRateSolution2MSM1);
            this.groupBoxSolution2MSM1.Controls.Add(this.labelDosingRateSolution2UnitMSM1);
            this.groupBoxSolution2MSM1.Controls.Add(this.labelDosingRateSolution2MSM1);
            this.groupBoxSolution2MSM1.Controls.Add(this.textBoxDosingTimeSolution2MSM1);
            this.groupBoxSolution2MSM1.Controls.Add(this.labelDosingTimeSolution2UnitMSM1);
            this.groupBoxSolution2MSM1.Controls.Add(this.labelDosingTimeSolution2MSM1);
            this.groupBoxSolution2MSM1.Controls.Add(this.textBoxDosingVolumeSolution2MSM1);
            this.groupBoxSolution2MSM1.Controls.Add(this.labelDosingVolumeSolution2UnitMSM1);
            this.groupBoxSolution2MSM1.Controls.Add(this.labelDosingVolumeSolution2MSM1);
            this.groupBoxSolution2MSM1.Controls.Add(this.labelDosingPortSolution2MSM1);
            this.groupBoxSolution2MSM1.Name = "groupBoxSolution2MSM1";
            this.groupBoxSolution2MSM1.TabStop = false;
            // 
            // comboBoxFillPortSolution2MSM1
            // 
            this.comboBoxFillPortSolution2MSM1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFillPortSolution2MSM1.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxFillPortSolution2MSM1, "comboBoxFillPortSolution2MSM1");
            this.comboBoxFillPortSolution2MSM1.Name = "comboBoxFillPortSolution2MSM1";
            this.comboBoxFillPortSolution2MSM1.SelectedIndexChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelFillPortSolution2MSM1
            // 
            resources.ApplyResources(this.labelFillPortSolution2MSM1, "labelFillPortSolution2MSM1");
            this.labelFillPortSolution2MSM1.Name = "labelFillPortSolution2MSM1";
            // 
            // comboBoxDosingPortSolution2MSM1
            // 
            this.comboBoxDosingPortSolution2MSM1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDosingPortSolution2MSM1.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxDosingPortSolution2MSM1, "comboBoxDosingPortSolution2MSM1");
            this.comboBoxDosingPortSolution2MSM1.Name = "comboBoxDosingPortSolution2MSM1";
            this.comboBoxDosingPortSolution2MSM1.SelectedIndexChanged += new System.EventHandler(this.MethodChanged);
            // 
            // textBoxDosingRateSolution2MSM1
            // 
            resources.ApplyResources(this.textBoxDosingRateSolution2MSM1, "textBoxDosingRateSolution2MSM1");
            this.textBoxDosingRateSolution2MSM1.Name = "textBoxDosingRateSolution2MSM1";
            this.textBoxDosingRateSolution2MSM1.ReadOnly = true;
            // 
            // labelDosingRateSolution2UnitMSM1
            // 
            resources.ApplyResources(this.labelDosingRateSolution2UnitMSM1, "labelDosingRateSolution2UnitMSM1");
            this.labelDosingRateSolution2UnitMSM1.Name = "labelDosingRateSolution2UnitMSM1";
            // 
            // labelDosingRateSolution2MSM1
            // 
            resources.ApplyResources(this.labelDosingRateSolution2MSM1, "labelDosingRateSolution2MSM1");
            this.labelDosingRateSolution2MSM1.Name = "labelDosingRateSolution2MSM1";
            // 
            // textBoxDosingTimeSolution2MSM1
            // 
            resources.ApplyResources(this.textBoxDosingTimeSolution2MSM1, "textBoxDosingTimeSolution2MSM1");
            this.textBoxDosingTimeSolution2MSM1.Name = "textBoxDosingTimeSolution2MSM1";
            this.textBoxDosingTimeSolution2MSM1.TextChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelDosingTimeSolution2UnitMSM1
            // 
            resources.ApplyResources(this.labelDosingTimeSolution2UnitMSM1, "labelDosingTimeSolution2UnitMSM1");
            this.labelDosingTimeSolution2UnitMSM1.Name = "labelDosingTimeSolution2UnitMSM1";
            // 
            // labelDosingTimeSolution2MSM1
            // 
            resources.ApplyResources(this.labelDosingTimeSolution2MSM1, "labelDosingTimeSolution2MSM1");
            this.labelDosingTimeSolution2MSM1.Name = "labelDosingTimeSolution2MSM1";
            // 
            // textBoxDosingVolumeSolution2MSM1
            // 
            resources.ApplyResources(this.textBoxDosingVolumeSolution2MSM1, "textBoxDosingVolumeSolution2MSM1");
            this.textBoxDosingVolumeSolution2MSM1.Name = "textBoxDosingVolumeSolution2MSM1";
            this.textBoxDosingVolumeSolution2MSM1.TextChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelDosingVolumeSolution2UnitMSM1
            // 
            resources.ApplyResources(this.labelDosingVolumeSolution2UnitMSM1, "labelDosingVolumeSolution2UnitMSM1");
            this.labelDosingVolumeSolution2UnitMSM1.Name = "labelDosingVolumeSolution2UnitMSM1";
            // 
            // labelDosingVolumeSolution2MSM1
            // 
            resources.ApplyResources(this.labelDosingVolumeSolution2MSM1, "labelDosingVolumeSolution2MSM1");
            this.labelDosingVolumeSolution2MSM1.Name = "labelDosingVolumeSolution2MSM1";
            // 
            // labelDosingPortSolution2MSM1
            // 
            resources.ApplyResources(this.labelDosingPortSolution2MSM1, "labelDosingPortSolution2MSM1");
            this.labelDosingPortSolution2MSM1.Name = "labelDosingPortSolution2MSM1";
            // 
            // groupBoxSolution1MSM1
            // 
            resources.ApplyResources(this.groupBoxSolution1MSM1, "groupBoxSolution1MSM1");
            this.groupBoxSolution1MSM1.Controls.Add(this.comboBoxFillPortSolution1MSM1);
            this.groupBoxSolution1MSM1.Controls.Add(this.labelFillPortSolution1MSM1);
            this.groupBoxSolution1MSM1.Controls.Add(this.comboBoxDosingPortSolution1MSM1);
            this.groupBoxSolution1MSM1.Controls.Add(this.textBoxDosingRateSolution1MSM1);
            this.groupBoxSolution1MSM1.Controls.Add(this.labelDosingRateSolution1UnitMSM1);
            this.groupBoxSolution1MSM1.Controls.Add(this.labelDosingRateSolution1MSM1);
            this.groupBoxSolution1MSM1.Controls.Add(this.textBoxDosingTimeSolution1MSM1);
            this.groupBoxSolution1MSM1.Controls.Add(this.labelDosingTimeSolution1UnitMSM1);
            this.groupBoxSolution1MSM1.Controls.Add(this.labelDosingTimeSolution1MSM1);
            this.groupBoxSolution1MSM1.Controls.Add(this.textBoxDosingVolumeSolution1MSM1);
            this.groupBoxSolution1MSM1.Controls.Add(this.labelDosingVolumeSolution1UnitMSM1);
            this.groupBoxSolution1MSM1.Controls.Add(this.labelDosingVolumeSolution1MSM1);
            this.groupBoxSolution1MSM1.Controls.Add(this.labelDosingPortSolution1MSM1);
            this.groupBoxSolution1MSM1.Name = "groupBoxSolution1MSM1";
            this.groupBoxSolution1MSM1.TabStop = false;
            // 
            // comboBoxFillPortSolution1MSM1
            // 
            this.comboBoxFillPortSolution1MSM1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFillPortSolution1MSM1.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxFillPortSolution1MSM1, "comboBoxFillPortSolution1MSM1");
            this.comboBoxFillPortSolution1MSM1.Name = "comboBoxFillPortSolution1MSM1";
            this.comboBoxFillPortSolution1MSM1.SelectedIndexChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelFillPortSolution1MSM1
            // 
            resources.ApplyResources(this.labelFillPortSolution1MSM1, "labelFillPortSolution1MSM1");
            this.labelFillPortSolution1MSM1.Name = "labelFillPortSolution1MSM1";
            // 
            // comboBoxDosingPortSolution1MSM1
            // 
            this.comboBoxDosingPortSolution1MSM1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDosingPortSolution1MSM1.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxDosingPortSolution1MSM1, "comboBoxDosingPortSolution1MSM1");
            this.comboBoxDosingPortSolution1MSM1.Name = "comboBoxDosingPortSolution1MSM1";
            this.comboBoxDosingPortSolution1MSM1.SelectedIndexChanged += new System.EventHandler(this.MethodChanged);
            // 
            // textBoxDosingRateSolution1MSM1
            // 
            resources.ApplyResources(this.textBoxDosingRateSolution1MSM1, "textBoxDosingRateSolution1MSM1");
            this.textBoxDosingRateSolution1MSM1.Name = "textBoxDosingRateSolution1MSM1";
            this.textBoxDosingRateSolution1MSM1.ReadOnly = true;
            // 
            // labelDosingRateSolution1UnitMSM1
            // 
            resources.ApplyResources(this.labelDosingRateSolution1UnitMSM1, "labelDosingRateSolution1UnitMSM1");
            this.labelDosingRateSolution1UnitMSM1.Name = "labelDosingRateSolution1UnitMSM1";
            // 
            // labelDosingRateSolution1MSM1
            // 
            resources.ApplyResources(this.labelDosingRateSolution1MSM1, "labelDosingRateSolution1MSM1");
            this.labelDosingRateSolution1MSM1.Name = "labelDosingRateSolution1MSM1";
            // 
            // textBoxDosingTimeSolution1MSM1
            // 
            resources.ApplyResources(this.textBoxDosingTimeSolution1MSM1, "textBoxDosingTimeSolution1MSM1");
            this.textBoxDosingTimeSolution1MSM1.Name = "textBoxDosingTimeSolution1MSM1";
            this.textBoxDosingTimeSolution1MSM1.TextChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelDosingTimeSolution1UnitMSM1
            // 
            resources.ApplyResources(this.labelDosingTimeSolution1UnitMSM1, "labelDosingTimeSolution1UnitMSM1");
            this.labelDosingTimeSolution1UnitMSM1.Name = "labelDosingTimeSolution1UnitMSM1";
            // 
            // labelDosingTimeSolution1MSM1
            // 
            resources.ApplyResources(this.labelDosingTimeSolution1MSM1, "labelDosingTimeSolution1MSM1");
            this.labelDosingTimeSolution1MSM1.Name = "labelDosingTimeSolution1MSM1";
            // 
            // textBoxDosingVolumeSolution1MSM1
            // 
            resources.ApplyResources(this.textBoxDosingVolumeSolution1MSM1, "textBoxDosingVolumeSolution1MSM1");
            this.textBoxDosingVolumeSolution1MSM1.Name = "textBoxDosingVolumeSolution1MSM1";
            this.textBoxDosingVolumeSolution1MSM1.TextChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelDosingVolumeSolution1UnitMSM1
            // 
            resources.ApplyResources(this.labelDosingVolumeSolution1UnitMSM1, "labelDosingVolumeSolution1UnitMSM1");
            this.labelDosingVolumeSolution1UnitMSM1.Name = "labelDosingVolumeSolution1UnitMSM1";
            // 
            // labelDosingVolumeSolution1MSM1
            // 
            resources.ApplyResources(this.labelDosingVolumeSolution1MSM1, "labelDosingVolumeSolution1MSM1");
            this.labelDosingVolumeSolution1MSM1.Name = "labelDosingVolumeSolution1MSM1";
            // 
            // labelDosingPortSolution1MSM1
            // 
            resources.ApplyResources(this.labelDosingPortSolution1MSM1, "labelDosingPortSolution1MSM1");
            this.labelDosingPortSolution1MSM1.Name = "labelDosingPortSolution1MSM1";
            // 
            // ultraLabelMSM1IntervalUnits
            // 
            resources.ApplyResources(this.ultraLabelMSM1IntervalUnits, "ultraLabelMSM1IntervalUnits");
            this.ultraLabelMSM1IntervalUnits.Name = "ultraLabelMSM1IntervalUnits";
            // 
            // ultraTextEditorMSM1Interval
            // 
            resources.ApplyResources(this.ultraTextEditorMSM1Interval, "ultraTextEditorMSM1Interval");
            this.ultraTextEditorMSM1Interval.Name = "ultraTextEditorMSM1Interval";
            this.ultraTextEditorMSM1Interval.TextChanged += new System.EventHandler(this.MethodChanged);
            // 
            // ultraCheckEditorMSM1AutoStep
            // 
            resources.ApplyResources(this.ultraCheckEditorMSM1AutoStep, "ultraCheckEditorMSM1AutoStep");
            this.ultraCheckEditorMSM1AutoStep.Name = "ultraCheckEditorMSM1AutoStep";
            this.ultraCheckEditorMSM1AutoStep.CheckedChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelICMsmAutoStepInterval
            // 
            resources.ApplyResources(this.labelICMsmAutoStepInterval, "labelICMsmAutoStepInterval");
            this.labelICMsmAutoStepInterval.Name = "labelICMsmAutoStepInterval";
            // 
            // ultraGroupBoxMSM2
            // 
            appearance2.BackColor = System.Drawing.Color.Transparent;
            this.ultraGroupBoxMSM2.Appearance = appearance2;
            this.ultraGroupBoxMSM2.Controls.Add(this.groupBoxDosinoRegenerationMSM2);
            this.ultraGroupBoxMSM2.Controls.Add(this.ultraLabelMSM2IntervalUnits);
            this.ultraGroupBoxMSM2.Controls.Add(this.ultraTextEditorMSM2Interval);
            this.ultraGroupBoxMSM2.Controls.Add(this.ultraCheckEditorMSM2AutoStep);
            this.ultraGroupBoxMSM2.Controls.Add(this.label1);
            resources.ApplyResources(this.ultraGroupBoxMSM2, "ultraGroupBoxMSM2");
            this.ultraGroupBoxMSM2.Name = "ultraGroupBoxMSM2";
            // 
            // groupBoxDosinoRegenerationMSM2
            // 
            resources.ApplyResources(this.groupBoxDosinoRegenerationMSM2, "groupBoxDosinoRegenerationMSM2");
            this.groupBoxDosinoRegenerationMSM2.Controls.Add(this.checkBoxSolution2ActiveMSM2);
            this.groupBoxDosinoRegenerationMSM2.Controls.Add(this.labelDosingDeviceMSM2);
            this.groupBoxDosinoRegenerationMSM2.Controls.Add(this.comboBoxDosingDeviceMSM2);
            this.groupBoxDosinoRegenerationMSM2.Controls.Add(this.groupBoxSolution2MSM2);
            this.groupBoxDosinoRegenerationMSM2.Controls.Add(this.groupBoxSolution1MSM2);
            this.groupBoxDosinoRegenerationMSM2.Name = "groupBoxDosinoRegenerationMSM2";
            this.groupBoxDosinoRegenerationMSM2.TabStop = false;
            // 
            // checkBoxSolution2ActiveMSM2
            // 
            resources.ApplyResources(this.checkBoxSolution2ActiveMSM2, "checkBoxSolution2ActiveMSM2");
            this.checkBoxSolution2ActiveMSM2.BackColor = System.Drawing.SystemColors.Control;
            this.checkBoxSolution2ActiveMSM2.Name = "checkBoxSolution2ActiveMSM2";
            this.checkBoxSolution2ActiveMSM2.UseVisualStyleBackColor = true;
            this.checkBoxSolution2ActiveMSM2.CheckedChanged += new System.EventHandler(this.MethodChanged);
            this.checkBoxSolution2ActiveMSM2.CheckStateChanged += new System.EventHandler(this.CheckBoxSolution2ActiveMSM2_CheckStateChanged);
            // 
            // labelDosingDeviceMSM2
            // 
            resources.ApplyResources(this.labelDosingDeviceMSM2, "labelDosingDeviceMSM2");
            this.labelDosingDeviceMSM2.Name = "labelDosingDeviceMSM2";
            // 
            // comboBoxDosingDeviceMSM2
            // 
            this.comboBoxDosingDeviceMSM2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDosingDeviceMSM2.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxDosingDeviceMSM2, "comboBoxDosingDeviceMSM2");
            this.comboBoxDosingDeviceMSM2.Name = "comboBoxDosingDeviceMSM2";
            this.comboBoxDosingDeviceMSM2.SelectedIndexChanged += new System.EventHandler(this.ComboBoxDosingDeviceMSM2_SelectedIndexChanged);
            // 
            // groupBoxSolution2MSM2
            // 
            resources.ApplyResources(this.groupBoxSolution2MSM2, "groupBoxSolution2MSM2");
            this.groupBoxSolution2MSM2.Controls.Add(this.comboBoxFillPortSolution2MSM2);
            this.groupBoxSolution2MSM2.Controls.Add(this.labelFillPortSolution2MSM2);
            this.groupBoxSolution2MSM2.Controls.Add(this.comboBoxDosingPortSolution2MSM2);
            this.groupBoxSolution2MSM2.Controls.Add(this.textBoxDosingRateSolution2MSM2);
            this.groupBoxSolution2MSM2.Controls.Add(this.labelDosingRateSolution2UnitMSM2);
            this.groupBoxSolution2MSM2.Controls.Add(this.labelDosingRateSolution2MSM2);
            this.groupBoxSolution2MSM2.Controls.Add(this.textBoxDosingTimeSolution2MSM2);
            this.groupBoxSolution2MSM2.Controls.Add(this.labelDosingTimeSolution2UnitMSM2);
            this.groupBoxSolution2MSM2.Controls.Add(this.labelDosingTimeSolution2MSM2);
            this.groupBoxSolution2MSM2.Controls.Add(this.textBoxDosingVolumeSolution2MSM2);
            this.groupBoxSolution2MSM2.Controls.Add(this.labelDosingVolumeSolution2UnitMSM2);
            this.groupBoxSolution2MSM2.Controls.Add(this.labelDosingVolumeSolution2MSM2);
            this.groupBoxSolution2MSM2.Controls.Add(this.labelDosingPortSolution2MSM2);
            this.groupBoxSolution2MSM2.Name = "groupBoxSolution2MSM2";
            this.groupBoxSolution2MSM2.TabStop = false;
            // 
            // comboBoxFillPortSolution2MSM2
            // 
            this.comboBoxFillPortSolution2MSM2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFillPortSolution2MSM2.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxFillPortSolution2MSM2, "comboBoxFillPortSolution2MSM2");
            this.comboBoxFillPortSolution2MSM2.Name = "comboBoxFillPortSolution2MSM2";
            this.comboBoxFillPortSolution2MSM2.SelectedIndexChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelFillPortSolution2MSM2
            // 
            resources.ApplyResources(this.labelFillPortSolution2MSM2, "labelFillPortSolution2MSM2");
            this.labelFillPortSolution2MSM2.Name = "labelFillPortSolution2MSM2";
            // 
            // comboBoxDosingPortSolution2MSM2
            // 
            this.comboBoxDosingPortSolution2MSM2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDosingPortSolution2MSM2.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxDosingPortSolution2MSM2, "comboBoxDosingPortSolution2MSM2");
            this.comboBoxDosingPortSolution2MSM2.Name = "comboBoxDosingPortSolution2MSM2";
            this.comboBoxDosingPortSolution2MSM2.SelectedIndexChanged += new System.EventHandler(this.MethodChanged);
            // 
            // textBoxDosingRateSolution2MSM2
            // 
            resources.ApplyResources(this.textBoxDosingRateSolution2MSM2, "textBoxDosingRateSolution2MSM2");
            this.textBoxDosingRateSolution2MSM2.Name = "textBoxDosingRateSolution2MSM2";
            this.textBoxDosingRateSolution2MSM2.ReadOnly = true;
            // 
            // labelDosingRateSolution2UnitMSM2
            // 
            resources.ApplyResources(this.labelDosingRateSolution2UnitMSM2, "labelDosingRateSolution2UnitMSM2");
            this.labelDosingRateSolution2UnitMSM2.Name = "labelDosingRateSolution2UnitMSM2";
            // 
            // labelDosingRateSolution2MSM2
            // 
            resources.ApplyResources(this.labelDosingRateSolution2MSM2, "labelDosingRateSolution2MSM2");
            this.labelDosingRateSolution2MSM2.Name = "labelDosingRateSolution2MSM2";
            // 
            // textBoxDosingTimeSolution2MSM2
            // 
            resources.ApplyResources(this.textBoxDosingTimeSolution2MSM2, "textBoxDosingTimeSolution2MSM2");
            this.textBoxDosingTimeSolution2MSM2.Name = "textBoxDosingTimeSolution2MSM2";
            this.textBoxDosingTimeSolution2MSM2.TextChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelDosingTimeSolution2UnitMSM2
            // 
            resources.ApplyResources(this.labelDosingTimeSolution2UnitMSM2, "labelDosingTimeSolution2UnitMSM2");
            this.labelDosingTimeSolution2UnitMSM2.Name = "labelDosingTimeSolution2UnitMSM2";
            // 
            // labelDosingTimeSolution2MSM2
            // 
            resources.ApplyResources(this.labelDosingTimeSolution2MSM2, "labelDosingTimeSolution2MSM2");
            this.labelDosingTimeSolution2MSM2.Name = "labelDosingTimeSolution2MSM2";
            // 
            // textBoxDosingVolumeSolution2MSM2
            // 
            resources.ApplyResources(this.textBoxDosingVolumeSolution2MSM2, "textBoxDosingVolumeSolution2MSM2");
            this.textBoxDosingVolumeSolution2MSM2.Name = "textBoxDosingVolumeSolution2MSM2";
            this.textBoxDosingVolumeSolution2MSM2.TextChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelDosingVolumeSolution2UnitMSM2
            // 
            resources.ApplyResources(this.labelDosingVolumeSolution2UnitMSM2, "labelDosingVolumeSolution2UnitMSM2");
            this.labelDosingVolumeSolution2UnitMSM2.Name = "labelDosingVolumeSolution2UnitMSM2";
            // 
            // labelDosingVolumeSolution2MSM2
            // 
            resources.ApplyResources(this.labelDosingVolumeSolution2MSM2, "labelDosingVolumeSolution2MSM2");
            this.labelDosingVolumeSolution2MSM2.Name = "labelDosingVolumeSolution2MSM2";
            // 
            // labelDosingPortSolution2MSM2
            // 
            resources.ApplyResources(this.labelDosingPortSolution2MSM2, "labelDosingPortSolution2MSM2");
            this.labelDosingPortSolution2MSM2.Name = "labelDosingPortSolution2MSM2";
            // 
            // groupBoxSolution1MSM2
            // 
            resources.ApplyResources(this.groupBoxSolution1MSM2, "groupBoxSolution1MSM2");
            this.groupBoxSolution1MSM2.Controls.Add(this.comboBoxFillPortSolution1MSM2);
            this.groupBoxSolution1MSM2.Controls.Add(this.labelFillPortSolution1MSM2);
            this.groupBoxSolution1MSM2.Controls.Add(this.comboBoxDosingPortSolution1MSM2);
            this.groupBoxSolution1MSM2.Controls.Add(this.textBoxDosingRateSolution1MSM2);
            this.groupBoxSolution1MSM2.Controls.Add(this.labelDosingRateSolution1UnitMSM2);
            this.groupBoxSolution1MSM2.Controls.Add(this.labelDosingRateSolution1MSM2);
            this.groupBoxSolution1MSM2.Controls.Add(this.textBoxDosingTimeSolution1MSM2);
            this.groupBoxSolution1MSM2.Controls.Add(this.labelDosingTimeSolution1UnitMSM2);
            this.groupBoxSolution1MSM2.Controls.Add(this.labelDosingTimeSolution1MSM2);
            this.groupBoxSolution1MSM2.Controls.Add(this.textBoxDosingVolumeSolution1MSM2);
            this.groupBoxSolution1MSM2.Controls.Add(this.labelDosingVolumeSolution1UnitMSM2);
            this.groupBoxSolution1MSM2.Controls.Add(this.labelDosingVolumeSolution1MSM2);
            this.groupBoxSolution1MSM2.Controls.Add(this.labelDosingPortSolution1MSM2);
            this.groupBoxSolution1MSM2.Name = "groupBoxSolution1MSM2";
            this.groupBoxSolution1MSM2.TabStop = false;
            // 
            // comboBoxFillPortSolution1MSM2
            // 
            this.comboBoxFillPortSolution1MSM2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFillPortSolution1MSM2.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxFillPortSolution1MSM2, "comboBoxFillPortSolution1MSM2");
            this.comboBoxFillPortSolution1MSM2.Name = "comboBoxFillPortSolution1MSM2";
            this.comboBoxFillPortSolution1MSM2.SelectedIndexChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelFillPortSolution1MSM2
            // 
            resources.ApplyResources(this.labelFillPortSolution1MSM2, "labelFillPortSolution1MSM2");
            this.labelFillPortSolution1MSM2.Name = "labelFillPortSolution1MSM2";
            // 
            // comboBoxDosingPortSolution1MSM2
            // 
            this.comboBoxDosingPortSolution1MSM2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDosingPortSolution1MSM2.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxDosingPortSolution1MSM2, "comboBoxDosingPortSolution1MSM2");
            this.comboBoxDosingPortSolution1MSM2.Name = "comboBoxDosingPortSolution1MSM2";
            this.comboBoxDosingPortSolution1MSM2.SelectedIndexChanged += new System.EventHandler(this.MethodChanged);
            // 
            // textBoxDosingRateSolution1MSM2
            // 
            resources.ApplyResources(this.textBoxDosingRateSolution1MSM2, "textBoxDosingRateSolution1MSM2");
            this.textBoxDosingRateSolution1MSM2.Name = "textBoxDosingRateSolution1MSM2";
            this.textBoxDosingRateSolution1MSM2.ReadOnly = true;
            // 
            // labelDosingRateSolution1UnitMSM2
            // 
            resources.ApplyResources(this.labelDosingRateSolution1UnitMSM2, "labelDosingRateSolution1UnitMSM2");
            this.labelDosingRateSolution1UnitMSM2.Name = "labelDosingRateSolution1UnitMSM2";
            // 
            // labelDosingRateSolution1MSM2
            // 
            resources.ApplyResources(this.labelDosingRateSolution1MSM2, "labelDosingRateSolution1MSM2");
            this.labelDosingRateSolution1MSM2.Name = "labelDosingRateSolution1MSM2";
            // 
            // textBoxDosingTimeSolution1MSM2
            // 
            resources.ApplyResources(this.textBoxDosingTimeSolution1MSM2, "textBoxDosingTimeSolution1MSM2");
            this.textBoxDosingTimeSolution1MSM2.Name = "textBoxDosingTimeSolution1MSM2";
            this.textBoxDosingTimeSolution1MSM2.TextChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelDosingTimeSolution1UnitMSM2
            // 
            resources.ApplyResources(this.labelDosingTimeSolution1UnitMSM2, "labelDosingTimeSolution1UnitMSM2");
            this.labelDosingTimeSolution1UnitMSM2.Name = "labelDosingTimeSolution1UnitMSM2";
            // 
            // labelDosingTimeSolution1MSM2
            // 
            resources.ApplyResources(this.labelDosingTimeSolution1MSM2, "labelDosingTimeSolution1MSM2");
            this.labelDosingTimeSolution1MSM2.Name = "labelDosingTimeSolution1MSM2";
            // 
            // textBoxDosingVolumeSolution1MSM2
            // 
            resources.ApplyResources(this.textBoxDosingVolumeSolution1MSM2, "textBoxDosingVolumeSolution1MSM2");
            this.textBoxDosingVolumeSolution1MSM2.Name = "textBoxDosingVolumeSolution1MSM2";
            this.textBoxDosingVolumeSolution1MSM2.TextChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelDosingVolumeSolution1UnitMSM2
            // 
            resources.ApplyResources(this.labelDosingVolumeSolution1UnitMSM2, "labelDosingVolumeSolution1UnitMSM2");
            this.labelDosingVolumeSolution1UnitMSM2.Name = "labelDosingVolumeSolution1UnitMSM2";
            // 
            // labelDosingVolumeSolution1MSM2
            // 
            resources.ApplyResources(this.labelDosingVolumeSolution1MSM2, "labelDosingVolumeSolution1MSM2");
            this.labelDosingVolumeSolution1MSM2.Name = "labelDosingVolumeSolution1MSM2";
            // 
            // labelDosingPortSolution1MSM2
            // 
            resources.ApplyResources(this.labelDosingPortSolution1MSM2, "labelDosingPortSolution1MSM2");
            this.labelDosingPortSolution1MSM2.Name = "labelDosingPortSolution1MSM2";
            // 
            // ultraLabelMSM2IntervalUnits
            // 
            resources.ApplyResources(this.ultraLabelMSM2IntervalUnits, "ultraLabelMSM2IntervalUnits");
            this.ultraLabelMSM2IntervalUnits.Name = "ultraLabelMSM2IntervalUnits";
            // 
            // ultraTextEditorMSM2Interval
            // 
            resources.ApplyResources(this.ultraTextEditorMSM2Interval, "ultraTextEditorMSM2Interval");
            this.ultraTextEditorMSM2Interval.Name = "ultraTextEditorMSM2Interval";
            this.ultraTextEditorMSM2Interval.TextChanged += new System.EventHandler(this.MethodChanged);
            // 
            // ultraCheckEditorMSM2AutoStep
            // 
            resources.ApplyResources(this.ultraCheckEditorMSM2AutoStep, "ultraCheckEditorMSM2AutoStep");
            this.ultraCheckEditorMSM2AutoStep.Name = "ultraCheckEditorMSM2AutoStep";
            this.ultraCheckEditorMSM2AutoStep.CheckedChanged += new System.EventHandler(this.MethodChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // ultraExplorerBarContainerControl5
            // 
            this.ultraExplorerBarContainerControl5.Controls.Add(this.tableLayoutPanelMCS);
            resources.ApplyResources(this.ultraExplorerBarContainerControl5, "ultraExplorerBarContainerControl5");
            this.ultraExplorerBarContainerControl5.Name = "ultraExplorerBarContainerControl5";
            // 
            // tableLayoutPanelMCS
            // 
            this.tableLayoutPanelMCS.Controls.Add(this.groupBoxMCS4, 3, 0);
            this.tableLayoutPanelMCS.Controls.Add(this.groupBoxMCS3, 2, 0);
            this.tableLayoutPanelMCS.Controls.Add(this.groupBoxMCS1, 0, 0);
            this.tableLayoutPanelMCS.Controls.Add(this.groupBoxMCS2, 1, 0);
            resources.ApplyResources(this.tableLayoutPanelMCS, "tableLayoutPanelMCS");
            this.tableLayoutPanelMCS.Name = "tableLayoutPanelMCS";
            // 
            // groupBoxMCS4
            // 
            this.groupBoxMCS4.Controls.Add(this.checkBoxMCS4On);
            resources.ApplyResources(this.groupBoxMCS4, "groupBoxMCS4");
            this.groupBoxMCS4.Name = "groupBoxMCS4";
            this.groupBoxMCS4.TabStop = false;
            // 
            // checkBoxMCS4On
            // 
            resources.ApplyResources(this.checkBoxMCS4On, "checkBoxMCS4On");
            this.checkBoxMCS4On.Name = "checkBoxMCS4On";
            this.checkBoxMCS4On.UseVisualStyleBackColor = true;
            this.checkBoxMCS4On.CheckedChanged += new System.EventHandler(this.MethodChanged);
            // 
            // groupBoxMCS3
            // 
            this.groupBoxMCS3.Controls.Add(this.checkBoxMCS3On);
            resources.ApplyResources(this.groupBoxMCS3, "groupBoxMCS3");
            this.groupBoxMCS3.Name = "groupBoxMCS3";
            this.groupBoxMCS3.TabStop = false;
            // 
            // checkBoxMCS3On
            // 
            resources.ApplyResources(this.checkBoxMCS3On, "checkBoxMCS3On");
            this.checkBoxMCS3On.Name = "checkBoxMCS3On";
            this.checkBoxMCS3On.UseVisualStyleBackColor = true;
            this.checkBoxMCS3On.CheckedChanged += new System.EventHandler(this.MethodChanged);
            // 
            // groupBoxMCS1
            // 
            this.groupBoxMCS1.Controls.Add(this.checkBoxMCS1On);
            resources.ApplyResources(this.groupBoxMCS1, "groupBoxMCS1");
            this.groupBoxMCS1.Name = "groupBoxMCS1";
            this.groupBoxMCS1.TabStop = false;
            // 
            // checkBoxMCS1On
            // 
            resources.ApplyResources(this.checkBoxMCS1On, "checkBoxMCS1On");
            this.checkBoxMCS1On.Name = "checkBoxMCS1On";
            this.checkBoxMCS1On.UseVisualStyleBackColor = true;
            this.checkBoxMCS1On.CheckedChanged += new System.EventHandler(this.MethodChanged);
            // 
            // groupBoxMCS2
            // 
            this.groupBoxMCS2.Controls.Add(this.checkBoxMCS2On);
            resources.ApplyResources(this.groupBoxMCS2, "groupBoxMCS2");
            this.groupBoxMCS2.Name = "groupBoxMCS2";
            this.groupBoxMCS2.TabStop = false;
            // 
            // checkBoxMCS2On
            // 
            resources.ApplyResources(this.checkBoxMCS2On, "checkBoxMCS2On");
            this.checkBoxMCS2On.Name = "checkBoxMCS2On";
            this.checkBoxMCS2On.UseVisualStyleBackColor = true;
            this.checkBoxMCS2On.CheckedChanged += new System.EventHandler(this.MethodChanged);
            // 
            // ultraExplorerBarContainerControl6
            // 
            this.ultraExplorerBarContainerControl6.Controls.Add(this.tableLayoutPanelDegasser);
            resources.ApplyResources(this.ultraExplorerBarContainerControl6, "ultraExplorerBarContainerControl6");
            this.ultraExplorerBarContainerControl6.Name = "ultraExplorerBarContainerControl6";
            // 
            // tableLayoutPanelDegasser
            // 
            this.tableLayoutPanelDegasser.Controls.Add(this.groupBoxDegasser4, 3, 0);
            this.tableLayoutPanelDegasser.Controls.Add(this.groupBoxDegasser3, 2, 0);
            this.tableLayoutPanelDegasser.Controls.Add(this.groupBoxDegasser1, 0, 0);
            this.tableLayoutPanelDegasser.Controls.Add(this.groupBoxDegasser2, 1, 0);
            resources.ApplyResources(this.tableLayoutPanelDegasser, "tableLayoutPanelDegasser");
            this.tableLayoutPanelDegasser.Name = "tableLayoutPanelDegasser";
            // 
            // groupBoxDegasser4
            // 
            this.groupBoxDegasser4.Controls.Add(this.checkBoxDegasser4On);
            resources.ApplyResources(this.groupBoxDegasser4, "groupBoxDegasser4");
            this.groupBoxDegasser4.Name = "groupBoxDegasser4";
            this.groupBoxDegasser4.TabStop = false;
            // 
            // checkBoxDegasser4On
            // 
            resources.ApplyResources(this.checkBoxDegasser4On, "checkBoxDegasser4On");
            this.checkBoxDegasser4On.Name = "checkBoxDegasser4On";
            this.checkBoxDegasser4On.UseVisualStyleBackColor = true;
            this.checkBoxDegasser4On.CheckedChanged += new System.EventHandler(this.MethodChanged);
            // 
            // groupBoxDegasser3
            // 
            this.groupBoxDegasser3.Controls.Add(this.checkBoxDegasser3On);
            resources.ApplyResources(this.groupBoxDegasser3, "groupBoxDegasser3");
            this.groupBoxDegasser3.Name = "groupBoxDegasser3";
            this.groupBoxDegasser3.TabStop = false;
            // 
            // checkBoxDegasser3On
            // 
            resources.ApplyResources(this.checkBoxDegasser3On, "checkBoxDegasser3On");
            this.checkBoxDegasser3On.Name = "checkBoxDegasser3On";
            this.checkBoxDegasser3On.UseVisualStyleBackColor = true;
            this.checkBoxDegasser3On.CheckedChanged += new System.EventHandler(this.MethodChanged);
            // 
            // groupBoxDegasser1
            // 
            this.groupBoxDegasser1.Controls.Add(this.checkBoxDegasser1On);
            resources.ApplyResources(this.groupBoxDegasser1, "groupBoxDegasser1");
            this.groupBoxDegasser1.Name = "groupBoxDegasser1";
            this.groupBoxDegasser1.TabStop = false;
            // 
            // checkBoxDegasser1On
            // 
            resources.ApplyResources(this.checkBoxDegasser1On, "checkBoxDegasser1On");
            this.checkBoxDegasser1On.Name = "checkBoxDegasser1On";
            this.checkBoxDegasser1On.UseVisualStyleBackColor = true;
            this.checkBoxDegasser1On.CheckedChanged += new System.EventHandler(this.MethodChanged);
            // 
            // groupBoxDegasser2
            // 
            this.groupBoxDegasser2.Controls.Add(this.checkBoxDegasser2On);
            resources.ApplyResources(this.groupBoxDegasser2, "groupBoxDegasser2");
            this.groupBoxDegasser2.Name = "groupBoxDegasser2";
            this.groupBoxDegasser2.TabStop = false;
            // 
            // checkBoxDegasser2On
            // 
            resources.ApplyResources(this.checkBoxDegasser2On, "checkBoxDegasser2On");
            this.checkBoxDegasser2On.Name = "checkBoxDegasser2On";
            this.checkBoxDegasser2On.UseVisualStyleBackColor = true;
            this.checkBoxDegasser2On.CheckedChanged += new System.EventHandler(this.MethodChanged);
            // 
            // ultraExplorerBarContainerControl7
            // 
            this.ultraExplorerBarContainerControl7.Controls.Add(this.tableLayoutPanelPerPump);
            resources.ApplyResources(this.ultraExplorerBarContainerControl7, "ultraExplorerBarContainerControl7");
            this.ultraExplorerBarContainerControl7.Name = "ultraExplorerBarContainerControl7";
            // 
            // tableLayoutPanelPerPump
            // 
            this.tableLayoutPanelPerPump.Controls.Add(this.groupBoxPerPump4, 3, 0);
            this.tableLayoutPanelPerPump.Controls.Add(this.groupBoxPerPump3, 2, 0);
            this.tableLayoutPanelPerPump.Controls.Add(this.groupBoxPerPump1, 0, 0);
            this.tableLayoutPanelPerPump.Controls.Add(this.groupBoxPerPump2, 1, 0);
            resources.ApplyResources(this.tableLayoutPanelPerPump, "tableLayoutPanelPerPump");
            this.tableLayoutPanelPerPump.Name = "tableLayoutPanelPerPump";
            // 
            // groupBoxPerPump4
            // 
            this.groupBoxPerPump4.Controls.Add(this.textBoxPerPump4Rate);
            this.groupBoxPerPump4.Controls.Add(this.labelPerPump4Rate);
            this.groupBoxPerPump4.Controls.Add(this.checkBoxPerPump4On);
            resources.ApplyResources(this.groupBoxPerPump4, "groupBoxPerPump4");
            this.groupBoxPerPump4.Name = "groupBoxPerPump4";
            this.groupBoxPerPump4.TabStop = false;
            // 
            // textBoxPerPump4Rate
            // 
            resources.ApplyResources(this.textBoxPerPump4Rate, "textBoxPerPump4Rate");
            this.textBoxPerPump4Rate.Name = "textBoxPerPump4Rate";
            this.textBoxPerPump4Rate.TextChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelPerPump4Rate
            // 
            resources.ApplyResources(this.labelPerPump4Rate, "labelPerPump4Rate");
            this.labelPerPump4Rate.Name = "labelPerPump4Rate";
            // 
            // checkBoxPerPump4On
            // 
            resources.ApplyResources(this.checkBoxPerPump4On, "checkBoxPerPump4On");
            this.checkBoxPerPump4On.Name = "checkBoxPerPump4On";
            this.checkBoxPerPump4On.UseVisualStyleBackColor = true;
            this.checkBoxPerPump4On.CheckedChanged += new System.EventHandler(this.MethodChanged);
            // 
            // groupBoxPerPump3
            // 
            this.groupBoxPerPump3.Controls.Add(this.textBoxPerPump3Rate);
            this.groupBoxPerPump3.Controls.Add(this.labelPerPump3Rate);
            this.groupBoxPerPump3.Controls.Add(this.checkBoxPerPump3On);
            resources.ApplyResources(this.groupBoxPerPump3, "groupBoxPerPump3");
            this.groupBoxPerPump3.Name = "groupBoxPerPump3";
            this.groupBoxPerPump3.TabStop = false;
            // 
            // textBoxPerPump3Rate
            // 
            resources.ApplyResources(this.textBoxPerPump3Rate, "textBoxPerPump3Rate");
            this.textBoxPerPump3Rate.Name = "textBoxPerPump3Rate";
            this.textBoxPerPump3Rate.TextChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelPerPump3Rate
            // 
            resources.ApplyResources(this.labelPerPump3Rate, "labelPerPump3Rate");
            this.labelPerPump3Rate.Name = "labelPerPump3Rate";
            // 
            // checkBoxPerPump3On
            // 
            resources.ApplyResources(this.checkBoxPerPump3On, "checkBoxPerPump3On");
            this.checkBoxPerPump3On.Name = "checkBoxPerPump3On";
            this.checkBoxPerPump3On.UseVisualStyleBackColor = true;
            this.checkBoxPerPump3On.CheckedChanged += new System.EventHandler(this.MethodChanged);
            // 
            // groupBoxPerPump1
            // 
            this.groupBoxPerPump1.Controls.Add(this.textBoxPerPump1Rate);
            this.groupBoxPerPump1.Controls.Add(this.labelPerPump1Rate);
            this.groupBoxPerPump1.Controls.Add(this.checkBoxPerPump1On);
            resources.ApplyResources(this.groupBoxPerPump1, "groupBoxPerPump1");
            this.groupBoxPerPump1.Name = "groupBoxPerPump1";
            this.groupBoxPerPump1.TabStop = false;
            // 
            // textBoxPerPump1Rate
            // 
            resources.ApplyResources(this.textBoxPerPump1Rate, "textBoxPerPump1Rate");
            this.textBoxPerPump1Rate.Name = "textBoxPerPump1Rate";
            this.textBoxPerPump1Rate.TextChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelPerPump1Rate
            // 
            resources.ApplyResources(this.labelPerPump1Rate, "labelPerPump1Rate");
            this.labelPerPump1Rate.Name = "labelPerPump1Rate";
            // 
            // checkBoxPerPump1On
            // 
            resources.ApplyResources(this.checkBoxPerPump1On, "checkBoxPerPump1On");
            this.checkBoxPerPump1On.Name = "checkBoxPerPump1On";
            this.checkBoxPerPump1On.UseVisualStyleBackColor = true;
            this.checkBoxPerPump1On.CheckedChanged += new System.EventHandler(this.MethodChanged);
            // 
            // groupBoxPerPump2
            // 
            this.groupBoxPerPump2.Controls.Add(this.textBoxPerPump2Rate);
            this.groupBoxPerPump2.Controls.Add(this.labelPerPump2Rate);
            this.groupBoxPerPump2.Controls.Add(this.checkBoxPerPump2On);
            resources.ApplyResources(this.groupBoxPerPump2, "groupBoxPerPump2");
            this.groupBoxPerPump2.Name = "groupBoxPerPump2";
            this.groupBoxPerPump2.TabStop = false;
            // 
            // textBoxPerPump2Rate
            // 
            resources.ApplyResources(this.textBoxPerPump2Rate, "textBoxPerPump2Rate");
            this.textBoxPerPump2Rate.Name = "textBoxPerPump2Rate";
            this.textBoxPerPump2Rate.TextChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelPerPump2Rate
            // 
            resources.ApplyResources(this.labelPerPump2Rate, "labelPerPump2Rate");
            this.labelPerPump2Rate.Name = "labelPerPump2Rate";
            // 
            // checkBoxPerPump2On
            // 
            resources.ApplyResources(this.checkBoxPerPump2On, "checkBoxPerPump2On");
            this.checkBoxPerPump2On.Name = "checkBoxPerPump2On";
            this.checkBoxPerPump2On.UseVisualStyleBackColor = true;
            this.checkBoxPerPump2On.CheckedChanged += new System.EventHandler(this.MethodChanged);
            // 
            // ultraExplorerBarContainerControl3
            // 
            this.ultraExplorerBarContainerControl3.Controls.Add(this.tableLayoutPanelColumnHeater);
            resources.ApplyResources(this.ultraExplorerBarContainerControl3, "ultraExplorerBarContainerControl3");
            this.ultraExplorerBarContainerControl3.Name = "ultraExplorerBarContainerControl3";
            // 
            // tableLayoutPanelColumnHeater
            // 
            this.tableLayoutPanelColumnHeater.Controls.Add(this.groupBoxColumnHeater, 0, 0);
            resources.ApplyResources(this.tableLayoutPanelColumnHeater, "tableLayoutPanelColumnHeater");
            this.tableLayoutPanelColumnHeater.Name = "tableLayoutPanelColumnHeater";
            // 
            // groupBoxColumnHeater
            // 
            this.groupBoxColumnHeater.Controls.Add(this.checkBoxColumnHeaterWaitForStableTemp);
            this.groupBoxColumnHeater.Controls.Add(this.labelColumnHeaterTemperatureUnit);
            this.groupBoxColumnHeater.Controls.Add(this.textBoxColumnHeaterTemp);
            this.groupBoxColumnHeater.Controls.Add(this.labelColumnHeaterTemp);
            this.groupBoxColumnHeater.Controls.Add(this.checkBoxColumnHeaterOn);
            resources.ApplyResources(this.groupBoxColumnHeater, "groupBoxColumnHeater");
            this.groupBoxColumnHeater.Name = "groupBoxColumnHeater";
            this.groupBoxColumnHeater.TabStop = false;
            // 
            // checkBoxColumnHeaterWaitForStableTemp
            // 
            resources.ApplyResources(this.checkBoxColumnHeaterWaitForStableTemp, "checkBoxColumnHeaterWaitForStableTemp");
            this.checkBoxColumnHeaterWaitForStableTemp.Name = "checkBoxColumnHeaterWaitForStableTemp";
            this.checkBoxColumnHeaterWaitForStableTemp.UseVisualStyleBackColor = true;
            this.checkBoxColumnHeaterWaitForStableTemp.CheckedChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelColumnHeaterTemperatureUnit
            // 
            resources.ApplyResources(this.labelColumnHeaterTemperatureUnit, "labelColumnHeaterTemperatureUnit");
            this.labelColumnHeaterTemperatureUnit.Name = "labelColumnHeaterTemperatureUnit";
            // 
            // textBoxColumnHeaterTemp
            // 
            resources.ApplyResources(this.textBoxColumnHeaterTemp, "textBoxColumnHeaterTemp");
            this.textBoxColumnHeaterTemp.Name = "textBoxColumnHeaterTemp";
            this.textBoxColumnHeaterTemp.TextChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelColumnHeaterTemp
            // 
            resources.ApplyResources(this.labelColumnHeaterTemp, "labelColumnHeaterTemp");
            this.labelColumnHeaterTemp.Name = "labelColumnHeaterTemp";
            // 
            // checkBoxColumnHeaterOn
            // 
            resources.ApplyResources(this.checkBoxColumnHeaterOn, "checkBoxColumnHeaterOn");
            this.checkBoxColumnHeaterOn.Name = "checkBoxColumnHeaterOn";
            this.checkBoxColumnHeaterOn.UseVisualStyleBackColor = true;
            this.checkBoxColumnHeaterOn.CheckedChanged += new System.EventHandler(this.MethodChanged);
            // 
            // ultraExplorerBarContainerControl8
            // 
            this.ultraExplorerBarContainerControl8.Controls.Add(this.tableLayoutPanelCondDetector);
            resources.ApplyResources(this.ultraExplorerBarContainerControl8, "ultraExplorerBarContainerControl8");
            this.ultraExplorerBarContainerControl8.Name = "ultraExplorerBarContainerControl8";
            // 
            // tableLayoutPanelCondDetector
            // 
            this.tableLayoutPanelCondDetector.Controls.Add(this.groupBoxCondDetector1, 0, 0);
            this.tableLayoutPanelCondDetector.Controls.Add(this.groupBoxCondDetector2, 1, 0);
            resources.ApplyResources(this.tableLayoutPanelCondDetector, "tableLayoutPanelCondDetector");
            this.tableLayoutPanelCondDetector.Name = "tableLayoutPanelCondDetector";
            // 
            // groupBoxCondDetector1
            // 
            this.groupBoxCondDetector1.Controls.Add(this.comboBoxCondDetector1Polarity);
            this.groupBoxCondDetector1.Controls.Add(this.labelCondDetector1Polarity);
            this.groupBoxCondDetector1.Controls.Add(this.labelCondDetector1TempCoeeficient);
            this.groupBoxCondDetector1.Controls.Add(this.labelCondDetector1TempCoeeficientUnit);
            this.groupBoxCondDetector1.Controls.Add(this.textBoxCondDetector1TempCoeeficient);
            resources.ApplyResources(this.groupBoxCondDetector1, "groupBoxCondDetector1");
            this.groupBoxCondDetector1.Name = "groupBoxCondDetector1";
            this.groupBoxCondDetector1.TabStop = false;
            // 
            // comboBoxCondDetector1Polarity
            // 
            resources.ApplyResources(this.comboBoxCondDetector1Polarity, "comboBoxCondDetector1Polarity");
            this.comboBoxCondDetector1Polarity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCondDetector1Polarity.Name = "comboBoxCondDetector1Polarity";
            this.comboBoxCondDetector1Polarity.SelectedIndexChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelCondDetector1Polarity
            // 
            resources.ApplyResources(this.labelCondDetector1Polarity, "labelCondDetector1Polarity");
            this.labelCondDetector1Polarity.Name = "labelCondDetector1Polarity";
            // 
            // labelCondDetector1TempCoeeficient
            // 
            resources.ApplyResources(this.labelCondDetector1TempCoeeficient, "labelCondDetector1TempCoeeficient");
            this.labelCondDetector1TempCoeeficient.Name = "labelCondDetector1TempCoeeficient";
            // 
            // labelCondDetector1TempCoeeficientUnit
            // 
            resources.ApplyResources(this.labelCondDetector1TempCoeeficientUnit, "labelCondDetector1TempCoeeficientUnit");
            this.labelCondDetector1TempCoeeficientUnit.Name = "labelCondDetector1TempCoeeficientUnit";
            // 
            // textBoxCondDetector1TempCoeeficient
            // 
            resources.ApplyResources(this.textBoxCondDetector1TempCoeeficient, "textBoxCondDetector1TempCoeeficient");
            this.textBoxCondDetector1TempCoeeficient.Name = "textBoxCondDetector1TempCoeeficient";
            this.textBoxCondDetector1TempCoeeficient.TextChanged += new System.EventHandler(this.MethodChanged);
            // 
            // groupBoxCondDetector2
            // 
            this.groupBoxCondDetector2.Controls.Add(this.comboBoxCondDetector2Polarity);
            this.groupBoxCondDetector2.Controls.Add(this.labelCondDetector2Polarity);
            this.groupBoxCondDetector2.Controls.Add(this.labelCondDetector2TempCoeeficient);
            this.groupBoxCondDetector2.Controls.Add(this.labelCondDetector2TempCoeeficientUnit);
            this.groupBoxCondDetector2.Controls.Add(this.textBoxCondDetector2TempCoeeficient);
            resources.ApplyResources(this.groupBoxCondDetector2, "groupBoxCondDetector2");
            this.groupBoxCondDetector2.Name = "groupBoxCondDetector2";
            this.groupBoxCondDetector2.TabStop = false;
            // 
            // comboBoxCondDetector2Polarity
            // 
            resources.ApplyResources(this.comboBoxCondDetector2Polarity, "comboBoxCondDetector2Polarity");
            this.comboBoxCondDetector2Polarity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCondDetector2Polarity.Name = "comboBoxCondDetector2Polarity";
            this.comboBoxCondDetector2Polarity.SelectedIndexChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelCondDetector2Polarity
            // 
            resources.ApplyResources(this.labelCondDetector2Polarity, "labelCondDetector2Polarity");
            this.labelCondDetector2Polarity.Name = "labelCondDetector2Polarity";
            // 
            // labelCondDetector2TempCoeeficient
            // 
            resources.ApplyResources(this.labelCondDetector2TempCoeeficient, "labelCondDetector2TempCoeeficient");
            this.labelCondDetector2TempCoeeficient.Name = "labelCondDetector2TempCoeeficient";
            // 
            // labelCondDetector2TempCoeeficientUnit
            // 
            resources.ApplyResources(this.labelCondDetector2TempCoeeficientUnit, "labelCondDetector2TempCoeeficientUnit");
            this.labelCondDetector2TempCoeeficientUnit.Name = "labelCondDetector2TempCoeeficientUnit";
            // 
            // textBoxCondDetector2TempCoeeficient
            // 
            resources.ApplyResources(this.textBoxCondDetector2TempCoeeficient, "textBoxCondDetector2TempCoeeficient");
            this.textBoxCondDetector2TempCoeeficient.Name = "textBoxCondDetector2TempCoeeficient";
            this.textBoxCondDetector2TempCoeeficient.TextChanged += new System.EventHandler(this.MethodChanged);
            // 
            // ultraExplorerBarContainerControl9
            // 
            this.ultraExplorerBarContainerControl9.Controls.Add(this.groupBoxAmperometricDetector);
            resources.ApplyResources(this.ultraExplorerBarContainerControl9, "ultraExplorerBarContainerControl9");
            this.ultraExplorerBarContainerControl9.Name = "ultraExplorerBarContainerControl9";
            // 
            // groupBoxAmperometricDetector
            // 
            this.groupBoxAmperometricDetector.Controls.Add(this.comboBoxCellState);
            this.groupBoxAmperometricDetector.Controls.Add(this.label2);
            this.groupBoxAmperometricDetector.Controls.Add(this.checkBoxMonitorTemperatureStability);
            this.groupBoxAmperometricDetector.Controls.Add(this.buttonSettings);
            this.groupBoxAmperometricDetector.Controls.Add(this.labelCellTemperatureUnits);
            this.groupBoxAmperometricDetector.Controls.Add(this.textBoxCellTemperature);
            this.groupBoxAmperometricDetector.Controls.Add(this.comboBoxMeasuringMode);
            this.groupBoxAmperometricDetector.Controls.Add(this.labelCellTemperature);
            this.groupBoxAmperometricDetector.Controls.Add(this.labelMeasuringMode);
            resources.ApplyResources(this.groupBoxAmperometricDetector, "groupBoxAmperometricDetector");
            this.groupBoxAmperometricDetector.Name = "groupBoxAmperometricDetector";
            this.groupBoxAmperometricDetector.TabStop = false;
            // 
            // comboBoxCellState
            // 
            this.comboBoxCellState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCellState.FormattingEnabled = true;
            this.comboBoxCellState.Items.AddRange(new object[] {
            resources.GetString("comboBoxCellState.Items"),
            resources.GetString("comboBoxCellState.Items1")});
            resources.ApplyResources(this.comboBoxCellState, "comboBoxCellState");
            this.comboBoxCellState.Name = "comboBoxCellState";
            this.comboBoxCellState.SelectedIndexChanged += new System.EventHandler(this.MethodChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // checkBoxMonitorTemperatureStability
            // 
            resources.ApplyResources(this.checkBoxMonitorTemperatureStability, "checkBoxMonitorTemperatureStability");
            this.checkBoxMonitorTemperatureStability.Name = "checkBoxMonitorTemperatureStability";
            this.checkBoxMonitorTemperatureStability.UseVisualStyleBackColor = true;
            this.checkBoxMonitorTemperatureStability.CheckedChanged += new System.EventHandler(this.MethodChanged);
            // 
            // buttonSettings
            // 
            resources.ApplyResources(this.buttonSettings, "buttonSettings");
            this.buttonSettings.Name = "buttonSettings";
            this.buttonSettings.UseVisualStyleBackColor = true;
            this.buttonSettings.Click += new System.EventHandler(this.ButtonSettings_Click);
            // 
            // labelCellTemperatureUnits
            // 
            resources.ApplyResources(this.labelCellTemperatureUnits, "labelCellTemperatureUnits");
            this.labelCellTemperatureUnits.Name = "labelCellTemperatureUnits";
            // 
            // textBoxCellTemperature
            // 
            resources.ApplyResources(this.textBoxCellTemperature, "textBoxCellTemperature");
            this.textBoxCellTemperature.Name = "textBoxCellTemperature";
            this.textBoxCellTemperature.TextChanged += new System.EventHandler(this.MethodChanged);
            // 
            // comboBoxMeasuringMode
            // 
            this.comboBoxMeasuringMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMeasuringMode.FormattingEnabled = true;
            this.comboBoxMeasuringMode.Items.AddRange(new object[] {
            resources.GetString("comboBoxMeasuringMode.Items"),
            resources.GetString("comboBoxMeasuringMode.Items1"),
            resources.GetString("comboBoxMeasuringMode.Items2")});
            resources.ApplyResources(this.comboBoxMeasuringMode, "comboBoxMeasuringMode");
            this.comboBoxMeasuringMode.Name = "comboBoxMeasuringMode";
            this.comboBoxMeasuringMode.SelectedIndexChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelCellTemperature
            // 
            resources.ApplyResources(this.labelCellTemperature, "labelCellTemperature");
            this.labelCellTemperature.Name = "labelCellTemperature";
            // 
            // labelMeasuringMode
            // 
            resources.ApplyResources(this.labelMeasuringMode, "labelMeasuringMode");
            this.labelMeasuringMode.Name = "labelMeasuringMode";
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
            // labelRecordingTimeUnits
            // 
            resources.ApplyResources(this.labelRecordingTimeUnits, "labelRecordingTimeUnits");
            this.labelRecordingTimeUnits.Name = "labelRecordingTimeUnits";
            // 
            // textBoxRecordingTime
            // 
            resources.ApplyResources(this.textBoxRecordingTime, "textBoxRecordingTime");
            this.textBoxRecordingTime.Name = "textBoxRecordingTime";
            this.textBoxRecordingTime.TextChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelRecordingTime
            // 
            resources.ApplyResources(this.labelRecordingTime, "labelRecordingTime");
            this.labelRecordingTime.Name = "labelRecordingTime";
            // 
            // ultraGroupBoxBasicSettings
            // 
            this.ultraGroupBoxBasicSettings.Controls.Add(this.textBoxPostTime);
            this.ultraGroupBoxBasicSettings.Controls.Add(this.labelPostTime);
            this.ultraGroupBoxBasicSettings.Controls.Add(this.labelPostTimeUnits);
            this.ultraGroupBoxBasicSettings.Controls.Add(this.textBoxRecordingTime);
            this.ultraGroupBoxBasicSettings.Controls.Add(this.labelRecordingTime);
            this.ultraGroupBoxBasicSettings.Controls.Add(this.labelRecordingTimeUnits);
            resources.ApplyResources(this.ultraGroupBoxBasicSettings, "ultraGroupBoxBasicSettings");
            this.ultraGroupBoxBasicSettings.Name = "ultraGroupBoxBasicSettings";
            // 
            // textBoxPostTime
            // 
            resources.ApplyResources(this.textBoxPostTime, "textBoxPostTime");
            this.textBoxPostTime.Name = "textBoxPostTime";
            this.textBoxPostTime.TextChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelPostTime
            // 
            resources.ApplyResources(this.labelPostTime, "labelPostTime");
            this.labelPostTime.Name = "labelPostTime";
            // 
            // labelPostTimeUnits
            // 
            resources.ApplyResources(this.labelPostTimeUnits, "labelPostTimeUnits");
            this.labelPostTimeUnits.Name = "labelPostTimeUnits";
            // 
            // ultraExplorerBarContainerControlTT
            // 
            this.ultraExplorerBarContainerControlTT.Controls.Add(this.ultraExplorerBarContainerControl1);
            this.ultraExplorerBarContainerControlTT.Controls.Add(this.ultraExplorerBarContainerControl2);
            this.ultraExplorerBarContainerControlTT.Controls.Add(this.ultraExplorerBarContainerControl4);
            this.ultraExplorerBarContainerControlTT.Controls.Add(this.ultraExplorerBarContainerControl5);
            this.ultraExplorerBarContainerControlTT.Controls.Add(this.ultraExplorerBarContainerControl6);
            this.ultraExplorerBarContainerControlTT.Controls.Add(this.ultraExplorerBarContainerControl7);
            this.ultraExplorerBarContainerControlTT.Controls.Add(this.ultraExplorerBarContainerControl8);
            this.ultraExplorerBarContainerControlTT.Controls.Add(this.ultraExplorerBarContainerControl9);
            this.ultraExplorerBarContainerControlTT.Controls.Add(this.ultraExplorerBarContainerControl10);
            this.ultraExplorerBarContainerControlTT.Controls.Add(this.ultraExplorerBarContainerControl3);
            this.ultraExplorerBarContainerControlTT.Controls.Add(this.ultraExplorerBarContainerControl11);
            resources.ApplyResources(this.ultraExplorerBarContainerControlTT, "ultraExplorerBarContainerControlTT");
            ultraExplorerBarGroup1.Container = this.ultraExplorerBarContainerControl1;
            ultraExplorerBarGroup1.Key = "Pump";
            resources.ApplyResources(ultraExplorerBarGroup1, "ultraExplorerBarGroup1");
            ultraExplorerBarGroup1.ForceApplyResources = "";
            ultraExplorerBarGroup11.Container = this.ultraExplorerBarContainerControl11;
            ultraExplorerBarGroup11.Key = "GradientPumps";
            resources.ApplyResources(ultraExplorerBarGroup11, "ultraExplorerBarGroup11");
            ultraExplorerBarGroup11.ForceApplyResources = "";
            ultraExplorerBarGroup2.Container = this.ultraExplorerBarContainerControl2;
            ultraExplorerBarGroup2.Key = "Injector";
            resources.ApplyResources(ultraExplorerBarGroup2, "ultraExplorerBarGroup2");
            ultraExplorerBarGroup2.ForceApplyResources = "";
            ultraExplorerBarGroup3.Container = this.ultraExplorerBarContainerControl4;
            ultraExplorerBarGroup3.Key = "Suppressor";
            resources.ApplyResources(ultraExplorerBarGroup3, "ultraExplorerBarGroup3");
            ultraExplorerBarGroup3.ForceApplyResources = "";
            ultraExplorerBarGroup4.Container = this.ultraExplorerBarContainerControl5;
            ultraExplorerBarGroup4.Key = "Co2Suppressor";
            resources.ApplyResources(ultraExplorerBarGroup4, "ultraExplorerBarGroup4");
            ultraExplorerBarGroup4.ForceApplyResources = "";
            ultraExplorerBarGroup5.Container = this.ultraExplorerBarContainerControl6;
            ultraExplorerBarGroup5.Key = "Degasser";
            resources.ApplyResources(ultraExplorerBarGroup5, "ultraExplorerBarGroup5");
            ultraExplorerBarGroup5.ForceApplyResources = "";
            ultraExplorerBarGroup6.Container = this.ultraExplorerBarContainerControl7;
            ultraExplorerBarGroup6.Key = "PerPump";
            resources.ApplyResources(ultraExplorerBarGroup6, "ultraExplorerBarGroup6");
            ultraExplorerBarGroup6.ForceApplyResources = "";
            ultraExplorerBarGroup7.Container = this.ultraExplorerBarContainerControl3;
            ultraExplorerBarGroup7.Key = "Thermostat";
            resources.ApplyResources(ultraExplorerBarGroup7, "ultraExplorerBarGroup7");
            ultraExplorerBarGroup7.Visible = false;
            ultraExplorerBarGroup7.ForceApplyResources = "";
            ultraExplorerBarGroup8.Container = this.ultraExplorerBarContainerControl8;
            ultraExplorerBarGroup8.Key = "Detector";
            resources.ApplyResources(ultraExplorerBarGroup8, "ultraExplorerBarGroup8");
            ultraExplorerBarGroup8.ForceApplyResources = "";
            ultraExplorerBarGroup9.Container = this.ultraExplorerBarContainerControl9;
            ultraExplorerBarGroup9.Key = "VADetector";
            resources.ApplyResources(ultraExplorerBarGroup9, "ultraExplorerBarGroup9");
            ultraExplorerBarGroup9.ForceApplyResources = "";
            ultraExplorerBarGroup10.Container = this.ultraExplorerBarContainerControl10;
            ultraExplorerBarGroup10.Key = "TimeProgram";
            resources.ApplyResources(ultraExplorerBarGroup10, "ultraExplorerBarGroup10");
            ultraExplorerBarGroup10.ForceApplyResources = "";
            this.ultraExplorerBarContainerControlTT.Groups.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup[] {
            ultraExplorerBarGroup1,
            ultraExplorerBarGroup11,
            ultraExplorerBarGroup2,
            ultraExplorerBarGroup3,
            ultraExplorerBarGroup4,
            ultraExplorerBarGroup5,
            ultraExplorerBarGroup6,
            ultraExplorerBarGroup7,
            ultraExplorerBarGroup8,
            ultraExplorerBarGroup9,
            ultraExplorerBarGroup10});
            resources.ApplyResources(appearance3, "appearance3");
            this.ultraExplorerBarContainerControlTT.GroupSettings.AppearancesSmall.HeaderAppearance = appearance3;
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
            this.Controls.Add(this.ultraGroupBoxBasicSettings);
            this.Controls.Add(this.deviceNamePanel);
            this.Name = "MethodUI";
            this.Tag = "532";
            this.ultraExplorerBarContainerControl1.ResumeLayout(false);
            this.tableLayoutPanelPumps.ResumeLayout(false);
            this.groupBoxPump4.ResumeLayout(false);
            this.groupBoxPump4.PerformLayout();
            this.groupBoxPump3.ResumeLayout(false);
            this.groupBoxPump3.PerformLayout();
            this.groupBoxPump1.ResumeLayout(false);
            this.groupBoxPump1.PerformLayout();
            this.groupBoxPump2.ResumeLayout(false);
            this.groupBoxPump2.PerformLayout();
            this.ultraExplorerBarContainerControl11.ResumeLayout(false);
            this.tableLayoutPanelGradientPumps.ResumeLayout(false);
            this.groupBoxGradientPump.ResumeLayout(false);
            this.groupBoxGradientPump.PerformLayout();
            this.ultraExplorerBarContainerControl2.ResumeLayout(false);
            this.tableLayoutPanelInjectors.ResumeLayout(false);
            this.groupBoxInjector4.ResumeLayout(false);
            this.groupBoxInjector3.ResumeLayout(false);
            this.groupBoxInjector1.ResumeLayout(false);
            this.groupBoxInjector2.ResumeLayout(false);
            this.ultraExplorerBarContainerControl4.ResumeLayout(false);
            this.tableLayoutPanelMSM.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxMSM1)).EndInit();
            this.ultraGroupBoxMSM1.ResumeLayout(false);
            this.ultraGroupBoxMSM1.PerformLayout();
            this.groupBoxDosinoRegenerationMSM1.ResumeLayout(false);
            this.groupBoxDosinoRegenerationMSM1.PerformLayout();
            this.groupBoxSolution2MSM1.ResumeLayout(false);
            this.groupBoxSolution2MSM1.PerformLayout();
            this.groupBoxSolution1MSM1.ResumeLayout(false);
            this.groupBoxSolution1MSM1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraCheckEditorMSM1AutoStep)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxMSM2)).EndInit();
            this.ultraGroupBoxMSM2.ResumeLayout(false);
            this.ultraGroupBoxMSM2.PerformLayout();
            this.groupBoxDosinoRegenerationMSM2.ResumeLayout(false);
            this.groupBoxDosinoRegenerationMSM2.PerformLayout();
            this.groupBoxSolution2MSM2.ResumeLayout(false);
            this.groupBoxSolution2MSM2.PerformLayout();
            this.groupBoxSolution1MSM2.ResumeLayout(false);
            this.groupBoxSolution1MSM2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraCheckEditorMSM2AutoStep)).EndInit();
            this.ultraExplorerBarContainerControl5.ResumeLayout(false);
            this.tableLayoutPanelMCS.ResumeLayout(false);
            this.groupBoxMCS4.ResumeLayout(false);
            this.groupBoxMCS3.ResumeLayout(false);
            this.groupBoxMCS1.ResumeLayout(false);
            this.groupBoxMCS2.ResumeLayout(false);
            this.ultraExplorerBarContainerControl6.ResumeLayout(false);
            this.tableLayoutPanelDegasser.ResumeLayout(false);
            this.groupBoxDegasser4.ResumeLayout(false);
            this.groupBoxDegasser3.ResumeLayout(false);
            this.groupBoxDegasser1.ResumeLayout(false);
            this.groupBoxDegasser2.ResumeLayout(false);
            this.ultraExplorerBarContainerControl7.ResumeLayout(false);
            this.tableLayoutPanelPerPump.ResumeLayout(false);
            this.groupBoxPerPump4.ResumeLayout(false);
            this.groupBoxPerPump4.PerformLayout();
            this.groupBoxPerPump3.ResumeLayout(false);
            this.groupBoxPerPump3.PerformLayout();
            this.groupBoxPerPump1.ResumeLayout(false);
            this.groupBoxPerPump1.PerformLayout();
            this.groupBoxPerPump2.ResumeLayout(false);
            this.groupBoxPerPump2.PerformLayout();
            this.ultraExplorerBarContainerControl3.ResumeLayout(false);
            this.tableLayoutPanelColumnHeater.ResumeLayout(false);
            this.groupBoxColumnHeater.ResumeLayout(false);
            this.groupBoxColumnHeater.PerformLayout();
            this.ultraExplorerBarContainerControl8.ResumeLayout(false);
            this.tableLayoutPanelCondDetector.ResumeLayout(false);
            this.groupBoxCondDetector1.ResumeLayout(false);
            this.groupBoxCondDetector1.PerformLayout();
            this.groupBoxCondDetector2.ResumeLayout(false);
            this.groupBoxCondDetector2.PerformLayout();
            this.ultraExplorerBarContainerControl9.ResumeLayout(false);
            this.groupBoxAmperometricDetector.ResumeLayout(false);
            this.groupBoxAmperometricDetector.PerformLayout();
            this.ultraExplorerBarContainerControl10.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxBasicSettings)).EndInit();
            this.ultraGroupBoxBasicSettings.ResumeLayout(false);
            this.ultraGroupBoxBasicSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraExplorerBarContainerControlTT)).EndInit();
            this.ultraExplorerBarContainerControlTT.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelPumps;

        private System.Windows.Forms.GroupBox groupBoxPump4;
        private System.Windows.Forms.Label labelPump4DoseInGradient;
        private System.Windows.Forms.Button buttonPump4DoseInGradient;
        private System.Windows.Forms.CheckBox checkBoxPump4On;
        private System.Windows.Forms.Label labelPump4PMaxUnits;
        private NumericWindowsTextBox textBoxPump4PMax;
        private System.Windows.Forms.Label labelPump4PMax;
        private System.Windows.Forms.Label labelPump4PMinUnits;
        private NumericWindowsTextBox textBoxPump4PMin;
        private System.Windows.Forms.Label labelPump4PMin;
        private System.Windows.Forms.Label labelPump4StartTimeUnits;
        private NumericWindowsTextBox textBoxPump4StartTime;
        private System.Windows.Forms.Label labelPump4StartTime;
        private System.Windows.Forms.Label labelPump4FlowUnits;
        private NumericWindowsTextBox textBoxPump4Flow;
        private System.Windows.Forms.Label labelPump4Flow;
        private System.Windows.Forms.GroupBox groupBoxPump3;
        private System.Windows.Forms.Label labelPump3DoseInGradient;
        private System.Windows.Forms.Button buttonPump3DoseInGradient;
        private System.Windows.Forms.CheckBox checkBoxPump3On;
        private System.Windows.Forms.Label labelPump3PMaxUnits;
        private NumericWindowsTextBox textBoxPump3PMax;
        private System.Windows.Forms.Label labelPump3PMax;
        private System.Windows.Forms.Label labelPump3PMinUnits;
        private NumericWindowsTextBox textBoxPump3PMin;
        private System.Windows.Forms.Label labelPump3PMin;
        private System.Windows.Forms.Label labelPump3StartTimeUnits;
        private NumericWindowsTextBox textBoxPump3StartTime;
        private System.Windows.Forms.Label labelPump3StartTime;
        private System.Windows.Forms.Label labelPump3FlowUnits;
        private NumericWindowsTextBox textBoxPump3Flow;
        private System.Windows.Forms.Label labelPump3Flow;
        private System.Windows.Forms.GroupBox groupBoxPump1;
        private System.Windows.Forms.Label labelPump1DoseInGradient;
        private System.Windows.Forms.Button buttonPump1DoseInGradient;
        private System.Windows.Forms.CheckBox checkBoxPump1On;
        private System.Windows.Forms.Label labelPump1PMaxUnits;
        private NumericWindowsTextBox textBoxPump1PMax;
        private System.Windows.Forms.Label labelPump1PMax;
        private System.Windows.Forms.Label labelPump1PMinUnits;
        private NumericWindowsTextBox textBoxPump1PMin;
        private System.Windows.Forms.Label labelPump1PMin;
        private System.Windows.Forms.Label labelPump1StartTimeUnits;
        private NumericWindowsTextBox textBoxPump1StartTime;
        private System.Windows.Forms.Label labelPump1StartTime;
        private System.Windows.Forms.Label labelPump1FlowUnits;
        private NumericWindowsTextBox textBoxPump1Flow;
        private System.Windows.Forms.Label labelPump1Flow;
        private System.Windows.Forms.GroupBox groupBoxPump2;
        private System.Windows.Forms.Label labelPump2DoseInGradient;
        private System.Windows.Forms.Button buttonPump2DoseInGradient;
        private System.Windows.Forms.CheckBox checkBoxPump2On;
        private System.Windows.Forms.Label labelPump2PMaxUnits;
        private NumericWindowsTextBox textBoxPump2PMax;
        private System.Windows.Forms.Label labelPump2PMax;
        private System.Windows.Forms.Label labelPump2PMinUnits;
        private NumericWindowsTextBox textBoxPump2PMin;
        private System.Windows.Forms.Label labelPump2PMin;
        private System.Windows.Forms.Label labelPump2StartTimeUnits;
        private NumericWindowsTextBox textBoxPump2StartTime;
        private System.Windows.Forms.Label labelPump2StartTime;
        private System.Windows.Forms.Label labelPump2FlowUnits;
        private NumericWindowsTextBox textBoxPump2Flow;
        private System.Windows.Forms.Label labelPump2Flow;

        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl11;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelGradientPumps;

        private System.Windows.Forms.GroupBox groupBoxGradientPump;
        private System.Windows.Forms.Label labelEluentDUnit;
        private System.Windows.Forms.TextBox textBoxEluentDPercentage;
        private System.Windows.Forms.Label labelEluentD;
        private System.Windows.Forms.Label labelEluentCUnit;
        private System.Windows.Forms.TextBox textBoxEluentCPercentage;
        private System.Windows.Forms.Label labelEluentC;
        private System.Windows.Forms.Label labelEluentBUnit;
        private System.Windows.Forms.TextBox textBoxEluentBPercentage;
        private System.Windows.Forms.Label labelEluentB;
        private System.Windows.Forms.Label labelEluentAUnit;
        private System.Windows.Forms.TextBox textBoxEluentAPercentage;
        private System.Windows.Forms.Label labelEluentA;
        private System.Windows.Forms.Label labelGradientPumpEluent;
        private System.Windows.Forms.Button buttonGradientPumpEluent;
        private System.Windows.Forms.CheckBox checkBoxGradientPumpOn;
        private System.Windows.Forms.Label labelGradientPumpPMaxUnits;
        private NumericWindowsTextBox textBoxGradientPumpPMax;
        private System.Windows.Forms.Label labelGradientPumpPMax;
        private System.Windows.Forms.Label labelGradientPumpPMinUnits;
        private NumericWindowsTextBox textBoxGradientPumpPMin;
        private System.Windows.Forms.Label labelGradientPumpPMin;
        private System.Windows.Forms.Label labelGradientPumpStartTimeUnits;
        private NumericWindowsTextBox textBoxGradientPumpStartTime;
        private System.Windows.Forms.Label labelGradientPumpStartTime;
        private System.Windows.Forms.Label labelGradientPumpFlowUnits;
        private NumericWindowsTextBox textBoxGradientPumpFlow;
        private System.Windows.Forms.Label labelGradientPumpFlow;

        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl2;

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelInjectors;
        private System.Windows.Forms.GroupBox groupBoxInjector4;
        private System.Windows.Forms.ComboBox comboBoxInjector4Position;
        private System.Windows.Forms.Label labelInjector4Position;
        private System.Windows.Forms.GroupBox groupBoxInjector3;
        private System.Windows.Forms.ComboBox comboBoxInjector3Position;
        private System.Windows.Forms.Label labelInjector3Position;
        private System.Windows.Forms.GroupBox groupBoxInjector1;
        private System.Windows.Forms.ComboBox comboBoxInjector1Position;
        private System.Windows.Forms.Label labelInjector1Position;
        private System.Windows.Forms.GroupBox groupBoxInjector2;
        private System.Windows.Forms.ComboBox comboBoxInjector2Position;
        private System.Windows.Forms.Label labelInjector2Position;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMSM;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBoxMSM1;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBoxMSM2;
        private System.Windows.Forms.GroupBox groupBoxDosinoRegenerationMSM2;
        private System.Windows.Forms.CheckBox checkBoxSolution2ActiveMSM2;
        private System.Windows.Forms.Label labelDosingDeviceMSM2;
        private System.Windows.Forms.ComboBox comboBoxDosingDeviceMSM2;
        private System.Windows.Forms.GroupBox groupBoxSolution2MSM2;
        private System.Windows.Forms.ComboBox comboBoxFillPortSolution2MSM2;
        private System.Windows.Forms.Label labelFillPortSolution2MSM2;
        private System.Windows.Forms.ComboBox comboBoxDosingPortSolution2MSM2;
        private System.Windows.Forms.TextBox textBoxDosingRateSolution2MSM2;
        private System.Windows.Forms.Label labelDosingRateSolution2UnitMSM2;
        private System.Windows.Forms.Label labelDosingRateSolution2MSM2;
        private System.Windows.Forms.TextBox textBoxDosingTimeSolution2MSM2;
        private System.Windows.Forms.Label labelDosingTimeSolution2UnitMSM2;
        private System.Windows.Forms.Label labelDosingTimeSolution2MSM2;
        private System.Windows.Forms.TextBox textBoxDosingVolumeSolution2MSM2;
        private System.Windows.Forms.Label labelDosingVolumeSolution2UnitMSM2;
        private System.Windows.Forms.Label labelDosingVolumeSolution2MSM2;
        private System.Windows.Forms.Label labelDosingPortSolution2MSM2;
        private System.Windows.Forms.GroupBox groupBoxSolution1MSM2;
        private System.Windows.Forms.ComboBox comboBoxFillPortSolution1MSM2;
        private System.Windows.Forms.Label labelFillPortSolution1MSM2;
        private System.Windows.Forms.ComboBox comboBoxDosingPortSolution1MSM2;
        private System.Windows.Forms.TextBox textBoxDosingRateSolution1MSM2;
        private System.Windows.Forms.Label labelDosingRateSolution1UnitMSM2;
        private System.Windows.Forms.Label labelDosingRateSolution1MSM2;
        private System.Windows.Forms.TextBox textBoxDosingTimeSolution1MSM2;
        private System.Windows.Forms.Label labelDosingTimeSolution1UnitMSM2;
        private System.Windows.Forms.Label labelDosingTimeSolution1MSM2;
        private System.Windows.Forms.TextBox textBoxDosingVolumeSolution1MSM2;
        private System.Windows.Forms.Label labelDosingVolumeSolution1UnitMSM2;
        private System.Windows.Forms.Label labelDosingVolumeSolution1MSM2;
        private System.Windows.Forms.Label labelDosingPortSolution1MSM2;
        private Infragistics.Win.Misc.UltraLabel ultraLabelMSM1IntervalUnits;
        private Infragistics.Win.Misc.UltraLabel ultraLabelMSM2IntervalUnits;
        private Generic.NumericWindowsTextBox ultraTextEditorMSM1Interval;
        private Generic.NumericWindowsTextBox ultraTextEditorMSM2Interval;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor ultraCheckEditorMSM2AutoStep;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor ultraCheckEditorMSM1AutoStep;
        private System.Windows.Forms.GroupBox groupBoxDosinoRegenerationMSM1;
        private System.Windows.Forms.CheckBox checkBoxSolution2ActiveMSM1;
        private System.Windows.Forms.Label labelDosingDeviceMSM1;
        private System.Windows.Forms.ComboBox comboBoxDosingDeviceMSM1;
        private System.Windows.Forms.GroupBox groupBoxSolution2MSM1;
        private System.Windows.Forms.ComboBox comboBoxFillPortSolution2MSM1;
        private System.Windows.Forms.Label labelFillPortSolution2MSM1;
        private System.Windows.Forms.ComboBox comboBoxDosingPortSolution2MSM1;
        private System.Windows.Forms.TextBox textBoxDosingRateSolution2MSM1;
        private System.Windows.Forms.Label labelDosingRateSolution2UnitMSM1;
        private System.Windows.Forms.Label labelDosingRateSolution2MSM1;
        private System.Windows.Forms.TextBox textBoxDosingTimeSolution2MSM1;
        private System.Windows.Forms.Label labelDosingTimeSolution2UnitMSM1;
        private System.Windows.Forms.Label labelDosingTimeSolution2MSM1;
        private System.Windows.Forms.TextBox textBoxDosingVolumeSolution2MSM1;
        private System.Windows.Forms.Label labelDosingVolumeSolution2UnitMSM1;
        private System.Windows.Forms.Label labelDosingVolumeSolution2MSM1;
        private System.Windows.Forms.Label labelDosingPortSolution2MSM1;
        private System.Windows.Forms.GroupBox groupBoxSolution1MSM1;
        private System.Windows.Forms.ComboBox comboBoxFillPortSolution1MSM1;
        private System.Windows.Forms.Label labelFillPortSolution1MSM1;
        private System.Windows.Forms.ComboBox comboBoxDosingPortSolution1MSM1;
        private System.Windows.Forms.TextBox textBoxDosingRateSolution1MSM1;
        private System.Windows.Forms.Label labelDosingRateSolution1UnitMSM1;
        private System.Windows.Forms.Label labelDosingRateSolution1MSM1;
        private System.Windows.Forms.TextBox textBoxDosingTimeSolution1MSM1;
        private System.Windows.Forms.Label labelDosingTimeSolution1UnitMSM1;
        private System.Windows.Forms.Label labelDosingTimeSolution1MSM1;
        private System.Windows.Forms.TextBox textBoxDosingVolumeSolution1MSM1;
        private System.Windows.Forms.Label labelDosingVolumeSolution1UnitMSM1;
        private System.Windows.Forms.Label labelDosingVolumeSolution1MSM1;
        private System.Windows.Forms.Label labelDosingPortSolution1MSM1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelICMsmAutoStepInterval;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl5;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMCS;
        private System.Windows.Forms.GroupBox groupBoxMCS4;
        private System.Windows.Forms.CheckBox checkBoxMCS4On;
        private System.Windows.Forms.GroupBox groupBoxMCS3;
        private System.Windows.Forms.CheckBox checkBoxMCS3On;
        private System.Windows.Forms.GroupBox groupBoxMCS1;
        private System.Windows.Forms.CheckBox checkBoxMCS1On;
        private System.Windows.Forms.GroupBox groupBoxMCS2;
        private System.Windows.Forms.CheckBox checkBoxMCS2On;

        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl6;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelDegasser;

        private System.Windows.Forms.GroupBox groupBoxDegasser4;
        private System.Windows.Forms.CheckBox checkBoxDegasser4On;
        private System.Windows.Forms.GroupBox groupBoxDegasser3;
        private System.Windows.Forms.CheckBox checkBoxDegasser3On;
        private System.Windows.Forms.GroupBox groupBoxDegasser1;
        private System.Windows.Forms.CheckBox checkBoxDegasser1On;
        private System.Windows.Forms.GroupBox groupBoxDegasser2;
        private System.Windows.Forms.CheckBox checkBoxDegasser2On;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl7;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelPerPump;
        private System.Windows.Forms.GroupBox groupBoxPerPump4;
        private NumericWindowsTextBox textBoxPerPump4Rate;
        private System.Windows.Forms.Label labelPerPump4Rate;
        private System.Windows.Forms.CheckBox checkBoxPerPump4On;
        private System.Windows.Forms.GroupBox groupBoxPerPump3;
        private NumericWindowsTextBox textBoxPerPump3Rate;
        private System.Windows.Forms.Label labelPerPump3Rate;
        private System.Windows.Forms.CheckBox checkBoxPerPump3On;
        private System.Windows.Forms.GroupBox groupBoxPerPump1;
        private NumericWindowsTextBox textBoxPerPump1Rate;
        private System.Windows.Forms.Label labelPerPump1Rate;
        private System.Windows.Forms.CheckBox checkBoxPerPump1On;
        private System.Windows.Forms.GroupBox groupBoxPerPump2;
        private NumericWindowsTextBox textBoxPerPump2Rate;
        private System.Windows.Forms.Label labelPerPump2Rate;
        private System.Windows.Forms.CheckBox checkBoxPerPump2On;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelColumnHeater;

        private System.Windows.Forms.GroupBox groupBoxColumnHeater;
        private System.Windows.Forms.CheckBox checkBoxColumnHeaterWaitForStableTemp;
        private System.Windows.Forms.Label labelColumnHeaterTemperatureUnit;
        private NumericWindowsTextBox textBoxColumnHeaterTemp;
        private System.Windows.Forms.Label labelColumnHeaterTemp;
        private System.Windows.Forms.CheckBox checkBoxColumnHeaterOn;

        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl8;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelCondDetector;

        private System.Windows.Forms.GroupBox groupBoxCondDetector1;
        private System.Windows.Forms.ComboBox comboBoxCondDetector1Polarity;
        private System.Windows.Forms.Label labelCondDetector1Polarity;
        private System.Windows.Forms.Label labelCondDetector1TempCoeeficient;
        private System.Windows.Forms.Label labelCondDetector1TempCoeeficientUnit;
        private NumericWindowsTextBox textBoxCondDetector1TempCoeeficient;
        private System.Windows.Forms.GroupBox groupBoxCondDetector2;
        private System.Windows.Forms.ComboBox comboBoxCondDetector2Polarity;
        private System.Windows.Forms.Label labelCondDetector2Polarity;
        private System.Windows.Forms.Label labelCondDetector2TempCoeeficient;
        private System.Windows.Forms.Label labelCondDetector2TempCoeeficientUnit;
        private NumericWindowsTextBox textBoxCondDetector2TempCoeeficient;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl9;
        private System.Windows.Forms.GroupBox groupBoxAmperometricDetector;
        private System.Windows.Forms.ComboBox comboBoxCellState;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox checkBoxMonitorTemperatureStability;
        private System.Windows.Forms.Button buttonSettings;
        private System.Windows.Forms.Label labelCellTemperatureUnits;
        private System.Windows.Forms.TextBox textBoxCellTemperature;
        private System.Windows.Forms.ComboBox comboBoxMeasuringMode;
        private System.Windows.Forms.Label labelCellTemperature;
        private System.Windows.Forms.Label labelMeasuringMode;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl10;
        private TTEditor.TimeTableUI timeTableUI1;
        private UserControls.DeviceNamePanel deviceNamePanel;
        private System.Windows.Forms.Label labelRecordingTimeUnits;
        private NumericWindowsTextBox textBoxRecordingTime;
        private System.Windows.Forms.Label labelRecordingTime;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBoxBasicSettings;
        private NumericWindowsTextBox textBoxPostTime;
        private System.Windows.Forms.Label labelPostTime;
        private System.Windows.Forms.Label labelPostTimeUnits;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar ultraExplorerBarContainerControlTT;
    }
}
