/*
 * Implements the WinForms method editor for a device of type Flamingo. It keeps the method in a
 * MethodDataObject and exchanges it with the host as XML through the IRCUIMethodModifyState
 * members. The host loads the configuration and static instrument description with
 * SetConfigSettings before calling SetMethodSettings. SetMethodSettings deserializes a method,
 * checks it against that configuration, and fills the pump, stirrer and time-table controls with
 * change events suppressed. Edits go through MethodChanged, which validates input and keeps the
 * valid and dirty flags current. GetMethodSettings reads the controls back, marks which modules
 * the time table uses, serializes the method and clears the dirty flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using Agilent.RapidControl.Types;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinExplorerBar;
using Velvivel.IC.Control;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.LogHelpers;
using Velvivel.IC.RCNet.Properties;
using Velvivel.IC.RCNet.TTEditor;
using System.Collections;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Flamingo.PeristalticPump;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Flamingo.Stirrer;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.RemoteBox;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Gradient;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.UI.MethodInterfaces;

using Velvivel.IC.RCNet.UserControls;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod;

namespace Velvivel.IC.RCNet.Flamingo
{
    /// <summary>
    /// Public interface members that touch controls or flags check InvokeRequired and rerun
    /// themselves on the UI thread through Invoke, so private state is read and written on that
    /// thread.
    /// </summary>
    public class MethodUI : WinFormsControlBase, IRCUIMethodModifyState
    {
        #region Private Fields

        /// <summary>
        /// Version stamped into methods; CheckMethodVersion rewrites any other VersionNumber to
        /// this value and marks the method dirty.
        /// </summary>
        private const int CurrentVersion = 1;

        /// <summary>
        /// A single column instance kept for the lifetime of the control; each SetMethodSettings
        /// call clears the grid's columns and adds this same instance again after reconfiguring it.
        /// </summary>
        private readonly DataGridViewComboBoxColumn comboBoxTimeProgramFunction = new DataGridViewComboBoxColumn();

        /// <summary>
        /// Replaced by SetConfigSettings; before that call it is a placeholder object named
        /// "config" for the Flamingo device type.
        /// </summary>
        private ConfigurationObject configDataObject = new ConfigurationObject("config", DeviceControl.DeviceTypeEnum.Flamingo);

        /// <summary>
        /// Controls that failed ValidateValue, keyed by control Name, each with the ErrorProvider
        /// that flagged it; created on first failure and set back to null by ClearProviders.
        /// </summary>
        private Dictionary<string, FlamingoCustomControl> customControlsDictionary;

        /// <summary>
        /// Changed only through SetDirty, so DirtyEvent is raised only when the value actually
        /// flips.
        /// </summary>
        private bool isDirty;

        /// <summary>
        /// Cleared when MethodChanged finds invalid input or deserialization fails;
        /// GetMethodSettings reloads lastValidMethod while it is false, before reading the
        /// controls.
        /// </summary>
        private bool isMethodValid;

        /// <summary>
        /// XML of the last method accepted by SetMethodSettings or produced by GetMethodSettings;
        /// it is the fallback for invalid control contents and the reference that decides whether a
        /// save is logged.
        /// </summary>
        private string lastValidMethod;

        /// <summary>
        /// Replaced by SetMethodSettings on every load, and by the default method again when
        /// validation against the configuration fails.
        /// </summary>
        private MethodDataObject methodDataObject = MethodDataObject.GetDefaultMethod();

        /// <summary>
        /// Replaced on each SetMethodSettings call with a source wrapping the loaded method's
        /// TimeProgram list.
        /// </summary>
        private BindingSource bindingSourceTimeProgram = new BindingSource();

        /// <summary>
        /// Looked up by firmware reply type in SetConfigSettings; SetBasicMethodSettings,
        /// GetModuleCount and ModuleExistsInConfiguration dereference it, so they depend on
        /// SetConfigSettings having run.
        /// </summary>
        private InstrumentsInstrument staticInstrumentConfiguration;

        /// <summary>
        /// True while SetMethodSettings writes into the controls, so the TextChanged,
        /// CheckedChanged and ListChanged handlers skip validation and dirty tracking. A finally
        /// block resets it.
        /// </summary>
        private volatile bool suppressChangeEvent;

        #endregion

        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MethodUI"/> class.
        /// </summary>
        /// <exception cref="System.Exception"></exception>
        public MethodUI()
        {
            Debug.Log(1, string.Empty);
            try
            {
#pragma warning disable 162
                Application.EnableVisualStyles();
#pragma warning restore 162
                InitializeComponent();
                // Time-table edits share the handler with the pump and stirrer fields, so the
                // editor's own Dirty flag joins the same comparison there.
                timeTableUI1.MethodChanged += MethodChanged;
            }
            catch (Exception e)
            {
                // Logging is skipped in designer mode; the exception is rethrown in both cases, so
                // construction fails.
                if (!DesignMode)
                {
                    Debug.LogError(1, e.Message);
                }

                throw;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Records a control that failed validation so ClearProviders can later clear its error
        /// mark. A control already recorded under the same Name keeps the ErrorProvider it was
        /// first stored with.
        /// </summary>
        private void AddCustomControl(System.Windows.Forms.Control control, ErrorProvider errorProvider)
        {
            if (customControlsDictionary == null)
            {
                customControlsDictionary = new Dictionary<string, FlamingoCustomControl>();
            }
            if (!customControlsDictionary.ContainsKey(control.Name))
            {
                customControlsDictionary.Add(control.Name, new FlamingoCustomControl (control, errorProvider));
            }
        }

        /// <summary>
        /// Row additions, deletions, moves and cell edits in the time-program grid count as method
        /// changes. Reset and property-descriptor notifications are ignored, and any other
        /// ListChangedType throws.
        /// </summary>
        private void BindingSourceTimeProgram_ListChanged(object sender, ListChangedEventArgs e)
        {
            Debug.Log(1, string.Empty);
            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                    MethodChanged(this, new EventArgs());
                    break;
                case ListChangedType.ItemDeleted:
                    MethodChanged(this, new EventArgs());
                    break;
                case ListChangedType.ItemMoved:
                    MethodChanged(this, new EventArgs());
                    break;
                case ListChangedType.ItemChanged:
                    MethodChanged(this, new EventArgs());
                    break;
                case ListChangedType.Reset:
                    break;
                case ListChangedType.PropertyDescriptorAdded:
                    break;
                case ListChangedType.PropertyDescriptorDeleted:
                    break;
                case ListChangedType.PropertyDescriptorChanged:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// The rate box enabling is updated before the change is evaluated, so the box follows the
        /// checkbox immediately.
        /// </summary>
        private void CheckBoxPerPumpOn_CheckedChanged(object sender, EventArgs e)
        {
            EnableDisableControls();
            MethodChanged(sender, e);
        }

        private void CheckBoxStirrerOn_CheckedChanged(object sender, EventArgs e)
        {
            EnableDisableControls();
            MethodChanged(sender, e);
        }

        /// <summary>
        /// Empties the error text of each recorded control, then drops the dictionary so the next
        /// failure starts a new one. It does nothing when no control has failed since the last
        /// clear.
        /// </summary>
        private void ClearProviders()
        {
            if (customControlsDictionary != null)
            {
                foreach (var customControl in customControlsDictionary.Values)
                {
                    if (customControl.ErrorProvider != null)
                    {
                        customControl.ErrorProvider.SetError(customControl.Control, "");
                    }
                }
                customControlsDictionary.Clear();
                customControlsDictionary = null;
            }
        }

        /// <summary>
        /// Called at the end of a successful load. A method with another version number is
        /// restamped with CurrentVersion and marked dirty, so the host sees a change to save. A
        /// user log entry naming the device is raised when the log helper supplies text. Example: a
        /// method stored with VersionNumber 0 becomes 1, and IsDirty then returns true.
        /// </summary>
        private void CheckMethodVersion()
        {
            #region EnterExitLogging

            Debug.Log(1, string.Empty);

            #endregion

            if (methodDataObject.VersionNumber != CurrentVersion)
            {
                #region Logging

                Debug.Log(1, String.Format("Method Version = {0}, Current Version = {1}", 
                    methodDataObject.VersionNumber, CurrentVersion));

                #endregion

                // The version is restamped before any logging, so the method object carries the
                // new number even when the log helper returns no message.
                methodDataObject.VersionNumber = CurrentVersion;

                //Message to the end user that method was saved with older version. 
                IList<IList<string>> infoParamsList = LogHelper.Instance.GetParamList();
                IList<IList<string>> solutionParamsList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", configDataObject.DeviceName, "");
                string tempErrorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.Method,
                                                                                LogActionType.MethodIsCreatedInOlderDriverVersion,
                                                                                ExecutionState.succeeded,
                                                                                infoParamsList, solutionParamsList
                                                                                );
                // An empty message skips only the log entry; the method is still marked dirty
                // below.
                if (!String.IsNullOrEmpty(tempErrorMessage))
                {
                    tempErrorMessage = tempErrorMessage + configDataObject.DeviceName;
                    LogEntry(tempErrorMessage, tempErrorMessage);
                }

                SetDirty(true);
                return;
            }

            // Reached only for methods already at CurrentVersion, because the upgrade branch
            // returns first; only this path clears the device image.
            if (deviceNamePanel.DeviceImage != null)
            {
                deviceNamePanel.DeviceImage = null;
            }
        }

        /// <summary>
        /// Enables the disable controls.
        /// </summary>
        private void EnableDisableControls()
        {
            #region EnterExitLogging

            Debug.Log(1, string.Empty);

            #endregion

            // Each rate box is editable only while its on/off checkbox is ticked.
            textBoxStirrerRate.Enabled = checkBoxStirrerOn.Checked;
            textBoxPerPumpRate.Enabled = checkBoxPerPumpOn.Checked;
        }

        /// <summary>
        /// Gets the basic method settings.
        /// </summary>
        private void GetBasicMethodSettings()
        {
            #region EnterExitLogging

            // No values are read back here; the basic fields are filled from the configuration by
            // SetBasicMethodSettings when a method is loaded.
            Debug.Log(1, string.Empty);

            #endregion
        }

        /// <summary>
        /// Gets the detectors.
        /// </summary>
        /// <returns></returns>
        private List<TTEditor.InstrumentDetector> GetDetectors()
        {
            // Copies each configured detector into the time-table editor's detector type, turning
            // the numeric Index into a string and keeping description, name and type.
            List<TTEditor.InstrumentDetector> detectors = new List<TTEditor.InstrumentDetector>();
            foreach (InstrumentDetector detector in configDataObject.Instrument.Detectors)
            {
                TTEditor.InstrumentDetector newDetector = new TTEditor.InstrumentDetector
                                                     {
                                                         Index = detector.Index.ToString(),
                                                         Description = detector.Description,
                                                         Name = detector.Name,
                                                         Type = detector.Type
                                                     };
                detectors.Add(newDetector);
            }
            return detectors;
        }

        /// <summary>
        /// Gets the MSB devices.
        /// </summary>
        /// <returns></returns>
        private List<TTEditor.InstrumentMsbDevice> GetMsbDevices()
        {
            // Copies each configured MSB device into the time-table editor's type, with Index as a
            // string. Volume is carried over, and ConfigurationType is Default for every copy.
            List<TTEditor.InstrumentMsbDevice> msbDevices = new List<TTEditor.InstrumentMsbDevice>();
            foreach (InstrumentMsbDevice msbDevice in configDataObject.Instrument.MsbDevices)
            {
                var newMsbDevice = new TTEditor.InstrumentMsbDevice
                {
                    Index = msbDevice.Index.ToString(),
                    Description = msbDevice.Description,
                    Name = msbDevice.Name,
                    Type = msbDevice.Type,
                    Volume = msbDevice.Volume,
                    ConfigurationType = TTEditor.InstrumentMsbDevice.MsbDeviceType.Default
                };
                msbDevices.Add(newMsbDevice);
            }
            return msbDevices;
        }

        /// <summary>
        /// Gets the per pump method settings.
        /// </summary>
        private void GetPerPumpMethodSettings()
        {
            #region EnterExitLogging

            Debug.Log(1, string.Empty);

            #endregion

            try
            {
                // Int32.Parse throws on empty or non-numeric text. The exception is logged and
                // rethrown; GetMethodSettings reloads lastValidMethod first whenever MethodChanged
                // has flagged the input invalid, so the boxes hold parseable values by then.
                methodDataObject.PeristalticPump.PerPumpOn = checkBoxPerPumpOn.Checked;
                methodDataObject.PeristalticPump.PerPumpRate = Int32.Parse(textBoxPerPumpRate.Text);
            }

            catch (Exception e)
            {
                #region Logging

                Debug.Log(1, e.Message);

                #endregion

                throw;
            }
        }

        /// <summary>
        /// Gets the stirrer method settings.
        /// </summary>
        private void GetStirrerMethodSettings()
        {
            #region EnterExitLogging

            Debug.Log(1, string.Empty);

            #endregion

            try
            {
                // Same pattern as the peristaltic pump: the checkbox state is stored, and the rate
                // is parsed with Int32.Parse, which throws on text that is not an integer.
                methodDataObject.Stirrer.StirrerOn = checkBoxStirrerOn.Checked;
                methodDataObject.Stirrer.StirrerRate = Int32.Parse(textBoxStirrerRate.Text);
            }

            catch (Exception e)
            {
                #region Logging

                Debug.Log(1, e.Message);

                #endregion

                throw;
            }
        }

        /// <summary>
        /// Gets the time table settings.
        /// </summary>
        /// <exception cref="System.Exception"></exception>
        private void GetTimeTableSettings()
        {
            #region EnterExitLogging

            Debug.Log(1, string.Empty);

            #endregion

            try
            {
                methodDataObject.TimeTableMethod = timeTableUI1.GetMethodSettings(true);
                // The order matters: UpdateTimeProgramState clears every PartOfTimeProgram flag
                // first, because UpdateActiveState only ever sets flags from the stored time-table
                // entries.
                UpdateTimeProgramState();
                UpdateActiveState();
            }

            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// Determines whether [is method valid].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if [is method valid]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsMethodValid()
        {
            #region EnterExitLogging

            Debug.Log(1, string.Empty);

            #endregion

            // Off the UI thread the flag is read through Invoke, so the caller sees the value
            // MethodChanged last wrote on that thread.
            if (InvokeRequired)
            {
                return Invoke<bool>(IsMethodValid);
            }
            return isMethodValid;
        }

        /// <summary>
        /// Handles a change of the method settings.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void MethodChanged(object sender, EventArgs e)
        {
            try
            {
                #region Logging

                Debug.Log(1, string.Format("sender={0}", sender));

                #endregion

                // While SetMethodSettings is filling the controls, changes are neither validated
                // nor compared; only the rate-box enabling at the end runs.
                if (!suppressChangeEvent)
                {
                    switch (sender)
                    {
                        // A text box that fails its check marks the method invalid and returns
                        // early, skipping the dirty comparison and EnableDisableControls.
                        case TextBox _:
                            {
                            if (!ValidateValue((TextBox) sender, ((TextBox)sender).Text))
                            {
                                SetMethodValid(false);
                                return;
                            }
                            }
                            break;
                        // ValidateValue accepts only the two rate box names, so an editor with any
                        // other Name yields false here and marks the method invalid.
                        case UltraTextEditor _:
                            {
                            if (!ValidateValue((UltraTextEditor) sender, ((UltraTextEditor)sender).Text))
                            {
                                SetMethodValid(false);
                                return;
                            }
                            }
                            break;
                        default:
                            break;
                    }

                    int perPumpRate;
                    int stirrerRate;
                    // Both rates must parse whatever the sender was, including a checkbox or the
                    // time table. For example, an empty stirrer box keeps the method invalid after
                    // any edit.
                    if (!Int32.TryParse(textBoxPerPumpRate.Text, out perPumpRate) ||
                        !Int32.TryParse(textBoxStirrerRate.Text, out stirrerRate))
                    {
                        SetMethodValid(false);
                        return;
                    }
                    var timeTableUIDirty = timeTableUI1.Dirty;
                    // The method counts as dirty when any control differs from the stored method
                    // object or the time-table editor reports its own change. Example: a stored
                    // PerPumpRate of 10 and box text "12" give |12 − 10| = 2 > 0, so dirty. Typing
                    // "10" again with nothing else changed makes it clean.
                    var dirty = checkBoxPerPumpOn.Checked != methodDataObject.PeristalticPump.PerPumpOn ||
                                Math.Abs(perPumpRate - methodDataObject.PeristalticPump.PerPumpRate) >
                                0 ||
                                checkBoxStirrerOn.Checked != methodDataObject.Stirrer.StirrerOn ||
                                Math.Abs(stirrerRate - methodDataObject.Stirrer.StirrerRate) >
                                0 ||
                            timeTableUIDirty;
                    SetMethodValid(true);
                    SetDirty(dirty);
                }
                else
                {
                    #region Logging

                    Debug.Log(1, string.Format("suppressChangeEvent={0}", suppressChangeEvent));

                    #endregion
                }

                // Runs for suppressed changes too, so controls filled by SetMethodSettings get the
                // right enabled state.
                EnableDisableControls();
            }
            catch (Exception exception)
            {
                // Errors are logged and rethrown to the event source.
                Debug.LogError(1, exception.Message);
                throw;
            }
        }

        /// <summary>
        /// Handles the Load event of the MethodUI control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void MethodUI_Load(object sender, EventArgs e)
        {
            #region EnterExitLogging

            Debug.Log(1, string.Empty);

            #endregion

            try
            {
                // Opens the time-table group when the control loads. The key must match the group
                // key assigned in InitializeComponent.
                this.ultraExplorerBar1.SelectedGroup = this.ultraExplorerBar1.Groups["Time Program"];
            }
            catch (Exception ex)
            {
                #region Logging

                Debug.Log(1, ex.Message);

                #endregion

                throw;
            }
        }

        /// <summary>
        /// Sets the basic method settings.
        /// </summary>
        private void SetBasicMethodSettings()
        {
            // Copies identity fields from the configuration into the method. This needs
            // staticInstrumentConfiguration, which SetConfigSettings sets.
            methodDataObject.FirmwareReplyType = staticInstrumentConfiguration.FirmwareReplyType;

            methodDataObject.DeviceID = configDataObject.DeviceID;

            // Rebuilds the MSB list with one inactive entry per configured device, in
            // configuration order. Any MSB flags the loaded method carried are discarded, but
            // ValidateMethod has already checked them. GetMethodSettings later sets Active and
            // PartOfTimeProgram from the time table.
            methodDataObject.MSBDevices.Clear();
            foreach (InstrumentMsbDevice msbDevice in configDataObject.Instrument.MsbDevices)
            {
                var msbDataObject = new MSBDataObject{Active = false, MsbDevice = msbDevice};
                methodDataObject.MSBDevices.Add(msbDataObject);
            }
        }

        /// <summary>
        /// Sets the dirty.
        /// </summary>
        /// <param name="dirty">if set to <c>true</c> [dirty].</param>
        private void SetDirty(bool dirty)
        {
            #region EnterExitLogging

            Debug.Log(1, string.Empty);

            #endregion

            // Repeated calls with the same value are silent, so the host gets one DirtyEvent per
            // transition.
            if (dirty != isDirty)
            {
                isDirty = dirty;
                DirtyEvent();
            }
        }

        /// <summary>
        /// Sets the method valid.
        /// </summary>
        /// <param name="isValid">if set to <c>true</c> [is valid].</param>
        private void SetMethodValid(Boolean isValid)
        {
            #region EnterExitLogging

            Debug.Log(1, string.Format("isValid={0}", isValid));

            #endregion

            // Stored without raising an event; callers read it through IsMethodValid.
            isMethodValid = isValid;
        }

        /// <summary>
        /// Sets the per pump method settings.
        /// </summary>
        /// <param name="method">The method.</param>
        private void SetPerPumpMethodSettings(MethodDataObject method)
        {
            // These writes raise CheckedChanged and TextChanged; SetMethodSettings calls this with
            // suppressChangeEvent set. Formatting with the current culture matches the
            // current-culture parsing in GetPerPumpMethodSettings.
            checkBoxPerPumpOn.Checked = method.PeristalticPump.PerPumpOn;
            textBoxPerPumpRate.Text = method.PeristalticPump.PerPumpRate.ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Sets the stirrer method settings.
        /// </summary>
        /// <param name="method">The method.</param>
        private void SetStirrerMethodSettings(MethodDataObject method)
        {
            // Same as the pump: the writes trigger the change handlers, which are suppressed
            // during loading.
            checkBoxStirrerOn.Checked = method.Stirrer.StirrerOn;
            textBoxStirrerRate.Text = method.Stirrer.StirrerRate.ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Sets the time table settings.
        /// </summary>
        /// <param name="method">The method.</param>
        /// <param name="errorMessage">errorMessage.</param>
        /// <returns> True if settings were ok.</returns>
        private bool SetTimeTableSettings(MethodDataObject method, out string errorMessage)
        {
            // Builds the time-table editor's configuration from the device configuration and loads
            // the method's time table into the editor. It returns false when no maximum vial
            // position is available.
            var result = false;
            errorMessage = string.Empty;

            #region EnterExitLogging

            Debug.Log(1, string.Empty);

            #endregion

            // Get the maximum autosampler/rack position
            if (configDataObject.GetMaxVial().HasValue)
            {
                // The nullable maximum is formatted and parsed back to int. If that parse fails,
                // the method returns false with an empty errorMessage and no log entry.
                int nMaxVial;
                if (int.TryParse(configDataObject.GetMaxVial().ToString(),out nMaxVial))
                {
                    // Only the configuration-derived fields vary: every pump, injector and MSM
                    // count is fixed at 0. HasPeristalticPump is false only for firmware reply
                    // type "0858.0010", the same type for which SetMethodSettings hides the
                    // PerPump group.
                    var timeTableConfiguration = new TTEditor.ConfigurationObject
                    {
                        MaxVial = nMaxVial,
                        MsbDevices = GetMsbDevices(),
                        Detectors = GetDetectors(),
                        InjectorsCount = 0,
                        PeristalticPumpsCount = 0,
                        PumpsCount = 0,
                        MSMCount = 0,
                        HasStirrer = configDataObject.Stirrer == true,
                        HasPeristalticPump = configDataObject.Instrument.FirmwareReplyType != "0858.0010",
                        GradientPumpsCount = 0
                    };

                    timeTableUI1.SetMethodSettings(TimeTableUI.DeviceType.Flamingo, method.TimeTableMethod,
                        timeTableConfiguration);
                    result = true;
                }
            }
            else
            {
                // Logged through LogEntry here; SetMethodSettings turns this message into an
                // RCDriverException.
                errorMessage = "Autosampler or Rack not present or initialized";
                LogEntry(errorMessage, errorMessage);
            }

            return result; 
        }

        /// <summary>
        /// Validates the value.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <param name="text">The text.</param>
        private bool ValidateValue(System.Windows.Forms.Control control, string text)
        {
            // Only the two rate text boxes are checked, both as integers through the method's
            // BaseDataObject. For any other control name, result stays false and no ErrorProvider
            // is recorded.
            bool result = false;
            ErrorProvider errorProvider = null;
            switch (control.Name)
            {
                case "textBoxPerPumpRate":
                    result = methodDataObject.BaseDataObject.ValidateValueFromGUI(control, "PerPumpRate",
                        text, BaseDataObject.TypeValue.Integer, out errorProvider, "", "", 0, 0);
                    break;
                case "textBoxStirrerRate":
                    result = methodDataObject.BaseDataObject.ValidateValueFromGUI(control, "StirrerRate",
                        text, BaseDataObject.TypeValue.Integer, out errorProvider, "", "", 0, 0);
                    break;
            }
            // A failure that supplied an ErrorProvider is remembered, so the next load can clear
            // its mark through ClearProviders.
            if (!result)
            {
                if (errorProvider != null)
                {
                    AddCustomControl(control, errorProvider);
                }
            }
            return result;
        }

        /// <summary>
        /// Builds the logged text for a module that the method uses but the configuration lacks.
        /// extraInfo carries the " [part of Time program]" suffix or an empty string.
        /// </summary>
        private static string GetModuleDoesNotMatchError(string moduleName, string extraInfo)
        {
            var methodParam = LogHelper.Instance.GetParamList(null, moduleName, "", extraInfo);
            var additionalParams = LogHelper.Instance.GetParamList();
            var errorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.Method, LogActionType.ResolveMethodModuleDoesNotMatch,
                ExecutionState.failed, methodParam, additionalParams);
            return errorMessage;
        }

        /// <summary>
        /// Builds the logged text for a module that the configuration has but the method leaves
        /// inactive.
        /// </summary>
        private static string GetModuleMissingError(string moduleName)
        {
            var methodParam = LogHelper.Instance.GetParamList(null, moduleName);
            var additionalParams = LogHelper.Instance.GetParamList();
            var errorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.Method, LogActionType.ResolveMethodModuleMissing,
                ExecutionState.failed, methodParam, additionalParams);
            return errorMessage;
        }

        /// <summary>
        /// Checks a freshly deserialized method against the current configuration. A method with a
        /// GUID DeviceID must carry exactly the configured DeviceID. A method without one is
        /// accepted only when its firmware reply type matches; it then gets the instrument's
        /// AutoConfigId and is marked dirty. A mismatch shows an error box and returns false, and
        /// SetMethodSettings then substitutes the default method.
        /// </summary>
        private bool ValidateMethod()
        {
            if (Guid.TryParse(methodDataObject.DeviceID, out var methodDeviceId))
            {
                // The raw strings are compared, not the parsed Guid values.
                if (methodDataObject.DeviceID != configDataObject.DeviceID)
                {
                    var methodParam = LogHelper.Instance.GetParamList();
                    var additionalParams = LogHelper.Instance.GetParamList();
                    MessageBox.Show(LogHelper.Instance.GetErrorMessage(LogExecutionType.Method, LogActionType.ResolveMethodConfigurationDoesNotMatch,
                            ExecutionState.failed, methodParam, additionalParams), @"Method resolve", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            else
            {
                if (methodDataObject.FirmwareReplyType == configDataObject.Instrument.FirmwareReplyType)
                {
                    methodDataObject.DeviceID = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(methodDataObject.FirmwareReplyType).AutoConfigId;
                    SetDirty(true);
                }
                else
                {
                    var methodParam = LogHelper.Instance.GetParamList();
                    var additionalParams = LogHelper.Instance.GetParamList();
                    MessageBox.Show(LogHelper.Instance.GetErrorMessage(LogExecutionType.Method, LogActionType.ResolveMethodConfigurationDoesNotMatch,
                            ExecutionState.failed, methodParam, additionalParams), @"Method resolve", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }

            // The result is false when an unavailable module is used by the time table. Those
            // messages are shown as errors, and the time table is emptied when timeProgramError is
            // set. The method itself is still kept, because true is returned.
            if (!ValidateInstrumentConfiguration(out var errorDescriptions, out var timeProgramError))
            {
                ShowMessage(errorDescriptions, MessageBoxIcon.Error);
                if (timeProgramError)
                {
                    methodDataObject.TimeTableMethod = string.Empty;
                }

                return true;
            }

            // Messages for unavailable modules that the time table does not use come back with a
            // true result and are shown only as warnings.
            if (errorDescriptions.Count > 0)
            {
                ShowMessage(errorDescriptions, MessageBoxIcon.Warning);
            }

            // Configured modules that the method does not use are reported as warnings too; the
            // method is kept either way.
            if (!ValidateModulesInMethod(out errorDescriptions))
            {
                ShowMessage(errorDescriptions, MessageBoxIcon.Warning);
            }

            return true;
        }

        /// <summary>
        /// Counts modules with the given name in the base instrument plus each extension module's
        /// instrument, looked up by firmware reply type. Example: one PerPump in the base and one
        /// in a single extension give 2.
        /// </summary>
        private int GetModuleCount(string moduleName)
        {
            int count = staticInstrumentConfiguration.Modules.Module.Count(t => t.Name == moduleName);
            foreach (InstrumentExtensionModule extensionModule in configDataObject.Instrument.ExtensionModules)
            {
                count += InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(extensionModule.FirmwareReplyType).Modules.Module.Count(t => t.Name == moduleName);
            }
            return count;
        }

        /// <summary>
        /// Looks only at the base instrument description, unlike GetModuleCount, which also counts
        /// extension modules.
        /// </summary>
        private bool ModuleExistsInConfiguration(string moduleName)
        {
            return staticInstrumentConfiguration.Modules.Module.Any(module => module.Name == moduleName);
        }

        /// <summary>
        /// A match on type alone: a method device of type "800" matches any configured "800"
        /// device, whatever its index or volume.
        /// </summary>
        private bool MsbDeviceTypeExistsInConfiguration(InstrumentMsbDevice msbDevice)
        {
            return configDataObject.Instrument.MsbDevices.Any(t => t.Type == msbDevice.Type);
        }

        /// <summary>
        /// Type, index and volume must all match. For example, the same type at another index does
        /// not count.
        /// </summary>
        private bool MsbDeviceExists(InstrumentMsbDevice msbDevice)
        {
            return configDataObject.Instrument.MsbDevices.Any(t => t.Type == msbDevice.Type && t.Index == msbDevice.Index && t.Volume == msbDevice.Volume);
        }

        /// <summary>
        /// Joins the messages, each followed by a newline, and shows them in one CustomMessageBox
        /// with the given icon. An empty list shows nothing.
        /// </summary>
        private static void ShowMessage(List<string> errorDescriptions, MessageBoxIcon messageBoxIcon)
        {
            if (errorDescriptions.Count <= 0) return;
            string errorMessage = string.Empty;
            foreach (var errorDescription in errorDescriptions)
            {
                errorMessage = errorMessage + errorDescription + Environment.NewLine;
            }

            var errorMessageForm = new CustomMessageBox();
            errorMessageForm.Show(@"Method resolve", errorMessage, messageBoxIcon);
        }

        /// <summary>
        /// Checks each module the method marks Active against the configuration. The peristaltic
        /// pump needs a PerPump module in the base instrument. The stirrer needs a configuration
        /// Stirrer that is not false. Each active MSB device needs a configured device with the
        /// same type, index and volume. Every miss adds a message, but it makes the result invalid
        /// only when the module is part of the time program.
        /// </summary>
        private bool ValidateInstrumentConfiguration(out List<string> errorDescription, out bool timeProgramError)
        {
            var isValid = true;

            timeProgramError = false;
            errorDescription = new List<string>();
            string partOfTimeProgram;
            if (methodDataObject.PeristalticPump.Active)
            {
                if (!ModuleExistsInConfiguration("PerPump"))
                {
                    partOfTimeProgram = methodDataObject.PeristalticPump.PartOfTimeProgram
                        ? " [part of Time program]"
                        : string.Empty;
                    var errorMessage = GetModuleDoesNotMatchError("Peristaltic Pump", partOfTimeProgram);
                    errorDescription.Add(errorMessage);
                    if (methodDataObject.PeristalticPump.PartOfTimeProgram)
                    {
                        timeProgramError = true;
                        isValid = false;
                    }
                }
            }

            if (methodDataObject.Stirrer.Active)
            {
                if (configDataObject.Stirrer == false)
                {
                    partOfTimeProgram = methodDataObject.Stirrer.PartOfTimeProgram ? " [part of Time program]" : string.Empty;
                    var errorMessage = GetModuleDoesNotMatchError("Stirrer", partOfTimeProgram);
                    errorDescription.Add(errorMessage);
                    if (methodDataObject.Stirrer.PartOfTimeProgram)
                    {
                        timeProgramError = true;
                        isValid = false;
                    }
                }
            }

            foreach (MSBDataObject msbDeviceDataObject in methodDataObject.MSBDevices)
            {
                if (!msbDeviceDataObject.Active)
                    continue;
                if (MsbDeviceExists(msbDeviceDataObject.MsbDevice))
                    continue;
                // Types "770" and "800" are named RemoteBox and Dosino for the message; any other
                // type yields an empty name.
                string devName = "";
                switch (msbDeviceDataObject.MsbDevice.Type)
                {
                    case "770":
                        devName = "RemoteBox";
                        break;
                    case "800":
                        devName = "Dosino";
                        break;
                }

                partOfTimeProgram = msbDeviceDataObject.PartOfTimeProgram ? " [part of Time program]" : string.Empty;
                // The device number shown is the zero-based Index plus one, so Index 0 appears as
                // 1.
                IList<IList<string>> methodParam = LogHelper.Instance.GetParamList(null, devName,
                    (msbDeviceDataObject.MsbDevice.Index + 1).ToString(), partOfTimeProgram, "", "", "", "",
                    configDataObject.DeviceName, "");
                IList<IList<string>> additionalParams = LogHelper.Instance.GetParamList();
                string errorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.Method,
                    LogActionType.ResolveMethodMsbDevicesDoesNotMatch, ExecutionState.failed,
                    methodParam, additionalParams);
                errorDescription.Add(errorMessage);
                if (msbDeviceDataObject.PartOfTimeProgram)
                {
                    // Once set, timeProgramError stays true. Otherwise it is set only when no
                    // configured device shares the type, so a device that differs only in index or
                    // volume keeps the time table.
                    if (!timeProgramError)
                    {
                        timeProgramError = !MsbDeviceTypeExistsInConfiguration(msbDeviceDataObject.MsbDevice);
                    }

                    isValid = false;
                }
            }

            return isValid;
        }

        /// <summary>
        /// Checks the reverse direction: modules the configuration provides that the method leaves
        /// inactive. Every hit adds a message and makes the result false.
        /// </summary>
        private bool ValidateModulesInMethod(out List<string> errorDescription)
        {
            errorDescription = new List<string>();
            var isValid = true;
            if (GetModuleCount("PerPump") > 0 && !methodDataObject.PeristalticPump.Active)
            {
                var errorMessage = GetModuleMissingError("Peristaltic Pump");
                errorDescription.Add(errorMessage);
                isValid = false;
            }

            if (GetModuleCount("Stirrer") > 0 && !methodDataObject.Stirrer.Active)
            {
                var errorMessage = GetModuleMissingError("Stirrer");
                errorDescription.Add(errorMessage);
                isValid = false;
            }

            // MSB devices are compared by position, configuration entry i against method entry i.
            // A configured device is reported when the method has no entry i, or when entry i is
            // active but differs in type, index or volume. Example: configuration [Dosino Index 0,
            // RemoteBox Index 1] against a method with only an active Dosino Index 0 reports the
            // second device, shown as MSB Device 2.
            for(var i=0; i<configDataObject.Instrument.MsbDevices.Count;i++)
            {
                var msbDevice = configDataObject.Instrument.MsbDevices[i];
                if (methodDataObject.MSBDevices.Count > i)
                {
                    var methodDevice = methodDataObject.MSBDevices[i];
                    if (!methodDevice.Active || (methodDevice.MsbDevice.Type == msbDevice.Type 
                                                && methodDevice.MsbDevice.Index == msbDevice.Index 
                                                && methodDevice.MsbDevice.Volume == msbDevice.Volume))
                        continue;
                }

                IList<IList<string>> methodParam = LogHelper.Instance.GetParamList(null, "MSB Device", 
                    (msbDevice.Index + 1).ToString(),
                    "", "", "", "", "", "", "");
                IList<IList<string>> additionalParams = LogHelper.Instance.GetParamList();
                string errorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.Method,
                    LogActionType.ResolveMethodMsbDevicesMissing, ExecutionState.failed,
                    methodParam, additionalParams);
                errorDescription.Add(errorMessage);
                isValid = false;
            }

            return isValid;
        }

        /// <summary>
        /// Updates the state of the active.
        /// </summary>
        private void UpdateActiveState()
        {
            #region EnterExitLogging

            Debug.Log(1, string.Empty);

            #endregion
            try
            {
                // Re-reads the stored time-table XML through the editor, using the configuration
                // it was loaded with. A null or empty timetable leaves every flag as it is.
                MethodBaseTypeTimetable flexCubeMethodTimetable = timeTableUI1.GetTimetable(TimeTableUI.DeviceType.Flamingo, methodDataObject.TimeTableMethod, timeTableUI1.ConfigurationObject);
                if (flexCubeMethodTimetable != null && flexCubeMethodTimetable.TimetableEntry.Count > 0)
                {
                    foreach (var timetableEntry in flexCubeMethodTimetable.TimetableEntry)
                    {
                        string type;
                        // Entries are matched on their fully qualified Function name and set both
                        // Active and PartOfTimeProgram. RemoteBox functions mark every MSB entry
                        // of type "770". Dosino functions mark every entry of type "800".
                        switch (timetableEntry.Function)
                        {
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.RemoteBox.SetLines":
                                type = "770";
                                UpdateMsbDeviceActiveStatus(type);
                                break;
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.RemoteBox.ScanLines":
                                type = "770";
                                UpdateMsbDeviceActiveStatus(type);
                                break;
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Flamingo.PeristalticPump.PeristalticPump":
                                methodDataObject.PeristalticPump.Active = true;
                                methodDataObject.PeristalticPump.PartOfTimeProgram = true;
                                break;
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Flamingo.Stirrer.Stirrer":
                                methodDataObject.Stirrer.Active = true;
                                methodDataObject.Stirrer.PartOfTimeProgram = true;
                                break;
                            //Dosino
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.Dose":
                                // For Dosino functions, both the Function string and the entry's
                                // runtime class must agree before the devices are marked.
                                if(timetableEntry is Dose)
                                {
                                    type = "800";
                                    UpdateMsbDeviceActiveStatus(type);
                                }
                                break;
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.Aspirate":
                                if (timetableEntry is Aspirate)
                                {
                                    type = "800";
                                    UpdateMsbDeviceActiveStatus(type);
                                }
                                break;
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.Fill":
                                if(timetableEntry is Fill)
                                {
                                    type = "800";
                                    UpdateMsbDeviceActiveStatus(type);
                                }
                                break;
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.Eject":
                                if(timetableEntry is Eject)
                                {
                                    type = "800";
                                    UpdateMsbDeviceActiveStatus(type);
                                }
                                break;
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.ChangePort":
                                if(timetableEntry is ChangePort)
                                {
                                    type = "800";
                                    UpdateMsbDeviceActiveStatus(type);
                                }
                                break;
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.Empty":
                                if(timetableEntry is Empty)
                                {
                                    type = "800";
                                    UpdateMsbDeviceActiveStatus(type);
                                }
                                break;
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.Prepare":
                                if(timetableEntry is TTEditor.UserControls.FlexCubeMethod.Dosino.Prepare)
                                {
                                    type = "800";
                                    UpdateMsbDeviceActiveStatus(type);
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                #region Logging

                Debug.Log(1, e.Message);

                #endregion

                throw;
            }
        }

        /// <summary>
        /// Clears PartOfTimeProgram on the pump, the stirrer and every MSB entry, leaving the
        /// Active flags as they are, so UpdateActiveState can set the flags again from the current
        /// table.
        /// </summary>
        private void UpdateTimeProgramState()
        {
            methodDataObject.PeristalticPump.PartOfTimeProgram = false;
            methodDataObject.Stirrer.PartOfTimeProgram = false;
            foreach (var msbDataObject in methodDataObject.MSBDevices)
            {
                msbDataObject.PartOfTimeProgram = false;
            }
        }

        /// <summary>
        /// Updates the msb device active status.
        /// </summary>
        /// <param name="index">The index.</param>
        private void UpdateMsbDeviceActiveStatus(int index)
        {
            // Marks the first MSB entry whose Index equals index as active and used by the time
            // program.
            methodDataObject.MSBDevices.Find(t => t.MsbDevice.Index == index).Active = true;
            methodDataObject.MSBDevices.Find(t => t.MsbDevice.Index == index).PartOfTimeProgram = true;
        }

        /// <summary>
        /// Updates the msb device active status.
        /// </summary>
        /// <param name="type">The msb device type.</param>
        private void UpdateMsbDeviceActiveStatus(String type)
        {
            // Marks every MSB entry of the given type. With two Dosino devices (type "800")
            // configured, one Dose entry marks both. No match leaves the list unchanged.
            var foundMsbDevices = methodDataObject.MSBDevices.FindAll(msb => msb.MsbDevice.Type == type);
            
            foreach (var msbDataObject in foundMsbDevices)
            {
                msbDataObject.Active = true;
                msbDataObject.PartOfTimeProgram = true;
            }
        }

        #endregion

        #region IRCUIMethodModifyState Member

        /// <summary>
        /// Each event starts with an empty delegate, so raising it without a subscriber needs no
        /// null check.
        /// </summary>
        public event DirectControlEventHandler DirectControl = delegate
        {
        };

        public event DirtyEventHandler DirtyEvent = delegate
        {
        };

        public event DriverRequestEventHandler DriverRequest = delegate
        {
        };

        /// <summary>
        /// Carries user-facing messages: the version-upgrade, save and missing-autosampler texts,
        /// each passed as both arguments.
        /// </summary>
        public event LogEntryEventHandler LogEntry = delegate
        {
        };

        public event RequestResponseEventHandler RequestResponse = delegate
        {
        };

        public event UpdateExpectedTraceEventHandler UpdateExpectedTrace = delegate
        {
        };

        public void ActivateTab(int deviceType, int data)
        {
            #region EnterExitLogging

            Debug.Log(1, string.Empty);

            #endregion

            // Off the UI thread the call is rerun there through Invoke; on the UI thread it only
            // logs.
            if (InvokeRequired)
            {
                Invoke(new Action(() => { ActivateTab(deviceType, data); }));
            }
        }

        /// <summary>
        /// Returns the method as XML. Invalid control contents are first replaced by reloading
        /// lastValidMethod. The pump, stirrer and time-table values are then read back and the
        /// method object is serialized. A SaveMethod log entry naming the device is raised only
        /// when the XML differs from lastValidMethod, which then takes the new value.
        /// </summary>
        public void GetMethodSettings(out string xmlMethodSettings)
        {
            #region EnterExitLogging

            Debug.Log(1, string.Empty);

            #endregion

            try
            {
                if (InvokeRequired)
                {
                    // Invoke blocks until the UI thread has run the call, so the captured local
                    // holds the XML when it is copied out.
                    var settings = string.Empty;
                    Invoke(new Action(() => { GetMethodSettings(out settings); }));
                    xmlMethodSettings = settings;
                    return;
                }

                if (!IsMethodValid())
                {
                    // Reloading fills the controls with suppressChangeEvent set, so the parse
                    // calls below see the last accepted values.
                    SetMethodSettings(lastValidMethod);
                }

                GetBasicMethodSettings();
                GetPerPumpMethodSettings();
                GetStirrerMethodSettings();
                GetTimeTableSettings();

                SerializableHelper.GetXml(methodDataObject, out xmlMethodSettings);

                // Unchanged XML, for example a repeated save with no edits, writes no log entry.
                if (lastValidMethod != xmlMethodSettings)
                {
                    IList<IList<string>> methodParam = LogHelper.Instance.GetParamList();
                    IList<IList<string>> additionalParams = LogHelper.Instance.GetParamList();
                    var message = LogHelper.Instance.GetErrorMessage(LogExecutionType.Method,
                        LogActionType.SaveMethod,
                        ExecutionState.succeeded, methodParam, additionalParams);
                    if (!string.IsNullOrEmpty(message))
                    {
                        message = message + configDataObject.DeviceName;
                        LogEntry(message, message);
                    }
                }

                lastValidMethod = xmlMethodSettings;
            }

            catch (Exception e)
            {
                #region Logging

                Debug.Log(1, e.Message);

                #endregion

                throw;
            }
            // Reached only when the try block finished without an exception. Only then does the
            // method become valid and clean, with a DirtyEvent if it was dirty.
            SetMethodValid(true);
            SetDirty(false);
        }

        public bool IsDirty()
        {
            #region EnterExitLogging

            Debug.Log(1, string.Empty);

            #endregion

            // Off the UI thread the flag is read through Invoke on the UI thread.
            if (InvokeRequired)
            {
                return Invoke<bool>(IsDirty);
            }
            return isDirty;
        }

        public void ResolveMethod(string xmlMethodSettings)
        {
            #region EnterExitLogging

            Debug.Log(1, string.Empty);

            #endregion

            // Resolving is the same as loading: the method is deserialized, checked against the
            // configuration and may be replaced by the default method.
            SetMethodSettings(xmlMethodSettings);
        }

        public void ReturnedRequestResponse(string xmlResponse)
        {
            #region EnterExitLogging

            // Responses are only logged; no request is ever sent from this control.
            Debug.Log(1, string.Empty);

            #endregion
        }

        public void SetConfigSettings(string xmlConfigSettings)
        {
            #region Logging

            // Logs the whole configuration XML before marshalling to the UI thread.
            Debug.Log(1, xmlConfigSettings);

            #endregion

            if (InvokeRequired)
            {
                Invoke(new Action(() => { SetConfigSettings(xmlConfigSettings); }));
                return;
            }

            // Must run before SetMethodSettings, which reads configDataObject and
            // staticInstrumentConfiguration. XML that cannot be deserialized throws
            // RCFatalException.
            if (!SerializableHelper.SetXml(out configDataObject, xmlConfigSettings))
            {
                throw new RCFatalException("Configuration settings are invalid. could not set the configuration settings");
            }

            // A null device name is shown as empty text.
            deviceNamePanel.DeviceName = configDataObject.DeviceName ?? "";
            staticInstrumentConfiguration = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(configDataObject.Instrument.FirmwareReplyType);
        }

        public void SetDeviceStatus(string xmlStatus)
        {
            #region EnterExitLogging

            Debug.Log(1, string.Empty);

            #endregion
        }

        /// <summary>
        /// Loads a method from XML into the control. XML that cannot be deserialized marks the
        /// method invalid and dirty, then throws RCFatalException. A default method only has its
        /// flag cleared. Any other method goes through ValidateMethod, and on failure the default
        /// method replaces it, becomes lastValidMethod and is marked dirty. The controls are then
        /// filled with change events suppressed.
        /// </summary>
        public void SetMethodSettings(string xmlMethodSettings)
        {
            #region EnterExitLogging

            Debug.Log(1, string.Empty);

            #endregion

            if (InvokeRequired)
            {
                Invoke(new Action(() => { SetMethodSettings(xmlMethodSettings); }));
                return;
            }

            if (!SerializableHelper.SetXml(out methodDataObject, xmlMethodSettings))
            {
                SetMethodValid(false);
                SetDirty(true);
                throw new RCFatalException("Method settings are not valid, could not create the method.");
            }

            // Default methods skip ValidateMethod and leave lastValidMethod as it was.
            if (methodDataObject.DefaultMethod)
            {
                methodDataObject.DefaultMethod = false;
            }
            else
                if (!ValidateMethod())
                {
                    methodDataObject = MethodDataObject.GetDefaultMethod();

                    SerializableHelper.GetXml(methodDataObject, out xmlMethodSettings);

                    lastValidMethod = xmlMethodSettings;
                    SetDirty(true);
                }
                else
                {
                    lastValidMethod = xmlMethodSettings;
                }

            ClearProviders();

            // Group visibility decides the Active flags: a configuration with Stirrer false hides
            // the Stirrer group, which makes Stirrer.Active false. These flags overwrite the ones
            // ValidateMethod has just checked.
            if (configDataObject.Stirrer == false)
            {
                ultraExplorerBar1.Groups["Stirrer"].Visible = false;
            }
            methodDataObject.Stirrer.Active = ultraExplorerBar1.Groups["Stirrer"].Visible;

            // Firmware reply type "0858.0010" hides the PerPump group, matching the
            // HasPeristalticPump flag built in SetTimeTableSettings.
            if (configDataObject.Instrument.FirmwareReplyType == "0858.0010") //Firmware reply for waste box.
            {               
                ultraExplorerBar1.Groups["PerPump"].Visible = false;
            }
            methodDataObject.PeristalticPump.Active = ultraExplorerBar1.Groups["PerPump"].Visible;

            timeTableUI1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            // From here to the finally block, writes to controls raise TextChanged, CheckedChanged
            // and ListChanged without validation or dirty tracking.
            suppressChangeEvent = true;
            try
            {
                // Each call creates a new source over the loaded TimeProgram list and subscribes
                // ListChanged on it.
                bindingSourceTimeProgram = new BindingSource(methodDataObject.TimeProgram, null);

                dataGridViewTimeProgram.Columns.Clear();
                dataGridViewTimeProgram.AutoGenerateColumns = false;

                dataGridViewTimeProgram.AutoSize = true;

                dataGridViewTimeProgram.DataSource = bindingSourceTimeProgram;
                bindingSourceTimeProgram.ListChanged += BindingSourceTimeProgram_ListChanged;

                DataGridViewColumn column1 = new DataGridViewTextBoxColumn
                {
                    DataPropertyName = "Time",
                    Name = Resource.MethodUI_SetMethodSettings_TimeProgramFunctionTime
                };
                dataGridViewTimeProgram.Columns.Add(column1);
                // The Function column offers every TimeProgramFunction value and binds the entry's
                // Function property as that enum type.
                comboBoxTimeProgramFunction.DataSource = Enum.GetValues(typeof (TimeProgramEntry.TimeProgramFunction));
                comboBoxTimeProgramFunction.Name = Resource.MethodUI_SetMethodSettings_TimeProgramFunction;
                comboBoxTimeProgramFunction.ValueType = typeof(TimeProgramEntry.TimeProgramFunction);
                comboBoxTimeProgramFunction.DataPropertyName = "Function";
                dataGridViewTimeProgram.Columns.Add(comboBoxTimeProgramFunction);
                DataGridViewColumn column2 = new DataGridViewTextBoxColumn
                {
                    DataPropertyName = "Name",
                    Name = Resource.MethodUI_SetMethodSettings_TimeProgramFunctionName
                };
                dataGridViewTimeProgram.Columns.Add(column2);

                // The time table is loaded last because it is the only step here whose failure
                // ends in RCDriverException. SetBasicMethodSettings relies on configuration loaded
                // by SetConfigSettings.
                SetBasicMethodSettings();
                SetPerPumpMethodSettings(methodDataObject);
                SetStirrerMethodSettings(methodDataObject);

                // On success the method is marked valid, and CheckMethodVersion may restamp it and
                // mark it dirty. The finally block clears suppression on both return and throw.
                if (SetTimeTableSettings(methodDataObject, out var errorMessage))
                {
                    SetMethodValid(true);

                    CheckMethodVersion();

                    return; //success
                }

                throw new RCDriverException(errorMessage);
            }
            finally
            {
                suppressChangeEvent = false;
            }
        }

        public void SetReadOnlyMode(bool readOnly)
        {
            #region EnterExitLogging

            Debug.Log(1, string.Empty);

            #endregion

            if (InvokeRequired)
            {
                Invoke(new Action(() => { SetReadOnlyMode(readOnly); }));
                return;
            }

            // Read-only mode disables the whole control, and with it every child control.
            Enabled = !readOnly;
        }

        public void ShowHelp()
        {
            #region EnterExitLogging

            Debug.Log(1, string.Empty);

            #endregion

            if (InvokeRequired)
            {
                Invoke(new Action(ShowHelp));
                return;
            }

            // Opens help for this control through HelpProvider.
            HelpProvider.ShowHelp(this);
        }

        public bool ValidateMethodSettings()
        {
            #region EnterExitLogging

            Debug.Log(1, string.Empty);

            #endregion

            // On the UI thread the result is true; off it, the call reruns there through Invoke
            // and returns that result.
            return InvokeRequired ? Invoke<bool>(ValidateMethodSettings) : true;
        }

        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        private DeviceNamePanel deviceNamePanel;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar ultraExplorerBar1;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControlTT;
        private System.Windows.Forms.DataGridView dataGridViewTimeProgram;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBoxBasicSettings;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControlPerPump;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControlStirrer;
        private TimeTableUI timeTableUI1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelPerPump;
        private System.Windows.Forms.GroupBox groupBoxPerPump1;
        private System.Windows.Forms.TextBox textBoxPerPumpRate;
        private System.Windows.Forms.Label labelPerPumpRate;
        private System.Windows.Forms.CheckBox checkBoxPerPumpOn;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelStirrer;
        private System.Windows.Forms.GroupBox groupBoxStirrer;
        private System.Windows.Forms.TextBox textBoxStirrerRate;
        private System.Windows.Forms.Label labelStirrerRate;
        private System.Windows.Forms.CheckBox checkBoxStirrerOn;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Three explorer-bar groups, keyed "PerPump", "Stirrer" and "Time Program", host the pump,
        /// stirrer and time-table containers; SetMethodSettings and MethodUI_Load look up these
        /// keys. Both rate boxes route TextChanged to MethodChanged, and both checkboxes route
        /// CheckedChanged to their own handlers; suppressChangeEvent filters all of them while a
        /// method is loading.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MethodUI));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup2 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup3 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            this.ultraExplorerBarContainerControlPerPump = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.tableLayoutPanelPerPump = new System.Windows.Forms.TableLayoutPanel();
            this.groupBoxPerPump1 = new System.Windows.Forms.GroupBox();
            this.textBoxPerPumpRate = new System.Windows.Forms.TextBox();
            this.labelPerPumpRate = new System.Windows.Forms.Label();
            this.checkBoxPerPumpOn = new System.Windows.Forms.CheckBox();
            this.ultraExplorerBarContainerControlStirrer = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.tableLayoutPanelStirrer = new System.Windows.Forms.TableLayoutPanel();
            this.groupBoxStirrer = new System.Windows.Forms.GroupBox();
            this.textBoxStirrerRate = new System.Windows.Forms.TextBox();
            this.labelStirrerRate = new System.Windows.Forms.Label();
            this.checkBoxStirrerOn = new System.Windows.Forms.CheckBox();
            this.ultraExplorerBarContainerControlTT = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.timeTableUI1 = new TimeTableUI();
            this.dataGridViewTimeProgram = new System.Windows.Forms.DataGridView();
            this.ultraExplorerBar1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar();
            this.ultraGroupBoxBasicSettings = new Infragistics.Win.Misc.UltraGroupBox();
            this.deviceNamePanel = new DeviceNamePanel();
            this.ultraExplorerBarContainerControlPerPump.SuspendLayout();
            this.tableLayoutPanelPerPump.SuspendLayout();
            this.groupBoxPerPump1.SuspendLayout();
            this.ultraExplorerBarContainerControlStirrer.SuspendLayout();
            this.tableLayoutPanelStirrer.SuspendLayout();
            this.groupBoxStirrer.SuspendLayout();
            this.ultraExplorerBarContainerControlTT.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTimeProgram)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraExplorerBar1)).BeginInit();
            this.ultraExplorerBar1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxBasicSettings)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraExplorerBarContainerControlPerPump
            // 
            this.ultraExplorerBarContainerControlPerPump.Controls.Add(this.tableLayoutPanelPerPump);
            resources.ApplyResources(this.ultraExplorerBarContainerControlPerPump, "ultraExplorerBarContainerControlPerPump");
            this.ultraExplorerBarContainerControlPerPump.Name = "ultraExplorerBarContainerControlPerPump";
            // 
            // tableLayoutPanelPerPump
            // 
            resources.ApplyResources(this.tableLayoutPanelPerPump, "tableLayoutPanelPerPump");
            this.tableLayoutPanelPerPump.Controls.Add(this.groupBoxPerPump1, 0, 0);
            this.tableLayoutPanelPerPump.Name = "tableLayoutPanelPerPump";
            // 
            // groupBoxPerPump1
            // 
            resources.ApplyResources(this.groupBoxPerPump1, "groupBoxPerPump1");
            this.groupBoxPerPump1.Controls.Add(this.textBoxPerPumpRate);
            this.groupBoxPerPump1.Controls.Add(this.labelPerPumpRate);
            this.groupBoxPerPump1.Controls.Add(this.checkBoxPerPumpOn);
            this.groupBoxPerPump1.Name = "groupBoxPerPump1";
            this.groupBoxPerPump1.TabStop = false;
            // 
            // textBoxPerPumpRate
            // 
            resources.ApplyResources(this.textBoxPerPumpRate, "textBoxPerPumpRate");
            this.textBoxPerPumpRate.Name = "textBoxPerPumpRate";
            this.textBoxPerPumpRate.TextChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelPerPumpRate
            // 
            resources.ApplyResources(this.labelPerPumpRate, "labelPerPumpRate");
            this.labelPerPumpRate.Name = "labelPerPumpRate";
            // 
            // checkBoxPerPumpOn
            // 
            resources.ApplyResources(this.checkBoxPerPumpOn, "checkBoxPerPumpOn");
            this.checkBoxPerPumpOn.Name = "checkBoxPerPumpOn";
            this.checkBoxPerPumpOn.UseVisualStyleBackColor = true;
            this.checkBoxPerPumpOn.CheckedChanged += new System.EventHandler(this.CheckBoxPerPumpOn_CheckedChanged);
            // 
            // ultraExplorerBarContainerControlStirrer
            // 
            this.ultraExplorerBarContainerControlStirrer.Controls.Add(this.tableLayoutPanelStirrer);
            resources.ApplyResources(this.ultraExplorerBarContainerControlStirrer, "ultraExplorerBarContainerControlStirrer");
            this.ultraExplorerBarContainerControlStirrer.Name = "ultraExplorerBarContainerControlStirrer";
            // 
            // tableLayoutPanelStirrer
            // 
            resources.ApplyResources(this.tableLayoutPanelStirrer, "tableLayoutPanelStirrer");
            this.tableLayoutPanelStirrer.Controls.Add(this.groupBoxStirrer, 0, 0);
            this.tableLayoutPanelStirrer.Name = "tableLayoutPanelStirrer";
            // 
            // groupBoxStirrer
            // 
            resources.ApplyResources(this.groupBoxStirrer, "groupBoxStirrer");
            this.groupBoxStirrer.Controls.Add(this.textBoxStirrerRate);
            this.groupBoxStirrer.Controls.Add(this.labelStirrerRate);
            this.groupBoxStirrer.Controls.Add(this.checkBoxStirrerOn);
            this.groupBoxStirrer.Name = "groupBoxStirrer";
            this.groupBoxStirrer.TabStop = false;
            // 
            // textBoxStirrerRate
            // 
            resources.ApplyResources(this.textBoxStirrerRate, "textBoxStirrerRate");
            this.textBoxStirrerRate.Name = "textBoxStirrerRate";
            this.textBoxStirrerRate.TextChanged += new System.EventHandler(this.MethodChanged);
            // 
            // labelStirrerRate
            // 
            resources.ApplyResources(this.labelStirrerRate, "labelStirrerRate");
            this.labelStirrerRate.Name = "labelStirrerRate";
            // 
            // checkBoxStirrerOn
            // 
            resources.ApplyResources(this.checkBoxStirrerOn, "checkBoxStirrerOn");
            this.checkBoxStirrerOn.Name = "checkBoxStirrerOn";
            this.checkBoxStirrerOn.UseVisualStyleBackColor = true;
            this.checkBoxStirrerOn.CheckedChanged += new System.EventHandler(this.CheckBoxStirrerOn_CheckedChanged);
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
            // ultraExplorerBar1
            // 
            resources.ApplyResources(appearance1, "appearance1");
            this.ultraExplorerBar1.Appearance = appearance1;
            this.ultraExplorerBar1.Controls.Add(this.ultraExplorerBarContainerControlTT);
            this.ultraExplorerBar1.Controls.Add(this.ultraExplorerBarContainerControlPerPump);
            this.ultraExplorerBar1.Controls.Add(this.ultraExplorerBarContainerControlStirrer);
            resources.ApplyResources(this.ultraExplorerBar1, "ultraExplorerBar1");
            ultraExplorerBarGroup1.Container = this.ultraExplorerBarContainerControlPerPump;
            ultraExplorerBarGroup1.Key = "PerPump";
            resources.ApplyResources(ultraExplorerBarGroup1, "ultraExplorerBarGroup1");
            ultraExplorerBarGroup1.ForceApplyResources = "";
            ultraExplorerBarGroup2.Container = this.ultraExplorerBarContainerControlStirrer;
            ultraExplorerBarGroup2.Key = "Stirrer";
            resources.ApplyResources(ultraExplorerBarGroup2, "ultraExplorerBarGroup2");
            ultraExplorerBarGroup2.ForceApplyResources = "";
            ultraExplorerBarGroup3.Container = this.ultraExplorerBarContainerControlTT;
            ultraExplorerBarGroup3.Key = "Time Program";
            resources.ApplyResources(ultraExplorerBarGroup3, "ultraExplorerBarGroup3");
            ultraExplorerBarGroup3.ForceApplyResources = "";
            this.ultraExplorerBar1.Groups.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup[] {
            ultraExplorerBarGroup1,
            ultraExplorerBarGroup2,
            ultraExplorerBarGroup3});
            this.ultraExplorerBar1.GroupSettings.ShowExpansionIndicator = Infragistics.Win.DefaultableBoolean.True;
            this.ultraExplorerBar1.GroupSettings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.ControlContainer;
            this.ultraExplorerBar1.Name = "ultraExplorerBar1";
            this.ultraExplorerBar1.ShowDefaultContextMenu = false;
            this.ultraExplorerBar1.Style = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarStyle.Listbar;
            // 
            // ultraGroupBoxBasicSettings
            // 
            resources.ApplyResources(this.ultraGroupBoxBasicSettings, "ultraGroupBoxBasicSettings");
            this.ultraGroupBoxBasicSettings.Name = "ultraGroupBoxBasicSettings";
            // 
            // deviceNamePanel
            // 
            this.deviceNamePanel.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.deviceNamePanel.DeviceImage = null;
            this.deviceNamePanel.DeviceName = "";
            resources.ApplyResources(this.deviceNamePanel, "deviceNamePanel");
            this.deviceNamePanel.Name = "deviceNamePanel";
            // 
            // MethodUI
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ultraExplorerBar1);
            this.Controls.Add(this.ultraGroupBoxBasicSettings);
            this.Controls.Add(this.deviceNamePanel);
            this.Name = "MethodUI";
            this.Load += new System.EventHandler(this.MethodUI_Load);
            this.ultraExplorerBarContainerControlPerPump.ResumeLayout(false);
            this.tableLayoutPanelPerPump.ResumeLayout(false);
            this.groupBoxPerPump1.ResumeLayout(false);
            this.groupBoxPerPump1.PerformLayout();
            this.ultraExplorerBarContainerControlStirrer.ResumeLayout(false);
            this.tableLayoutPanelStirrer.ResumeLayout(false);
            this.groupBoxStirrer.ResumeLayout(false);
            this.groupBoxStirrer.PerformLayout();
            this.ultraExplorerBarContainerControlTT.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTimeProgram)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraExplorerBar1)).EndInit();
            this.ultraExplorerBar1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxBasicSettings)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
