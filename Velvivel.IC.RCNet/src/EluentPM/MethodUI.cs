/*
 * Edits the method settings for an eluent production module with up to four level sensors plus a
 * time program, and converts between the on-screen controls and a MethodDataObject that travels as
 * XML. The host supplies configuration through SetConfigSettings, which fills configDataObject and
 * the static instrument description. SetConfigSettings has to come before the first
 * SetMethodSettings: SetBasicMethodSettings and GetModuleCount read that description directly, and
 * InitializeGUI skips the sensor layout while it is null. SetMethodSettings deserializes a method,
 * checks it against the configuration, and fills the controls while change events are suppressed.
 * GetMethodSettings reads the controls back into the same object, serializes it and remembers the
 * result as lastValidMethod. User edits all go to MethodChanged, which validates the edited box,
 * recomputes the dirty flag by comparing every control with methodDataObject, and refreshes which
 * controls are enabled.
 */
namespace Velvivel.IC.RCNet.EluentPM
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Linq;
  using System.Windows.Forms;
  using System.Xml;

  using Agilent.RapidControl.Types;
  using Agilent.RapidControl.UI.MethodInterfaces;

  using Infragistics.Win.UltraWinExplorerBar;

  using LogHelpers;

  using Velvivel.IC.Configuration;
  using Velvivel.IC.Method.Instruments.Modules;
  using Velvivel.IC.RCNet;
  using Velvivel.IC.RCNet.Generic;
  using Velvivel.IC.RCNet.Helper;
  using Velvivel.IC.RCNet.Properties;
  using Velvivel.IC.RCNet.TTEditor;
  using Velvivel.IC.RCNet.UserControls;

  using ConfigurationObject = Velvivel.IC.RCNet.ConfigurationObject;
  using InstrumentMsbDevice = Velvivel.IC.RCNet.InstrumentMsbDevice;
  using HelpProvider = Velvivel.IC.RCNet.HelpProvider;

  public partial class MethodUI : WinFormsControlBase, IRCUIMethodModifyState, IRCUIMethodResolution, IRCUIMethodControl
  {
    #region Fields
    /// <summary>
    /// The custom control dictionary.
    /// </summary>
    private Dictionary<string, EluentPMCustomControl> customControlsDictionary;

    /// <summary>
    /// The store the time table selected position value.
    /// </summary>
    private readonly DataGridViewComboBoxColumn comboBoxTimeProgramFunction = new DataGridViewComboBoxColumn();

    /// <summary>
    /// The configuration data object.
    /// </summary>
    private ConfigurationObject configDataObject = new ConfigurationObject("config", DeviceControl.DeviceTypeEnum.EluentPM);

    /// <summary>
    /// Current Driver version
    /// </summary>
    private const int CurrentVersion = 1;

    /// <summary>
    /// A value indicating whether the method is initialized.
    /// </summary>
    private bool initialized;

    /// <summary>
    /// A value indicating whether the method is dirty.
    /// </summary>
    private bool isDirty;

    /// <summary>
    /// A value indicating whether the method is valid.
    /// </summary>
    private bool isMethodValid;

    /// <summary>
    /// The last valid method.
    /// </summary>
    private string lastValidMethod;

    /// <summary>
    /// The method data object.
    /// </summary>
    private MethodDataObject methodDataObject;

    /// <summary>
    /// The static instrument configuration.
    /// </summary>
    private InstrumentsInstrument staticInstrumentConfiguration;

    /// <summary>
    /// The suppress change event.
    /// </summary>
    private volatile bool suppressChangeEvent;

    /// <summary>
    /// The store the time table selected binding source selected position value.
    /// </summary>
    private BindingSource bindingSourceTimeProgram = new BindingSource();
    #endregion

    /// <summary>Occurs when [direct control].</summary>
    public event DirectControlEventHandler DirectControl = delegate { };

    /// <summary>Occurs when [dirty event].</summary>
    public event DirtyEventHandler DirtyEvent = delegate { };

    /// <summary>Occurs when [driver request].</summary>
    public event DriverRequestEventHandler DriverRequest = delegate { };

    /// <summary>Occurs when [log entry].</summary>
    public event LogEntryEventHandler LogEntry = delegate { };

    /// <summary>Occurs when [request response].</summary>
    public event RequestResponseEventHandler RequestResponse = delegate { };

    /// <summary>Occurs when [update expected trace].</summary>
    public event UpdateExpectedTraceEventHandler UpdateExpectedTrace = delegate { };

    /// <summary>
    /// Gets or sets the eluent p module.
    /// </summary>
    /// <value>The eluent p module.</value>
    private EluentPModule EluentPModule { get; set; }

    /// <summary>
    /// Method constructor
    /// </summary>
    public MethodUI()
    {
      // The constructor builds the designer controls and starts from the default method, which
      // gives GetMethodSettings an object to fill. A failure during construction is logged instead
      // of rethrown, so the control still gets created and any field assigned before the failure
      // keeps its value.
      Debug.Log();
      try
      {
        Application.EnableVisualStyles();
        // Every editable sensor control is wired to MethodChanged at this point, so any later
        // assignment to their Text, Checked or SelectedIndex fires that handler unless
        // suppressChangeEvent is set.
        this.InitializeComponent();

        // To make sure the LoadMethod will update the methodDataObject.VersionNumber
        this.initialized = false;

        // Assign the local method object with a default method object - in case GetMethodSetting was invoked before LoadMethod
        this.methodDataObject = MethodDataObject.GetDefaultMethod();
		
        // Time-table edits use the same handler as the sensor controls, and the dirty expression
        // there ORs in timeTableUI1.Dirty, so a time-table change alone is enough to mark the
        // method dirty.
        this.timeTableUI1.MethodChanged += this.MethodChanged;
      }
      catch (Exception exception)
      {
        // Ignore exceptions. When designer tries to load this control, Application.EnableVisualStyles() will throw a Microsoft.VisualStudio.Interop.COMException.
        if (!this.DesignMode)
        {
          // Outside the designer the exception is only logged. Construction completes, but if
          // InitializeComponent threw, the default method and the time-table subscription were
          // never set.
          Debug.LogError(exception.Message);
        }
      }

    }

    /// <summary>
    /// Activate a tab in the MethodUI based on the supplied device type and data
    /// </summary>
    /// <param name="deviceType">The device type to activate</param>
    /// <param name="data">The data to send to the tab</param>
    public void ActivateTab(int deviceType, int data)
    {
      // Call of this method arrives on a different thread than the GUI thread, so an "invokation" is necessary.
      if (this.InvokeRequired)
      {
        // Re-enters on the UI thread through a blocking Invoke. The calling thread returns only
        // after the re-entered call has finished.
        this.Invoke(new Action(() => this.ActivateTab(deviceType, data)));
        return;
      }
    }

    /// <summary>
    /// Method Unit Interface
    /// Hands back method settings from the GUI to Agilents interface.
    /// Method settings must be transferred in an XML string format.
    /// </summary>
    /// <param name="xmlMethodSettings">
    /// Contains the method setting for this driver in an XML string format.
    /// </param>
    public void GetMethodSettings(out string xmlMethodSettings)
    {
      // Produces the XML that the host stores, in four steps: fixed times, the four sensors, then
      // the time table are copied into methodDataObject, and the object is serialized. On success
      // the result becomes lastValidMethod, and the method is reported valid and not dirty. On an
      // exception the error is logged and rethrown, and both flags keep their earlier values.
      Debug.Log();
      try
      {
        // This method should Always return a valid xmlMethodSettings string, no matter what comes in.
        if (this.InvokeRequired)
        {
          // A lambda cannot capture an out parameter, so a local receives the string from the
          // UI-thread call and is copied to the out parameter afterwards.
          string settings = string.Empty;
          this.Invoke(new Action(() => this.GetMethodSettings(out settings)));
          xmlMethodSettings = settings;
          return;
        }

        // Check if method is valid
        if (!this.IsMethodValid())
        {
          // If method not valid => return the last valid method
          this.SetMethodSettings(this.lastValidMethod);
        }

        // Start updating the methodDataObject from the GUI.
        this.GetBasicMethodSettings();

        // If the validity flag was false, the controls were first reloaded from lastValidMethod,
        // so the parsing here reads those restored values rather than the rejected edit. If no
        // method was ever loaded, lastValidMethod is null; SetMethodSettings then treats it as
        // empty text, and a failed deserialization throws out of this method. Text that does not
        // parse as a number throws a FormatException, which the catch below logs and rethrows.
        this.GetEluentPMMethodSettings();

        // This runs after the sensors because UpdateActiveState inside it sets Active flags on MSB
        // devices that were filled in earlier by SetBasicMethodSettings.
        this.GetTimeTableSettings();

        // Serialize the methodDataObject into an xml string.
        SerializableHelper.GetXml(this.methodDataObject, out xmlMethodSettings);

        // Check if the method is valid
        if (this.lastValidMethod != xmlMethodSettings)
        {
          // The save is logged only when the serialized text differs from the previous result, so
          // saving an unchanged method twice logs once. Both parameter lists are empty; the
          // message text comes from LogHelper for the SaveMethod action with the succeeded state.
          IList<IList<string>> paramListA = LogHelper.Instance.GetParamList(null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);

          IList<IList<string>> paramListE = LogHelper.Instance.GetParamList(null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);

          string rcOutputMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.Method, LogActionType.SaveMethod, ExecutionState.succeeded, paramListA, paramListE);
          // An empty message means nothing is logged. Otherwise the device name is appended and
          // the same text is passed as both LogEntry arguments.
          if (!string.IsNullOrEmpty(rcOutputMessage))
          {
            rcOutputMessage = rcOutputMessage + this.configDataObject.DeviceName;

            this.LogEntry(rcOutputMessage, rcOutputMessage);
          }
        }

        // The method changed, remember as last valid method state
        this.lastValidMethod = xmlMethodSettings;
      }
      catch (Exception ex)
      {
        // The error is logged and rethrown, so the SetMethodValid and SetDirty calls after the try
        // block are skipped when any step fails.
        Debug.Log(ex.Message);
        throw;
      }

      // This point is reached only on success, when the returned XML matches the controls.
      // SetDirty(false) raises DirtyEvent only if the flag was true before.
      this.SetMethodValid(true);
      this.SetDirty(false);
    }

    /// <summary>
    /// Method Control Interface
    /// Hands back the dirty value from GUI to Agilent.
    /// Dirty on means that the method settings have changed.
    /// </summary>
    public bool IsDirty()
    {
      // The flag is written only on the UI thread, by SetDirty, so calls from other threads block
      // on Invoke and return the value read there.
      if (this.InvokeRequired)
      {
        return this.Invoke<bool>(this.IsDirty);
      }

      return this.isDirty;
    }

    /// <summary>
    /// Method Unit Events Interface
    /// Here you can react on specific events which happen in the central unit.
    /// </summary>
    /// <param name="xmlMethodSettings">
    /// This string contains the method settings of the method which should be activated.
    /// </param>
    public void ResolveMethod(string xmlMethodSettings)
    {
      // Resolving follows the same path as loading. The XML goes through SetMethodSettings, which
      // checks it against the hardware and may fall back to the default method.
      Debug.Log();
      this.SetMethodSettings(xmlMethodSettings);
    }

    /// <summary>
    /// Method Control Interface
    /// The Driver specific XML data string is passed to the GUI, were the data is deserialize and processed.
    /// </summary>
    /// <param name="xmlResponse">
    /// The requested data (in an XML format) which is handled back to the GUI.
    /// </param>
    /// <remarks>
    /// The RequestResponse method is called from Agilent, if the GUI wants to access Driver data, for example to fill a combo box. GUI fires the event "RequestResponse" to initialize the request.
    /// </remarks>
    public void ReturnedRequestResponse(string xmlResponse)
    {
      // The reply is not parsed; the only effect of this call is the log entry.
      Debug.Log();
    }

    /// <summary>
    /// Methode wird von Agilent aufgerufen, wenn die Konfigurationsdaten für das Gerät aktualisiert
    /// bzw. die Gerätekonfiguration verändert wurde.
    /// </summary>
    /// <param name="xmlConfigSettings">
    /// Contains the configuration setting for this driver in an XML string format.
    /// </param>
    /// <remarks>
    /// Agilent will call this function each time the configuration has been changed by the user and
    /// when the configuration is being send to the device. So in this function one can react on configuration changes.
    /// </remarks>
    public void SetConfigSettings(string xmlConfigSettings)
    {
      // The raw configuration XML is logged before switching threads, so the text also appears for
      // calls that arrive off the UI thread.
      Debug.Log(xmlConfigSettings);
      if (this.InvokeRequired)
      {
        this.Invoke(new Action(() => this.SetConfigSettings(xmlConfigSettings)));
        return;
      }

      // Because the field itself is the out argument, configDataObject is overwritten even when
      // SetXml reports failure, and the exception is thrown afterwards.
      if (!SerializableHelper.SetXml(out this.configDataObject, xmlConfigSettings))
      {
        throw new RCFatalException("Configuration settings are invalid. could not set the configuration settings");
      }

      // A configuration without a device name shows empty text on the name panel instead of null.
      this.deviceNamePanel.DeviceName = this.configDataObject.DeviceName ?? string.Empty;
      // Looks up the instrument description by firmware reply type. It supplies the module lists
      // counted by GetModuleCount and the FirmwareReplyType that SetBasicMethodSettings stamps
      // into each loaded method.
      this.staticInstrumentConfiguration = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(this.configDataObject.Instrument.FirmwareReplyType);
    }

    /// <summary>
    /// Method Unit Interface
    /// Hands over devices status from Agilents interfaces to the GUI.
    /// Must be handled in an XML format.
    /// </summary>
    /// <param name="xmlStatus">
    /// Contains the method setting for this driver in an XML string format.
    /// </param>
    public void SetDeviceStatus(string xmlStatus)
    {
      Debug.Log();
    }

    /// <summary>
    /// Method Unit Interface
    /// Hands the method settings from Agilents environment to the GUI.
    /// Xml format contains the methods settings from the driver and central unit
    /// </summary>
    /// <param name="xmlMethodSettings">
    /// Contains the method settings for this driver in an XML string format.
    /// </param>
    public void SetMethodSettings(string xmlMethodSettings)
    {
      // Loads XML into the controls in this order: deserialize, build the layout once, check the
      // method against the configuration unless it is a default method, clear old error marks,
      // fill controls with change events suppressed, then check the version. Any failure is logged
      // and rethrown to the caller.
      Debug.Log();
      Debug.Log(3, xmlMethodSettings);
      // Null is turned into empty text, so the thread hop and SetXml both receive a string.
      if (xmlMethodSettings == null)
      {
        xmlMethodSettings = string.Empty;
      }

      try
      {
        // Call of this method arrives on a different thread than the GUI thread, so an "invokation" is necessary.
        if (this.InvokeRequired)
        {
          // Control.Invoke blocks until the UI-thread load finishes. An exception thrown there
          // comes back through Invoke to this thread and reaches the catch below.
          this.Invoke(new Action(() => this.SetMethodSettings(xmlMethodSettings)));
          return;
        }

        this.InitializeActiveStatus();

        // If method is Empty => assign a default method object with its filled with default values.
        if (!SerializableHelper.SetXml(out this.methodDataObject, xmlMethodSettings))
        {
          // On a failed deserialization the method is flagged invalid and dirty before the throw,
          // so the host can read that state even though the load is aborted.
          this.SetMethodValid(false);
          this.SetDirty(true);

          throw new RCFatalException("Method settings are not valid, could not create the method.");
        }

        // The sensor layout depends only on configuration, so it is built on the first successful
        // load. A later configuration change does not rebuild it through this path.
        if (!this.initialized)
        {
          // Sets the table's column count and the Sensor group's visibility from the configured
          // module, then selects the first visible group.
          this.InitializeGUI();

          // The flag is set only after InitializeGUI succeeds. If it throws, the flag stays false
          // and the next load tries the layout again.
          this.initialized = true;
        }

        // The flag is read before it is cleared, so ShowControls near the end still knows that
        // this load came from a default method.
        bool defaultMethod = this.methodDataObject.DefaultMethod;
        if (defaultMethod)
        {
          // Clear flag for default method here, to prevent showing "change method" dialog, when other fields are modified.
          this.methodDataObject.DefaultMethod = false;
        }
        else
        {
          // Verify if current hardware configuration fulfills the method settings
          if (!this.ValidateMethod())
          {
            /* If validation is false - we should restore the gui to something which can be hardware verified.
             * As the DefaultMethod is the only method object that is valid in all cases - we should restore the gui with the default method */
            this.methodDataObject = MethodDataObject.GetDefaultMethod();

            // In the fallback, the default method's XML becomes lastValidMethod. A later
            // GetMethodSettings made while the method is invalid therefore restores the default
            // method, not the rejected one. The dirty flag tells the host that the shown method
            // differs from the stored one.
            SerializableHelper.GetXml(this.methodDataObject, out xmlMethodSettings);
            this.lastValidMethod = xmlMethodSettings;

            this.SetDirty(true);
          }
          else
          {
            // If validation is true - keep track of the method which can be verified with the hardware
            this.lastValidMethod = xmlMethodSettings;
          }
        }

        // Error marks left from earlier edits are cleared and the tracked controls forgotten,
        // because the values they flagged are about to be overwritten.
        this.ClearProviders();

        // While this is true, MethodChanged skips validation and the dirty comparison, so filling
        // the controls from code does not mark the method dirty. The finally block lifts it again
        // even when a later step throws.
        this.suppressChangeEvent = true;
        try
        {
          // ValidateValue indexes BaseDataObjectList from 0 to 3 for the four sensors, so an empty
          // list cannot back the sensor boxes.
          if (this.methodDataObject.BaseDataObjectList.Count <= 0)
          {
            // Suppression is lifted before flagging and throwing, so change handling is live again
            // when the exception leaves this block.
            this.suppressChangeEvent = false;
            this.SetMethodValid(false);
            this.SetDirty(true);

            throw new RCFatalException("Method settings are not valid.");
          }

          #region GUI - TimeTable
          // Sets up a data-grid combo column that lists every TimeProgramFunction value and is
          // typed to that enum.
          this.comboBoxTimeProgramFunction.DataSource = Enum.GetValues(typeof(TimeProgramEntry.TimeProgramFunction));
          this.comboBoxTimeProgramFunction.Name = Resource.MethodUI_SetMethodSettings_TimeProgramFunction;
          this.comboBoxTimeProgramFunction.ValueType = typeof(TimeProgramEntry.TimeProgramFunction);
          // DataPropertyName binds the column to the Function member of each bound row item.
          this.comboBoxTimeProgramFunction.DataPropertyName = "Function";
          /* End TimeProgram Select ComboBox*/
          #endregion

          #region GUI - EluentProductionModule
          this.SetEluentPMMethodSettings(this.methodDataObject);
          #endregion

          // Runs after the sensor controls are filled. It stamps the firmware type and device ID
          // and rebuilds the method's MSB list from the configuration with every device inactive.
          // Devices become active again only when GetTimeTableSettings scans the time table.
          this.SetBasicMethodSettings();

          #region GUI - Time Table
          // The time-table editor receives the stored time table together with a configuration
          // that offers only the configured MSB devices.
          this.SetTimeTableSettings(this.methodDataObject);
          #endregion

          // For a default method, the visibility, the On state and the mode of each sensor are
          // taken from the configured module instead of from the method's values.
          if (defaultMethod) this.ShowControls();

          // Set Method valid only if all steps executed as expected.
          this.SetMethodValid(true);

          // Validate the method settings and throw a message is outdated or invalid.
          this.CheckMethodVersion();
        }
        finally
        {
          this.suppressChangeEvent = false;
        }
      }
      catch (Exception exception)
      {
        // Every failure is logged with full detail and rethrown to the host. By then the finally
        // block has already lifted change suppression.
        Debug.LogError($"{exception}");
        throw;
      }
    }

    /// <summary>
    /// Method Unit Interface
    /// This method is called by Agilent GUI when the method should be displayed in read only only.
    /// This should happen when the method is not the active method in GUI.
    /// </summary>
    /// <param name="readOnly">if set to <c>true</c> [read only].</param>
    public void SetReadOnlyMode(bool readOnly)
    {
      Debug.Log();
      if (this.InvokeRequired)
      {
        // The call is sent to the UI thread. The thread that called it does not return early here,
        // but falls through to the end of the method.
        this.Invoke(new Action(() => this.SetReadOnlyMode(readOnly)));
      }
    }

    /// <summary>
    /// Method Unit Interface
    /// Called by Agilent GUI environment when driver section is been activated by the user.
    /// </summary>
    public void ShowHelp()
    {
      // Shows help on the UI thread, with this control passed to the help provider.
      Debug.Log();
      if (this.InvokeRequired)
      {
        this.Invoke(new Action(this.ShowHelp));
        return;
      }

      HelpProvider.ShowHelp(this);
    }

    /// <summary>
    /// Method Control Interface
    /// Method settings are being validated. If set from invalid to valid Sequence Setup allows user to start to sequence.
    /// </summary>
    /// <returns>The validation result.</returns>
    public bool ValidateMethodSettings()
    {
      // Runs the range checks on the UI thread. ValidateInputs shows a message box for the first
      // value that is out of range and returns false, so the host sees the method as not ready.
      Debug.Log();
      if (this.InvokeRequired)
      {
        return this.Invoke<bool>(this.ValidateMethodSettings);
      }

      if (!this.ValidateInputs())
      {
        return false;
      }

      return true;
    }

    /// <summary>
    /// Gets the action enum list.
    /// </summary>
    /// <returns>System.Collections.Generic.List(System.String).</returns>
    private static List<string> GetActionEnumList()
    {
      // The order of this list maps a combo SelectedIndex to the stored ActionType: 0 is
      // RecordMessage, 1 AbortCurrentRunAndSequence, 2 CompleteCurrentRunAndAbortSequence.
      // Reordering it changes which label a saved ActionType displays.
      var values = new List<string> { GetActionString(BaseDataObject.Action.RecordMessage), GetActionString(BaseDataObject.Action.AbortCurrentRunAndSequence), GetActionString(BaseDataObject.Action.CompleteCurrentRunAndAbortSequence) };
      return values;
    }

    /// <summary>
    /// Gets the action string.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <returns>System.String.</returns>
    private static string GetActionString(BaseDataObject.Action value)
    {
      // A value that is not listed falls back to its enum name, so a new enum member still
      // produces readable text.
      switch (value)
      {
        case BaseDataObject.Action.RecordMessage: return "Record message";
        case BaseDataObject.Action.AbortCurrentRunAndSequence: return "Abort current run and sequence";
        case BaseDataObject.Action.CompleteCurrentRunAndAbortSequence: return "Complete current run and abort sequence";
      }
      return value.ToString();
    }

    /// <summary>
    /// Gets the mode enum list.
    /// </summary>
    /// <returns>System.Collections.Generic.List(System.String).</returns>
    private static List<string> GetModeEnumList()
    {
      // The positions are None, MonitoringFull, MonitoringEmpty, ProductionFull and
      // ProductionEmpty. ShowControls sets SelectedIndex to the integer value of EluentPMMode, and
      // ValidateInstrumentConfiguration casts ModeType to BaseDataObject.Mode, so both enums are
      // expected to share these positions as numeric values.
      var values = new List<string> { GetModeString(BaseDataObject.Mode.None), GetModeString(BaseDataObject.Mode.MonitoringFull), GetModeString(BaseDataObject.Mode.MonitoringEmpty), GetModeString(BaseDataObject.Mode.ProductionFull), GetModeString(BaseDataObject.Mode.ProductionEmpty) };
      return values;
    }

    /// <summary>
    /// Gets the mode string.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <returns>System.String.</returns>
    private static string GetModeString(BaseDataObject.Mode value)
    {
      switch (value)
      {
        case BaseDataObject.Mode.None: return "None";
        case BaseDataObject.Mode.MonitoringFull: return "Monitoring Full";
        case BaseDataObject.Mode.MonitoringEmpty: return "Monitoring Empty";
        case BaseDataObject.Mode.ProductionFull: return "Production Full";
        case BaseDataObject.Mode.ProductionEmpty: return "Production Empty";
      }
      return value.ToString();
    }

    /// <summary>
    /// Error when a method expects a module with a certain mode, but the configured module is configured in another mode.
    /// </summary>
    /// <param name="moduleName">Name of the module.</param>
    /// <param name="index">The index.</param>
    /// <param name="extraInfo">The extra information.</param>
    /// <returns>System.String.</returns>
    private static string GetModuleDoesNotMatchError(string moduleName, int index, string extraInfo)
    {
      // The index appears 1-based in the message: index 0 is shown as 1. Module name, number and
      // extra information fill the first three slots of the A list, and the E list stays empty.
      IList<IList<string>> paramListA = LogHelper.Instance.GetParamList(null, moduleName, (index + 1).ToString(), extraInfo, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);

      IList<IList<string>> paramListE = LogHelper.Instance.GetParamList(null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);

      return LogHelper.Instance.GetErrorMessage(LogExecutionType.Method, LogActionType.ResolveMethodModuleDoesNotMatch, ExecutionState.failed, paramListA, paramListE);
    }

    /// <summary>
    /// Error when a method expects a module on a certain index, but there is no module configured.
    /// </summary>
    /// <param name="moduleName">Name of the module.</param>
    /// <param name="index">The index.</param>
    /// <returns>System.String.</returns>
    private static string GetModuleMissingError(string moduleName, int index)
    {
      // The same message layout as the mismatch error, without extra information and using the
      // ModuleMissing action. For example, index 2 is reported as module 3.
      IList<IList<string>> paramListA = LogHelper.Instance.GetParamList(null, moduleName, (index + 1).ToString(), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);

      IList<IList<string>> paramListE = LogHelper.Instance.GetParamList(null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);

      return LogHelper.Instance.GetErrorMessage(LogExecutionType.Method, LogActionType.ResolveMethodModuleMissing, ExecutionState.failed, paramListA, paramListE);
    }

    /// <summary>
    /// Gets the rod length enum list.
    /// </summary>
    /// <returns>System.Collections.Generic.List(System.String).</returns>
    private static List<string> GetRodLengthEnumList()
    {
      // The list follows the same pattern as the mode and action lists, so a position equals the
      // enum order None, Short, Long.
      var values = new List<string> { GetRodLengthString(BaseDataObject.RodLength.None), GetRodLengthString(BaseDataObject.RodLength.Short), GetRodLengthString(BaseDataObject.RodLength.Long) };
      return values;
    }

    /// <summary>
    /// Gets the rod length string.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <returns>System.String.</returns>
    private static string GetRodLengthString(BaseDataObject.RodLength value)
    {
      switch (value)
      {
        case BaseDataObject.RodLength.None: return "None";
        case BaseDataObject.RodLength.Short: return "Short";
        case BaseDataObject.RodLength.Long: return "Long";
      }
      return value.ToString();
    }

    /// <summary>
    /// Shows the message.
    /// </summary>
    /// <param name="errorDescriptions">The error descriptions.</param>
    /// <param name="messageBoxIcon">The message box icon.</param>
    private static void ShowMessage(List<string> errorDescriptions, MessageBoxIcon messageBoxIcon)
    {
      // An empty list shows nothing. Otherwise each error gets its own line, so two errors produce
      // two lines in a single box titled Method resolve.
      if (errorDescriptions.Count > 0)
      {
        string message = string.Empty;

        foreach (string error in errorDescriptions)
        {
          message += error + Environment.NewLine;
        }

        var form = new CustomMessageBox();
        form.Show("Method resolve", message, messageBoxIcon);
      }
    }

    /// <summary>
    /// Adds the custom control.
    /// </summary>
    /// <param name="control">The control.</param>
    /// <param name="errorProvider">The error provider.</param>
    private void AddCustomControl(System.Windows.Forms.Control control, ErrorProvider errorProvider)
    {
      // The dictionary is created lazily because ClearProviders sets it to null. It is keyed by
      // control name, so when the same control fails again the first recorded provider entry is
      // kept.
      this.customControlsDictionary ??= new Dictionary<string, EluentPMCustomControl>();

      if (!this.customControlsDictionary.ContainsKey(control.Name))
      {
        this.customControlsDictionary.Add(control.Name, new EluentPMCustomControl(control, errorProvider));
      }
    }

    /// <summary>
    /// Clears the providers.
    /// </summary>
    private void ClearProviders()
    {
      // Clears each recorded error mark by setting empty text, then drops the dictionary. A null
      // dictionary means that no control is being tracked.
      if (this.customControlsDictionary != null)
      {
        foreach (EluentPMCustomControl tmp in this.customControlsDictionary.Values)
        {
          // An entry without a provider is skipped instead of throwing.
          tmp.ErrorProvider?.SetError(tmp.Control, string.Empty);
        }

        this.customControlsDictionary.Clear();
        this.customControlsDictionary = null;
      }
    }

    /// <summary>
    /// Checks the method version.
    /// </summary>
    private void CheckMethodVersion()
    {
      // Any VersionNumber other than CurrentVersion, higher or lower, is handled the same way. For
      // example, a method saved with version 0 is stamped with 1, logged with the
      // MethodIsCreatedInOlderDriverVersion action, and marked dirty so that the host saves the
      // upgraded number.
      Debug.Log();
      if (CurrentVersion != this.methodDataObject.VersionNumber)
      {
        Debug.Log($"Method Version = {this.methodDataObject.VersionNumber}, Current Version = {CurrentVersion}");
        this.methodDataObject.VersionNumber = CurrentVersion;
        IList<IList<string>> paramListA = LogHelper.Instance.GetParamList(null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);

        // The device name goes in the second-to-last slot of the E list, and the A list stays
        // empty.
        IList<IList<string>> paramListE = LogHelper.Instance.GetParamList(null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, this.configDataObject.DeviceName, string.Empty);

        string rcOutputMessageE = LogHelper.Instance.GetErrorMessage(LogExecutionType.Method, LogActionType.MethodIsCreatedInOlderDriverVersion, ExecutionState.succeeded, paramListA, paramListE);
        if (!string.IsNullOrEmpty(rcOutputMessageE))
        {
          rcOutputMessageE = rcOutputMessageE + this.configDataObject.DeviceName;

          this.LogEntry(rcOutputMessageE, rcOutputMessageE);
        }

        this.SetDirty(true);
      }
      else
      {
        // When the versions match, any image shown on the name panel is removed.
        if (this.deviceNamePanel.DeviceImage != null)
        {
          this.deviceNamePanel.DeviceImage = null;
        }
      }
    }

    /// <summary>
    /// Enables the disable controls to note if they value can be modified.
    /// </summary>
    private void EnableDisableControls()
    {
      // The mode combos are never user-editable; their value comes from the method or from the
      // configured module. Action and the three numeric boxes of each sensor follow that sensor's
      // On check box, so unticking sensor 2 disables its four fields.
      this.comboBoxSensor1Mode.Enabled = false;
      this.comboBoxSensor1Action.Enabled = this.checkBoxSensor1On.Checked;
      this.textBoxSensor1DilutionFactor.Enabled = this.checkBoxSensor1On.Checked;
      this.textBoxSensor1EluentVolume.Enabled = this.checkBoxSensor1On.Checked;
      this.textBoxSensor1WaitingTime.Enabled = this.checkBoxSensor1On.Checked;

      this.comboBoxSensor2Mode.Enabled = false;
      this.comboBoxSensor2Action.Enabled = this.checkBoxSensor2On.Checked;
      this.textBoxSensor2DilutionFactor.Enabled = this.checkBoxSensor2On.Checked;
      this.textBoxSensor2EluentVolume.Enabled = this.checkBoxSensor2On.Checked;
      this.textBoxSensor2WaitingTime.Enabled = this.checkBoxSensor2On.Checked;

      this.comboBoxSensor3Mode.Enabled = false;
      this.comboBoxSensor3Action.Enabled = this.checkBoxSensor3On.Checked;
      this.textBoxSensor3DilutionFactor.Enabled = this.checkBoxSensor3On.Checked;
      this.textBoxSensor3EluentVolume.Enabled = this.checkBoxSensor3On.Checked;
      this.textBoxSensor3WaitingTime.Enabled = this.checkBoxSensor3On.Checked;

      this.comboBoxSensor4Mode.Enabled = false;
      this.comboBoxSensor4Action.Enabled = this.checkBoxSensor4On.Checked;
      this.textBoxSensor4DilutionFactor.Enabled = this.checkBoxSensor4On.Checked;
      this.textBoxSensor4EluentVolume.Enabled = this.checkBoxSensor4On.Checked;
      this.textBoxSensor4WaitingTime.Enabled = this.checkBoxSensor4On.Checked;
    }

    /// <summary>
    /// Gets the basic method settings.
    /// </summary>
    private void GetBasicMethodSettings()
    {
      // Recording time and post time are always written as zero, whatever the controls show.
      Debug.Log();
      try
      {
        // recording time
        this.methodDataObject.RecordingTime = 0.0d;
        this.methodDataObject.PostTime = 0.0d;
      }
      catch (Exception exception)
      {
        Debug.Log(exception.Message);
        throw;
      }
    }

    /// <summary>
    /// Gets the eluent p method settings.
    /// </summary>
    private void GetEluentPMMethodSettings()
    {
      // Copies the four sensor groups into Sensors[0] to Sensors[3], so the method needs at least
      // four sensors or the indexing throws. Double.Parse and Int32.Parse use the current culture,
      // matching how SetEluentPMMethodSettings formatted the text, so a value like 2,5 reads back
      // correctly in a culture with a decimal comma.
      Debug.Log();
      try
      {
        this.methodDataObject.Sensors[0].Active = this.checkBoxSensor1On.Checked;
        // The rod length is copied only when the configured module lists one at this position.
        // With no module, the lifted null comparison is false, and the method keeps its stored
        // RodLengthType.
        if (this.EluentPModule?.RodLengths.Count > 0)
        {
          this.methodDataObject.Sensors[0].RodLengthType = (int)this.EluentPModule.RodLengths[0];
        }

        this.methodDataObject.Sensors[0].SensorName = this.textBoxSensor1Name.Text;
        // Mode and action are stored as combo positions, not as enum values, so their meaning
        // depends on the list orders in GetModeEnumList and GetActionEnumList.
        this.methodDataObject.Sensors[0].ModeType = this.comboBoxSensor1Mode.SelectedIndex;
        this.methodDataObject.Sensors[0].ActionType = this.comboBoxSensor1Action.SelectedIndex;
        this.methodDataObject.Sensors[0].DilutionFactor = Double.Parse(this.textBoxSensor1DilutionFactor.Text);
        // The eluent volume has to be an integer. Text such as 1.5 or an empty box throws a
        // FormatException, and the catch below logs and rethrows it.
        this.methodDataObject.Sensors[0].EluentVolume = Int32.Parse(this.textBoxSensor1EluentVolume.Text);
        this.methodDataObject.Sensors[0].WaitingTime = Double.Parse(this.textBoxSensor1WaitingTime.Text);

        this.methodDataObject.Sensors[1].Active = this.checkBoxSensor2On.Checked;
        // The same rule for the second sensor: its rod length is copied only when the module lists
        // at least two.
        if (this.EluentPModule?.RodLengths.Count > 1)
        {
          this.methodDataObject.Sensors[1].RodLengthType = (int)this.EluentPModule.RodLengths[1];
        }

        this.methodDataObject.Sensors[1].SensorName = this.textBoxSensor2Name.Text;
        this.methodDataObject.Sensors[1].ModeType = this.comboBoxSensor2Mode.SelectedIndex;
        this.methodDataObject.Sensors[1].ActionType = this.comboBoxSensor2Action.SelectedIndex;
        this.methodDataObject.Sensors[1].DilutionFactor = Double.Parse(this.textBoxSensor2DilutionFactor.Text);
        this.methodDataObject.Sensors[1].EluentVolume = Int32.Parse(this.textBoxSensor2EluentVolume.Text);
        this.methodDataObject.Sensors[1].WaitingTime = Double.Parse(this.textBoxSensor2WaitingTime.Text);

        this.methodDataObject.Sensors[2].Active = this.checkBoxSensor3On.Checked;
        // The third sensor needs at least three configured rod lengths before one is copied.
        if (this.EluentPModule?.RodLengths.Count > 2)
        {
          this.methodDataObject.Sensors[2].RodLengthType = (int)this.EluentPModule.RodLengths[2];
        }

        this.methodDataObject.Sensors[2].SensorName = this.textBoxSensor3Name.Text;
        this.methodDataObject.Sensors[2].ModeType = this.comboBoxSensor3Mode.SelectedIndex;
        this.methodDataObject.Sensors[2].ActionType = this.comboBoxSensor3Action.SelectedIndex;
        this.methodDataObject.Sensors[2].DilutionFactor = Double.Parse(this.textBoxSensor3DilutionFactor.Text);
        this.methodDataObject.Sensors[2].EluentVolume = Int32.Parse(this.textBoxSensor3EluentVolume.Text);
        this.methodDataObject.Sensors[2].WaitingTime = Double.Parse(this.textBoxSensor3WaitingTime.Text);

        this.methodDataObject.Sensors[3].Active = this.checkBoxSensor4On.Checked;
        // The fourth sensor needs all four configured rod lengths before one is copied.
        if (this.EluentPModule?.RodLengths.Count > 3)
        {
          this.methodDataObject.Sensors[3].RodLengthType = (int)this.EluentPModule.RodLengths[3];
        }

        this.methodDataObject.Sensors[3].SensorName = this.textBoxSensor4Name.Text;
        this.methodDataObject.Sensors[3].ModeType = this.comboBoxSensor4Mode.SelectedIndex;
        this.methodDataObject.Sensors[3].ActionType = this.comboBoxSensor4Action.SelectedIndex;
        this.methodDataObject.Sensors[3].DilutionFactor = Double.Parse(this.textBoxSensor4DilutionFactor.Text);
        this.methodDataObject.Sensors[3].EluentVolume = Int32.Parse(this.textBoxSensor4EluentVolume.Text);
        this.methodDataObject.Sensors[3].WaitingTime = Double.Parse(this.textBoxSensor4WaitingTime.Text);
      }
      catch (Exception exception)
      {
        // A parse error or index error is logged and rethrown, so GetMethodSettings stops before
        // it serializes anything.
        Debug.Log(exception.Message);
        throw;
      }
    }

    /// <summary>
    /// Gets the module count.
    /// </summary>
    /// <param name="moduleName">Name of the module.</param>
    /// <returns>System.Int32.</returns>
    private int GetModuleCount(string moduleName)
    {
      // Counts the modules with exactly this name in the base instrument description, then adds
      // the count from each extension module's description, found by its firmware reply type. For
      // example, one Sensor in the base and two in one extension gives 3.
      int count = this.staticInstrumentConfiguration.Modules.Module.Count(t => t.Name == moduleName);
      foreach (InstrumentExtensionModule module in this.configDataObject.Instrument.ExtensionModules)
      {
        InstrumentsInstrument instrument = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(module.FirmwareReplyType);
        count += instrument.Modules.Module.Count(t => t.Name == moduleName);
      }

      return count;
    }

    /// <summary>
    /// Gets the MSB devices.
    /// </summary>
    /// <returns>List of <see cref="TTEditor.InstrumentMsbDevice"/>.</returns>
    private List<TTEditor.InstrumentMsbDevice> GetMsbDevices()
    {
      // Converts each configured MSB device into the time-table editor's type. The index becomes a
      // string and the configuration type is always Default.
      var returnList = new List<TTEditor.InstrumentMsbDevice>();

      foreach (InstrumentMsbDevice item in this.configDataObject.Instrument.MsbDevices)
      {
        var instrumentMsbDevice = new TTEditor.InstrumentMsbDevice()
        {
          Index = item.Index.ToString(),
          Description = item.Description,
          Name = item.Name,
          Type = item.Type,
          Volume = item.Volume,
          ConfigurationType = TTEditor.InstrumentMsbDevice.MsbDeviceType.Default
        };
        returnList.Add(instrumentMsbDevice);
      }
      return returnList;
    }

    /// <summary>
    /// Gets the time table settings.
    /// </summary>
    private void GetTimeTableSettings()
    {
      Debug.Log();
      try
      {
        // The editor's current contents replace the stored time table first, because
        // UpdateActiveState rebuilds the timetable from methodDataObject.TimeTableMethod.
        this.methodDataObject.TimeTableMethod = timeTableUI1.GetMethodSettings(true);

        // The order matters: the PartOfTimeProgram flags are reset first, and then
        // UpdateActiveState sets devices used by time-table entries to active and part of the time
        // program.
        this.UpdateTimeProgramState();

        this.UpdateActiveState();
      }
      catch (Exception exception)
      {
        Debug.Log(exception.Message);
        throw;
      }
    }

    /// <summary>
    /// Initializes the state of the active.
    /// </summary>
    private void InitializeActiveStatus()
    {
      // Marks a sensor active when its index is below both the table's column count and the sensor
      // list length. For example, four columns and three sensors mark indices 0 to 2.
      for (int module = 0; module < this.tableLayoutPanelSensors.ColumnCount; module++)
      {
        if (this.methodDataObject.Sensors.Count > module)
        {
          this.methodDataObject.Sensors[module].Active = true;
        }
      }
    }

    /// <summary>
    /// Initializes the GUI.
    /// </summary>
    private void InitializeGUI()
    {
      Debug.Log();
      try
      {
        // Sets the expand and collapse speed of the explorer bar groups.
        this.ultraExplorerBarContainerControlTT.AnimationSpeed = AnimationSpeed.Fast;

        // Without an instrument description nothing is laid out, and every group keeps its
        // designer visibility.
        if (this.staticInstrumentConfiguration != null)
        {
          if (this.configDataObject.Instrument.InstrumentEluentPM.EluentProductionModule != null)
          {
            // Parses the module description from the configuration. Its sensors, modes and rod
            // lengths drive the layout, the visibility rules, the hardware checks and the rod
            // length copy.
            this.EluentPModule = EluentPModule.FromXml(this.configDataObject.Instrument.InstrumentEluentPM.EluentProductionModule);
            // One column per configured level sensor. This column count also limits how many
            // sensors InitializeActiveStatus marks active.
            this.tableLayoutPanelSensors.ColumnCount = this.EluentPModule.EluentLevelSensors.Count;
          }
          else
          {
            // With no module there are zero columns, so the Sensor group below is hidden.
            this.tableLayoutPanelSensors.ColumnCount = 0;
          }

          // The Sensor group is shown only when at least one level sensor is configured.
          this.ultraExplorerBarContainerControlTT.Groups["Sensor"].Visible = this.tableLayoutPanelSensors.ColumnCount > 0;

          // Select the first visible group.
          foreach (UltraExplorerBarGroup group in this.ultraExplorerBarContainerControlTT.Groups)
          {
            // Groups are checked in order, Sensor before TimeProgram. The designer hides
            // TimeProgram, so with no sensors no group gets selected.
            if (group.Visible)
            {
              this.ultraExplorerBarContainerControlTT.SelectedGroup = group;
              break;
            }
          }
        }
      }
      catch (Exception exception)
      {
        Debug.Log(exception.Message);
        throw;
      }
    }

    /// <summary>
    /// Determines whether [is method valid].
    /// </summary>
    private bool IsMethodValid()
    {
      // The flag is written on the UI thread, so calls from other threads block on Invoke and
      // return the value read there.
      Debug.Log();

      // Call of this method arrives on a different thread than the GUI thread, so an "invokation" is necessary.
      if (this.InvokeRequired)
      {
        return this.Invoke<bool>(this.IsMethodValid);
      }

      return this.isMethodValid;
    }

    /// <summary>
    /// Method changed.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    private void MethodChanged(object sender, EventArgs e)
    {
      // Handles every edit from the sensor controls and from the time table. While not loading, it
      // validates the edited box, then recomputes dirty by comparing all controls with
      // methodDataObject, so undoing an edit clears dirty again. It finishes by refreshing which
      // controls are enabled.
      Debug.Log($"sender={sender}");
      if (!this.suppressChangeEvent)
      {
        switch (sender)
        {
          case TextBox textbox:
            // Every TextBox sender goes through ValidateValue, including the name boxes, which
            // always pass. A failed check marks the method invalid and returns without updating
            // the dirty flag or the enabled state.
            if (!this.ValidateValue(textbox, textbox.Text))
            {
              this.SetMethodValid(false);
              return;
            }

            break;
          // Time-table text editors are validated the same way, by control name.
          case Infragistics.Win.UltraWinEditors.UltraTextEditor ultraText:
            if (!this.ValidateValue(ultraText, ultraText.Text))
            {
              this.SetMethodValid(false);
              return;
            }

            break;
        }

        bool dirty;
        try
        {
        // Doubles are compared with a tolerance of 0.001. With a stored 2.0, typed 2.0004 counts
        // as unchanged and 2.002 as changed. Integers, strings and combo positions compare
        // exactly, and evaluation stops at the first difference found.
        dirty =
          this.checkBoxSensor1On.Checked != this.methodDataObject.Sensors[0].Active ||
          this.checkBoxSensor2On.Checked != this.methodDataObject.Sensors[1].Active ||
          this.checkBoxSensor3On.Checked != this.methodDataObject.Sensors[2].Active ||
          this.checkBoxSensor4On.Checked != this.methodDataObject.Sensors[3].Active ||
          this.textBoxSensor1Name.Text != this.methodDataObject.Sensors[0].SensorName ||
          this.textBoxSensor2Name.Text != this.methodDataObject.Sensors[1].SensorName ||
          this.textBoxSensor3Name.Text != this.methodDataObject.Sensors[2].SensorName ||
          this.textBoxSensor4Name.Text != this.methodDataObject.Sensors[3].SensorName ||
          this.comboBoxSensor1Mode.SelectedIndex != this.methodDataObject.Sensors[0].ModeType ||
          this.comboBoxSensor2Mode.SelectedIndex != this.methodDataObject.Sensors[1].ModeType ||
          this.comboBoxSensor3Mode.SelectedIndex != this.methodDataObject.Sensors[2].ModeType ||
          this.comboBoxSensor4Mode.SelectedIndex != this.methodDataObject.Sensors[3].ModeType ||
          this.comboBoxSensor1Action.SelectedIndex != this.methodDataObject.Sensors[0].ActionType ||
          this.comboBoxSensor2Action.SelectedIndex != this.methodDataObject.Sensors[1].ActionType ||
          this.comboBoxSensor3Action.SelectedIndex != this.methodDataObject.Sensors[2].ActionType ||
          this.comboBoxSensor4Action.SelectedIndex != this.methodDataObject.Sensors[3].ActionType ||
          Int32.Parse(this.textBoxSensor1EluentVolume.Text) != this.methodDataObject.Sensors[0].EluentVolume ||
          Int32.Parse(this.textBoxSensor2EluentVolume.Text) != this.methodDataObject.Sensors[1].EluentVolume ||
          Int32.Parse(this.textBoxSensor3EluentVolume.Text) != this.methodDataObject.Sensors[2].EluentVolume ||
          Int32.Parse(this.textBoxSensor4EluentVolume.Text) != this.methodDataObject.Sensors[3].EluentVolume ||
          Math.Abs(Double.Parse(this.textBoxSensor1DilutionFactor.Text) - this.methodDataObject.Sensors[0].DilutionFactor) > 0.001d ||
          Math.Abs(Double.Parse(this.textBoxSensor2DilutionFactor.Text) - this.methodDataObject.Sensors[1].DilutionFactor) > 0.001d ||
          Math.Abs(Double.Parse(this.textBoxSensor3DilutionFactor.Text) - this.methodDataObject.Sensors[2].DilutionFactor) > 0.001d ||
          Math.Abs(Double.Parse(this.textBoxSensor4DilutionFactor.Text) - this.methodDataObject.Sensors[3].DilutionFactor) > 0.001d ||

          Int32.Parse(this.textBoxSensor1EluentVolume.Text) != this.methodDataObject.Sensors[0].EluentVolume ||
          Int32.Parse(this.textBoxSensor2EluentVolume.Text) != this.methodDataObject.Sensors[1].EluentVolume ||
          Int32.Parse(this.textBoxSensor3EluentVolume.Text) != this.methodDataObject.Sensors[2].EluentVolume ||
          Int32.Parse(this.textBoxSensor4EluentVolume.Text) != this.methodDataObject.Sensors[3].EluentVolume ||

          Math.Abs(Double.Parse(this.textBoxSensor1WaitingTime.Text) - this.methodDataObject.Sensors[0].WaitingTime) > 0.001d ||
          Math.Abs(Double.Parse(this.textBoxSensor2WaitingTime.Text) - this.methodDataObject.Sensors[1].WaitingTime) > 0.001d ||
          Math.Abs(Double.Parse(this.textBoxSensor3WaitingTime.Text) - this.methodDataObject.Sensors[2].WaitingTime) > 0.001d ||
          Math.Abs(Double.Parse(this.textBoxSensor4WaitingTime.Text) - this.methodDataObject.Sensors[3].WaitingTime) > 0.001d ||

          // Timetable settings changed
          this.timeTableUI1.Dirty;
        }
        catch (Exception ex) when (ex is FormatException || ex is OverflowException)
        {
          // Text that cannot be parsed or overflows, such as an empty box or 99999999999 in a
          // volume box, marks the method invalid and refreshes enablement, but leaves the dirty
          // flag as it was.
          this.SetMethodValid(false);
          this.EnableDisableControls();
          return;
        }

        this.SetDirty(dirty);
      }

      // Reached both when changes are suppressed and after a successful comparison. During a load
      // this marks the method valid, which SetMethodSettings also does at its end.
      this.SetMethodValid(true);

      // Anable and disable controls.
      this.EnableDisableControls();
    }

    /// <summary>
    /// Modules the exists.
    /// </summary>
    /// <param name="moduleName">Name of the module.</param>
    /// <param name="index">The index.</param>
    /// <param name="modeType">Type of the mode.</param>
    /// <returns><c>true</c> if the Module exists; otherwise, <c>false</c>.</returns>
    private bool ModuleExists(string moduleName, int index, int modeType)
    {
      // Only the name Sensor can match. Besides the index and position rules described below, the
      // configured mode number must equal the method's ModeType: sensor Index 1 at index 0 with
      // mode 3 matches ModeType 3 but not ModeType 2.
      if (moduleName != "Sensor")
      {
        return false;
      }

      if (this.EluentPModule == null)
      {
        return false;
      }

      // Both EluentLevelSensors and Modes must have an entry at this index, or the module counts
      // as missing. sensor.Index is 1-based, so list position 0 must carry Index 1.
      if (index >= this.EluentPModule.EluentLevelSensors.Count || index >= this.EluentPModule.Modes.Count)
      {
        return false;
      }

      EluentLevelSensor sensor = this.EluentPModule.EluentLevelSensors[index];
      EluentPModule.EluentPMMode mode = this.EluentPModule.Modes[index];

      // Check if it's active
      if (sensor.Active)
      {
        // Check if index matches
        if (sensor.Index == index + 1)
        {
          if ((int)mode == modeType)
          {
            return true;
          }
        }
      }

      return false;
    }

    /// <summary>
    /// Checks if the MSB device exists in current configuration.
    /// </summary>
    /// <param name="msbDevice">The MSB device.</param>
    /// <returns>True if the MSB device has same configuration as one in the instrument configuration.</returns>
    private bool MsbDeviceExistsInConfiguration(InstrumentMsbDevice msbDevice)
    {
      // Type, index and volume must all match. Description and name are not compared.
      return this.configDataObject.Instrument.MsbDevices
        .Any(t => t.Type == msbDevice.Type &&
                  t.Index == msbDevice.Index &&
                  t.Volume == msbDevice.Volume);
    }

    /// <summary>
    /// Checks if the MSB device type exists in current configuration.
    /// </summary>
    /// <param name="msbDevice">The MSB device.</param>
    /// <returns>True if the MSB device has the same type has the one in the instrument configuration.</returns>
    private bool MsbDeviceTypeExistsInConfiguration(InstrumentMsbDevice msbDevice)
    {
      // Checks the type only. ValidateInstrumentConfiguration uses it to decide whether a
      // mismatched device is a time-program error.
      return this.configDataObject.Instrument.MsbDevices.Any(t => t.Type == msbDevice.Type);
    }

    /// <summary>
    /// Sets the basic method settings.
    /// </summary>
    private void SetBasicMethodSettings()
    {
      // Stamps the method with the current firmware reply type and device ID, so a later
      // ValidateMethod compares the method against this configuration.
      this.methodDataObject.FirmwareReplyType = this.staticInstrumentConfiguration.FirmwareReplyType;
      this.methodDataObject.DeviceID = this.configDataObject.DeviceID;

      // The MSB list is rebuilt in configuration order with every device inactive.
      // ValidateModulesInMethod later pairs the two lists by position.
      this.methodDataObject.MSBDevices.Clear();

      foreach (InstrumentMsbDevice instrumentMsbDevice in this.configDataObject.Instrument.MsbDevices)
      {
        var msbDataObject = new MSBDataObject
        {
          Active = false,
          MsbDevice = instrumentMsbDevice
        };
        this.methodDataObject.MSBDevices.Add(msbDataObject);
      }
    }

    /// <summary>
    /// Sets if the Method is dirty.
    /// </summary>
    /// <param name="dirty">if set to <c>true</c> [dirty].</param>
    private void SetDirty(bool dirty)
    {
      // DirtyEvent is raised only when the flag actually changes. A first SetDirty(true) raises
      // it; repeated true calls stay silent until the flag is set back to false.
      Debug.Log();
      if (this.isDirty == dirty)
      {
        return;
      }

      this.isDirty = dirty;

      this.DirtyEvent();
    }

    /// <summary>
    /// Sets the eluent PM method settings.
    /// </summary>
    /// <param name="method">The method.</param>
    private void SetEluentPMMethodSettings(MethodDataObject method)
    {
      // Fills the four sensor groups from the method. Each combo gets a fresh list before
      // SelectedIndex is set, so the selection applies to that list. A stored mode outside 0 to 4,
      // or an action outside 0 to 2, other than -1 (which clears the selection), makes
      // SelectedIndex throw, and the catch logs and rethrows the exception.
      Debug.Log();
      try
      {
        this.comboBoxSensor1Mode.DataSource = GetModeEnumList();
        this.comboBoxSensor1Action.DataSource = GetActionEnumList();

        this.checkBoxSensor1On.Checked = method.Sensors[0].Active;
        this.comboBoxSensor1Mode.SelectedIndex = method.Sensors[0].ModeType;
        // The name is read from methodDataObject instead of from the parameter. In the call from
        // SetMethodSettings both are the same object.
        this.textBoxSensor1Name.Text = this.methodDataObject.Sensors[0].SensorName;
        this.comboBoxSensor1Action.SelectedIndex = method.Sensors[0].ActionType;
        // Numbers are formatted with the current culture, because GetEluentPMMethodSettings and
        // MethodChanged parse with the current culture and must read the same value back.
        this.textBoxSensor1DilutionFactor.Text = method.Sensors[0].DilutionFactor.ToString(System.Globalization.CultureInfo.CurrentCulture);
        this.textBoxSensor1EluentVolume.Text = method.Sensors[0].EluentVolume.ToString(System.Globalization.CultureInfo.CurrentCulture);
        this.textBoxSensor1WaitingTime.Text = method.Sensors[0].WaitingTime.ToString(System.Globalization.CultureInfo.CurrentCulture);

        // The configured visibility is applied only when the configured sensor is inactive or in a
        // different mode than the method; otherwise the controls stay as they are.
        this.ShowControls(0, method.Sensors[0].ModeType);

        this.comboBoxSensor2Mode.DataSource = GetModeEnumList();
        this.comboBoxSensor2Action.DataSource = GetActionEnumList();

        this.checkBoxSensor2On.Checked = method.Sensors[1].Active;
        this.textBoxSensor2Name.Text = this.methodDataObject.Sensors[1].SensorName;
        this.comboBoxSensor2Mode.SelectedIndex = method.Sensors[1].ModeType;
        this.comboBoxSensor2Action.SelectedIndex = method.Sensors[1].ActionType;
        this.textBoxSensor2DilutionFactor.Text = method.Sensors[1].DilutionFactor.ToString(System.Globalization.CultureInfo.CurrentCulture);
        this.textBoxSensor2EluentVolume.Text = method.Sensors[1].EluentVolume.ToString(System.Globalization.CultureInfo.CurrentCulture);
        this.textBoxSensor2WaitingTime.Text = method.Sensors[1].WaitingTime.ToString(System.Globalization.CultureInfo.CurrentCulture);

        // The same per-sensor rule for the second group, using configuration position 1.
        this.ShowControls(1, method.Sensors[1].ModeType);

        this.comboBoxSensor3Mode.DataSource = GetModeEnumList();
        this.comboBoxSensor3Action.DataSource = GetActionEnumList();

        this.checkBoxSensor3On.Checked = method.Sensors[2].Active;
        this.textBoxSensor3Name.Text = this.methodDataObject.Sensors[2].SensorName;
        this.comboBoxSensor3Mode.SelectedIndex = method.Sensors[2].ModeType;
        this.comboBoxSensor3Action.SelectedIndex = method.Sensors[2].ActionType;
        this.textBoxSensor3DilutionFactor.Text = method.Sensors[2].DilutionFactor.ToString(System.Globalization.CultureInfo.CurrentCulture);
        this.textBoxSensor3EluentVolume.Text = method.Sensors[2].EluentVolume.ToString(System.Globalization.CultureInfo.CurrentCulture);
        this.textBoxSensor3WaitingTime.Text = method.Sensors[2].WaitingTime.ToString(System.Globalization.CultureInfo.CurrentCulture);

        this.ShowControls(2, method.Sensors[2].ModeType);

        this.comboBoxSensor4Mode.DataSource = GetModeEnumList();
        this.comboBoxSensor4Action.DataSource = GetActionEnumList();

        this.checkBoxSensor4On.Checked = method.Sensors[3].Active;
        this.textBoxSensor4Name.Text = this.methodDataObject.Sensors[3].SensorName;
        this.comboBoxSensor4Mode.SelectedIndex = method.Sensors[3].ModeType;
        this.comboBoxSensor4Action.SelectedIndex = method.Sensors[3].ActionType;
        this.textBoxSensor4DilutionFactor.Text = method.Sensors[3].DilutionFactor.ToString(System.Globalization.CultureInfo.CurrentCulture);
        this.textBoxSensor4EluentVolume.Text = method.Sensors[3].EluentVolume.ToString(System.Globalization.CultureInfo.CurrentCulture);
        this.textBoxSensor4WaitingTime.Text = method.Sensors[3].WaitingTime.ToString(System.Globalization.CultureInfo.CurrentCulture);

        this.ShowControls(3, method.Sensors[3].ModeType);
      }
      catch (Exception exception)
      {
        Debug.LogError($"{exception}");
        throw;
      }
    }

    /// <summary>
    /// Sets if the value is validated.
    /// </summary>
    /// <param name="valid">if set to <c>true</c> [valid].</param>
    private void SetMethodValid(bool valid)
    {
      // Only records the flag. Unlike SetDirty, it raises no event, so the host learns of the
      // change only through IsMethodValid or GetMethodSettings.
      Debug.Log($"valid={valid}");
      this.isMethodValid = valid;
    }

    /// <summary>
    /// Sets the time table settings.
    /// </summary>
    /// <param name="method">The method.</param>
    private void SetTimeTableSettings(MethodDataObject method)
    {
      Debug.Log();
      // All counts are zero and Detectors is null, so the editor is offered only the configured
      // MSB devices as targets for time-program steps.
      var configuration = new TTEditor.ConfigurationObject
      {
        MaxVial = 0,
        MsbDevices = this.GetMsbDevices(),
        Detectors = null,
        InjectorsCount = 0,
        PeristalticPumpsCount = 0,
        PumpsCount = 0,
        MSMCount = 0,
        HasStirrer = false,
        HasPeristalticPump = false,
        GradientPumpsCount = 0
      };

      this.timeTableUI1.SetMethodSettings(TimeTableUI.DeviceType.EluentPM, method.TimeTableMethod, configuration);
    }

    /// <summary>
    /// Shows the controls.
    /// </summary>
    private void ShowControls()
    {
      // Applies the configured module to every sensor. Visibility and the On state follow
      // sensor.Active, and the mode combo is forced to the configured mode. Action shows for
      // sensors without a dosing device and the dilution factor for sensors with one, while eluent
      // volume and waiting time appear only in ProductionEmpty mode. Only indices 0 to 3 have
      // controls, and the switch ignores any others.
      Debug.Log();
      if (this.EluentPModule == null)
      {
        return;
      }

      for (int index = 0; index < this.EluentPModule.EluentLevelSensors.Count; index++)
      {
        EluentLevelSensor sensor = this.EluentPModule.EluentLevelSensors[index];
        // Modes needs at least as many entries as EluentLevelSensors, or this indexing throws.
        EluentPModule.EluentPMMode mode = this.EluentPModule.Modes[index];
        switch (index)
        {
          case 0:
            this.checkBoxSensor1On.Visible = sensor.Active;
            // Setting Checked fires MethodChanged. During SetMethodSettings that handler is
            // suppressed, so the method's Active value is not compared until the next edit.
            this.checkBoxSensor1On.Checked = sensor.Active;
            this.labelSensor1Mode.Visible = sensor.Active;
            this.comboBoxSensor1Mode.Visible = sensor.Active;
            // The cast expects the configured mode number to equal its position in
            // GetModeEnumList.
            this.comboBoxSensor1Mode.SelectedIndex = (int)mode;
            // An active sensor without a dosing device shows Action and hides the dilution factor;
            // with a dosing device the opposite applies. An inactive sensor hides both.
            this.comboBoxSensor1Action.Visible = sensor.DosingDevice == null && sensor.Active;
            this.labelSensor1Action.Visible = this.comboBoxSensor1Action.Visible;

            this.labelSensor1Name.Visible = sensor.Active;
            this.textBoxSensor1Name.Visible = sensor.Active;

            this.textBoxSensor1DilutionFactor.Visible = sensor.DosingDevice != null && sensor.Active;
            this.labelSensor1DilutionFactor.Visible = this.textBoxSensor1DilutionFactor.Visible;

            // Eluent volume and waiting time, with their labels and unit labels, appear only for
            // an active sensor in ProductionEmpty mode.
            this.textBoxSensor1EluentVolume.Visible = mode == EluentPModule.EluentPMMode.ProductionEmpty && sensor.Active;
            this.labelSensor1EluentVolume.Visible = this.textBoxSensor1EluentVolume.Visible;
            this.labelSensor1EluentVolumeUnits.Visible = this.textBoxSensor1EluentVolume.Visible;

            this.textBoxSensor1WaitingTime.Visible = mode == EluentPModule.EluentPMMode.ProductionEmpty && sensor.Active;
            this.labelSensor1WaitingTime.Visible = this.textBoxSensor1WaitingTime.Visible;
            this.labelSensor1WaitingTimeUnits.Visible = this.textBoxSensor1WaitingTime.Visible;
            break;
          // The same rules applied to the second sensor's controls.
          case 1:
            this.checkBoxSensor2On.Visible = sensor.Active;
            this.checkBoxSensor2On.Checked = sensor.Active;
            this.labelSensor2Mode.Visible = sensor.Active;
            this.comboBoxSensor2Mode.Visible = sensor.Active;
            this.comboBoxSensor2Mode.SelectedIndex = (int)mode;
            this.comboBoxSensor2Action.Visible = sensor.DosingDevice == null && sensor.Active;
            this.labelSensor2Action.Visible = this.comboBoxSensor2Action.Visible;

            this.labelSensor2Name.Visible = sensor.Active;
            this.textBoxSensor2Name.Visible = sensor.Active;

            this.textBoxSensor2DilutionFactor.Visible = sensor.DosingDevice != null && sensor.Active;
            this.labelSensor2DilutionFactor.Visible = this.textBoxSensor2DilutionFactor.Visible;

            this.textBoxSensor2EluentVolume.Visible = mode == EluentPModule.EluentPMMode.ProductionEmpty && sensor.Active;
            this.labelSensor2EluentVolume.Visible = this.textBoxSensor2EluentVolume.Visible;
            this.labelSensor2EluentVolumeUnits.Visible = this.textBoxSensor2EluentVolume.Visible;

            this.textBoxSensor2WaitingTime.Visible = mode == EluentPModule.EluentPMMode.ProductionEmpty && sensor.Active;
            this.labelSensor2WaitingTime.Visible = this.textBoxSensor2WaitingTime.Visible;
            this.labelSensor2WaitingTimeUnits.Visible = this.textBoxSensor2WaitingTime.Visible;
            break;
          // The same rules applied to the third sensor's controls.
          case 2:
            this.checkBoxSensor3On.Visible = sensor.Active;
            this.checkBoxSensor3On.Checked = sensor.Active;
            this.labelSensor3Mode.Visible = sensor.Active;
            this.comboBoxSensor3Mode.Visible = sensor.Active;
            this.comboBoxSensor3Mode.SelectedIndex = (int)mode;
            this.comboBoxSensor3Action.Visible = sensor.DosingDevice == null && sensor.Active;
            this.labelSensor3Action.Visible = this.comboBoxSensor3Action.Visible;

            this.labelSensor3Name.Visible = sensor.Active;
            this.textBoxSensor3Name.Visible = sensor.Active;

            this.textBoxSensor3DilutionFactor.Visible = sensor.DosingDevice != null && sensor.Active;
            this.labelSensor3DilutionFactor.Visible = this.textBoxSensor3DilutionFactor.Visible;

            this.textBoxSensor3EluentVolume.Visible = mode == EluentPModule.EluentPMMode.ProductionEmpty && sensor.Active;
            this.labelSensor3EluentVolume.Visible = this.textBoxSensor3EluentVolume.Visible;
            this.labelSensor3EluentVolumeUnits.Visible = this.textBoxSensor3EluentVolume.Visible;

            this.textBoxSensor3WaitingTime.Visible = mode == EluentPModule.EluentPMMode.ProductionEmpty && sensor.Active;
            this.labelSensor3WaitingTime.Visible = this.textBoxSensor3WaitingTime.Visible;
            this.labelSensor3WaitingTimeUnits.Visible = this.textBoxSensor3WaitingTime.Visible;
            break;
          // The same rules applied to the fourth sensor's controls.
          case 3:
            this.checkBoxSensor4On.Visible = sensor.Active;
            this.checkBoxSensor4On.Checked = sensor.Active;
            this.labelSensor4Mode.Visible = sensor.Active;
            this.comboBoxSensor4Mode.Visible = sensor.Active;
            this.comboBoxSensor4Mode.SelectedIndex = (int)mode;
            this.comboBoxSensor4Action.Visible = sensor.DosingDevice == null && sensor.Active;
            this.labelSensor4Action.Visible = this.comboBoxSensor4Action.Visible;

            this.labelSensor4Name.Visible = sensor.Active;
            this.textBoxSensor4Name.Visible = sensor.Active;

            this.textBoxSensor4DilutionFactor.Visible = sensor.DosingDevice != null && sensor.Active;
            this.labelSensor4DilutionFactor.Visible = this.textBoxSensor4DilutionFactor.Visible;

            this.textBoxSensor4EluentVolume.Visible = mode == EluentPModule.EluentPMMode.ProductionEmpty && sensor.Active;
            this.labelSensor4EluentVolume.Visible = this.textBoxSensor4EluentVolume.Visible;
            this.labelSensor4EluentVolumeUnits.Visible = this.textBoxSensor4EluentVolume.Visible;

            this.textBoxSensor4WaitingTime.Visible = mode == EluentPModule.EluentPMMode.ProductionEmpty && sensor.Active;
            this.labelSensor4WaitingTime.Visible = this.textBoxSensor4WaitingTime.Visible;
            this.labelSensor4WaitingTimeUnits.Visible = this.textBoxSensor4WaitingTime.Visible;
            break;
        }
      }
    }

    /// <summary>
    /// Shows the controls.
    /// </summary>
    /// <param name="index">The index.</param>
    /// <param name="selectedMode">The selected mode.</param>
    private void ShowControls(int index, int selectedMode)
    {
      // The per-sensor variant. It leaves the controls untouched when the configured sensor is
      // active in the method's mode; otherwise it overwrites them from the configuration, which
      // also resets the combo to the configured mode and the On box to the configured Active
      // value.
      Debug.Log($"index={index}, selectedMode={selectedMode}");
      try
      {
        if (this.EluentPModule == null)
        {
          return;
        }

        // Returns when the index is past the configured sensors, and throws when it is past the
        // configured modes. For example, with Count 2, index 2 gives 2 - 1 < 2.
        if (this.EluentPModule.EluentLevelSensors.Count - 1 < index)
        {
          return;
        }

        if (this.EluentPModule.Modes.Count - 1 < index)
        {
          // A plain Exception carrying both numbers. The catch below logs and rethrows it, which
          // aborts the SetMethodSettings call in progress.
          throw new Exception($"EluentPModule.Modes.Count={this.EluentPModule.Modes.Count}, index={index}");
        }

        EluentLevelSensor sensor = this.EluentPModule.EluentLevelSensors[index];
        EluentPModule.EluentPMMode mode = this.EluentPModule.Modes[index];
        // With the sensor configured active in mode 2, a method mode of 2 changes nothing, while a
        // method mode of 1 sets the combo back to 2.
        if (sensor.Active && (int)mode == selectedMode)
        {
          return;
        }

        switch (index)
        {
          case 0:
            this.checkBoxSensor1On.Visible = sensor.Active;
            this.checkBoxSensor1On.Checked = sensor.Active;
            this.labelSensor1Mode.Visible = sensor.Active;
            this.comboBoxSensor1Mode.Visible = sensor.Active;
            this.comboBoxSensor1Mode.SelectedIndex = (int)mode;
            this.comboBoxSensor1Action.Visible = sensor.DosingDevice == null && sensor.Active;
            this.labelSensor1Action.Visible = this.comboBoxSensor1Action.Visible;

            this.labelSensor1Name.Visible = sensor.Active;
            this.textBoxSensor1Name.Visible = sensor.Active;

            this.textBoxSensor1DilutionFactor.Visible = sensor.DosingDevice != null && sensor.Active;
            this.labelSensor1DilutionFactor.Visible = this.textBoxSensor1DilutionFactor.Visible;

            this.textBoxSensor1EluentVolume.Visible = mode == EluentPModule.EluentPMMode.ProductionEmpty && sensor.Active;
            this.labelSensor1EluentVolume.Visible = this.textBoxSensor1EluentVolume.Visible;
            this.labelSensor1EluentVolumeUnits.Visible = this.textBoxSensor1EluentVolume.Visible;

            this.textBoxSensor1WaitingTime.Visible = mode == EluentPModule.EluentPMMode.ProductionEmpty && sensor.Active;
            this.labelSensor1WaitingTime.Visible = this.textBoxSensor1WaitingTime.Visible;
            this.labelSensor1WaitingTimeUnits.Visible = this.textBoxSensor1WaitingTime.Visible;
            break;
          case 1:
            this.checkBoxSensor2On.Visible = sensor.Active;
            this.checkBoxSensor2On.Checked = sensor.Active;
            this.labelSensor2Mode.Visible = sensor.Active;
            this.comboBoxSensor2Mode.Visible = sensor.Active;
            this.comboBoxSensor2Mode.SelectedIndex = (int)mode;
            this.comboBoxSensor2Action.Visible = sensor.DosingDevice == null && sensor.Active;
            this.labelSensor2Action.Visible = this.comboBoxSensor2Action.Visible;

            this.labelSensor2Name.Visible = sensor.Active;
            this.textBoxSensor2Name.Visible = sensor.Active;

            this.textBoxSensor2DilutionFactor.Visible = sensor.DosingDevice != null && sensor.Active;
            this.labelSensor2DilutionFactor.Visible = this.textBoxSensor2DilutionFactor.Visible;

            this.textBoxSensor2EluentVolume.Visible = mode == EluentPModule.EluentPMMode.ProductionEmpty && sensor.Active;
            this.labelSensor2EluentVolume.Visible = this.textBoxSensor2EluentVolume.Visible;
            this.labelSensor2EluentVolumeUnits.Visible = this.textBoxSensor2EluentVolume.Visible;

            this.textBoxSensor2WaitingTime.Visible = mode == EluentPModule.EluentPMMode.ProductionEmpty && sensor.Active;
            this.labelSensor2WaitingTime.Visible = this.textBoxSensor2WaitingTime.Visible;
            this.labelSensor2WaitingTimeUnits.Visible = this.textBoxSensor2WaitingTime.Visible;
            break;
          case 2:
            this.checkBoxSensor3On.Visible = sensor.Active;
            this.checkBoxSensor3On.Checked = sensor.Active;
            this.labelSensor3Mode.Visible = sensor.Active;
            this.comboBoxSensor3Mode.Visible = sensor.Active;
            this.comboBoxSensor3Mode.SelectedIndex = (int)mode;
            this.comboBoxSensor3Action.Visible = sensor.DosingDevice == null && sensor.Active;
            this.labelSensor3Action.Visible = this.comboBoxSensor3Action.Visible;

            this.labelSensor3Name.Visible = sensor.Active;
            this.textBoxSensor3Name.Visible = sensor.Active;

            this.textBoxSensor3DilutionFactor.Visible = sensor.DosingDevice != null && sensor.Active;
            this.labelSensor3DilutionFactor.Visible = this.textBoxSensor3DilutionFactor.Visible;

            this.textBoxSensor3EluentVolume.Visible = mode == EluentPModule.EluentPMMode.ProductionEmpty && sensor.Active;
            this.labelSensor3EluentVolume.Visible = this.textBoxSensor3EluentVolume.Visible;
            this.labelSensor3EluentVolumeUnits.Visible = this.textBoxSensor3EluentVolume.Visible;

            this.textBoxSensor3WaitingTime.Visible = mode == EluentPModule.EluentPMMode.ProductionEmpty && sensor.Active;
            this.labelSensor3WaitingTime.Visible = this.textBoxSensor3WaitingTime.Visible;
            this.labelSensor3WaitingTimeUnits.Visible = this.textBoxSensor3WaitingTime.Visible;
            break;
          case 3:
            this.checkBoxSensor4On.Visible = sensor.Active;
            this.checkBoxSensor4On.Checked = sensor.Active;
            this.labelSensor4Mode.Visible = sensor.Active;
            this.comboBoxSensor4Mode.Visible = sensor.Active;
            this.comboBoxSensor4Mode.SelectedIndex = (int)mode;
            this.comboBoxSensor4Action.Visible = sensor.DosingDevice == null && sensor.Active;
            this.labelSensor4Action.Visible = this.comboBoxSensor4Action.Visible;

            this.labelSensor4Name.Visible = sensor.Active;
            this.textBoxSensor4Name.Visible = sensor.Active;

            this.textBoxSensor4DilutionFactor.Visible = sensor.DosingDevice != null && sensor.Active;
            this.labelSensor4DilutionFactor.Visible = this.textBoxSensor4DilutionFactor.Visible;

            this.textBoxSensor4EluentVolume.Visible = mode == EluentPModule.EluentPMMode.ProductionEmpty && sensor.Active;
            this.labelSensor4EluentVolume.Visible = this.textBoxSensor4EluentVolume.Visible;
            this.labelSensor4EluentVolumeUnits.Visible = this.textBoxSensor4EluentVolume.Visible;

            this.textBoxSensor4WaitingTime.Visible = mode == EluentPModule.EluentPMMode.ProductionEmpty && sensor.Active;
            this.labelSensor4WaitingTime.Visible = this.textBoxSensor4WaitingTime.Visible;
            this.labelSensor4WaitingTimeUnits.Visible = this.textBoxSensor4WaitingTime.Visible;
            break;
        }
      }
      catch (Exception exception)
      {
        Debug.LogError($"{exception}");
        throw;
      }
    }

    /// <summary>
    /// Updates the state of the active.
    /// </summary>
    private void UpdateActiveState()
    {
      // Rebuilds the timetable from the stored XML and the editor's configuration. Each Dosino
      // dose, aspirate, fill, eject, change-port, empty or prepare entry marks every MSB device of
      // type "800" as active and part of the time program. Event-set entries change nothing.
      Debug.Log();
      try
      {
        TTEditor.UserControls.Method.MethodBaseTypeTimetable timetable = this.timeTableUI1.GetTimetable(TimeTableUI.DeviceType.EluentPM, this.methodDataObject.TimeTableMethod, this.timeTableUI1.ConfigurationObject);

        // A missing or empty timetable leaves the flags exactly as UpdateTimeProgramState reset
        // them.
        if (timetable != null && timetable.TimetableEntry.Count > 0)
        {
          foreach (TTEditor.UserControls.Method.TimeTableEntryBaseType timeTableEntryBaseType in timetable.TimetableEntry)
          {
            string type;
            // The entry is matched by its Function name string, and the type test then checks the
            // entry object. A matching name on an object of another class therefore does nothing.
            switch (timeTableEntryBaseType.Function)
            {
              case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.Dose":
                if (timeTableEntryBaseType is Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.Dose dose)
                {
                  // Every Dosino step uses the same device type string.
                  type = "800";
                  this.UpdateMsbDeviceActiveStatus(type);
                }
                break;
              case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.Aspirate":
                if (timeTableEntryBaseType is Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.Aspirate aspirate)
                {
                  type = "800";
                  this.UpdateMsbDeviceActiveStatus(type);
                }
                break;
              case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.Fill":
                if (timeTableEntryBaseType is Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.Fill fill)
                {
                  type = "800";
                  this.UpdateMsbDeviceActiveStatus(type);
                }
                break;
              case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.Eject":
                if (timeTableEntryBaseType is Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.Eject eject)
                {
                  type = "800";
                  this.UpdateMsbDeviceActiveStatus(type);
                }
                break;
              case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.ChangePort":
                if (timeTableEntryBaseType is Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.ChangePort changePort)
                {
                  type = "800";
                  this.UpdateMsbDeviceActiveStatus(type);
                }
                break;
              case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.Empty":
                if (timeTableEntryBaseType is Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.Empty empty)
                {
                  type = "800";
                  this.UpdateMsbDeviceActiveStatus(type);
                }
                break;
              case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.Prepare":
                if (timeTableEntryBaseType is Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.Prepare prepare)
                {
                  type = "800";
                  this.UpdateMsbDeviceActiveStatus(type);
                }
                break;
              case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Events.EventSet":
                // An event-set step marks no device.
                break;
            }
          }
        }
      }
      catch (Exception exception)
      {
        // Logged and rethrown, so GetMethodSettings stops before serializing.
        Debug.Log(exception.Message);
        throw;
      }
    }

    /// <summary>
    /// Updates the MSB Device active status.
    /// </summary>
    /// <param name="type">The MSB Device type.</param>
    private void UpdateMsbDeviceActiveStatus(string type)
    {
      // All devices of the type are flagged, whatever their index. With two type "800" devices
      // configured, one Dose step makes both active.
      foreach (MSBDataObject msbDataObject in this.methodDataObject.MSBDevices.FindAll(msb => msb.MsbDevice.Type == type))
      {
        msbDataObject.Active = true;
        msbDataObject.PartOfTimeProgram = true;
      }
    }

    /// <summary>
    /// Updates the MSB Device and Modules state.
    /// </summary>
    private void UpdateTimeProgramState()
    {
      // Clears only PartOfTimeProgram. The Active flags keep their values, so a device marked by
      // an earlier scan stays active.
      foreach (SensorDataObject module in this.methodDataObject.Sensors)
      {
        module.PartOfTimeProgram = false;
      }

      foreach (MSBDataObject msbDataObject in this.methodDataObject.MSBDevices)
      {
        msbDataObject.PartOfTimeProgram = false;
      }
    }

    /// <summary>
    /// Validates the inputs from the method if has a invalid or null value.
    /// </summary>
    /// <returns></returns>
    private bool ValidateInputs()
    {
      // Checks each numeric box against limits from MethodDataObject.GetLimit, looked up by key;
      // when a key has no limit, that check is skipped. The first violation shows its range and
      // stops. For example, with limits 1 to 100, a dilution factor of 150 shows the message and
      // returns false.
      double minLimit = 0d;
      double maxLimit = 0d;

      // minLimit and maxLimit are passed by reference and reused for every floating-point key.
      if (MethodDataObject.GetLimit("Sensor1DilutionFactor", ref minLimit, ref maxLimit))
      {
        // The text is parsed with the current culture. Text that does not parse throws here
        // instead of returning false.
        if (double.Parse(this.textBoxSensor1DilutionFactor.Text) > maxLimit || double.Parse(this.textBoxSensor1DilutionFactor.Text) < minLimit)
        {
          MessageBox.Show(string.Format(Resource.MethodUI_ValidateMethodSettings_Sensor1DilutionFactor, minLimit, maxLimit));
          return false;
        }
      }

      if (MethodDataObject.GetLimit("Sensor2DilutionFactor", ref minLimit, ref maxLimit))
      {
        if (double.Parse(this.textBoxSensor2DilutionFactor.Text) > maxLimit || double.Parse(this.textBoxSensor2DilutionFactor.Text) < minLimit)
        {
          MessageBox.Show(string.Format(Resource.MethodUI_ValidateMethodSettings_Sensor2DilutionFactor, minLimit, maxLimit));
          return false;
        }
      }

      if (MethodDataObject.GetLimit("Sensor3DilutionFactor", ref minLimit, ref maxLimit))
      {
        if (double.Parse(this.textBoxSensor3DilutionFactor.Text) > maxLimit || double.Parse(this.textBoxSensor3DilutionFactor.Text) < minLimit)
        {
          MessageBox.Show(string.Format(Resource.MethodUI_ValidateMethodSettings_Sensor3DilutionFactor, minLimit, maxLimit));
          return false;
        }
      }

      if (MethodDataObject.GetLimit("Sensor4DilutionFactor", ref minLimit, ref maxLimit))
      {
        if (double.Parse(this.textBoxSensor4DilutionFactor.Text) > maxLimit || double.Parse(this.textBoxSensor4DilutionFactor.Text) < minLimit)
        {
          MessageBox.Show(string.Format(Resource.MethodUI_ValidateMethodSettings_Sensor4DilutionFactor, minLimit, maxLimit));
          return false;
        }
      }

      // Volumes use separate integer limits, read through the GetLimit overload that takes int
      // references.
      int minVolume = 0;
      int maxVolume = 0;

      if (MethodDataObject.GetLimit("Sensor1EluentVolume", ref minVolume, ref maxVolume))
      {
        if (Int32.Parse(this.textBoxSensor1EluentVolume.Text) > maxVolume || Int32.Parse(this.textBoxSensor1EluentVolume.Text) < minVolume)
        {
          MessageBox.Show(string.Format(Resource.MethodUI_ValidateMethodSettings_Sensor1EluentVolume, minVolume, maxVolume));
          return false;
        }
      }

      if (MethodDataObject.GetLimit("Sensor2EluentVolume", ref minVolume, ref maxVolume))
      {
        if (Int32.Parse(this.textBoxSensor2EluentVolume.Text) > maxVolume || Int32.Parse(this.textBoxSensor2EluentVolume.Text) < minVolume)
        {
          MessageBox.Show(string.Format(Resource.MethodUI_ValidateMethodSettings_Sensor2EluentVolume, minVolume, maxVolume));
          return false;
        }
      }

      if (MethodDataObject.GetLimit("Sensor3EluentVolume", ref minVolume, ref maxVolume))
      {
        if (Int32.Parse(this.textBoxSensor3EluentVolume.Text) > maxVolume || Int32.Parse(this.textBoxSensor3EluentVolume.Text) < minVolume)
        {
          MessageBox.Show(string.Format(Resource.MethodUI_ValidateMethodSettings_Sensor3EluentVolume, minVolume, maxVolume));
          return false;
        }
      }

      if (MethodDataObject.GetLimit("Sensor4EluentVolume", ref minVolume, ref maxVolume))
      {
        if (Int32.Parse(this.textBoxSensor4EluentVolume.Text) > maxVolume || Int32.Parse(this.textBoxSensor4EluentVolume.Text) < minVolume)
        {
          MessageBox.Show(string.Format(Resource.MethodUI_ValidateMethodSettings_Sensor4EluentVolume, minVolume, maxVolume));
          return false;
        }
      }

      // The waiting-time checks reuse the floating-point limit variables from the dilution checks.
      if (MethodDataObject.GetLimit("Sensor1WaitingTime", ref minLimit, ref maxLimit))
      {
        if (double.Parse(this.textBoxSensor1WaitingTime.Text) > maxLimit || double.Parse(this.textBoxSensor1WaitingTime.Text) < minLimit)
        {
          MessageBox.Show(string.Format(Resource.MethodUI_ValidateMethodSettings_Sensor1WaitingTime, minLimit, maxLimit));
          return false;
        }
      }

      if (MethodDataObject.GetLimit("Sensor2WaitingTime", ref minLimit, ref maxLimit))
      {
        if (double.Parse(this.textBoxSensor2WaitingTime.Text) > maxLimit || double.Parse(this.textBoxSensor2WaitingTime.Text) < minLimit)
        {
          MessageBox.Show(string.Format(Resource.MethodUI_ValidateMethodSettings_Sensor2WaitingTime, minLimit, maxLimit));
          return false;
        }
      }

      if (MethodDataObject.GetLimit("Sensor3WaitingTime", ref minLimit, ref maxLimit))
      {
        if (double.Parse(this.textBoxSensor3WaitingTime.Text) > maxLimit || double.Parse(this.textBoxSensor3WaitingTime.Text) < minLimit)
        {
          MessageBox.Show(string.Format(Resource.MethodUI_ValidateMethodSettings_Sensor3WaitingTime, minLimit, maxLimit));
          return false;
        }
      }

      if (MethodDataObject.GetLimit("Sensor4WaitingTime", ref minLimit, ref maxLimit))
      {
        if (double.Parse(this.textBoxSensor4WaitingTime.Text) > maxLimit || double.Parse(this.textBoxSensor4WaitingTime.Text) < minLimit)
        {
          MessageBox.Show(string.Format(Resource.MethodUI_ValidateMethodSettings_Sensor4WaitingTime, minLimit, maxLimit));
          return false;
        }
      }

      // Every configured limit passed; keys without a limit were not checked.
      return true;
    }

    /// <summary>
    /// Validates the instrument configuration.
    /// </summary>
    /// <param name="errorDescription">The error description.</param>
    /// <param name="timeProgramError">The time program error.</param>
    /// <returns><c>True</c> if the method settings are valid; otherwise, <c>False</c>.</returns>
    private bool ValidateInstrumentConfiguration(out List<string> errorDescription, out bool timeProgramError)
    {
      // Collects messages for active sensors and active MSB devices that the configuration does
      // not provide. It returns false only when such an item is part of the time program; other
      // mismatches come back as warnings in the list while the result stays true.
      bool valid = true;
      timeProgramError = false;
      errorDescription = new List<string>();

      for (int count = 0; count < this.methodDataObject.Sensors.Count; count++)
      {
        SensorDataObject dataObject = this.methodDataObject.Sensors[count];
        if (dataObject.Active && !this.ModuleExists("Sensor", count, dataObject.ModeType))
        {
          string moduleName = "Dosino configured with Sensor";
          // This marker is appended to the message when the sensor is used by the time program.
          string extraInfo = dataObject.PartOfTimeProgram ? " [part of Time program]" : string.Empty;

          string result = string.Empty;
          // Monitoring modes report a missing module. Production modes report a mode mismatch and
          // include the extra information.
          switch ((BaseDataObject.Mode)dataObject.ModeType)
          {
            case BaseDataObject.Mode.MonitoringFull:
              moduleName = "Dosino configured with Sensor";
              result = GetModuleMissingError(moduleName, count);
              break;
            case BaseDataObject.Mode.MonitoringEmpty:
              moduleName = "Dosino configured with Sensor";
              result = GetModuleMissingError(moduleName, count);
              break;
            case BaseDataObject.Mode.ProductionFull:
              result = GetModuleDoesNotMatchError(moduleName, count, extraInfo);
              break;
            case BaseDataObject.Mode.ProductionEmpty:
              result = GetModuleDoesNotMatchError(moduleName, count, extraInfo);
              break;
            case BaseDataObject.Mode.None:
              break;
          }

          // The message is added even for mode None, where it stays empty text.
          errorDescription.Add(result);
          // Only use in the time program turns a sensor mismatch into an error; otherwise it stays
          // a warning.
          if (dataObject.PartOfTimeProgram)
          {
            timeProgramError = true;
            valid = false;
          }
        }
      }

      foreach (MSBDataObject msbDataObject in this.methodDataObject.MSBDevices)
      {
        // A device counts as present only when type, index and volume all match a configured
        // device.
        if (msbDataObject.Active && !this.MsbDeviceExistsInConfiguration(msbDataObject.MsbDevice))
        {
          string moduleName = string.Empty;
          // Types other than "770" and "800" leave the module name empty in the message.
          switch (msbDataObject.MsbDevice.Type)
          {
            case "770":
              moduleName = "RemoteBox";
              break;
            case "800":
              moduleName = "Dosino";
              break;
          }

          string extraInfo = msbDataObject.PartOfTimeProgram ? " [part of Time program]" : string.Empty;

          // The device index appears 1-based, and the device name goes in the second-to-last slot
          // of the A list.
          IList<IList<string>> paramListA = LogHelper.Instance.GetParamList(null, moduleName, (msbDataObject.MsbDevice.Index + 1).ToString(), extraInfo, string.Empty, string.Empty, string.Empty, string.Empty, this.configDataObject.DeviceName, string.Empty);

          IList<IList<string>> paramListE = LogHelper.Instance.GetParamList(null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);

          string result = LogHelper.Instance.GetErrorMessage(LogExecutionType.Method, LogActionType.ResolveMethodMsbDevicesDoesNotMatch, ExecutionState.failed, paramListA, paramListE);

          errorDescription.Add(result);

          if (msbDataObject.PartOfTimeProgram)
          {
            // The time-program error is true only when no configured device shares the device's
            // type at all. A device of the same type with another index or volume leaves it false.
            timeProgramError = !this.MsbDeviceTypeExistsInConfiguration(msbDataObject.MsbDevice);
            valid = false;
          }
        }
      }

      return valid;
    }

    /// <summary>
    /// Determines whether the method settings are valid.
    /// </summary>
    /// <returns><c>true</c> if the method settings are valid; otherwise, <c>false</c>.</returns>
    private bool ValidateMethod()
    {
      #region compare device id from the method to the selected device in GUI
      // Three stages: device identity, hardware requirements, then module coverage. The first two
      // can reject the method; the last one only warns.
      if (Guid.TryParse(this.methodDataObject.DeviceID, out _))
      {
        // A method that carries a GUID device ID has to match the configured ID exactly. Any
        // difference is rejected with an error box.
        if (this.methodDataObject.DeviceID != this.configDataObject.DeviceID)
        {
          IList<IList<string>> paramListA = LogHelper.Instance.GetParamList(null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);

          IList<IList<string>> paramListE = LogHelper.Instance.GetParamList(null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);

          MessageBox.Show(LogHelper.Instance.GetErrorMessage(LogExecutionType.Method, LogActionType.ResolveMethodConfigurationDoesNotMatch, ExecutionState.failed, paramListA, paramListE), @"Method resolve", MessageBoxButtons.OK, MessageBoxIcon.Error);
          // The error box is modal, so this path runs on the UI thread and waits for the user
          // before returning false.
          return false;
        }
      }
      else
      {
        // A method without a GUID, for example with an empty DeviceID, is accepted when its
        // firmware type matches. It is given the instrument's auto-config ID and marked dirty, so
        // the new ID is saved.
        if (this.methodDataObject.FirmwareReplyType == this.configDataObject.Instrument.FirmwareReplyType)
        {
          this.methodDataObject.DeviceID = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(this.methodDataObject.FirmwareReplyType).AutoConfigId;
          this.SetDirty(true);
        }
        else
        {
          IList<IList<string>> paramListA = LogHelper.Instance.GetParamList(null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);

          IList<IList<string>> paramListE = LogHelper.Instance.GetParamList(null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);

          // A method from a different firmware type is rejected with the same
          // configuration-mismatch message.
          MessageBox.Show(LogHelper.Instance.GetErrorMessage(LogExecutionType.Method, LogActionType.ResolveMethodConfigurationDoesNotMatch, ExecutionState.failed, paramListA, paramListE), @"Method resolve", MessageBoxButtons.OK, MessageBoxIcon.Error);

          return false;
        }
      }
      #endregion

      #region validation rules
      // Checks if the hardware meets the specifications of the method.
      bool returnResult = this.ValidateInstrumentConfiguration(out List<string> result, out bool timeProgramError);
      // Errors stop the resolution with an error box. Messages returned together with a true
      // result are shown as warnings and accepted.
      if (!returnResult)
      {
        ShowMessage(result, MessageBoxIcon.Error);
        return false;
      }

      if (result.Count > 0)
      {
        ShowMessage(result, MessageBoxIcon.Warning);
      }

      // Problems with module coverage only warn; the method is still accepted.
      if (!this.ValidateModulesInMethod(out result))
      {
        ShowMessage(result, MessageBoxIcon.Warning);
      }
      #endregion

      // The result is also true when warnings were shown.
      return true;
    }

    /// <summary>
    /// Validates the modules in method.
    /// </summary>
    /// <param name="errorDescription">The error description.</param>
    /// <returns><c>True</c> if the modules in method are valid; otherwise, <c>False</c>.</returns>
    private bool ValidateModulesInMethod(out List<string> errorDescription)
    {
      // Warns when the configuration offers a sensor that the method does not use, and when an
      // active MSB device in the method differs from the configured device at the same position.
      // For example, if GetModuleCount returns 2 and Sensors[1] is inactive, one missing-module
      // message for Sensor 2 is produced.
      errorDescription = new List<string>();
      bool valid = true;

      int moduleCount = this.GetModuleCount("Sensor");
      for (int count = 0; count < moduleCount; count++)
      {
        // Stops at the shorter of the configured count and the method's sensor list.
        if (this.methodDataObject.Sensors.Count <= count)
        {
          break;
        }

        if (!this.methodDataObject.Sensors[count].Active)
        {
          string result = GetModuleMissingError("Sensor", count);
          errorDescription.Add(result);
          valid = false;
        }
      }

      // Devices are paired by list position, and the loop stops at the shorter list.
      for (int index = 0; index < this.configDataObject.Instrument.MsbDevices.Count; index++)
      {
        if (this.methodDataObject.MSBDevices.Count <= index)
        {
          break;
        }

        InstrumentMsbDevice instrumentMsbDevice = this.configDataObject.Instrument.MsbDevices[index];

        MSBDataObject msbDataObject = this.methodDataObject.MSBDevices[index];

        if (msbDataObject.Active)
        {
          // A device with the same type and index but a different volume still counts as a
          // mismatch and produces a message numbered from 1.
          if (!(msbDataObject.MsbDevice.Type == instrumentMsbDevice.Type && msbDataObject.MsbDevice.Index == instrumentMsbDevice.Index && msbDataObject.MsbDevice.Volume == instrumentMsbDevice.Volume))
          {
            IList<IList<string>> paramListA = LogHelper.Instance.GetParamList(null, "MSB Device", (instrumentMsbDevice.Index + 1).ToString(), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);

            IList<IList<string>> paramListE = LogHelper.Instance.GetParamList(null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);

            string result = LogHelper.Instance.GetErrorMessage(LogExecutionType.Method, LogActionType.ResolveMethodMsbDevicesMissing, ExecutionState.failed, paramListA, paramListE);
            errorDescription.Add(result);
            valid = false;
          }
        }
      }

      return valid;
    }

    /// <summary>
    /// Validates the value.
    /// </summary>
    /// <param name="control">The control.</param>
    /// <param name="text">The text.</param>
    /// <returns><c>True</c> if the value is valid; otherwise, <c>False</c>.</returns>
    private bool ValidateValue(System.Windows.Forms.Control control, string text)
    {
      // Picks the validator for the field from the control's name. The name boxes always pass, and
      // names not listed here return false. A failed check that comes back with an error provider
      // is recorded, so that ClearProviders can remove its mark later.
      bool returnResult = false;
      ErrorProvider errorProvider = null;
      switch (control.Name)
      {
        case "textBoxSensor1Name":
        case "textBoxSensor2Name":
        case "textBoxSensor3Name":
        case "textBoxSensor4Name":
        {
          returnResult = true;
          break;
        }

        case "textBoxRecordingTime":
          // Recording and post time are validated on the method object itself; the sensor fields
          // below are validated on the BaseDataObjectList entry for that sensor.
          returnResult = this.methodDataObject.ValidateValue(control, "RecordingTime", text, BaseDataObject.TypeValue.Float, out errorProvider);
          break;

        case "textBoxPostTime":
          returnResult = this.methodDataObject.ValidateValue(control, "PostTime", text, BaseDataObject.TypeValue.Float, out errorProvider);
          break;

        case "textBoxSensor1DilutionFactor":
          // The sensor number selects the list entry: sensor 1 uses entry 0 and sensor 4 uses
          // entry 3. The dilution factor is checked as a Float.
          returnResult = this.methodDataObject.BaseDataObjectList[0].ValidateValueFromGUI(control, "DilutionFactor", text, BaseDataObject.TypeValue.Float, out errorProvider);
          break;

        case "textBoxSensor2DilutionFactor":
          returnResult = this.methodDataObject.BaseDataObjectList[1].ValidateValueFromGUI(control, "DilutionFactor", text, BaseDataObject.TypeValue.Float, out errorProvider);
          break;

        case "textBoxSensor3DilutionFactor":
          returnResult = this.methodDataObject.BaseDataObjectList[2].ValidateValueFromGUI(control, "DilutionFactor", text, BaseDataObject.TypeValue.Float, out errorProvider);
          break;

        case "textBoxSensor4DilutionFactor":
          returnResult = this.methodDataObject.BaseDataObjectList[3].ValidateValueFromGUI(control, "DilutionFactor", text, BaseDataObject.TypeValue.Float, out errorProvider);
          break;

        case "textBoxSensor1EluentVolume":
          // The eluent volume is checked as an Integer, matching the Int32.Parse used elsewhere.
          returnResult = this.methodDataObject.BaseDataObjectList[0].ValidateValueFromGUI(control, "EluentVolume", text, BaseDataObject.TypeValue.Integer, out errorProvider);
          break;

        case "textBoxSensor2EluentVolume":
          returnResult = this.methodDataObject.BaseDataObjectList[1].ValidateValueFromGUI(control, "EluentVolume", text, BaseDataObject.TypeValue.Integer, out errorProvider);
          break;

        case "textBoxSensor3EluentVolume":
          returnResult = this.methodDataObject.BaseDataObjectList[2].ValidateValueFromGUI(control, "EluentVolume", text, BaseDataObject.TypeValue.Integer, out errorProvider);
          break;

        case "textBoxSensor4EluentVolume":
          returnResult = this.methodDataObject.BaseDataObjectList[3].ValidateValueFromGUI(control, "EluentVolume", text, BaseDataObject.TypeValue.Integer, out errorProvider);
          break;

        case "textBoxSensor1WaitingTime":
          // The waiting time is checked as a Float, like the dilution factor.
          returnResult = this.methodDataObject.BaseDataObjectList[0].ValidateValueFromGUI(control, "WaitingTime", text, BaseDataObject.TypeValue.Float, out errorProvider);
          break;

        case "textBoxSensor2WaitingTime":
          returnResult = this.methodDataObject.BaseDataObjectList[1].ValidateValueFromGUI(control, "WaitingTime", text, BaseDataObject.TypeValue.Float, out errorProvider);
          break;

        case "textBoxSensor3WaitingTime":
          returnResult = this.methodDataObject.BaseDataObjectList[2].ValidateValueFromGUI(control, "WaitingTime", text, BaseDataObject.TypeValue.Float, out errorProvider);
          break;

        case "textBoxSensor4WaitingTime":
          returnResult = this.methodDataObject.BaseDataObjectList[3].ValidateValueFromGUI(control, "WaitingTime", text, BaseDataObject.TypeValue.Float, out errorProvider);
          break;
      }

      // Only a failure that comes with a provider is tracked; a failure without one leaves no
      // entry to clear later.
      if (!returnResult && errorProvider != null)
      {
        this.AddCustomControl(control, errorProvider);
      }

      return returnResult;
    }
  }
}
