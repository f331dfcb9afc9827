using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Velvivel.IC.RCNet.Virgo.UserControls;
using SerializerHelper;
using Velvivel.IC.RCNet.Virgo.Configuration;
using Agilent.RapidControl.UI.MethodInterfaces;
using Agilent.RapidControl.Types;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.LogHelpers;
using Agilent.RapidControl.UI.CommonEditors;

using Velvivel.IC.RCNet.Virgo.UserControls.Methods;
using Velvivel.IC.RCNet.Virgo.Methods;




namespace Velvivel.IC.RCNet.Virgo.Method
{
    /// <summary>
    /// Method editor user control
    /// </summary>
    public partial class MethodUI:
        Velvivel.IC.RCNet.Helper.WinFormsControlBase,
        IRCUIMethodBase,
        IRCUIMethodModifyState,
        IRCUIMethodResolution,
        IRCUIMethodControl
    {
		#region constants
        /// <summary>
        /// Only used with old firmware: MPa to bar conversion factor: IC Firmware 1.0.0.1 an earlier accepts bar while instead always MPa is displayed
        /// </summary>
        private const double MPA_TO_BAR = 10.0d;
        #endregion

        #region private data
        private Dictionary<string, CustomControl> customControlsDictionary;
        private bool isDirty = false;
        private const int CurrentVersion = 1;

        /// <summary>
        /// XML of the last method accepted or saved. GetMethodSettings restores from it when the
        /// current one is invalid, and compares against it to decide whether a save is logged.
        /// </summary>
        private string lastValidMethod;
        private MethodDataObject methodDataObject;
        /// <summary>
        /// Placeholder configuration until SetConfigSettings replaces it with the deserialized host
        /// configuration.
        /// </summary>
        private ConfigurationObject configDataObject = new ConfigurationObject("config", DeviceControl.DeviceTypeEnum.Virgo);

        private bool isMethodValid = false;
        private bool initialized = false;

        
        /// <summary>
        /// safe guard, this is used by the GUI to access the necessary items from the instrument configuration if a type is changed in the method
        /// </summary>
        private InstrumentsInstrument staticInstrumentConfiguration = null;
        /// <summary>
        /// Set while SetMethodSettings fills the controls, so change handlers can ignore edits made
        /// by code. It is volatile because it is read from more than one thread.
        /// </summary>
        private volatile bool suppressChangeEvent = false;


        /* MSM (Velvivel Suppressor Module: Part of Virgo IC): Get the one selected in the method */

        /// <summary>
        /// Velvivel Suppressor Module (MSM) 1
        /// </summary>
        private Velvivel.IC.Method.Instruments.Modules.Msm msm1;
        /// <summary>
        /// Velvivel Suppressor Module (MSM) 2
        /// </summary>
        private Velvivel.IC.Method.Instruments.Modules.Msm msm2;
        
        #endregion

        #region designer controls
        private System.ComponentModel.IContainer components;
        private Velvivel.IC.RCNet.UserControls.DeviceNamePanel deviceNamePanel;
        private Label labelRecordingTimeUnits;
        private Velvivel.IC.RCNet.Generic.NumericWindowsTextBox textBoxRecordingTime;
        private Label labelRecordingTime;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBoxBasicSettings;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl10;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl9;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl8;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl7;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl6;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl5;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl4;
        private TableLayoutPanel tableLayoutPanelMSM;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBoxMSM2;
        private Infragistics.Win.Misc.UltraLabel ultraLabelMSM2IntervalUnits;
        private Velvivel.IC.RCNet.Generic.NumericWindowsTextBox ultraTextEditorMSM2Interval;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor ultraCheckEditorMSM2AutoStep;
        private Label label1;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBoxMSM1;
        private Infragistics.Win.Misc.UltraLabel ultraLabelMSM1IntervalUnits;
        private Velvivel.IC.RCNet.Generic.NumericWindowsTextBox ultraTextEditorMSM1Interval;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor ultraCheckEditorMSM1AutoStep;
        private Label labelICMsmAutoStepInterval;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl2;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl1;
        private TableLayoutPanel tableLayoutPanelPumps;
        private GroupBox groupBoxPump2;
        private Label labelPump2PMaxUnits;
        private Velvivel.IC.RCNet.Generic.NumericWindowsTextBox textBoxPump2PMax;
        private Label labelPump2PMax;
        private Label labelPump2PMinUnits;
        private Velvivel.IC.RCNet.Generic.NumericWindowsTextBox textBoxPump2PMin;
        private Label labelPump2PMin;
        private Label labelPump2StartTimeUnits;
        private Velvivel.IC.RCNet.Generic.NumericWindowsTextBox textBoxPump2StartTime;
        private Label labelPump2StartTime;
        private Label labelPump2FlowUnits;
        private Velvivel.IC.RCNet.Generic.NumericWindowsTextBox textBoxPump2Flow;
        private Label labelPump2Flow;
        private GroupBox groupBoxPump1;
        private Label labelPump1PMaxUnits;
        private Velvivel.IC.RCNet.Generic.NumericWindowsTextBox textBoxPump1PMax;
        private Label labelPump1PMax;
        private Label labelPump1PMinUnits;
        private Velvivel.IC.RCNet.Generic.NumericWindowsTextBox textBoxPump1PMin;
        private Label labelPump1PMin;
        private Label labelPump1StartTimeUnits;
        private Velvivel.IC.RCNet.Generic.NumericWindowsTextBox textBoxPump1StartTime;
        private Label labelPump1StartTime;
        private Label labelPump1FlowUnits;
        private Velvivel.IC.RCNet.Generic.NumericWindowsTextBox textBoxPump1Flow;
        private Label labelPump1Flow;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar ultraExplorerBarContainerControlTT;
        private CheckBox checkBoxPump2On;
        private CheckBox checkBoxPump1On;
        private TableLayoutPanel tableLayoutPanelInjectors;
        private GroupBox groupBoxInjector2;
        private GroupBox groupBoxInjector1;
        private ComboBox comboBoxInjector2Position;
        private Label labelInjector2Position;
        private ComboBox comboBoxInjector1Position;
        private Label labelInjector1Position;
        private TableLayoutPanel tableLayoutPanelMCS;
        private GroupBox groupBoxMCS2;
        private CheckBox checkBoxMCS2On;
        private GroupBox groupBoxMCS1;
        private CheckBox checkBoxMCS1On;
        private TableLayoutPanel tableLayoutPanelDegasser;
        private GroupBox groupBoxDegasser2;
        private CheckBox checkBoxDegasser2On;
        private GroupBox groupBoxDegasser1;
        private CheckBox checkBoxDegasser1On;
        private TableLayoutPanel tableLayoutPanelPerPump;
        private GroupBox groupBoxPerPump2;
        private CheckBox checkBoxPerPump2On;
        private GroupBox groupBoxPerPump1;
        private CheckBox checkBoxPerPump1On;
        private Label labelPerPump2Rate;
        private Label labelPerPump1Rate;
        private TableLayoutPanel tableLayoutPanelCondDetector;
        private GroupBox groupBoxCondDetector2;
        private Label labelCondDetector2TempCoeeficient;
        private Label labelCondDetector2TempCoeeficientUnit;
        private GroupBox groupBoxCondDetector1;
        private Label labelCondDetector1TempCoeeficient;
        private Label labelCondDetector1TempCoeeficientUnit;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl3;
        private TableLayoutPanel tableLayoutPanelColumnHeater;
        private GroupBox groupBoxColumnHeater;
        private CheckBox checkBoxColumnHeaterWaitForStableTemp;
        private Label labelColumnHeaterTemperatureUnit;
        private Label labelColumnHeaterTemp;
        private CheckBox checkBoxColumnHeaterOn;
        private Label labelPostTime;
        private Label labelPostTimeUnits;
        private GroupBox groupBoxPump4;
        private CheckBox checkBoxPump4On;
        private Label labelPump4PMaxUnits;
        private Label labelPump4PMax;
        private Label labelPump4PMinUnits;
        private Label labelPump4PMin;
        private Label labelPump4StartTimeUnits;
        private Label labelPump4StartTime;
        private Label labelPump4FlowUnits;
        private Label labelPump4Flow;
        private GroupBox groupBoxPump3;
        private CheckBox checkBoxPump3On;
        private Label labelPump3PMaxUnits;
        private Label labelPump3PMax;
        private Label labelPump3PMinUnits;
        private Label labelPump3PMin;
        private Label labelPump3StartTimeUnits;
        private Label labelPump3StartTime;
        private Label labelPump3FlowUnits;
        private Label labelPump3Flow;
        private GroupBox groupBoxInjector4;
        private ComboBox comboBoxInjector4Position;
        private Label labelInjector4Position;
        private GroupBox groupBoxInjector3;
        private ComboBox comboBoxInjector3Position;
        private Label labelInjector3Position;
        private GroupBox groupBoxMCS4;
        private CheckBox checkBoxMCS4On;
        private GroupBox groupBoxMCS3;
        private CheckBox checkBoxMCS3On;
        private GroupBox groupBoxDegasser4;
        private CheckBox checkBoxDegasser4On;
        private GroupBox groupBoxDegasser3;
        private CheckBox checkBoxDegasser3On;
        private GroupBox groupBoxPerPump4;
        private Label labelPerPump4Rate;
        private CheckBox checkBoxPerPump4On;
        private GroupBox groupBoxPerPump3;
        private Label labelPerPump3Rate;
        private CheckBox checkBoxPerPump3On;
        private Velvivel.IC.RCNet.TTEditor.TimeTableUI timeTableUI1;
        private ComboBox comboBoxCondDetector1Polarity;
        private Label labelCondDetector1Polarity;
        private ComboBox comboBoxCondDetector2Polarity;
        private Label labelCondDetector2Polarity;
        private Velvivel.IC.RCNet.Generic.NumericWindowsTextBox textBoxPerPump2Rate;
        private Velvivel.IC.RCNet.Generic.NumericWindowsTextBox textBoxPerPump1Rate;
        private Velvivel.IC.RCNet.Generic.NumericWindowsTextBox textBoxCondDetector2TempCoeeficient;
        private Velvivel.IC.RCNet.Generic.NumericWindowsTextBox textBoxCondDetector1TempCoeeficient;
        private Velvivel.IC.RCNet.Generic.NumericWindowsTextBox textBoxColumnHeaterTemp;
        private Velvivel.IC.RCNet.Generic.NumericWindowsTextBox textBoxPostTime;
        private Velvivel.IC.RCNet.Generic.NumericWindowsTextBox textBoxPump4PMax;
        private Velvivel.IC.RCNet.Generic.NumericWindowsTextBox textBoxPump4PMin;
        private Velvivel.IC.RCNet.Generic.NumericWindowsTextBox textBoxPump4StartTime;
        private Velvivel.IC.RCNet.Generic.NumericWindowsTextBox textBoxPump4Flow;
        private Velvivel.IC.RCNet.Generic.NumericWindowsTextBox textBoxPump3PMax;
        private Velvivel.IC.RCNet.Generic.NumericWindowsTextBox textBoxPump3PMin;
        private Velvivel.IC.RCNet.Generic.NumericWindowsTextBox textBoxPump3StartTime;
        private Velvivel.IC.RCNet.Generic.NumericWindowsTextBox textBoxPump3Flow;
        private Velvivel.IC.RCNet.Generic.NumericWindowsTextBox textBoxPerPump4Rate;
        private Velvivel.IC.RCNet.Generic.NumericWindowsTextBox textBoxPerPump3Rate;
        private GroupBox groupBoxAmperometricDetector;
        private ComboBox comboBoxCellState;
        private Label label2;
        private CheckBox checkBoxMonitorTemperatureStability;
        private Button buttonSettings;
        private Label labelCellTemperatureUnits;
        private TextBox textBoxCellTemperature;
        private ComboBox comboBoxMeasuringMode;
        private Label labelCellTemperature;
        private Label labelMeasuringMode;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl11;
        private TableLayoutPanel tableLayoutPanelGradientPumps;
        private GroupBox groupBoxGradientPump;
        private CheckBox checkBoxGradientPumpOn;
        private Label labelGradientPumpPMaxUnits;
        private Velvivel.IC.RCNet.Generic.NumericWindowsTextBox textBoxGradientPumpPMax;
        private Label labelGradientPumpPMax;
        private Label labelGradientPumpPMinUnits;
        private Velvivel.IC.RCNet.Generic.NumericWindowsTextBox textBoxGradientPumpPMin;
        private Label labelGradientPumpPMin;
        private Label labelGradientPumpStartTimeUnits;
        private Velvivel.IC.RCNet.Generic.NumericWindowsTextBox textBoxGradientPumpStartTime;
        private Label labelGradientPumpStartTime;
        private Label labelGradientPumpFlowUnits;
        private Velvivel.IC.RCNet.Generic.NumericWindowsTextBox textBoxGradientPumpFlow;
        private Label labelGradientPumpFlow;
        private Button buttonGradientPumpEluent;
        private Label labelGradientPumpEluent;
        private Label labelEluentAUnit;
        private TextBox textBoxEluentAPercentage;
        private Label labelEluentA;
        private Label labelEluentDUnit;
        private TextBox textBoxEluentDPercentage;
        private Label labelEluentD;
        private Label labelEluentCUnit;
        private TextBox textBoxEluentCPercentage;
        private Label labelEluentC;
        private Label labelEluentBUnit;
        private TextBox textBoxEluentBPercentage;
        private Label labelEluentB;
        private GroupBox groupBoxDosinoRegenerationMSM1;
        private Label labelDosingDeviceMSM1;
        private CheckBox checkBoxSolution2ActiveMSM1;
        private ComboBox comboBoxDosingDeviceMSM1;
        private GroupBox groupBoxSolution2MSM1;
        private ComboBox comboBoxFillPortSolution2MSM1;
        private Label labelFillPortSolution2MSM1;
        private ComboBox comboBoxDosingPortSolution2MSM1;
        private TextBox textBoxDosingRateSolution2MSM1;
        private Label labelDosingRateSolution2UnitMSM1;
        private Label labelDosingRateSolution2MSM1;
        private TextBox textBoxDosingTimeSolution2MSM1;
        private Label labelDosingTimeSolution2UnitMSM1;
        private Label labelDosingTimeSolution2MSM1;
        private TextBox textBoxDosingVolumeSolution2MSM1;
        private Label labelDosingVolumeSolution2UnitMSM1;
        private Label labelDosingVolumeSolution2MSM1;
        private Label labelDosingPortSolution2MSM1;
        private GroupBox groupBoxSolution1MSM1;
        private ComboBox comboBoxFillPortSolution1MSM1;
        private Label labelFillPortSolution1MSM1;
        private ComboBox comboBoxDosingPortSolution1MSM1;
        private TextBox textBoxDosingRateSolution1MSM1;
        private Label labelDosingRateSolution1UnitMSM1;
        private Label labelDosingRateSolution1MSM1;
        private TextBox textBoxDosingTimeSolution1MSM1;
        private Label labelDosingTimeSolution1UnitMSM1;
        private Label labelDosingTimeSolution1MSM1;
        private TextBox textBoxDosingVolumeSolution1MSM1;
        private Label labelDosingVolumeSolution1UnitMSM1;
        private Label labelDosingVolumeSolution1MSM1;
        private Label labelDosingPortSolution1MSM1;
        private GroupBox groupBoxDosinoRegenerationMSM2;
        private Label labelDosingDeviceMSM2;
        private ComboBox comboBoxDosingDeviceMSM2;
        private GroupBox groupBoxSolution2MSM2;
        private ComboBox comboBoxFillPortSolution2MSM2;
        private Label labelFillPortSolution2MSM2;
        private CheckBox checkBoxSolution2ActiveMSM2;
        private ComboBox comboBoxDosingPortSolution2MSM2;
        private TextBox textBoxDosingRateSolution2MSM2;
        private Label labelDosingRateSolution2UnitMSM2;
        private Label labelDosingRateSolution2MSM2;
        private TextBox textBoxDosingTimeSolution2MSM2;
        private Label labelDosingTimeSolution2UnitMSM2;
        private Label labelDosingTimeSolution2MSM2;
        private TextBox textBoxDosingVolumeSolution2MSM2;
        private Label labelDosingVolumeSolution2UnitMSM2;
        private Label labelDosingVolumeSolution2MSM2;
        private Label labelDosingPortSolution2MSM2;
        private GroupBox groupBoxSolution1MSM2;
        private ComboBox comboBoxFillPortSolution1MSM2;
        private Label labelFillPortSolution1MSM2;
        private ComboBox comboBoxDosingPortSolution1MSM2;
        private TextBox textBoxDosingRateSolution1MSM2;
        private Label labelDosingRateSolution1UnitMSM2;
        private Label labelDosingRateSolution1MSM2;
        private TextBox textBoxDosingTimeSolution1MSM2;
        private Label labelDosingTimeSolution1UnitMSM2;
        private Label labelDosingTimeSolution1MSM2;
        private TextBox textBoxDosingVolumeSolution1MSM2;
        private Label labelDosingVolumeSolution1UnitMSM2;
        private Label labelDosingVolumeSolution1MSM2;
        private Label labelDosingPortSolution1MSM2;
        private Label labelPump4DoseInGradient;
        private Button buttonPump4DoseInGradient;
        private Label labelPump3DoseInGradient;
        private Button buttonPump3DoseInGradient;
        private Label labelPump1DoseInGradient;
        private Button buttonPump1DoseInGradient;
        private Label labelPump2DoseInGradient;
        private Button buttonPump2DoseInGradient;
        #endregion

        #region events / delegates

        /// <summary>
        /// Event Method DirectControl: Runtime.OnStep use only
        /// </summary>
        public event DirectControlEventHandler DirectControl = delegate { };

        /// <summary>
        /// Event Method DirtyEvent: notify the smart UI that a setting has been changed
        /// </summary>
        public event DirtyEventHandler DirtyEvent = delegate { };

        /// <summary>
        /// Event Method DriverRequest: Runtime.OnRequest use only
        /// </summary>
        public event DriverRequestEventHandler DriverRequest = delegate { };

        /// <summary>
        /// Event Method LogEntry: Runtime.OnLog use only
        /// </summary>
        public event LogEntryEventHandler LogEntry = delegate { };

        /// <summary>
        /// Event Method RequestResponse: Runtime.OnRequest use only
        /// </summary>
        public event RequestResponseEventHandler RequestResponse = delegate { };

        /// <summary>
        /// Event Method UpdateExpectedTrace: Runtime.OnStatus use only
        /// </summary>
        public event UpdateExpectedTraceEventHandler UpdateExpectedTrace = delegate { };
        #endregion

        #region public functions
        /// <summary>
        /// MethodUI constructor
        /// </summary>
        public MethodUI()
        {
            Debug.Log(eLogType.METHOD_UI_LOG);

            // Any exception during construction is swallowed. Outside the designer it is only
            // logged, so the control may exist half initialized.
            try
            {
                // Should be added for each UI Class
                System.Windows.Forms.Application.EnableVisualStyles();

                InitializeComponent();
                initialized = false;

                // The dosing regeneration groups start hidden; nothing in this constructor shows
                // them.
                groupBoxDosinoRegenerationMSM1.Visible = false;
                groupBoxDosinoRegenerationMSM2.Visible = false;

                // set default method, must be loaded at startup for Run WorkList
                methodDataObject = MethodDataObject.GetDefaultMethod();
                // Edits in the time table editor go through the same MethodChanged handler as the
                // other controls.
                timeTableUI1.MethodChanged += new EventHandler(MethodChanged);
            }
            catch (Exception e)
            {
                // Workaround: Visual Studio 2005 Designer can't handle external components
                if (!this.DesignMode)
                {
                    Debug.LogError(eLogType.METHOD_UI_LOG, e.Message);
                }
            }
        }

        /// <summary>
        /// Method ActivateTab: marshals the call to the UI thread.
        /// </summary>
        /// <param name="deviceType">Device type.</param>
        /// <param name="data">Additional data.</param>
        public void ActivateTab(int deviceType, int data)
        {
            // From a worker thread, the call is re-issued on the UI thread through a blocking
            // Invoke.
            if (this.InvokeRequired)
            {
                this.Invoke(new System.Action(delegate
                {
                    ActivateTab(deviceType, data);
                }));
            }
        }
        #endregion

        #region Implementation of IRCUIMethodModifyState
        /// <summary>
        /// Method GetMethodSettings: Define XML serialized method settings to be saved in the method file.
        /// </summary>
        /// <param name="xmlMethodSettings">Serialized method settings, XML formatted.</param>
        public void GetMethodSettings(out string xmlMethodSettings)
        {
            Debug.Log(eLogType.METHOD_UI_LOG);
            try
            {
                // An out parameter cannot be captured by an anonymous method, so the UI thread
                // call writes to a local. That local is then copied to the out parameter.
                if (this.InvokeRequired)
                {
                    string settings = string.Empty;
                    this.Invoke(new System.Action(delegate
                    {
                        GetMethodSettings(out settings);
                    }));
                    xmlMethodSettings = settings;
                    return;
                }

                // If the controls hold an invalid method, the last valid XML is reloaded first.
                // That way the Get steps below read consistent values instead of saving the
                // invalid state.
                if (!IsMethodValid())
                {
                    SetMethodSettings(this.lastValidMethod);
                }

                // Each Get step copies control values into methodDataObject. All of them must run
                // before the object is serialized below, or the XML would carry stale values.
                GetBasicMethodSettings();

                GetPumpMethodSettings();
                GetGradientPumpMethodSettings();
                GetInjectorMethodSettings();
                GetPerPumpMethodSettings();
                GetColumnHeaterMethodSettings();
                GetAmperometricDetectorSettings();
                GetConductivityDetectorMethodSettings();

                GetMSMMethodSettings();
                GetDegasserMethodSettings();
                GetMCSMethodSettings();

                GetTimeTableSettings();

                // The serialized XML is both the returned result and the new comparison baseline.
                SerializableHelper.GetXml(methodDataObject, out xmlMethodSettings);
                // A save entry is logged only when the XML differs from the last accepted method.
                // Saving an unchanged method writes no log entry.
                if (lastValidMethod != xmlMethodSettings)
                {
                    IList<IList<string>> paramListBefore = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                    IList<IList<string>> paramListAfter = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                    string errorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.Method, LogActionType.SaveMethod, ExecutionState.succeeded, paramListBefore, paramListAfter);
                    // No entry is raised when the helper returns null or empty text. Otherwise the
                    // device name is appended to the message.
                    if (!string.IsNullOrEmpty(errorMessage))
                    {
                        errorMessage += this.configDataObject.DeviceName;
                        this.LogEntry(errorMessage, errorMessage);
                    }
                }

                // Becomes the baseline for the next comparison and the restore point for the next
                // invalid state.
                lastValidMethod = xmlMethodSettings;
            }
            catch(Exception e)
            {
                Debug.Log(eLogType.METHOD_UI_LOG, e.Message);
                // The rethrow keeps the original stack. It also skips the valid and clean flags
                // below, so a failed save leaves the dirty state unchanged.
                throw;
            }

            // Reached only after a successful serialization: the saved method counts as valid and
            // no longer dirty.
            SetMethodValid(true);
            SetDirty(false);
        }

