/*
 * Method editor control for a Lumen detector driver that turns a serialized MethodDataObject into
 * editable controls and writes the edits back. The host first passes configuration XML to
 * SetConfigSettings, which sets the channel row limit and the instrument description. It then
 * passes method XML to SetMethodSettings, which deserializes it, checks the device identity and
 * lamps against the configuration, and fills the controls with change events suppressed. User
 * edits go through MethodChanged, which validates the time fields, recomputes the dirty flag by
 * comparing the controls with the loaded object and raises DirtyEvent; channel grid edits reach
 * the same path through DataGridViewChannels_DataBindingComplete. GetMethodSettings copies the
 * controls back into the object, serializes it and keeps the result as the last valid method.
 * Entry points that touch controls move themselves onto the UI thread with Invoke.
 */
namespace Velvivel.IC.RCNet.Lumen
{
    using Agilent.RapidControl;
    using Agilent.RapidControl.DataInterfaces;
    using Agilent.RapidControl.Types;
    using Agilent.RapidControl.UI.MethodInterfaces;
    using Infragistics.Win;
    using Infragistics.Win.Misc;
    using Infragistics.Win.UltraWinEditors;
    using Infragistics.Win.UltraWinExplorerBar;
    using Velvivel.IC.Control;
    using Velvivel.IC.RCNet.Generic;
    using Velvivel.IC.RCNet.Helper;
    using Velvivel.IC.RCNet.Properties;
    using Velvivel.IC.RCNet.LogHelpers;
    using Velvivel.IC.RCNet.Lumen.Method;
    using Velvivel.IC.RCNet.TTEditor;
    using Velvivel.IC.RCNet.TTEditor.UserControls;
    using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
    using Velvivel.IC.RCNet.UserControls;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Forms;
    using ConfigurationObject = Velvivel.IC.RCNet.ConfigurationObject;
    using HelpProvider = Velvivel.IC.RCNet.HelpProvider;

    /// <summary>
    /// State lives in methodDataObject, which the controls are filled from and copied back into,
    /// and in lastValidMethod, the XML snapshot used to roll back an invalid edit and to detect
    /// whether a save changed anything.
    /// </summary>
    public class MethodUI : WinFormsControlBase, IRCUIMethodModifyState, IRCUIMethodBase, IRCUIMethodBaseEvents, IRCIFBase, IRCUIMethodModifyStateEvents, IRCUIMethodResolution, IRCUIMethodControl, IRCUIMethodControlEvents
    {
        /// <summary>
        /// Upper bound on channel rows in the grid. SetConfigSettings sets it to 1 for one firmware
        /// reply type and to 8 for every other; it stays 0 until a configuration arrives.
        /// </summary>
        private int maxRows;
        /// <summary>
        /// Version written into methods; CheckMethodVersion rewrites any other VersionNumber to
        /// this value and marks the method dirty.
        /// </summary>
        private const int CurrentVersion = 1;
        /// <summary>
        /// Controls that currently show a validation error, keyed by control name and stored with
        /// their ErrorProvider. It is null until the first failed ValidateValue and is set back to
        /// null by ClearProviders.
        /// </summary>
        private Dictionary<string, CustomControl> customControlsDictionary;
        /// <summary>
        /// Reported to the host by IsDirty and changed only through SetDirty.
        /// </summary>
        private bool isDirty;
        /// <summary>
        /// Changed only through SetMethodValid; while false, GetMethodSettings reloads
        /// lastValidMethod before reading the controls.
        /// </summary>
        private bool isMethodValid;
        /// <summary>
        /// Makes SetMethodSettings run InitializeGUI only on its first call.
        /// </summary>
        private bool initialized;
        /// <summary>
        /// Serialized XML of the last method that was accepted or saved. GetMethodSettings reloads
        /// it when the current edit is invalid, and compares new output against it to decide
        /// whether to log a save.
        /// </summary>
        private string lastValidMethod;
        /// <summary>
        /// Replaced on each SetMethodSettings, after which the controls and the grid are bound to
        /// the new object.
        /// </summary>
        private MethodDataObject methodDataObject;
        /// <summary>
        /// Static instrument description for the configured firmware type; ModuleExists and
        /// InitializeGUI read its module list.
        /// </summary>
        private InstrumentsInstrument staticInstrumentConfiguration;
        /// <summary>
        /// Set while SetMethodSettings fills the controls, so that the change events this raises
        /// are not treated as user edits in MethodChanged.
        /// </summary>
        private volatile bool suppressChangeEvent;
        /// <summary>
        /// Separate flag for grid edits, because the control comparison in MethodChanged cannot see
        /// changes to the channel list; SetDirty(false) clears it.
        /// </summary>
        private bool channelsIsDirty;
        private IContainer components;
        private DeviceNamePanel deviceNamePanel;
        private Label labelRecordingTimeUnits;
        private NumericWindowsTextBox textBoxRecordingTime;
        private Label labelRecordingTime;
        private UltraGroupBox ultraGroupBoxBasicSettings;
        private UltraExplorerBarContainerControl ultraExplorerBarContainerControl10;
        private UltraExplorerBarContainerControl ultraExplorerBarContainerControlAbsorbanceDetector;
        private UltraExplorerBarContainerControl ultraExplorerBarContainerControlVISLamp;
        private UltraExplorerBarContainerControl ultraExplorerBarContainerControlUVLamp;
        private UltraExplorerBar ultraExplorerBarContainerControlTT;
        private Label labelPostTime;
        private Label labelPostTimeUnits;
        private TimeTableUI timeTableUI1;
        private NumericWindowsTextBox textBoxPostTime;
        private DataGridView dataGridViewChannels;
        private CheckBox chkUseReferenceChannel;
        private TextBox txtWavelength;
        private TextBox txtBandwidth;
        private Label lblBandwidth;
        private Label lblBandwidthUnit;
        private Label lblWavelength;
        private Label lblWavelengthUnit;
        private Label lblMeasuringDuration;
        private TextBox txtMeasuringDuration;
        private Label labelChannels;
        private UltraGroupBox ultraGroupBoxReferenceChannel;
        private UltraCheckEditor ultraCheckEditorUVLamp;
        private UltraCheckEditor ultraCheckEditorVISLamp;
        private Label labelMeasuringDurationUnit;

        /// <summary>
        /// Logs only real transitions; assigning the current value does nothing.
        /// </summary>
        private bool ChannelsIsDirty
        {
            get
            {
                return this.channelsIsDirty;
            }
            set
            {
                if (this.channelsIsDirty == value)
                    return;
                Debug.Log(1, string.Format("ChannelsIsDirty changing from {0} to {1}", this.channelsIsDirty, value));
                this.channelsIsDirty = value;
            }
        }

        private readonly DataGridViewComboBoxColumn comboBoxTimeProgramFunction = new DataGridViewComboBoxColumn();
        private BindingSource bindingSourceTimeProgram = new BindingSource();
        /// <summary>
        /// Replaced by SetConfigSettings; until then it is the object built here.
        /// </summary>
        private ConfigurationObject configDataObject = new ConfigurationObject("config", DeviceControl.DeviceTypeEnum.Lumen);

        /// <summary>
        /// Each event starts with an empty delegate, so raising it with no subscriber, as
        /// GetMethodSettings and SetDirty do, needs no null check.
        /// </summary>
        public event DirectControlEventHandler DirectControl = new DirectControlEventHandler(c => { });

        public event DirtyEventHandler DirtyEvent = new DirtyEventHandler(() => { });

        public event DriverRequestEventHandler DriverRequest = new DriverRequestEventHandler((string[] c, ref IRCDriverRequest[] d) => { });

        public event LogEntryEventHandler LogEntry = new LogEntryEventHandler((c, d) => { });

        public event RequestResponseEventHandler RequestResponse = new RequestResponseEventHandler(c => { });

        public event UpdateExpectedTraceEventHandler UpdateExpectedTrace = new UpdateExpectedTraceEventHandler((c, d, e) => { });

        /// <summary>
        /// Starts with the default method, so methodDataObject can be used before the host sends
        /// any XML. initialized stays false so that the first SetMethodSettings sets up the
        /// explorer-bar groups.
        /// </summary>
        public MethodUI()
        {
            Debug.Log(1, string.Empty);
            try
            {
                Application.EnableVisualStyles();
                this.InitializeComponent();
                this.initialized = false;
                this.methodDataObject = MethodDataObject.GetDefaultMethod();
                // Time table edits go through the same validity and dirty logic as the other
                // controls.
                this.timeTableUI1.MethodChanged += new EventHandler(this.MethodChanged);
            }
            catch (Exception ex)
            {
                // In the designer a failed construction is ignored; at run time it is only logged
                // and not rethrown.
                if (this.DesignMode)
                    return;
                Debug.LogError(1, ex.Message);
            }
        }

