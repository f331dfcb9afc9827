using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Agilent.RapidControl.UI.MethodInterfaces;
using Agilent.RapidControl.Types;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.LogHelpers;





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
