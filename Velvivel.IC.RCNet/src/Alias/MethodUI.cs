/*
 * Edits one instrument's method inside the host: cooling, injector start position, compressor and
 * a time program, plus a timetable editor and a grid bound to the method's TimeProgram list. The
 * host calls SetConfigSettings first, then SetMethodSettings or ResolveMethod, which parse XML
 * into methodDataObject and push its values into the controls with suppressChangeEvent set. User
 * edits reach MethodChanged, which sets isDirty by comparing each control with methodDataObject
 * and raises DirtyEvent on each change of state. GetMethodSettings copies the controls back into
 * methodDataObject, serializes it and keeps the result in lastValidMethod. Most public entry
 * points re-run themselves on the UI thread through Invoke.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Agilent.RapidControl.Types;
using Agilent.RapidControl.UI.MethodInterfaces;
using IC.SampleCenter;
using Infragistics.Win.UltraWinEditors;
using Velvivel.IC.Method.Instruments.Modules;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.LogHelpers;
using Velvivel.IC.RCNet.Properties;
using Velvivel.IC.RCNet.TTEditor;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using Application = System.Windows.Forms.Application;

namespace Velvivel.IC.RCNet.Alias
{
    /// <summary>
    /// Alias method user control
    /// </summary>
    public partial class MethodUI : WinFormsControlBase, IRCUIMethodControl
    {
        #region private members

        /// <summary>
        /// Changed only through SetDirty, so DirtyEvent fires once per transition and not on every
        /// edit.
        /// </summary>
        private Boolean isDirty;
        /// <summary>
        /// Version written into every loaded method; CheckMethodVersion compares the stored
        /// VersionNumber against it.
        /// </summary>
        private const int CurrentVersion = 1;
        /// <summary>
        /// Read by GetMethodSettings: when false, the controls are reloaded from lastValidMethod
        /// before anything is serialized.
        /// </summary>
        private bool isMethodValid;

        /// <summary>
        /// XML of the last method that was accepted or saved. GetMethodSettings uses it to restore
        /// after invalid input and to decide whether a save log entry is written.
        /// </summary>
        private string lastValidMethod;
        
        /// <summary>
        /// Working copy of the method. The dirty checks compare control values against it, so it
        /// must hold what was last loaded or saved.
        /// </summary>
        private MethodDataObject methodDataObject;
        /// <summary>
        /// Found from the configured firmware reply type in SetConfigSettings;
        /// SetBasicMethodSettings dereferences it, so it must be set before a method is loaded.
        /// </summary>
        private InstrumentsInstrument staticInstrumentConfiguration;
        /// <summary>
        /// Placeholder configuration until SetConfigSettings replaces it.
        /// </summary>
        private ConfigurationObject configDataObject = new ConfigurationObject("config", DeviceControl.DeviceTypeEnum.Alias);

        /// <summary>
        /// A single column instance, removed by Columns.Clear and added again on each
        /// SetMethodSettings call.
        /// </summary>
        readonly DataGridViewComboBoxColumn comboBoxTimeProgramFunction = new DataGridViewComboBoxColumn();
        private BindingSource bindingSourceTimeProgram = new BindingSource();
        /// <summary>
        /// Set while SetMethodSettings assigns control values, so the change handlers those
        /// assignments raise do not recompute dirty or validity.
        /// </summary>
        private volatile bool suppressChangeEvent;
        #endregion // end region private members

        #region constructor
        /// <summary>
        /// Default constructor
        /// </summary>
        public MethodUI()
        {
            Debug.Log(DebugLevels.FunctionCall);
            try
            {
                // Called before InitializeComponent so the controls are created with visual styles
                // enabled.
                Application.EnableVisualStyles();
                InitializeComponent();

                // Gives the change handlers an object to compare against before the host loads the
                // first method.
                methodDataObject = MethodDataObject.GetDefaultMethod();

                // Timetable edits go through the same dirty and validity logic as the other
                // controls.
                timeTableUI1.MethodChanged += MethodChanged;
            }
            catch (Exception ex)
            {
                // Failures here are logged outside the designer and otherwise swallowed, so the
                // control is still constructed.
                if (!DesignMode)
                {
                    Debug.LogError(DebugLevels.Exception, ex.Message);
                }
            }
        }
        #endregion // end region constructor


        #region Implementation of IRCUIMethodBaseEvents
        /// <summary>
        /// Raised when the method is modified.
        /// Notified Rapid Control when the user makes a change that affects the content of the measurement method. Example: a new parameter was added to the method.
        /// </summary>
        public event DirtyEventHandler DirtyEvent = delegate { };

        /// <summary>
        /// Raised when the driver send or receive a request.
        /// </summary>
        public event DriverRequestEventHandler DriverRequest = delegate { };

        /// <summary>
        /// Raised when the driver want add a text in the log
        /// </summary>
        public event LogEntryEventHandler LogEntry = delegate { };

        /// <summary>
        /// Raised when the driver send or receive a request.
        /// </summary>
        public event DirectControlEventHandler DirectControl = delegate { };

        /// <summary>
        /// Raised when the driver send or receive a request.
        /// </summary>
        public event RequestResponseEventHandler RequestResponse = delegate { };

        /// <summary>
        /// Event is thrown by the driver to update the specified expected trace on the UI, Data is sent back as XML string
        /// </summary>
        public event UpdateExpectedTraceEventHandler UpdateExpectedTrace = delegate { };
        #endregion // end region Implementation of IRCUIMethodBaseEvents


        #region Implementation of IRCUIMethodControl

        /// <summary>
        /// When called off the UI thread it re-runs itself there; on the UI thread nothing happens
        /// beyond the log entry.
        /// </summary>
        public void ActivateTab(int deviceType, int data)
        {
            Debug.Log(DebugLevels.FunctionCall);

            if (InvokeRequired)
            {
                Invoke(new Action(() => ActivateTab(deviceType, data)));
            }
        }

        /// <summary>
        /// Get all measurement method parameters values.
        /// Returns all measurement method parameters as a XML formatted string.
        /// </summary>
        public void GetMethodSettings(out string xmlMethodSettings)
        {
            Debug.Log(DebugLevels.FunctionCall);

            try
            {
                if (InvokeRequired)
                {
                    string settings = string.Empty;
                    // A lambda cannot capture an out parameter, so the marshalled call writes to a
                    // local that is then copied out.
                    Invoke(new Action(() => GetMethodSettings(out settings)));
                    xmlMethodSettings = settings;
                    return;
                }
                else
                {
                    if (!IsMethodValid())
                    {
                        // this is a read only method, it was not resolved
                        // pass original method back
                        SetMethodSettings(lastValidMethod);
                    }

                    // Each control value is copied into methodDataObject before it is serialized.
                    // An unparsable cooling temperature makes GetCoolingMethodSettings throw, the
                    // exception is rethrown below, and the valid and clean reset after the try
                    // block is skipped.
                    GetCompressorMethodSettings();
                    GetCoolingMethodSettings();
                    GetInjectorMethodSettings();
                    GetTimeTableSettings();

                    SerializableHelper.GetXml(methodDataObject, out xmlMethodSettings);

                    // A save log entry is written only when the XML differs from the last accepted
                    // one, so saving an unchanged method adds no log line.
                    if (lastValidMethod != xmlMethodSettings)
                    {
                        IList<IList<string>> mParamListMethod = LogHelper.Instance.GetParamList();
                        IList<IList<string>> mParamListParam = LogHelper.Instance.GetParamList();
                        var msg = LogHelper.Instance.GetErrorMessage(LogExecutionType.Method, LogActionType.SaveMethod,
                                                                     ExecutionState.succeeded, mParamListMethod,
                                                                     mParamListParam);
                        // An empty message is not sent; otherwise the device name is appended and
                        // the same text goes in both arguments of LogEntry.
                        if (!string.IsNullOrEmpty(msg))
                        {
                            msg += configDataObject.DeviceName;
                            LogEntry(msg, msg);
                        }
                    }
                    // The saved XML becomes the restore point for any later invalid edit.
                    lastValidMethod = xmlMethodSettings;
                }
            }
            catch (Exception e)
            {
                Debug.Log(DebugLevels.Exception, e.Message);
                throw;
            }

            // Reached only without an exception: a successful save leaves the method valid and not
            // dirty.
            SetMethodValid(true);
            SetDirty(false);
        }

        /// <summary>
        /// Checks if this instance is dirty, if the user has made changes to the method.
        /// </summary>
        public Boolean IsDirty()
        {
            Debug.Log(DebugLevels.FunctionCall);
            if (InvokeRequired)
            {
                // Marshals to the UI thread and unboxes the result of the delegate.
                return (Boolean)Invoke(new Func<bool>(IsDirty));
            }

            return isDirty;
        }

        /// <summary>
        /// Reads the content of a method into the user control.
        /// This method will be called when Rapid Control reads a method from the file system (e.g., load) or when the
        /// parameters of a method shall be set to another method.
        /// </summary>
        public void ResolveMethod(string xmlMethodSettings)
        {
            Debug.Log(DebugLevels.FunctionCall);
            // Marshalling and validation all happen inside SetMethodSettings.
            SetMethodSettings(xmlMethodSettings);
        }

        /// <summary>
        /// Handles the request response.
        /// </summary>
        public void ReturnedRequestResponse(string xmlResponse)
        {
            Debug.Log(DebugLevels.FunctionCall);
        }

        /// <summary>
        /// Sets the configuration settings.
        /// </summary>
        public void SetConfigSettings(string xmlConfigSettings)
        {
            // The raw XML is passed along to the debug log.
            Debug.Log(DebugLevels.FunctionCall, xmlConfigSettings);

            if (InvokeRequired)
            {
                Invoke(new Action(() =>SetConfigSettings(xmlConfigSettings)));
                return;
            }

            // configDataObject is replaced only when parsing succeeds.
            if (!SerializableHelper.SetXml(out ConfigurationObject newConfigDataObject, xmlConfigSettings))
            {
                throw new RCFatalException("Configuration settings are invalid. could not set the configuration settings");
            }
            // Replaced only after parsing succeeds; an invalid string throws and the previous
            // configuration stays in place.
            configDataObject = newConfigDataObject;

            // A null device name is shown as an empty string.
            deviceNamePanel.DeviceName = configDataObject.DeviceName ?? "";
            // Must run before SetMethodSettings, which reads this instrument's firmware reply type
            // through SetBasicMethodSettings.
            staticInstrumentConfiguration = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(configDataObject.Instrument.FirmwareReplyType);
        }

        /// <summary>
        /// Sets the device status in the UI.
        /// </summary>
        /// <remarks>
        /// This method can be called by Rapid Control during the run time to give an update of
        /// the status of the instrument.
        /// Attention: Since this function can be called by Rapid Control at any time,
        /// it is recommended to leave this function empty in case the status of this
        /// instrument shall not be given with independence of the method.
        /// </remarks>
        public void SetDeviceStatus(string xmlStatus)
        {
            Debug.Log(DebugLevels.FunctionCall);
        }

        /// <summary>
        /// Sets all the method interface parameters.
        /// Updates all the method parameters from the UI.
        /// </summary>
        /// <param name="xmlMethodSettings">Method parameters</param>
        public void SetMethodSettings(string xmlMethodSettings)
        {
            Debug.Log(DebugLevels.FunctionCall);

            if (InvokeRequired)
            {
                Invoke(new Action(() => SetMethodSettings(xmlMethodSettings)));
                return;
            }

            // methodDataObject is the out target, so this call overwrites it whatever the outcome;
            // on failure the control is marked invalid and dirty before the exception is thrown.
            if (!SerializableHelper.SetXml(out methodDataObject, xmlMethodSettings))
            {
                SetMethodValid(false);
                SetDirty(true);
                throw new RCFatalException("Method settings are not valid, could not create the method.");
            }
            // If the reset flag is returned create a new default method section disable the reset flag set the dirty state flag
            if (methodDataObject.DefaultMethod)
            {
                methodDataObject.DefaultMethod = false;
                // A default method bypasses ValidateMethod, so its device ID and firmware type are
                // not checked; SetBasicMethodSettings later stamps both from the current
                // configuration.
                lastValidMethod = xmlMethodSettings;
            }
            else if (!ValidateMethod())
            {
                // A method that fails validation is swapped for the default, whose XML becomes
                // lastValidMethod, and the control is marked dirty so the host knows the content
                // changed.
                methodDataObject = MethodDataObject.GetDefaultMethod();
                SerializableHelper.GetXml(methodDataObject, out xmlMethodSettings);
                lastValidMethod = xmlMethodSettings;
                SetDirty(true);
            }
            else
            {
                lastValidMethod = xmlMethodSettings;
            }
           
            // For this firmware reply type the Cooling group is hidden. This must precede
            // InitializeActiveStatus, which takes Cooling.Active from the group's visibility.
            if (configDataObject.Instrument.FirmwareReplyType == "0889.0010")
            {
                ultraExplorerBar1.Groups["Cooling"].Visible = false;
            }
            InitializeActiveStatus();

            // Anchored on all sides so the timetable editor resizes with its container.
            timeTableUI1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // Every control assignment below raises CheckedChanged, TextChanged or
            // SelectedIndexChanged; this flag stops those handlers from treating the load as a
            // user edit.
            suppressChangeEvent = true;
            try
            {                
                // A new BindingSource over the freshly parsed TimeProgram list is created on every
                // load, and its ListChanged event is subscribed after it is bound.
                bindingSourceTimeProgram = new BindingSource(methodDataObject.TimeProgram, null);
                // clear the columns
                dataGridViewTimeProgram.Columns.Clear();
                // With auto-generation off, only the three columns added below appear; they bind
                // by DataPropertyName to the entries' Time, Function and Name.
                dataGridViewTimeProgram.AutoGenerateColumns = false;
                dataGridViewTimeProgram.AutoSize = true;
                dataGridViewTimeProgram.DataSource = bindingSourceTimeProgram;
                bindingSourceTimeProgram.ListChanged += BindingSourceTimeProgramListChanged;

                DataGridViewColumn column1 = new DataGridViewTextBoxColumn
                {
                    DataPropertyName = "Time",
                    Name = Resource.MethodUI_SetMethodSettings_TimeProgramFunctionTime,
                };
                dataGridViewTimeProgram.Columns.Add(column1);
            
                // The function column offers every TimeProgramFunction value, and ValueType makes
                // the cell hold the enum itself rather than its text.
                comboBoxTimeProgramFunction.DataSource = Enum.GetValues(typeof(TimeProgramEntry.TimeProgramFunction));
                comboBoxTimeProgramFunction.Name = Resource.MethodUI_SetMethodSettings_TimeProgramFunction;
                comboBoxTimeProgramFunction.ValueType = typeof(TimeProgramEntry.TimeProgramFunction);
                comboBoxTimeProgramFunction.DataPropertyName = "Function";
                dataGridViewTimeProgram.Columns.Add(comboBoxTimeProgramFunction);

                column1 = new DataGridViewTextBoxColumn
                {
                    DataPropertyName = "Name",
                    Name = Resource.MethodUI_SetMethodSettings_TimeProgramFunctionName,
                };
                dataGridViewTimeProgram.Columns.Add(column1);

                // Stamps the method with the configured firmware type and device ID, so a later
                // save carries the identity that ValidateMethod checks on the next load.
                SetBasicMethodSettings();

                SetCoolingMethodSettings(methodDataObject);
                // The compressor has a single control, so it is set inline without a helper.
                checkBoxCompressorOn.Checked = methodDataObject.Compressor.CompressorOn;
                SetInjectorMethodSettings(methodDataObject);
                string errorMessage;
                // On failure an RCDriverException is thrown. By then methodDataObject and
                // lastValidMethod have already been replaced, and isMethodValid keeps its earlier
                // value.
                if (SetTimeTableSettings(methodDataObject, out errorMessage))
                {
                    SetMethodValid(true);
                    // The version is checked only after the timetable is accepted, so an upgraded
                    // method is marked dirty only when it actually loads.
                    CheckMethodVersion();
                }
                else
                {
                    throw new RCDriverException(errorMessage);
                }
            }
            finally 
            {
                // Cleared even when an exception is thrown, otherwise later user edits would never
                // update the dirty state.
                suppressChangeEvent = false;
            }
        }

        private void CheckMethodVersion()
        {
            Debug.Log(DebugLevels.FunctionCall);

            // Example: a method stored with version 0 is set to 1, a log entry names the device,
            // and the method is marked dirty so the host offers to save it in the current format.
            if (methodDataObject.VersionNumber != CurrentVersion)
            {
                Debug.Log(DebugLevels.ParameterInOut, string.Format("Method Version = {0}, Current Version = {1}", methodDataObject.VersionNumber, CurrentVersion));
                methodDataObject.VersionNumber = CurrentVersion;

                IList<IList<string>> mParamListMethod = LogHelper.Instance.GetParamList();
                IList<IList<string>> mParamListParam = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", configDataObject.DeviceName, "");
                var msg = LogHelper.Instance.GetErrorMessage(LogExecutionType.Method, LogActionType.MethodIsCreatedInOlderDriverVersion,
                                                             ExecutionState.succeeded, mParamListMethod,
                                                             mParamListParam);
                if (!string.IsNullOrEmpty(msg))
                {
                    msg += configDataObject.DeviceName;
                    LogEntry(msg, msg);
                }

                SetDirty(true);
            }
            else
            {
                // When versions match, any device image on the name panel is removed.
                if (deviceNamePanel.DeviceImage != null)
                    deviceNamePanel.DeviceImage = null;
            }
        }

        /// <summary>
        /// Sets read only mode.
        /// </summary>
        public void SetReadOnlyMode(bool readOnly)
        {
            Debug.Log(DebugLevels.FunctionCall);

            if (InvokeRequired)
            {                
                Invoke(new Action(() => SetReadOnlyMode(readOnly)));
                return;
            }

            // Disabling the user control also disables every child control inside it.
            Enabled = !readOnly;
        }

        /// <summary>
        /// The "help" button in the method section calls this function. This function should invoke the help for this control.
        /// </summary>
        public void ShowHelp()
        {
            Debug.Log(DebugLevels.FunctionCall);

            if (InvokeRequired )
            {
                Invoke(new Action(ShowHelp));
                return;
            }

            // Marshalled to the UI thread first, because the help is shown for this control.
            HelpProvider.ShowHelp(this);
        }

        /// <summary>
        /// Validate all the method parameters values from the UI
        /// </summary>
        /// <remarks>
        /// This function is called by the framework to validate
        /// in-band the input into the method editor.
        ///  this will be called when the user clicks the resolve,ok or apply buttons
        /// </remarks>
        public bool ValidateMethodSettings()
        {
            Debug.Log(DebugLevels.FunctionCall);

            if (InvokeRequired)
            {
                // Only the cooling group is validated; the injector combo box is a drop-down list
                // and the compressor is a check box.
                return (bool) Invoke(new Func<bool>(ValidateMethodSettings));
            }

            // validate the cooling  
            if (!ValidateCooling())
            {
                return false;
            }
            return true;
        }
        #endregion // end region Implementation of IRCUIMethodControl

        #region Private functions

        /// <summary>
        /// The list order sets the stored injector position: GetInjectorMethodSettings saves
        /// SelectedIndex, so 0 is Inject, 1 is Fill and 2 is Maintain Current. Reordering it would
        /// change the meaning of saved methods.
        /// </summary>
        private static List<string> GetStartPositionEnumList()
        {
            var enumerates = new List<string>
                    {
                        GetStartPositionString(BaseDataObject.InjectorPositionEnum.Inject, true),
                        GetStartPositionString(BaseDataObject.InjectorPositionEnum.Fill, true),
                        GetStartPositionString(BaseDataObject.InjectorPositionEnum.MaintainCurrent, true)
                    };
            return enumerates;
        }
        /// <summary>
        /// An unspecified value gives the method-parameter resource text; MaintainCurrent gets a
        /// spaced label and other values their enum name.
        /// </summary>
        private static string GetStartPositionString(BaseDataObject.InjectorPositionEnum value, bool specified)
        {
            if (!specified)
                return  Resource.Enum_TTStartPostionEnum_MethodParameter;

            if (value == BaseDataObject.InjectorPositionEnum.MaintainCurrent)
                return "Maintain Current";

            return value.ToString();
        }

        /// <summary>
        /// An empty list shows nothing; otherwise each description sits on its own line in a single
        /// message box.
        /// </summary>
        private static void ShowMessage(List<string> errorDescriptions, MessageBoxIcon messageBoxIcon)
        {
            if (errorDescriptions.Count > 0)
            {
                string message = string.Empty;
                foreach (string str in errorDescriptions)
                {
                    message = message + str + Environment.NewLine;
                }
                CustomMessageBox messageBox = new CustomMessageBox();
                messageBox.Show("Method resolve", message, messageBoxIcon);
            }
        }

        #endregion // end region Private functions

        #region private event handler

        /// <summary>
        /// Row additions, deletions, moves and edits count as method changes. Resets and schema
        /// changes are ignored, and any other change type throws.
        /// </summary>
        private void BindingSourceTimeProgramListChanged(object sender, ListChangedEventArgs e)
        {
            Debug.Log(DebugLevels.FunctionCall);

            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                    {
                        MethodChanged(this, new EventArgs());
                        break;
                    }
                case ListChangedType.ItemDeleted:
                    {
                        MethodChanged(this, new EventArgs());
                        break;
                    }
                case ListChangedType.ItemMoved:
                    {
                        MethodChanged(this, new EventArgs());
                        break;
                    }
                case ListChangedType.ItemChanged:
                    {
                        MethodChanged(this, new EventArgs());
                        break;
                    }
                case ListChangedType.Reset:
                    {
                        break;
                    }
                case ListChangedType.PropertyDescriptorAdded:
                    {
                        break;
                    }
                case ListChangedType.PropertyDescriptorDeleted:
                    {
                        break;
                    }
                case ListChangedType.PropertyDescriptorChanged:
                    {
                        break;
                    }
                default:
                    {
                        throw new ArgumentOutOfRangeException();
                    }
            }
        }

        /// <summary>
        /// The temperature box and the wait check box are usable only while cooling is on.
        /// </summary>
        private void EnableDisableControls()
        {
            textBoxCoolingTemperature.Enabled = checkBoxCoolingOn.Checked;
            checkBoxWaitForStableTemp.Enabled = checkBoxCoolingOn.Checked;
        }

        private void GetCompressorMethodSettings()
        {
            Debug.Log(DebugLevels.FunctionCall);

            try
            {
                // Any exception is logged and rethrown so GetMethodSettings fails rather than
                // saving partial data.
                methodDataObject.Compressor.CompressorOn = checkBoxCompressorOn.Checked;
            }
            catch (Exception e)
            {
                Debug.Log(DebugLevels.Exception, e.Message);
                throw;
            }
        }

        private void GetCoolingMethodSettings()
        {
            Debug.Log(DebugLevels.FunctionCall);

            try
            {
                methodDataObject.Cooling.CoolingOn = checkBoxCoolingOn.Checked;
                // Int32.Parse throws a FormatException on empty or non-numeric text; the exception
                // is rethrown, so the save fails.
                methodDataObject.Cooling.CoolingTemperature = Int32.Parse(textBoxCoolingTemperature.Text);
                methodDataObject.Cooling.CoolingWaitForStableTemp = checkBoxWaitForStableTemp.Checked;
            }
            catch (Exception e)
            {
                Debug.Log(DebugLevels.Exception, e.Message);
                throw;
            }
        }

        private void GetInjectorMethodSettings()
        {
            Debug.Log(DebugLevels.FunctionCall);

            try
            {
                // SelectedIndex is stored as is, including -1 when nothing is selected.
                methodDataObject.Injector.InjectorPosition = comboBoxInjectorPosition.SelectedIndex;
            }
            catch (Exception e)
            {
                Debug.Log(DebugLevels.Exception, e.Message);
                throw;
            }
        }


        private void GetTimeTableSettings()
        {
            Debug.Log(DebugLevels.FunctionCall);
            try
            {                
                // The timetable editor's current state is serialized into the method before the
                // time-program flags are reset.
                methodDataObject.TimeTableMethod = timeTableUI1.GetMethodSettings(true);
                UpdateTimeProgramState();
                UpdateActiveState();
            }
            catch (Exception e)
            {
                // The exception is written to the console rather than the debug log, then
                // rethrown.
                Console.WriteLine(e);
                throw;
            }            
        }        

        /// <summary>
        /// Injector and compressor are always active; cooling is active only while its group is
        /// visible.
        /// </summary>
        private void InitializeActiveStatus()
        {            
            methodDataObject.Injector.Active = true;
            methodDataObject.Compressor.Active = true;
            methodDataObject.Cooling.Active = ultraExplorerBar1.Groups["Cooling"].Visible;
        }

        private void InjectorPositionSelectedIndexChanged(object sender, EventArgs e)
        {
            Debug.Log(DebugLevels.FunctionCall, string.Format("sender={0}", sender));

            // While suppressed, no comparison is made, but the method is still marked valid below.
            if (!suppressChangeEvent)
            {
                TextBox textBox = sender as TextBox;
                if (textBox != null && !ValidateValue(textBox, textBox.Text) || sender is UltraTextEditor && !ValidateValue((System.Windows.Forms.Control)sender, ((System.Windows.Forms.Control)sender).Text))
                {
                    SetMethodValid(false);
                    return;
                }
                else
                {
                    // Dirty when any control differs from methodDataObject or the timetable
                    // reports changes. Example: loaded position 1 (Fill), user picks 2, so the
                    // method is dirty. Non-numeric temperature text makes Int32.Parse throw here.
                    bool isTimeTableDirty = checkBoxCoolingOn.Checked != methodDataObject.Cooling.CoolingOn ||
                                      checkBoxCompressorOn.Checked != methodDataObject.Compressor.CompressorOn ||
                                      Int32.Parse(textBoxCoolingTemperature.Text) != methodDataObject.Cooling.CoolingTemperature ||
                                      comboBoxInjectorPosition.SelectedIndex != methodDataObject.Injector.InjectorPosition ||
                                      checkBoxWaitForStableTemp.Checked != methodDataObject.Cooling.CoolingWaitForStableTemp ||
                                      timeTableUI1.Dirty;


                    // Goes through SetDirty, so DirtyEvent fires only if the state actually
                    // changes.
                    SetDirty(isTimeTableDirty);
                }
            }
            SetMethodValid(true);
        }

        private bool IsMethodValid()
        {
            Debug.Log(DebugLevels.FunctionCall);

            if (InvokeRequired)
            {
                // Marshals to the UI thread like the public getters.
                return (bool)Invoke(new Func<bool>(IsMethodValid));
            }

            return isMethodValid;
        }

        /// <summary>
        /// Shared by the cooling, wait and compressor check boxes, the temperature text box, the
        /// timetable editor and time-program row changes. It validates text input, then sets dirty
        /// by comparing with the loaded values.
        /// </summary>
        private void MethodChanged(object sender, EventArgs e)
        {
            try
            {
                Debug.Log(DebugLevels.FunctionCall, string.Format("sender={0}", sender));

                if (!suppressChangeEvent)
                {
                    TextBox textBox = sender as TextBox;
                    // For a text box the value is checked first; a rejected value marks the method
                    // invalid and returns before dirty is recomputed and before control enabling
                    // is updated.
                    if (textBox != null && !ValidateValue(textBox, textBox.Text) || sender is UltraTextEditor && !ValidateValue((System.Windows.Forms.Control)sender, ((System.Windows.Forms.Control)sender).Text))
                    {
                        SetMethodValid(false);
                        return;
                    }

                    // Comparing against methodDataObject means undoing an edit clears dirty.
                    // Example: loaded temperature 10, typing 12 sets dirty, and typing 10 again
                    // clears it if nothing else differs. Non-numeric text throws here, and the
                    // exception is logged and rethrown below.
                    bool isTimeTableDirty = Math.Abs(Int32.Parse(textBoxCoolingTemperature.Text) - methodDataObject.Cooling.CoolingTemperature) > 0 ||
                                            checkBoxCoolingOn.Checked != methodDataObject.Cooling.CoolingOn ||
                                            checkBoxCompressorOn.Checked != methodDataObject.Compressor.CompressorOn ||
                                            comboBoxInjectorPosition.SelectedIndex != methodDataObject.Injector.InjectorPosition ||
                                            checkBoxWaitForStableTemp.Checked != methodDataObject.Cooling.CoolingWaitForStableTemp ||
                                            timeTableUI1.Dirty;


                    // At this phase all the parameters entered are valid
                    SetMethodValid(true);
                    SetDirty(isTimeTableDirty);
                }
                else
                {
                    Debug.Log(DebugLevels.ParameterInOut, string.Format("suppressChangeEvent={0}", suppressChangeEvent));
                }

                // Runs even while suppressed, so loading a method also keeps the enabled state of
                // the cooling controls in step.
                EnableDisableControls();

            }
            catch (Exception ex)
            {
                Debug.LogError(DebugLevels.Exception, ex.Message);
                throw;
            }
        }

        private void MethodUILoad(object sender, EventArgs e)
        {
            Debug.Log(DebugLevels.FunctionCall);

            try
            {
                // Opens the time program group first; the key must match the Key given to that
                // group in InitializeComponent.
                this.ultraExplorerBar1.SelectedGroup = this.ultraExplorerBar1.Groups["Time Program"];
            }
            catch (Exception ex)
            {
                Debug.Log(DebugLevels.Exception, ex.Message);
                throw ;
            }
        }

        #endregion // end region private event handler
        
        #region Helper methods
                
        private void SetBasicMethodSettings()
        {
            // Throws a NullReferenceException if SetConfigSettings has not set
            // staticInstrumentConfiguration.
            methodDataObject.FirmwareReplyType = staticInstrumentConfiguration.FirmwareReplyType;
            methodDataObject.DeviceID = configDataObject.DeviceID;
        }        

        private void SetCoolingMethodSettings(MethodDataObject method)
        {           
            checkBoxCoolingOn.Checked = method.Cooling.CoolingOn;
            // Written in the current culture; GetCoolingMethodSettings reads it back with
            // Int32.Parse, which also uses the current culture.
            textBoxCoolingTemperature.Text = method.Cooling.CoolingTemperature.ToString(CultureInfo.CurrentCulture);
            checkBoxWaitForStableTemp.Checked = method.Cooling.CoolingWaitForStableTemp;
            // Only the temperature box is enabled here; the wait check box follows when its
            // CheckedChanged runs MethodChanged and EnableDisableControls.
            textBoxCoolingTemperature.Enabled = method.Cooling.CoolingOn;
        }       
        
        private void SetDirty(bool dirty)
        {
            Debug.Log(DebugLevels.FunctionCall);
            // Repeated calls with the same value raise nothing. DirtyEvent starts with an empty
            // delegate, so invoking it never meets null.
            if (dirty != isDirty)
            {
                isDirty = dirty;
                DirtyEvent();
            }
        }       

        private void SetInjectorMethodSettings(MethodDataObject method)
        {
            // The list is rebound on every load before the index is set.
            comboBoxInjectorPosition.DataSource = GetStartPositionEnumList();
            // An index outside 0 to 2 makes the ComboBox setter throw an
            // ArgumentOutOfRangeException.
            comboBoxInjectorPosition.SelectedIndex = method.Injector.InjectorPosition;
        }
        
        /// <summary>
        /// In case the method is not valid this method can be used 
        /// </summary>
        /// <param name="isValid"></param>
        private void SetMethodValid(bool isValid)
        {
            // Only stores the flag; nothing is raised to the host.
            Debug.Log(DebugLevels.FunctionCall, string.Format("isValid={0}", isValid));
            isMethodValid = isValid;
        }

        private bool SetTimeTableSettings(MethodDataObject method, out string errorMessage)
        {
            bool result = false;
            errorMessage = string.Empty;
            Debug.Log(DebugLevels.FunctionCall);            

            // A result of zero means no rack data, so the timetable editor is not configured at
            // all.
            int maxVialInRow = AliasRackHelper.GetMaxVialInRow(configDataObject);
            if (maxVialInRow != 0)
            {
                int parsedMaxVial;
                // The maximum vial count is turned into text and parsed back; only a successful
                // parse configures the editor and returns true.
                bool success = int.TryParse(maxVialInRow.ToString(), out parsedMaxVial);
                if (success)
                {
                    // Instrument settings that are absent fall back to zero volumes and
                    // RackType.None. The counts of other module types are zero, so the editor only
                    // offers what this device supports.
                    Velvivel.IC.RCNet.TTEditor.ConfigurationObject config = new Velvivel.IC.RCNet.TTEditor.ConfigurationObject
                    {
                        // Alias specific
                        MaxVial = parsedMaxVial,
                        AliasSampleLoopVolume = configDataObject.Instrument.SampleLoopVolume.GetValueOrDefault(),
                        AliasNeedleVolume = configDataObject.Instrument.NeedleVolume.GetValueOrDefault(),

                        AliasLeftRackType = configDataObject.Instrument.LeftRackType.GetValueOrDefault((int)RackType.None),
                        AliasRightRackType = configDataObject.Instrument.RightRackType.GetValueOrDefault((int)RackType.None),

                        InjectorsCount = 0,
                        PeristalticPumpsCount = 0,
                        PumpsCount = 0,
                        MSMCount = 0,
                        HasStirrer = false,
                        HasPeristalticPump = false,
                        GradientPumpsCount = 0
                    };

                    // Hands the stored timetable XML and the built configuration to the editor.
                    timeTableUI1.SetMethodSettings(TimeTableUI.DeviceType.Alias, method.TimeTableMethod, config);
                    result = true;
                }
            }
            else
            {
                // Missing racks are logged through LogEntry, yet true is returned, so the method
                // loads without a configured timetable.
                errorMessage = "Sample Center Racks not present or initialized";
                LogEntry(errorMessage,errorMessage);
                result = true;
            }
            return result;
        }
        #endregion

        private void UpdateActiveState()
        {
            Debug.Log(DebugLevels.FunctionCall);

            try
            {
                // Builds the timetable from the saved XML and the editor's configuration; any
                // exception is logged and rethrown, which fails GetMethodSettings.
                MethodBaseTypeTimetable timetable = timeTableUI1.GetTimetable(TimeTableUI.DeviceType.Alias, methodDataObject.TimeTableMethod, timeTableUI1.ConfigurationObject);
                if (timetable != null && timetable.TimetableEntry.Count > 0)
                {
                    foreach (TimeTableEntryBaseType timeTableEntry in timetable.TimetableEntry)
                    {                        
                        switch (timeTableEntry.Function)
                        {
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Flamingo.Stirrer.Stirrer":
                            {
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Debug.Log(DebugLevels.Exception, e.Message);
                throw;
            }
        }

        private void UpdateTimeProgramState()
        {            
            // Before each save, cooling and compressor are marked as not controlled by the time
            // program.
            methodDataObject.Cooling.PartOfTimeProgram = false;
            methodDataObject.Compressor.PartOfTimeProgram = false;
        }

        private bool ValidateCooling()
        {
            // With cooling off, the temperature text is not checked at all.
            if (checkBoxCoolingOn.Checked)
            {
                if (string.IsNullOrEmpty(textBoxCoolingTemperature.Text))
                {
                    return false;
                }

                // The limits are inclusive: 4 and 22 pass, while 3 or 23 show the range message.
                // Empty or non-numeric text fails without a message.
                int coolingTemperature;
                if (!Int32.TryParse(textBoxCoolingTemperature.Text, out coolingTemperature))
                {
                    return false;
                }

                if (coolingTemperature > 22 || coolingTemperature < 4)
                {
                    MessageBox.Show("The allowed input range is 4-22 °C");
                    return false;
                }


            }
            return true;
        }

        /// <summary>
        /// Returns true with an empty description list and no time-program error.
        /// </summary>
        private bool ValidateInstrumentConfiguration(out List<string> errorDescription, out bool timeProgramError)
        {
            bool result = true;
            timeProgramError = false;
            errorDescription = new List<string>();
           
            return result;
        }

        

        /// <summary>
        /// Checks that a loaded method belongs to the configured device. A false result makes
        /// SetMethodSettings replace it with the default method.
        /// </summary>
        private bool ValidateMethod()
        {
            List<string> errorDescription;
            bool timeProgramError;

            Guid deviceId;
            // A method with a GUID device ID must match the configured ID exactly; a mismatch
            // shows an error box and rejects it.
            if (Guid.TryParse(methodDataObject.DeviceID, out deviceId))
            {
                if (methodDataObject.DeviceID != configDataObject.DeviceID)
                {
                    IList<IList<string>> mParamListMethod = LogHelper.Instance.GetParamList();
                    IList<IList<string>> mParamListParam = LogHelper.Instance.GetParamList();
                    MessageBox.Show(LogHelper.Instance.GetErrorMessage(LogExecutionType.Method, LogActionType.ResolveMethodConfigurationDoesNotMatch,
                                                                 ExecutionState.failed, mParamListMethod,
                                                                 mParamListParam), "Method resolve", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            else
            {
                // Without a valid GUID, a matching firmware reply type is enough. The method then
                // takes that instrument's auto-config ID and is marked dirty so the new ID is
                // saved.
                if (methodDataObject.FirmwareReplyType == configDataObject.Instrument.FirmwareReplyType)
                {
                    methodDataObject.DeviceID = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(methodDataObject.FirmwareReplyType).AutoConfigId;
                    SetDirty(true);
                }
                else
                {
                    IList<IList<string>> mParamListMethod = LogHelper.Instance.GetParamList();
                    IList<IList<string>> mParamListParam = LogHelper.Instance.GetParamList();
                    MessageBox.Show(LogHelper.Instance.GetErrorMessage(LogExecutionType.Method, LogActionType.ResolveMethodConfigurationDoesNotMatch,
                                                                 ExecutionState.failed, mParamListMethod,
                                                                 mParamListParam), "Method resolve", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
               
            }

            // A failed instrument check shows its errors but still accepts the method; a
            // time-program error only clears the stored timetable.
            if (!ValidateInstrumentConfiguration(out errorDescription, out timeProgramError))
            {
                ShowMessage(errorDescription, MessageBoxIcon.Error);

                if (timeProgramError)
                {
                    methodDataObject.TimeTableMethod = string.Empty;
                }
                
                // there's some validation issue(s) that user should be aware off.
                return true;
            }
            // Descriptions left after a passing check are shown as warnings.
            if (errorDescription.Count > 0)
            {
                ShowMessage(errorDescription, MessageBoxIcon.Warning);
                
            }
            return true;
            
        }

        /// <summary>
        /// Only the cooling temperature box is validated; any other control name returns false,
        /// which MethodChanged treats as an invalid value.
        /// </summary>
        private bool ValidateValue(System.Windows.Forms.Control control, string text)
        {
            bool result = false;

            if (control.Name == "textBoxCoolingTemperature")
            {
                ErrorProvider errorProvider;
                // Delegates to the method's BaseDataObject as an integer check on
                // CoolingTemperature; the ErrorProvider it returns is not used here.
                result = methodDataObject.BaseDataObject.ValidateValueFromGUI(control, "CoolingTemperature", text, BaseDataObject.TypeValue.Integer, out errorProvider, "", "" );
            } 
       
            return result;
        }
    }
}