        public void ActivateTab(int deviceType, int data)
        {
            if (!this.InvokeRequired)
                return;
            this.Invoke(new System.Action(() => this.ActivateTab(deviceType, data)));
        }

        /// <summary>
        /// Produces the XML the host stores. When called off the UI thread, the inner call on the
        /// UI thread does all the work, including clearing the valid and dirty state, and the outer
        /// call only returns its output.
        /// </summary>
        public void GetMethodSettings(out string xmlMethodSettings)
        {
            Debug.Log(1, string.Empty);
            try
            {
                if (this.InvokeRequired)
                {
                    string methodSettings = string.Empty;
                    this.Invoke(new System.Action(() => this.GetMethodSettings(out methodSettings)));
                    xmlMethodSettings = methodSettings;
                    return;
                }
                else
                {
                    // An invalid edit is discarded: the last valid XML is loaded back into the
                    // object and the controls before anything is read.
                    if (!this.IsMethodValid())
                        this.SetMethodSettings(this.lastValidMethod);
                    // The text boxes and the time table are copied into methodDataObject first,
                    // because serialization reads only the object.
                    this.GetBasicMethodSettings();
                    this.GetTimeTableSettings();
                    SerializableHelper.GetXml<MethodDataObject>(this.methodDataObject, out xmlMethodSettings);
                    // A save message is logged only when the output differs from the stored
                    // snapshot, so saving an unchanged method logs nothing.
                    if (this.lastValidMethod != xmlMethodSettings)
                    {
                        IList<IList<string>> paramList1 = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                        IList<IList<string>> paramList2 = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                        string errorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.Method, LogActionType.SaveMethod, ExecutionState.succeeded, paramList1, paramList2);
                        if (!string.IsNullOrEmpty(errorMessage))
                        {
                            string msgOneLine = errorMessage + this.configDataObject.DeviceName;
                            this.LogEntry(msgOneLine, msgOneLine);
                        }
                    }
                    this.lastValidMethod = xmlMethodSettings;
                }
            }
            catch (Exception ex)
            {
                Debug.Log(1, ex.Message);
                throw;
            }
            // Reached only on the UI-thread path. After a save the method counts as valid and
            // clean, which raises DirtyEvent if it was dirty.
            this.SetMethodValid(true);
            this.SetDirty(false);
        }

        /// <summary>
        /// Reads isDirty on the UI thread, marshalling the call there first if needed.
        /// </summary>
        public bool IsDirty()
        {
            if (this.InvokeRequired)
                return this.Invoke<bool>(new Func<bool>(this.IsDirty));
            return this.isDirty;
        }

        /// <summary>
        /// Resolving a method is the same as loading it, so the device and lamp checks in
        /// ValidateMethod run here too.
        /// </summary>
        public void ResolveMethod(string xmlMethodSettings)
        {
            Debug.Log(1, string.Empty);
            this.SetMethodSettings(xmlMethodSettings);
        }

        public void ReturnedRequestResponse(string xmlResponse)
        {
            Debug.Log(1, string.Empty);
        }

        /// <summary>
        /// Must run before SetMethodSettings, because InitializeGUI, ValidateMethod,
        /// SetBasicMethodSettings and SetTimeTableSettings all read configDataObject or
        /// staticInstrumentConfiguration.
        /// </summary>
        public void SetConfigSettings(string xmlConfigSettings)
        {
            Debug.Log(1, xmlConfigSettings);
            if (this.InvokeRequired)
            {
                this.Invoke(new System.Action(() => this.SetConfigSettings(xmlConfigSettings)));
            }
            else
            {
                // A configuration that does not deserialize is fatal, and the host gets
                // RCFatalException.
                if (!SerializableHelper.SetXml<ConfigurationObject>(out this.configDataObject, xmlConfigSettings))
                    throw new RCFatalException("Configuration settings are invalid. could not set the configuration settings");
                this.deviceNamePanel.DeviceName = this.configDataObject.DeviceName ?? "";
                // One firmware reply type limits the grid to a single channel row and all others
                // allow eight; CheckRowCount then applies the new limit to the rows already
                // present.
                this.maxRows = !(this.configDataObject.Instrument.FirmwareReplyType == "19470010") ? 8 : 1;
                this.CheckRowCount(false);
                // Looked up from the configured firmware type. InitializeGUI returns early when
                // this is null, and ModuleExists reads its module list.
                this.staticInstrumentConfiguration = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(this.configDataObject.Instrument.FirmwareReplyType);
            }
        }

        public void SetDeviceStatus(string xmlStatus)
        {
            Debug.Log(1, string.Empty);
        }

        /// <summary>
        /// Loads method XML into the object and the controls in a fixed order: deserialize, set up
        /// the groups once, validate or replace, set the active flags, then fill the controls.
        /// </summary>
        public void SetMethodSettings(string xmlMethodSettings)
        {
            Debug.Log(1, string.Empty);
            if (this.InvokeRequired)
            {
                this.Invoke(new System.Action(() => this.SetMethodSettings(xmlMethodSettings)));
            }
            else
            {
                // XML that cannot be parsed marks the editor invalid and dirty before throwing, so
                // a later GetMethodSettings rolls back to lastValidMethod.
                if (!SerializableHelper.SetXml<MethodDataObject>(out this.methodDataObject, xmlMethodSettings))
                {
                    this.SetMethodValid(false);
                    this.SetDirty(true);
                    throw new RCFatalException("Method settings are not valid, could not create the method.");
                }
                // If no configuration was present on the first call, InitializeGUI returns early
                // but initialized is still set, so group visibility is not set up later.
                if (!this.initialized)
                {
                    this.InitializeGUI();
                    this.initialized = true;
                }
                // A default method skips ValidateMethod: its flag is cleared and that cleared form
                // becomes the rollback snapshot.
                if (this.methodDataObject.DefaultMethod)
                {
                    this.methodDataObject.DefaultMethod = false;
                    SerializableHelper.GetXml<MethodDataObject>(this.methodDataObject, out this.lastValidMethod);
                }
                else if (!this.ValidateMethod())
                {
                    Debug.Log(1, "ValidateMethod == false");
                    // A method rejected by ValidateMethod is replaced by the default. It is marked
                    // dirty so the host knows that what is shown differs from what it sent.
                    this.methodDataObject = MethodDataObject.GetDefaultMethod();
                    SerializableHelper.GetXml<MethodDataObject>(this.methodDataObject, out xmlMethodSettings);
                    this.lastValidMethod = xmlMethodSettings;
                    this.SetDirty(true);
                }
                else
                    this.lastValidMethod = xmlMethodSettings;
                // The active flags are overwritten from the configuration only after
                // ValidateMethod, which compares the flags as loaded against the configured lamps.
                this.InitializeActiveStatus();
                // Error markers left from the previous method are removed before the new values
                // are shown.
                this.ClearProviders();
                // Filling the text boxes and bindings raises TextChanged and CheckedChanged; with
                // this flag set, MethodChanged skips validation and dirty checking. The finally
                // block resets it even if filling throws.
                this.suppressChangeEvent = true;
                try
                {
                    this.comboBoxTimeProgramFunction.DataSource = Enum.GetValues(typeof (TimeProgramEntry.TimeProgramFunction));
                    this.comboBoxTimeProgramFunction.Name = Resource.MethodUI_SetMethodSettings_TimeProgramFunction;
                    this.comboBoxTimeProgramFunction.ValueType = typeof (TimeProgramEntry.TimeProgramFunction);
                    this.comboBoxTimeProgramFunction.DataPropertyName = "Function";
                    this.SetBasicMethodSettings(this.methodDataObject);
                    this.SetTimeTableSettings(this.methodDataObject);
                    this.SetMethodValid(true);
                    // Runs after the controls are filled, so a version upgrade leaves the method
                    // marked dirty.
                    this.CheckMethodVersion();
                }
                finally
                {
                    this.suppressChangeEvent = false;
                }
            }
        }