        /// <summary>
        /// Method IsDirty: Returns method status of the method.
        /// </summary>
        /// <returns>
        /// TRUE: Dirty (Something else in the method was changed/setting saved) 
        /// FALSE: Not dirty (no settings saved or method file saved)
        /// </returns>
        public bool IsDirty()
        {
            if (this.InvokeRequired)
            {
                // Control.Invoke returns object, so the boolean result is unboxed here.
                return (bool)this.Invoke(new Func<bool>(IsDirty));
            }
            return isDirty;
        }
        #endregion

        #region Implementation of IRCUIMethodResolution
        /// <summary>
        /// Method ResolveMethod: Runs inside Agilent UI.
        /// </summary>
        /// <param name="xmlMethodSettings">Produces an array of volume(s) showing the resulting flow on the screen. This is called by the GUI if it receives "activate" from either Pump or Injector. "activate" presence indicates an entry in the method is to be resolved.</param>
        public void ResolveMethod(string xmlMethodSettings)
        {
            Debug.Log(eLogType.METHOD_UI_LOG);
            SetMethodSettings(xmlMethodSettings);
        }
        #endregion

        #region Implementation of IRCUIMethodControl

      
        /// <summary>
        /// Method ReturnedRequestResponse: Runtime.OnRequest use only
        /// </summary>
        /// <param name="xmlResponse">This is the returned parameter by the Driver.DriverResponse method; not used.</param>
        public void ReturnedRequestResponse(string xmlResponse)
        {
            Debug.Log(eLogType.METHOD_UI_LOG);
        }
        #endregion

        #region Implementation of IRCUIMethodBase
     
        /// <summary>
        /// Method SetConfigSettings:
        /// </summary>
        /// <param name="xmlConfigSettings"> XML serialized configuration settings.</param>
        public void SetConfigSettings(string xmlConfigSettings)
        {
            Debug.Log(eLogType.METHOD_UI_LOG, xmlConfigSettings);
            if (this.InvokeRequired)
            {
                this.Invoke(new System.Action(delegate
                {
                    SetConfigSettings(xmlConfigSettings);
                }));
                return;
            }

            // On failure the exception below is fatal to the host. The out parameter has already
            // replaced the previous configuration object.
            if (!SerializableHelper.SetXml(out configDataObject, xmlConfigSettings))
            {
                throw new Agilent.RapidControl.Types.RCFatalException("Configuration settings are invalid. could not set the configuration settings");
            }

            // A missing device name is shown as an empty string rather than null.
            deviceNamePanel.DeviceName = configDataObject.DeviceName ?? "";
            // Kept so the GUI can look up instrument configuration items when a type is changed in
            // the method.
            staticInstrumentConfiguration = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(configDataObject.Instrument.FirmwareReplyType);
        }

        /// <summary>
        /// Method SetDeviceStatus: Provides the status from the Driver to be applied in method static data.
        /// </summary>
        /// <param name="xmlStatus">Serialized device status (only static data).</param>
        public void SetDeviceStatus(string xmlStatus)
        {
            Debug.Log(eLogType.METHOD_UI_LOG);
        }