        public void SetReadOnlyMode(bool readOnly)
        {
            Debug.Log(1, string.Empty);
            if (!this.InvokeRequired)
                return;
            this.Invoke(new System.Action(() => this.SetReadOnlyMode(readOnly)));
        }

        public void ShowHelp()
        {
            Debug.Log(1, string.Empty);
            if (this.InvokeRequired)
                this.Invoke(new System.Action(this.ShowHelp));
            else
                HelpProvider.ShowHelp(this);
        }

        /// <summary>
        /// Checks channels, HasError, recording time and post time in that order and stops at the
        /// first failure, so at most one range message box appears per call.
        /// </summary>
        public bool ValidateMethodSettings()
        {
            Debug.Log(1, string.Empty);
            if (this.InvokeRequired)
                return this.Invoke<bool>(new Func<bool>(this.ValidateMethodSettings));
            if (!this.IsChannelsValid() || this.HasError || !this.ValidateRecordingTime())
                return false;
            return this.ValidatePostTime();
        }

        /// <summary>
        /// A control is registered only the first time its name is seen; a later error provider for
        /// the same name is not stored.
        /// </summary>
        private void AddCustomControl(Control control, ErrorProvider errorProvider)
        {
            Debug.Log(1, "control.Name=" + control.Name);
            if (this.customControlsDictionary == null)
                this.customControlsDictionary = new Dictionary<string, CustomControl>();
            if (this.customControlsDictionary.ContainsKey(control.Name))
                return;
            this.customControlsDictionary.Add(control.Name, new CustomControl(control, errorProvider));
        }

        /// <summary>
        /// Removes the error text from each registered control, then drops the dictionary so the
        /// next failure starts a new one.
        /// </summary>
        private void ClearProviders()
        {
            if (this.customControlsDictionary == null)
                return;
            foreach (CustomControl customControl in this.customControlsDictionary.Values)
                customControl.ErrorProvider?.SetError(customControl.Control, "");
            this.customControlsDictionary.Clear();
            this.customControlsDictionary = null;
        }

        /// <summary>
        /// A method with another version number is upgraded in place, logged, and marked dirty so
        /// that the next save writes the current version.
        /// </summary>
        private void CheckMethodVersion()
        {
            Debug.Log(1, string.Empty);
            if (this.methodDataObject.VersionNumber != CurrentVersion)
            {
                Debug.Log(1, string.Format("Method Version = {0}, Current Version = {1}", this.methodDataObject.VersionNumber, CurrentVersion));
                this.methodDataObject.VersionNumber = CurrentVersion;
                IList<IList<string>> paramList1 = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                IList<IList<string>> paramList2 = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", this.configDataObject.DeviceName, "");
                string errorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.Method, LogActionType.MethodIsCreatedInOlderDriverVersion, ExecutionState.succeeded, paramList1, paramList2);
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    string msgOneLine = errorMessage + this.configDataObject.DeviceName;
                    this.LogEntry(msgOneLine, msgOneLine);
                }
                this.SetDirty(true);
            }
            else
            {
                // With a current version, any device image on the name panel is removed.
                if (this.deviceNamePanel.DeviceImage == null)
                    return;
                this.deviceNamePanel.DeviceImage = null;
            }
        }

        /// <summary>
        /// The reference wavelength and bandwidth fields are usable only while the reference
        /// channel is checked.
        /// </summary>
        private void EnableDisableControls()
        {
            this.ultraGroupBoxReferenceChannel.Enabled = this.chkUseReferenceChannel.Checked;
        }

        /// <summary>
        /// virtualRow subtracts one from Rows.Count for the call made right after the user adds a
        /// row. With maxRows 8, 9 rows and virtualRow true give 8, so adding stops; 7 rows and
        /// virtualRow false give 7, so adding is turned on again. With maxRows 1, adding stays off
        /// whatever the count.
        /// </summary>
        private void CheckRowCount(bool virtualRow)
        {
            if (this.dataGridViewChannels.Rows.Count - (virtualRow ? 1 : 0) >= this.maxRows || this.maxRows == 1)
                this.dataGridViewChannels.AllowUserToAddRows = false;
            else if (!this.dataGridViewChannels.AllowUserToAddRows)
                this.dataGridViewChannels.AllowUserToAddRows = true;
            // Deleting is allowed only when the grid holds more than two rows; Rows.Count includes
            // the grid's new-row placeholder while adding is enabled.
            this.dataGridViewChannels.AllowUserToDeleteRows = this.dataGridViewChannels.Rows.Count > 2;
        }

        /// <summary>
        /// After a delete, the row limit is rechecked and the headers are renumbered 1 to n by
        /// position.
        /// </summary>
        private void dataGridViewChannels_UserDeletedRow(object sender, DataGridViewRowEventArgs e)
        {
            this.CheckRowCount(false);
            foreach (DataGridViewRow row in this.dataGridViewChannels.Rows)
                row.HeaderCell.Value = string.Format("{0}", row.Index + 1);
        }

        /// <summary>
        /// After an add, the count is checked with one row discounted, then the headers are
        /// renumbered.
        /// </summary>
        private void dataGridViewChannels_UserAddedRow(object sender, DataGridViewRowEventArgs e)
        {
            this.CheckRowCount(true);
            foreach (DataGridViewRow row in this.dataGridViewChannels.Rows)
                row.HeaderCell.Value = string.Format("{0}", row.Index + 1);
        }

        /// <summary>
        /// Rebuilds the channel grid for the current method. The binding handler is detached while
        /// the columns are rebuilt and the source replaced, so that these changes are not counted
        /// as user edits; removing it first also keeps it from being attached twice when a method
        /// is loaded again.
        /// </summary>
        private void InitializeDataGridViewChannels()
        {
            this.dataGridViewChannels.DataBindingComplete -= new DataGridViewBindingCompleteEventHandler(this.DataGridViewChannels_DataBindingComplete);
            this.dataGridViewChannels.Columns.Clear();
            // Columns are defined by hand and bound by property name, so only the three channel
            // fields appear.
            this.dataGridViewChannels.AutoGenerateColumns = false;
            this.dataGridViewChannels.Columns.Add(new DataGridViewTextBoxColumn()
            {
                DataPropertyName = "ChannelNumber",
                HeaderText = "Channel",
                DefaultCellStyle = {
                    Alignment = DataGridViewContentAlignment.MiddleRight
                },
                Visible = false
            });
            this.dataGridViewChannels.Columns[0].Visible = false;
            this.dataGridViewChannels.Columns.Add(new DataGridViewTextBoxColumn()
            {
                DataPropertyName = "Wavelength",
                HeaderText = "Wavelength [nm]",
                DefaultCellStyle = {
                    Alignment = DataGridViewContentAlignment.MiddleRight
                },
                Width = 120
            });
            this.dataGridViewChannels.Columns.Add(new DataGridViewTextBoxColumn()
            {
                DataPropertyName = "Bandwidth",
                HeaderText = "Bandwidth [nm]",
                DefaultCellStyle = {
                    Alignment = DataGridViewContentAlignment.MiddleRight
                },
                Width = 110
            });
            // GetMethodSettings never reads the grid; channel values reach the method only through
            // this binding.
            this.dataGridViewChannels.DataSource = this.methodDataObject.AbsorbanceDetector.Channels;
            this.dataGridViewChannels.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(this.DataGridViewChannels_DataBindingComplete);
            // Channel numbers are renumbered from row order and the row limit is applied. The flag
            // is then cleared so that loading does not count as an edit.
            this.OrderChannelList();
            this.CheckRowCount(false);
            this.ChannelsIsDirty = false;
        }

        /// <summary>
        /// Returns false if any bound channel has an error; a data source of any other type is not
        /// inspected and counts as valid.
        /// </summary>
        private bool IsChannelsValid()
        {
            bool channelsValid = true;
            // Commits any cell still being edited so that its value is checked too.
            this.dataGridViewChannels.EndEdit();
            if (this.dataGridViewChannels.DataSource is BindingList<ChannelDataObject> dataSource)
            {
                foreach (ChannelDataObject channel in dataSource)
                {
                    // Stops at the first channel with a row-level error or an error on one of its
                    // three bound properties.
                    if (channel.Error != string.Empty)
                    {
                        channelsValid = false;
                        break;
                    }
                    if (channel["ChannelNumber"] != string.Empty)
                    {
                        channelsValid = false;
                        break;
                    }
                    if (channel["Wavelength"] != string.Empty)
                    {
                        channelsValid = false;
                        break;
                    }
                    if (channel["Bandwidth"] != string.Empty)
                    {
                        channelsValid = false;
                        break;
                    }
                }
            }
            return channelsValid;
        }

        private void DataGridViewChannels_DataBindingComplete(
          object sender,
          DataGridViewBindingCompleteEventArgs e)
        {
            Debug.Log(1, string.Format("EventArgs.ListChangedType={0}", e.ListChangedType));
            // Number of channels after the change; adds and deletes report it as the property
            // value.
            int channelCount = 0;
            if (this.dataGridViewChannels.DataSource is BindingList<ChannelDataObject> dataSource)
                channelCount = dataSource.Count;
            switch (e.ListChangedType)
            {
                // Reset and the property-descriptor cases only renumber. Adds, deletes, moves and
                // item changes also mark the channels dirty and run MethodChanged.
                case ListChangedType.Reset:
                    this.OrderChannelList();
                    break;
                case ListChangedType.ItemAdded:
                    this.OrderChannelList();
                    this.RaisePropertyChanged(new WinFormsControlBase.CustomPropertyChangedEventArgs()
                    {
                        ControlName = sender.ToString(),
                        PropertyName = "Channels",
                        PropertyValue = channelCount.ToString(),
                        CheckState = CheckState.Unchecked
                    });
                    this.ChannelsIsDirty = true;
                    this.MethodChanged(this, e);
                    break;
                case ListChangedType.ItemDeleted:
                    this.OrderChannelList();
                    this.RaisePropertyChanged(new WinFormsControlBase.CustomPropertyChangedEventArgs()
                    {
                        ControlName = sender.ToString(),
                        PropertyName = "Channels",
                        PropertyValue = channelCount.ToString(),
                        CheckState = CheckState.Unchecked
                    });
                    this.ChannelsIsDirty = true;
                    this.MethodChanged(this, e);
                    break;
                case ListChangedType.ItemMoved:
                    this.OrderChannelList();
                    this.RaisePropertyChanged(new WinFormsControlBase.CustomPropertyChangedEventArgs()
                    {
                        ControlName = sender.ToString(),
                        PropertyName = "Channels",
                        PropertyValue = string.Empty,
                        CheckState = CheckState.Unchecked
                    });
                    this.ChannelsIsDirty = true;
                    this.MethodChanged(this, e);
                    break;
                case ListChangedType.ItemChanged:
                    this.OrderChannelList();
                    this.RaisePropertyChanged(new WinFormsControlBase.CustomPropertyChangedEventArgs()
                    {
                        ControlName = sender.ToString(),
                        PropertyName = "Channels",
                        PropertyValue = string.Empty,
                        CheckState = CheckState.Unchecked
                    });
                    this.ChannelsIsDirty = true;
                    this.MethodChanged(this, e);
                    break;
                case ListChangedType.PropertyDescriptorAdded:
                    this.OrderChannelList();
                    break;
                case ListChangedType.PropertyDescriptorDeleted:
                    this.OrderChannelList();
                    break;
                case ListChangedType.PropertyDescriptorChanged:
                    this.OrderChannelList();
                    break;
                default:
                    // Every defined ListChangedType has a case above, so only an undefined value
                    // reaches this.
                    throw new ArgumentOutOfRangeException("ListChangedType");
            }
        }

        /// <summary>
        /// Renumbers the bound channels from their row position. The handler is detached so that
        /// writing ChannelNumber does not re-enter it and count as a user edit, and the finally
        /// block reattaches it even if a row throws.
        /// </summary>
        private void OrderChannelList()
        {
            this.dataGridViewChannels.DataBindingComplete -= new DataGridViewBindingCompleteEventHandler(this.DataGridViewChannels_DataBindingComplete);
            try
            {
                foreach (DataGridViewRow row in this.dataGridViewChannels.Rows)
                {
                    // The new-row placeholder has no bound item and is skipped. For example, rows
                    // holding channels 3, 1 and 2 in that order become channels 1, 2 and 3, with
                    // headers to match.
                    if (row.DataBoundItem != null)
                    {
                        row.HeaderCell.Value = $"{row.Index + 1}";
                        ((ChannelDataObject) row.DataBoundItem).ChannelNumber = row.Index + 1;
                    }
                }
            }
            finally
            {
                this.dataGridViewChannels.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(this.DataGridViewChannels_DataBindingComplete);
            }
        }

        /// <summary>
        /// Each time is set to 0 first, so text that does not parse is stored as 0.0; an empty
        /// recording time box saves RecordingTime 0.
        /// </summary>
        private void GetBasicMethodSettings()
        {
            Debug.Log(1, string.Empty);
            try
            {
                this.methodDataObject.RecordingTime = 0.0;
                double recordingTime;
                if (double.TryParse(Misc.ReplaceDecimalPoint(this.textBoxRecordingTime.Text), out recordingTime))
                    this.methodDataObject.RecordingTime = recordingTime;
                this.methodDataObject.PostTime = 0.0;
                double postTime;
                // If the post time does not parse, the method returns with PostTime left at 0.0.
                if (!double.TryParse(Misc.ReplaceDecimalPoint(this.textBoxPostTime.Text), out postTime))
                    return;
                this.methodDataObject.PostTime = postTime;
            }
            catch (Exception ex)
            {
                Debug.Log(1, ex.Message);
                throw;
            }
        }

        private void GetTimeTableSettings()
        {
            Debug.Log(1, string.Empty);
            try
            {
                // The time table control's current entries become the method's TimeTableMethod
                // before UpdateActiveState passes them back to it.
                this.methodDataObject.TimeTableMethod = this.timeTableUI1.GetMethodSettings(true);
                this.UpdateActiveState();
            }
            catch (Exception ex)
            {
                Debug.Log(1, ex.Message);
                throw;
            }
        }

        private void InitializeGUI()
        {
            try
            {
                this.ultraExplorerBarContainerControlTT.AnimationSpeed = AnimationSpeed.Medium;
                if (this.staticInstrumentConfiguration == null)
                    return;
                // Lamp groups appear only when the configuration says the lamp is present, and a
                // missing value counts as absent. The detector group is shown unconditionally, and
                // the time program group is left as the designer set it.
                this.ultraExplorerBarContainerControlTT.Groups["UVLamp"].Visible = this.configDataObject.Instrument.UVLamp.GetValueOrDefault();
                this.ultraExplorerBarContainerControlTT.Groups["VISLamp"].Visible = this.configDataObject.Instrument.VISLamp.GetValueOrDefault();
                this.ultraExplorerBarContainerControlTT.Groups["AbsorbanceDetector"].Visible = true;
                // Selects the first visible group in collection order, which is UV lamp, VIS lamp,
                // detector, time program as added in InitializeComponent.
                foreach (UltraExplorerBarGroup current in this.ultraExplorerBarContainerControlTT.Groups)
                {
                    if (current.Visible)
                    {
                        this.ultraExplorerBarContainerControlTT.SelectedGroup = current;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.Log(1, ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Reads isMethodValid on the UI thread, marshalling the call there first if needed.
        /// </summary>
        private bool IsMethodValid()
        {
            Debug.Log(1, string.Empty);
            if (this.InvokeRequired)
                return this.Invoke<bool>(new Func<bool>(this.IsMethodValid));
            return this.isMethodValid;
        }

        private void MethodChanged(object sender, EventArgs e)
        {
            Debug.Log(1, "sender=" + ((Control) sender).Name);
            try
            {
                // While suppressChangeEvent is set, neither validation nor dirty tracking runs,
                // but the method is still marked valid.
                if (!this.suppressChangeEvent)
                {
                    // Only text controls are validated. A failed value marks the method invalid
                    // and returns before the dirty check, so the dirty state keeps its last value.
                    switch (((Control) sender))
                    {
                        case TextBox _:
                            if (!this.ValidateValue((TextBox) sender, ((TextBox) sender).Text))
                            {
                                this.SetMethodValid(false);
                                return;
                            }
                            break;
                        case UltraTextEditor _:
                            if (!this.ValidateValue((UltraTextEditor) sender, ((UltraTextEditor) sender).Text))
                            {
                                this.SetMethodValid(false);
                                return;
                            }
                            break;
                    }
                    // Dirty when any control differs from the loaded object: the lamp and
                    // reference checkboxes, the time table's own flag, times that differ by more
                    // than 0.01 (PostTime 5.0 against text "5.005" is no change, "5.02" is),
                    // integer fields whose box is not empty, or a grid edit. Parse errors here go
                    // to the catch, which only logs.
                    bool dirty = this.ultraCheckEditorUVLamp.Checked != this.methodDataObject.UVLamp.UVLampOn || this.ultraCheckEditorVISLamp.Checked != this.methodDataObject.VISLamp.VISLampOn || this.timeTableUI1.Dirty || Math.Abs(double.Parse(this.textBoxPostTime.Text) - this.methodDataObject.PostTime) > 0.01 || Math.Abs(double.Parse(this.textBoxRecordingTime.Text) - this.methodDataObject.RecordingTime) > 0.01 || this.chkUseReferenceChannel.Checked != this.methodDataObject.AbsorbanceDetector.UseReferenceChannel || !(this.txtMeasuringDuration.Text == string.Empty) && Convert.ToInt32(this.txtMeasuringDuration.Text) != this.methodDataObject.AbsorbanceDetector.MeasuringDuration || !(this.txtBandwidth.Text == string.Empty) && Convert.ToInt32(this.txtBandwidth.Text) != this.methodDataObject.AbsorbanceDetector.ReferenceChannelBandwidth || !(this.txtWavelength.Text == string.Empty) && Convert.ToInt32(this.txtWavelength.Text) != this.methodDataObject.AbsorbanceDetector.ReferenceChannelWavelength || this.ChannelsIsDirty;
                    this.SetDirty(dirty);
                }
                this.SetMethodValid(true);
                this.EnableDisableControls();
            }
            catch (Exception ex)
            {
                Debug.LogError(1, string.Format("{0}", ex));
            }
        }

        private void SetBasicMethodSettings(MethodDataObject method)
        {
            Debug.Log(1, string.Empty);
            // Times are shown in the current culture; reading them back goes through
            // Misc.ReplaceDecimalPoint before double.TryParse.
            this.textBoxRecordingTime.Text = method.RecordingTime.ToString(CultureInfo.CurrentCulture);
            this.textBoxPostTime.Text = method.PostTime.ToString(CultureInfo.CurrentCulture);
            // Stamps the loaded method with this instrument's firmware type and device ID. This
            // needs the configuration, so SetConfigSettings must run before any method is loaded.
            // Without a matching static configuration, the configured firmware type is used.
            this.methodDataObject.FirmwareReplyType = this.staticInstrumentConfiguration?.FirmwareReplyType ?? this.configDataObject.Instrument.FirmwareReplyType;
            this.methodDataObject.DeviceID = this.configDataObject.DeviceID;
            // Lamp and detector fields are bound to the method's sub-objects, and the integer
            // fields use the "D" format.
            this.SetBooleanBinding(this.ultraCheckEditorUVLamp, "Checked", method.UVLamp, "UVLampOn");
            this.SetBooleanBinding(this.ultraCheckEditorVISLamp, "Checked", method.VISLamp, "VISLampOn");
            this.SetNumberBinding(this.txtMeasuringDuration, "Text", method.AbsorbanceDetector, "MeasuringDuration", "D");
            this.SetNumberBinding(this.txtBandwidth, "Text", method.AbsorbanceDetector, "ReferenceChannelBandwidth", "D");
            this.SetNumberBinding(this.txtWavelength, "Text", method.AbsorbanceDetector, "ReferenceChannelWavelength", "D");
            this.SetBooleanBinding(this.chkUseReferenceChannel, "Checked", method.AbsorbanceDetector, "UseReferenceChannel");
            // The channel grid is rebuilt last, after which ChannelsIsDirty is false.
            this.InitializeDataGridViewChannels();
        }

        /// <summary>
        /// DirtyEvent fires only when the state changes, so repeated SetDirty(true) calls notify
        /// the host once. Clearing dirty also clears ChannelsIsDirty, so a saved grid edit no
        /// longer makes MethodChanged report dirty.
        /// </summary>
        private void SetDirty(bool dirty)
        {
            Debug.Log(1, string.Empty);
            if (dirty == this.isDirty)
                return;
            this.isDirty = dirty;
            if (!this.isDirty)
                this.ChannelsIsDirty = false;
            this.DirtyEvent();
        }

        private void SetMethodValid(bool valid)
        {
            Debug.Log(1, string.Format("valid={0}", valid));
            this.isMethodValid = valid;
        }

        /// <summary>
        /// Builds the time table limits from the configuration: the chromatogram trace count caps
        /// the UV channels, spectrum acquisition is allowed only with at least one spectrum trace,
        /// and MaxVial is 0.
        /// </summary>
        private void SetTimeTableSettings(MethodDataObject method)
        {
            Debug.Log(1, string.Empty);
            TTEditor.ConfigurationObject configObj = new TTEditor.ConfigurationObject()
            {
                MaxVial = 0,
                MaxUVChannels = this.configDataObject.GetNumChromTraces(),
                SpectrumAcquisitionAllowed = (this.configDataObject.GetNumSpectrumTraces() > 0)
            };
            this.timeTableUI1.SetMethodSettings(TimeTableUI.DeviceType.Lumen, method.TimeTableMethod, configObj);
        }

        /// <summary>
        /// Lamp flags follow the configured lamps, with an unset value counting as absent; the
        /// detector is active unconditionally.
        /// </summary>
        private void InitializeActiveStatus()
        {
            this.methodDataObject.UVLamp.Active = this.configDataObject.Instrument.UVLamp.GetValueOrDefault();
            this.methodDataObject.VISLamp.Active = this.configDataObject.Instrument.VISLamp.GetValueOrDefault();
            this.methodDataObject.AbsorbanceDetector.Active = true;
        }

        /// <summary>
        /// Returns true when no PostTime limit is defined or the text does not parse; otherwise it
        /// checks the closed range. With limits 0 and 100, "150" shows the range message and
        /// returns false, while "100" and "abc" return true.
        /// </summary>
        private bool ValidatePostTime()
        {
            double minValue = 0.0;
            double maxValue = 0.0;
            if (!MethodDataObject.GetLimit<double>("PostTime", ref minValue, ref maxValue))
                return true;
            double result;
            if (!double.TryParse(Misc.ReplaceDecimalPoint(this.textBoxPostTime.Text), out result) || result <= maxValue && result >= minValue)
                return true;
            MessageBox.Show(string.Format(Resource.MethodUI_ValidateMethodSettings_PostTime, minValue, maxValue));
            return false;
        }

        /// <summary>
        /// Same rule as ValidatePostTime, applied to RecordingTime.
        /// </summary>
        private bool ValidateRecordingTime()
        {
            double minValue = 0.0;
            double maxValue = 0.0;
            if (!MethodDataObject.GetLimit<double>("RecordingTime", ref minValue, ref maxValue))
                return true;
            double result;
            if (!double.TryParse(Misc.ReplaceDecimalPoint(this.textBoxRecordingTime.Text), out result) || result <= maxValue && result >= minValue)
                return true;
            MessageBox.Show(string.Format(Resource.MethodUI_ValidateMethodSettings_RecordingTime, minValue, maxValue));
            return false;
        }

        /// <summary>
        /// Only the recording and post time boxes are checked against the method's limits; any
        /// other control passes.
        /// </summary>
        private bool ValidateValue(Control control, string text)
        {
            bool isValid = false;
            ErrorProvider ep = null;
            switch (control.Name)
            {
                case "textBoxRecordingTime":
                    isValid = this.methodDataObject.ValidateValue(control, "RecordingTime", text, BaseDataObject.TypeValue.Float, out ep);
                    break;
                case "textBoxPostTime":
                    isValid = this.methodDataObject.ValidateValue(control, "PostTime", text, BaseDataObject.TypeValue.Float, out ep);
                    break;
                default:
                    isValid = true;
                    break;
            }
            // Failed controls are remembered so that ClearProviders can remove their error text
            // when a new method is loaded.
            if (!isValid && ep != null)
                this.AddCustomControl(control, ep);
            Debug.Log(1, string.Format("result={0}", isValid));
            return isValid;
        }

        private bool ValidateMethod()
        {
            List<string> errorDescription;
            bool timeProgramError;
            // A method whose device ID is a GUID must match the configured device ID exactly;
            // otherwise it is rejected and SetMethodSettings puts in the default.
            if (Guid.TryParse(this.methodDataObject.DeviceID, out Guid _))
            {
                if (this.methodDataObject.DeviceID != this.configDataObject.DeviceID)
                {
                    IList<IList<string>> paramList1 = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                    IList<IList<string>> paramList2 = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                    MessageBox.Show(LogHelper.Instance.GetErrorMessage(LogExecutionType.Method, LogActionType.ResolveMethodConfigurationDoesNotMatch, ExecutionState.failed, paramList1, paramList2), "Method resolve", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }
            }
            else if (this.methodDataObject.FirmwareReplyType == this.configDataObject.Instrument.FirmwareReplyType)
            {
                // A method without a GUID but with the configured firmware type is adopted. Its
                // device ID is taken from the static instrument configuration, and it is marked
                // dirty so the new ID gets saved.
                this.methodDataObject.DeviceID = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(this.methodDataObject.FirmwareReplyType).AutoConfigId;
                this.SetDirty(true);
            }
            else
            {
                // With neither a GUID nor a matching firmware type, the method is rejected.
                IList<IList<string>> paramList1 = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                IList<IList<string>> paramList2 = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                MessageBox.Show(LogHelper.Instance.GetErrorMessage(LogExecutionType.Method, LogActionType.ResolveMethodConfigurationDoesNotMatch, ExecutionState.failed, paramList1, paramList2), "Method resolve", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            // A lamp used by the method but missing from the configuration is reported with the
            // stop icon, but the method is still accepted.
            if (!this.ValidateInstrumentConfiguration(out errorDescription, out timeProgramError))
            {
                MethodUI.ShowMessage(errorDescription, MessageBoxIcon.Hand);
                return true;
            }
            if (errorDescription.Count > 0)
                MethodUI.ShowMessage(errorDescription, MessageBoxIcon.Exclamation);
            // Lamps present in the configuration but inactive in the method produce only a
            // warning.
            if (!this.ValidateModulesInMethod(out errorDescription))
                MethodUI.ShowMessage(errorDescription, MessageBoxIcon.Exclamation);
            // False comes only from the device identity checks above.
            return true;
        }

        private bool ModuleExists(string moduleName, int index)
        {
            switch (moduleName)
            {
                case "UVLamp":
                    // Lamps are looked up in the configuration flags alone, and an unset flag
                    // means absent.
                    if (this.configDataObject.Instrument.UVLamp.HasValue)
                        return this.configDataObject.Instrument.UVLamp.Value;
                    break;
                case "VISLamp":
                    if (!this.configDataObject.Instrument.VISLamp.HasValue)
                        break;
                    return this.configDataObject.Instrument.VISLamp.Value;
                default:
                    // Other modules use a running index across the base instrument and then each
                    // extension module in turn. For example, if the base has module X at indices 0
                    // and 1, extension A has one X at index 0 and extension B has one X at index
                    // 0, a request for index 3 misses the base (3-2=1), misses A (1-1=0) and
                    // matches B at 0, so it returns true.
                    int count = this.staticInstrumentConfiguration.Modules.Module.FindAll(module => module.Name == moduleName).Count;
                    if (!this.staticInstrumentConfiguration.Modules.Module.Any<InstrumentsInstrumentModulesModule>(module => module.Name == moduleName && module.Index == index))
                    {
                        index -= count;
                        foreach (InstrumentExtensionModule extensionModule in this.configDataObject.Instrument.ExtensionModules)
                        {
                            List<InstrumentsInstrumentModulesModule> modulesOfExtension = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(extensionModule.FirmwareReplyType).Modules.Module;
                            if (modulesOfExtension.Any<InstrumentsInstrumentModulesModule>(module => module.Name == moduleName && module.Index == index))
                                return true;
                            int countInExtension = modulesOfExtension.FindAll(module => module.Name == moduleName).Count;
                            index -= countInExtension;
                        }
                        return false;
                    }
                    return true;
            }
            // Reached for a lamp with no configured value.
            return false;
        }

        /// <summary>
        /// Joins the descriptions, each followed by a newline, into one box; an empty list shows
        /// nothing.
        /// </summary>
        private static void ShowMessage(
          List<string> errorDescriptions,
          MessageBoxIcon messageBoxIcon)
        {
            if (errorDescriptions.Count <= 0)
                return;
            string message = string.Empty;
            foreach (string errorDescription in errorDescriptions)
                message = message + errorDescription + Environment.NewLine;
            new CustomMessageBox().Show("Method resolve", message, messageBoxIcon);
        }

        /// <summary>
        /// Checks that each lamp the method marks active exists in the configuration, adding one
        /// message per missing lamp and returning false if any is missing.
        /// </summary>
        private bool ValidateInstrumentConfiguration(
          out List<string> errorDescription,
          out bool timeProgramError)
        {
            bool allConfigured = true;
            timeProgramError = false;
            errorDescription = new List<string>();
            if (this.methodDataObject.UVLamp.Active && !this.ModuleExists("UVLamp", 0))
            {
                IList<IList<string>> paramList1 = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", this.configDataObject.DeviceName, "");
                IList<IList<string>> paramList2 = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                string errorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.Method, LogActionType.ResolveMethodUVLampDoesNotMatch, ExecutionState.failed, paramList1, paramList2);
                errorDescription.Add(errorMessage);
                allConfigured = false;
            }
            if (this.methodDataObject.VISLamp.Active && !this.ModuleExists("VISLamp", 0))
            {
                IList<IList<string>> paramList1 = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", this.configDataObject.DeviceName, "");
                IList<IList<string>> paramList2 = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                string errorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.Method, LogActionType.ResolveMethodVISLampDoesNotMatch, ExecutionState.failed, paramList1, paramList2);
                errorDescription.Add(errorMessage);
                allConfigured = false;
            }
            return allConfigured;
        }

        /// <summary>
        /// Checks the other direction: each configured lamp that the method leaves inactive adds a
        /// message and makes the result false.
        /// </summary>
        private bool ValidateModulesInMethod(out List<string> errorDescription)
        {
            errorDescription = new List<string>();
            bool allActive = true;
            if (this.ModuleExists("UVLamp", 0) && !this.methodDataObject.UVLamp.Active)
            {
                IList<IList<string>> paramList1 = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", this.configDataObject.DeviceName, "");
                IList<IList<string>> paramList2 = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                string errorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.Method, LogActionType.ResolveMethodUVLampMissing, ExecutionState.failed, paramList1, paramList2);
                errorDescription.Add(errorMessage);
                allActive = false;
            }
            if (this.ModuleExists("VISLamp", 0) && !this.methodDataObject.VISLamp.Active)
            {
                IList<IList<string>> paramList1 = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", this.configDataObject.DeviceName, "");
                IList<IList<string>> paramList2 = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                string errorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.Method, LogActionType.ResolveMethodVISLampMissing, ExecutionState.failed, paramList1, paramList2);
                errorDescription.Add(errorMessage);
                allActive = false;
            }
            return allActive;
        }

        /// <summary>
        /// Hands the method's time table back to timeTableUI1 together with its configuration
        /// object; errors are logged and rethrown to GetMethodSettings.
        /// </summary>
        private void UpdateActiveState()
        {
            Debug.Log(1, string.Empty);
            try
            {
                this.timeTableUI1.GetTimetable(TimeTableUI.DeviceType.Lumen, this.methodDataObject.TimeTableMethod, this.timeTableUI1.ConfigurationObject);
            }
            catch (Exception ex)
            {
                Debug.Log(1, ex.Message);
                throw;
            }
        }

        /// <summary>
        /// The group is enabled or disabled before MethodChanged runs, so the reference fields
        /// follow the checkbox even if MethodChanged throws and only logs.
        /// </summary>
        private void chkUseReferenceChannel_CheckedChanged(object sender, EventArgs e)
        {
            this.EnableDisableControls();
            this.MethodChanged(sender, e);
        }

        /// <summary>
        /// Keeps the ChannelNumber column hidden when the grid's visibility changes, but only once
        /// the three bound columns exist.
        /// </summary>
        private void dataGridViewChannels_VisibleChanged(object sender, EventArgs e)
        {
            if (this.dataGridViewChannels.Columns.Count != 3)
                return;
            this.dataGridViewChannels.Columns[0].Visible = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The TextChanged and CheckedChanged events of the editable controls are wired to
        /// MethodChanged here. The group keys UVLamp, VISLamp and AbsorbanceDetector are the names
        /// InitializeGUI looks up.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof (MethodUI));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            UltraExplorerBarGroup ultraExplorerBarGroup1 = new UltraExplorerBarGroup();
            UltraExplorerBarGroup ultraExplorerBarGroup2 = new UltraExplorerBarGroup();
            UltraExplorerBarGroup ultraExplorerBarGroup3 = new UltraExplorerBarGroup();
            UltraExplorerBarGroup ultraExplorerBarGroup10 = new UltraExplorerBarGroup();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            this.ultraExplorerBarContainerControlUVLamp = new UltraExplorerBarContainerControl();
            this.ultraCheckEditorUVLamp = new UltraCheckEditor();
            this.ultraExplorerBarContainerControlVISLamp = new UltraExplorerBarContainerControl();
            this.ultraCheckEditorVISLamp = new UltraCheckEditor();
            this.ultraExplorerBarContainerControlAbsorbanceDetector = new UltraExplorerBarContainerControl();
            this.labelMeasuringDurationUnit = new Label();
            this.labelChannels = new Label();
            this.chkUseReferenceChannel = new CheckBox();
            this.ultraGroupBoxReferenceChannel = new UltraGroupBox();
            this.txtWavelength = new TextBox();
            this.txtBandwidth = new TextBox();
            this.lblWavelengthUnit = new Label();
            this.lblBandwidth = new Label();
            this.lblWavelength = new Label();
            this.lblBandwidthUnit = new Label();
            this.dataGridViewChannels = new DataGridView();
            this.lblMeasuringDuration = new Label();
            this.txtMeasuringDuration = new TextBox();
            this.ultraExplorerBarContainerControl10 = new UltraExplorerBarContainerControl();
            this.timeTableUI1 = new TimeTableUI();
            this.deviceNamePanel = new DeviceNamePanel();
            this.labelRecordingTimeUnits = new Label();
            this.textBoxRecordingTime = new NumericWindowsTextBox();
            this.labelRecordingTime = new Label();
            this.ultraGroupBoxBasicSettings = new UltraGroupBox();
            this.textBoxPostTime = new NumericWindowsTextBox();
            this.labelPostTime = new Label();
            this.labelPostTimeUnits = new Label();
            this.ultraExplorerBarContainerControlTT = new UltraExplorerBar();
            this.ultraExplorerBarContainerControlUVLamp.SuspendLayout();
            ((ISupportInitialize) this.ultraCheckEditorUVLamp).BeginInit();
            this.ultraExplorerBarContainerControlVISLamp.SuspendLayout();
            ((ISupportInitialize) this.ultraCheckEditorVISLamp).BeginInit();
            this.ultraExplorerBarContainerControlAbsorbanceDetector.SuspendLayout();
            ((ISupportInitialize) this.ultraGroupBoxReferenceChannel).BeginInit();
            this.ultraGroupBoxReferenceChannel.SuspendLayout();
            ((ISupportInitialize) this.dataGridViewChannels).BeginInit();
            this.ultraExplorerBarContainerControl10.SuspendLayout();
            ((ISupportInitialize) this.ultraGroupBoxBasicSettings).BeginInit();
            this.ultraGroupBoxBasicSettings.SuspendLayout();
            ((ISupportInitialize) this.ultraExplorerBarContainerControlTT).BeginInit();
            this.ultraExplorerBarContainerControlTT.SuspendLayout();
            this.SuspendLayout();
            this.ultraExplorerBarContainerControlUVLamp.Controls.Add(this.ultraCheckEditorUVLamp);
            resources.ApplyResources(this.ultraExplorerBarContainerControlUVLamp, "ultraExplorerBarContainerControlUVLamp");
            this.ultraExplorerBarContainerControlUVLamp.Name = "ultraExplorerBarContainerControlUVLamp";
            resources.ApplyResources(this.ultraCheckEditorUVLamp, "ultraCheckEditorUVLamp");
            this.ultraCheckEditorUVLamp.Name = "ultraCheckEditorUVLamp";
            this.ultraCheckEditorUVLamp.CheckedChanged += new EventHandler(this.MethodChanged);
            this.ultraExplorerBarContainerControlVISLamp.Controls.Add(this.ultraCheckEditorVISLamp);
            resources.ApplyResources(this.ultraExplorerBarContainerControlVISLamp, "ultraExplorerBarContainerControlVISLamp");
            this.ultraExplorerBarContainerControlVISLamp.Name = "ultraExplorerBarContainerControlVISLamp";
            resources.ApplyResources(this.ultraCheckEditorVISLamp, "ultraCheckEditorVISLamp");
            this.ultraCheckEditorVISLamp.Name = "ultraCheckEditorVISLamp";
            this.ultraCheckEditorVISLamp.CheckedChanged += new EventHandler(this.MethodChanged);
            this.ultraExplorerBarContainerControlAbsorbanceDetector.Controls.Add(this.labelMeasuringDurationUnit);
            this.ultraExplorerBarContainerControlAbsorbanceDetector.Controls.Add(this.labelChannels);
            this.ultraExplorerBarContainerControlAbsorbanceDetector.Controls.Add(this.chkUseReferenceChannel);
            this.ultraExplorerBarContainerControlAbsorbanceDetector.Controls.Add(this.ultraGroupBoxReferenceChannel);
            this.ultraExplorerBarContainerControlAbsorbanceDetector.Controls.Add(this.dataGridViewChannels);
            this.ultraExplorerBarContainerControlAbsorbanceDetector.Controls.Add(this.lblMeasuringDuration);
            this.ultraExplorerBarContainerControlAbsorbanceDetector.Controls.Add(this.txtMeasuringDuration);
            resources.ApplyResources(this.ultraExplorerBarContainerControlAbsorbanceDetector, "ultraExplorerBarContainerControlAbsorbanceDetector");
            this.ultraExplorerBarContainerControlAbsorbanceDetector.Name = "ultraExplorerBarContainerControlAbsorbanceDetector";
            resources.ApplyResources(this.labelMeasuringDurationUnit, "labelMeasuringDurationUnit");
            this.labelMeasuringDurationUnit.Name = "labelMeasuringDurationUnit";
            resources.ApplyResources(this.labelChannels, "labelChannels");
            this.labelChannels.Name = "labelChannels";
            resources.ApplyResources(this.chkUseReferenceChannel, "chkUseReferenceChannel");
            this.chkUseReferenceChannel.BackColor = Color.Transparent;
            this.chkUseReferenceChannel.Name = "chkUseReferenceChannel";
            this.chkUseReferenceChannel.UseVisualStyleBackColor = true;
            this.chkUseReferenceChannel.CheckedChanged += new EventHandler(this.chkUseReferenceChannel_CheckedChanged);
            this.ultraGroupBoxReferenceChannel.Controls.Add(this.txtWavelength);
            this.ultraGroupBoxReferenceChannel.Controls.Add(this.txtBandwidth);
            this.ultraGroupBoxReferenceChannel.Controls.Add(this.lblWavelengthUnit);
            this.ultraGroupBoxReferenceChannel.Controls.Add(this.lblBandwidth);
            this.ultraGroupBoxReferenceChannel.Controls.Add(this.lblWavelength);
            this.ultraGroupBoxReferenceChannel.Controls.Add(this.lblBandwidthUnit);
            resources.ApplyResources(this.ultraGroupBoxReferenceChannel, "ultraGroupBoxReferenceChannel");
            this.ultraGroupBoxReferenceChannel.Name = "ultraGroupBoxReferenceChannel";
            resources.ApplyResources(this.txtWavelength, "txtWavelength");
            this.txtWavelength.Name = "txtWavelength";
            this.txtWavelength.TextChanged += new EventHandler(this.MethodChanged);
            resources.ApplyResources(this.txtBandwidth, "txtBandwidth");
            this.txtBandwidth.Name = "txtBandwidth";
            this.txtBandwidth.TextChanged += new EventHandler(this.MethodChanged);
            resources.ApplyResources(this.lblWavelengthUnit, "lblWavelengthUnit");
            this.lblWavelengthUnit.Name = "lblWavelengthUnit";
            resources.ApplyResources(this.lblBandwidth, "lblBandwidth");
            this.lblBandwidth.Name = "lblBandwidth";
            resources.ApplyResources(this.lblWavelength, "lblWavelength");
            this.lblWavelength.Name = "lblWavelength";
            resources.ApplyResources(this.lblBandwidthUnit, "lblBandwidthUnit");
            this.lblBandwidthUnit.Name = "lblBandwidthUnit";
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle1.BackColor = SystemColors.Control;
            dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 8f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            this.dataGridViewChannels.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.dataGridViewChannels, "dataGridViewChannels");
            this.dataGridViewChannels.Name = "dataGridViewChannels";
            this.dataGridViewChannels.RowTemplate.Height = 20;
            this.dataGridViewChannels.UserAddedRow += new DataGridViewRowEventHandler(this.dataGridViewChannels_UserAddedRow);
            this.dataGridViewChannels.UserDeletedRow += new DataGridViewRowEventHandler(this.dataGridViewChannels_UserDeletedRow);
            this.dataGridViewChannels.VisibleChanged += new EventHandler(this.dataGridViewChannels_VisibleChanged);
            resources.ApplyResources(this.lblMeasuringDuration, "lblMeasuringDuration");
            this.lblMeasuringDuration.Name = "lblMeasuringDuration";
            resources.ApplyResources(this.txtMeasuringDuration, "txtMeasuringDuration");
            this.txtMeasuringDuration.Name = "txtMeasuringDuration";
            this.txtMeasuringDuration.TextChanged += new EventHandler(this.MethodChanged);
            this.ultraExplorerBarContainerControl10.Controls.Add(this.timeTableUI1);
            resources.ApplyResources(this.ultraExplorerBarContainerControl10, "ultraExplorerBarContainerControl10");
            this.ultraExplorerBarContainerControl10.Name = "ultraExplorerBarContainerControl10";
            resources.ApplyResources(this.timeTableUI1, "timeTableUI1");
            this.timeTableUI1.ConfigurationObject = null;
            this.timeTableUI1.Dirty = false;
            this.timeTableUI1.Name = "timeTableUI1";
            this.deviceNamePanel.BackColor = SystemColors.InactiveCaption;
            this.deviceNamePanel.DeviceImage = null;
            this.deviceNamePanel.DeviceName = "";
            resources.ApplyResources(this.deviceNamePanel, "deviceNamePanel");
            this.deviceNamePanel.Name = "deviceNamePanel";
            resources.ApplyResources(this.labelRecordingTimeUnits, "labelRecordingTimeUnits");
            this.labelRecordingTimeUnits.Name = "labelRecordingTimeUnits";
            resources.ApplyResources(this.textBoxRecordingTime, "textBoxRecordingTime");
            this.textBoxRecordingTime.Name = "textBoxRecordingTime";
            this.textBoxRecordingTime.TextChanged += new EventHandler(this.MethodChanged);
            resources.ApplyResources(this.labelRecordingTime, "labelRecordingTime");
            this.labelRecordingTime.Name = "labelRecordingTime";
            this.ultraGroupBoxBasicSettings.Controls.Add(this.textBoxPostTime);
            this.ultraGroupBoxBasicSettings.Controls.Add(this.labelPostTime);
            this.ultraGroupBoxBasicSettings.Controls.Add(this.labelPostTimeUnits);
            this.ultraGroupBoxBasicSettings.Controls.Add(this.textBoxRecordingTime);
            this.ultraGroupBoxBasicSettings.Controls.Add(this.labelRecordingTime);
            this.ultraGroupBoxBasicSettings.Controls.Add(this.labelRecordingTimeUnits);
            resources.ApplyResources(this.ultraGroupBoxBasicSettings, "ultraGroupBoxBasicSettings");
            this.ultraGroupBoxBasicSettings.Name = "ultraGroupBoxBasicSettings";
            resources.ApplyResources(this.textBoxPostTime, "textBoxPostTime");
            this.textBoxPostTime.Name = "textBoxPostTime";
            this.textBoxPostTime.TextChanged += new EventHandler(this.MethodChanged);
            resources.ApplyResources(this.labelPostTime, "labelPostTime");
            this.labelPostTime.Name = "labelPostTime";
            resources.ApplyResources(this.labelPostTimeUnits, "labelPostTimeUnits");
            this.labelPostTimeUnits.Name = "labelPostTimeUnits";
            appearance1.BackColor = Color.White;
            this.ultraExplorerBarContainerControlTT.Appearance = appearance1;
            this.ultraExplorerBarContainerControlTT.Controls.Add(this.ultraExplorerBarContainerControlUVLamp);
            this.ultraExplorerBarContainerControlTT.Controls.Add(this.ultraExplorerBarContainerControlVISLamp);
            this.ultraExplorerBarContainerControlTT.Controls.Add(this.ultraExplorerBarContainerControlAbsorbanceDetector);
            this.ultraExplorerBarContainerControlTT.Controls.Add(this.ultraExplorerBarContainerControl10);
            resources.ApplyResources(this.ultraExplorerBarContainerControlTT, "ultraExplorerBarContainerControlTT");
            ultraExplorerBarGroup1.Container = this.ultraExplorerBarContainerControlUVLamp;
            ultraExplorerBarGroup1.Key = "UVLamp";
            resources.ApplyResources(ultraExplorerBarGroup1, "ultraExplorerBarGroup1");
            ultraExplorerBarGroup1.ForceApplyResources = "";
            ultraExplorerBarGroup2.Container = this.ultraExplorerBarContainerControlVISLamp;
            ultraExplorerBarGroup2.Key = "VISLamp";
            resources.ApplyResources(ultraExplorerBarGroup2, "ultraExplorerBarGroup2");
            ultraExplorerBarGroup2.ForceApplyResources = "";
            ultraExplorerBarGroup3.Container = this.ultraExplorerBarContainerControlAbsorbanceDetector;
            ultraExplorerBarGroup3.Key = "AbsorbanceDetector";
            resources.ApplyResources(ultraExplorerBarGroup3, "ultraExplorerBarGroup3");
            ultraExplorerBarGroup3.ForceApplyResources = "";
            ultraExplorerBarGroup10.Container = this.ultraExplorerBarContainerControl10;
            ultraExplorerBarGroup10.Key = "TimeProgram";
            resources.ApplyResources(ultraExplorerBarGroup10, "ultraExplorerBarGroup10");
            ultraExplorerBarGroup10.ForceApplyResources = "";
            this.ultraExplorerBarContainerControlTT.Groups.AddRange(new UltraExplorerBarGroup[] {
                ultraExplorerBarGroup1,
                ultraExplorerBarGroup2,
                ultraExplorerBarGroup3,
                ultraExplorerBarGroup10});
            resources.ApplyResources(appearance2, "appearance2");
            this.ultraExplorerBarContainerControlTT.GroupSettings.AppearancesSmall.HeaderAppearance = appearance2;
            this.ultraExplorerBarContainerControlTT.GroupSettings.ShowExpansionIndicator = DefaultableBoolean.True;
            this.ultraExplorerBarContainerControlTT.GroupSettings.Style = GroupStyle.ControlContainer;
            this.ultraExplorerBarContainerControlTT.Name = "ultraExplorerBarContainerControlTT";
            this.ultraExplorerBarContainerControlTT.ShowDefaultContextMenu = false;
            this.ultraExplorerBarContainerControlTT.Style = UltraExplorerBarStyle.ExplorerBar;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.ultraExplorerBarContainerControlTT);
            this.Controls.Add(this.ultraGroupBoxBasicSettings);
            this.Controls.Add(this.deviceNamePanel);
            this.Name = "MethodUI";
            this.ultraExplorerBarContainerControlUVLamp.ResumeLayout(false);
            ((ISupportInitialize) this.ultraCheckEditorUVLamp).EndInit();
            this.ultraExplorerBarContainerControlVISLamp.ResumeLayout(false);
            ((ISupportInitialize) this.ultraCheckEditorVISLamp).EndInit();
            this.ultraExplorerBarContainerControlAbsorbanceDetector.ResumeLayout(false);
            this.ultraExplorerBarContainerControlAbsorbanceDetector.PerformLayout();
            ((ISupportInitialize) this.ultraGroupBoxReferenceChannel).EndInit();
            this.ultraGroupBoxReferenceChannel.ResumeLayout(false);
            this.ultraGroupBoxReferenceChannel.PerformLayout();
            ((ISupportInitialize) this.dataGridViewChannels).EndInit();
            this.ultraExplorerBarContainerControl10.ResumeLayout(false);
            ((ISupportInitialize) this.ultraGroupBoxBasicSettings).EndInit();
            this.ultraGroupBoxBasicSettings.ResumeLayout(false);
            this.ultraGroupBoxBasicSettings.PerformLayout();
            ((ISupportInitialize) this.ultraExplorerBarContainerControlTT).EndInit();
            this.ultraExplorerBarContainerControlTT.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