        /// <summary>
        /// Method SetMethodSettings: Defines to set the current UI method settings from an XML serialized method.
        /// </summary>
        /// <param name="xmlMethodSettings">Serialized method settings, XML formatted.</param>
        public void SetMethodSettings(string xmlMethodSettings)
        {
            Debug.Log(eLogType.METHOD_UI_LOG);
            if (this.InvokeRequired)
            {
                this.Invoke(new System.Action(delegate
                {
                    SetMethodSettings(xmlMethodSettings);
                }));
                return;
            }

            // Invalid XML marks the method invalid and dirty before the fatal exception, so the
            // host sees an unsaved, unusable method.
            if (!SerializableHelper.SetXml(out methodDataObject, xmlMethodSettings))
            {
                SetMethodValid(false);
                SetDirty(true);
                throw new RCFatalException("Method settings are not valid, could not create the method.");
            }
           
            // The GUI is built once, on the first successfully parsed method, not in the
            // constructor.
            if (initialized == false)
            {
                InitializeGUI();
                initialized = true;
            }

            // A method flagged as default skips validation, and its flag is cleared so it is
            // validated the next time it is loaded. In this branch lastValidMethod is not updated.
            if (methodDataObject.DefaultMethod)
            {
                methodDataObject.DefaultMethod = false;
            }
            else
            {
                // A method that parses but fails validation is replaced by the default method. The
                // default's XML becomes the baseline, and the state is set dirty so the
                // replacement gets saved.
                if (!ValidateMethod())
                {
                    methodDataObject = MethodDataObject.GetDefaultMethod();
                    // The parameter is reused to hold the default method's XML; the caller's text
                    // is not changed.
                    SerializableHelper.GetXml(methodDataObject, out xmlMethodSettings);
                    lastValidMethod = xmlMethodSettings;
                    SetDirty(true);
                }
                else
                {
                    // Only a validated method becomes the restore point.
                    lastValidMethod = xmlMethodSettings;
                }
            }


            InitializeActiveStatus();
            ClearProviders();
            // From here until the finally block, control updates come from code, not the user. The
            // finally block clears the flag even when a setter throws.
            suppressChangeEvent = true;
            try
            {
                // A method with no data objects is rejected as fatal. This happens after the
                // fallback above, so it also covers a default method without entries.
                if (methodDataObject.BaseDataObjectList.Count <= 0)
                {
                    // Cleared before the throw as well, although the finally block would also
                    // reset it.
                    suppressChangeEvent = false;
                    SetMethodValid(false);
                    SetDirty(true);
                    throw new RCFatalException("Method settings are not valid.");
                }

                // The time program function column lists every TimeProgramFunction value, bound to
                // the entry's Function property.
                this.comboBoxTimeProgramFunction.DataSource = Enum.GetValues(typeof(TimeProgramEntry.TimeProgramFunction));
                this.comboBoxTimeProgramFunction.Name = Velvivel.IC.RCNet.Properties.Resource.MethodUI_SetMethodSettings_TimeProgramFunction;
                this.comboBoxTimeProgramFunction.ValueType = typeof(TimeProgramEntry.TimeProgramFunction);
                this.comboBoxTimeProgramFunction.DataPropertyName = "Function";

                SetPumpMethodSettings(methodDataObject);
                SetGradientPumpsMethodSettings(methodDataObject);
                SetInjectorMethodSettings(methodDataObject);
                SetPerPumpMethodSettings(methodDataObject);
                SetColumnHeaterMethodSettings(methodDataObject);
                SetAmperometricDetectorSettings(methodDataObject);
                SetConductivityDetectorMethodSettings(methodDataObject);
                SetBasicMethodSettings(methodDataObject);

                SetMSMMethodSettings(methodDataObject);
                SetMCSMethodSettings(methodDataObject);
                SetDegasserMethodSettings(methodDataObject);
                SetTimeTableSettings(methodDataObject);

                // Valid is set only after every setter has filled its controls without throwing.
                SetMethodValid(true);

                // Runs once the method is loaded and marked valid, so the version check sees the
                // final data.
                CheckMethodVersion();
            }
            finally
            {
                suppressChangeEvent = false;
            }
        }

        /// <summary>
        /// Built in code rather than by the designer, and configured anew on every
        /// SetMethodSettings call.
        /// </summary>
        private readonly DataGridViewComboBoxColumn comboBoxTimeProgramFunction = new DataGridViewComboBoxColumn();
        private BindingSource bindingSourceTimeProgram = new BindingSource();
        /// <summary>
        /// One flag per pump, four pumps in total.
        /// </summary>
        private bool[] pumpsVisible = new bool[4];
        #endregion
    }
}
