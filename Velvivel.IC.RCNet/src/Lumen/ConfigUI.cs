/*
 * Provides a Windows Forms panel where a user picks an instrument model, enters a device name and
 * a numeric serial number, and these are kept in a ConfigurationObject that is exchanged as XML.
 * The constructor fills a binding source with the models of both types, and the Load handler binds
 * the combo box to it and shows any settings already loaded. SetConfigSettings parses XML into
 * configurationObject and staticInstrumentConfiguration, then refreshes the controls with handlers
 * detached. GetConfigSettings copies the controls back into configurationObject and serializes it.
 * User edits flow through the combo box and serial number handlers, which rebuild the instrument
 * data and update the Dirty flag that raises DirtyEvent.
 */
#region Using

using Agilent.RapidControl;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.Types;
using Agilent.RapidControl.UI.ConfigInterfaces;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Velvivel.IC.RCNet.Helper;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace Velvivel.IC.RCNet.Lumen
{
    /// <summary>
    /// Configuration panel offering the "944" and "947" instrument types. It edits a name and a
    /// serial number and exchanges the settings as XML. Public members called off the UI thread
    /// re-enter themselves through Invoke.
    /// </summary>
    public class ConfigUI : WinFormsControlBase, IRCUIConfigControl, IRCUIConfigBase, IRCUIConfigBaseEvents, IRCIFBase,
        IRCUIConfigControlEvents, IRCUIConfigModifyState, IRCUIConfigModifyStateEvents
    {

        /// <summary>
        /// Holds the models of both instrument types in load order; the binding source wraps this
        /// same list, so the combo box shows exactly these entries.
        /// </summary>
        private readonly List<InstrumentsInstrument> instruments = new List<InstrumentsInstrument>();
        private readonly BindingSource instrumentsBindingSource = new BindingSource();
        /// <summary>
        /// Backing field for Dirty; write through the property so that DirtyEvent fires.
        /// </summary>
        private bool dirty;
        /// <summary>
        /// The model for the current selection or loaded settings; null until one of those happens.
        /// </summary>
        private InstrumentsInstrument staticInstrumentConfiguration;

        /// <summary>
        /// Starts as a default configuration and is replaced as a whole by SetConfigSettings; the
        /// getters, setters and handlers below read and write this one object.
        /// </summary>
        private ConfigurationObject configurationObject =
            new ConfigurationObject("config", DeviceControl.DeviceTypeEnum.Lumen);

        private IContainer components;
        private Panel panelDummy;
        private UltraGroupBox ultraGroupBoxOptions;
        private UltraGroupBox ultraGroupBoxCommunication;
        private Label labelType;
        private TextBox textBoxSerialNumber;
        private ComboBox comboBoxInstruments;
        private Label labelName;
        private Label labelSerial;
        private TextBox textBoxName;

        #region Constructor

        public ConfigUI()
        {
            Debug.Log();
            // Called before InitializeComponent so the controls created there pick up visual
            // styles.
            Application.EnableVisualStyles();
            InitializeComponent();
            try
            {
                // Load failures are logged and rethrown, so the control is never created with a
                // partial list.
                this.instruments.AddRange(InstrumentConfigurationsHelper.GetInstrumentByInstrumentType("944"));
                this.instruments.AddRange(InstrumentConfigurationsHelper.GetInstrumentByInstrumentType("947"));
                this.instrumentsBindingSource.DataSource = instruments;
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
                throw;
            }
        }

        #endregion

        #region PrivateProperties

        /// <summary>
        /// DirtyEvent is raised only when the value actually changes.
        /// </summary>
        private bool Dirty
        {
            get => this.dirty;
            set
            {
                if (this.dirty == value)
                {
                    return;
                }
                this.dirty = value;
                this.DirtyEvent();
            }
        }

        #endregion


        #region IRCUIConfigControl Members

        /// <summary>
        /// Needs staticInstrumentConfiguration, which is set by SetConfigSettings or by choosing an
        /// instrument. Saving clears Dirty.
        /// </summary>
        public void GetConfigSettings(out string xmlConfigSettings)
        {
            if (this.InvokeRequired)
            {
                var configSettings = string.Empty;
                // Anonymous methods cannot capture out parameters, so the value goes through a
                // local.
                this.Invoke(new Action(delegate { this.GetConfigSettings(out configSettings); }));
                // Invoke blocks until the delegate has run on the UI thread, so configSettings
                // already holds the XML here.
                xmlConfigSettings = configSettings;
                return;
            }

            // Looks up the model again by firmware reply type and takes its AutoConfigId as the
            // device id.
            this.configurationObject.DeviceID = InstrumentConfigurationsHelper
                .GetInstrumentByFirmwareReplyType(this.staticInstrumentConfiguration.FirmwareReplyType)
                .AutoConfigId;
            // The serial number doubles as the connection address.
            this.configurationObject.ConnectionInfo.Address = this.textBoxSerialNumber.Text;
            this.configurationObject.SerialNumber = this.textBoxSerialNumber.Text;
            this.configurationObject.Instrument.FirmwareReplyType = this.staticInstrumentConfiguration.FirmwareReplyType;
            this.configurationObject.DeviceName = this.textBoxName.Text;

            // Serializes the whole object, including the Instrument with lamps and detectors built
            // when an instrument was chosen or loaded.
            SerializableHelper.GetXml(this.configurationObject, out xmlConfigSettings);
            Debug.Log(xmlConfigSettings);
            Dirty = false;
        }

        /// <summary>
        /// Copies the current text into the address first, so the returned info reflects unsaved
        /// typing.
        /// </summary>
        public void GetConnectionInfo(out IRCConnectionInfo connectionInfo)
        {
            Debug.Log();
            this.configurationObject.ConnectionInfo.Address = this.textBoxSerialNumber.Text;
            connectionInfo = this.configurationObject.ConnectionInfo;
        }

        public bool IsDirty()
        {
            if (InvokeRequired)
            {
                // Marshals to the UI thread and returns the flag as read there.
                return Invoke(new Func<bool>(IsDirty));
            }

            return this.Dirty;
        }

        public void ReturnedRequestResponse(string xmlResponse)
        {
            throw new NotImplementedException("This method serves no purpose in the context of the Velvivel IC Driver.");
        }

        public void SetConfigSettings(string xmlConfigSettings)
        {
            Debug.Log(xmlConfigSettings);
            if (InvokeRequired)
            {
                // The XML is logged before marshalling, so a call from another thread logs it
                // twice.
                Invoke(new Action(delegate { SetConfigSettings(xmlConfigSettings); }));
                return;
            }

            // The out parameter overwrites configurationObject even when SetXml returns false; the
            // exception then stops the call before staticInstrumentConfiguration or the controls
            // change.
            if (!SerializableHelper.SetXml(out this.configurationObject, xmlConfigSettings))
            {
                throw new RCFatalException("configuration settings are invalid. could not set the configuration settings");
            }

            // Resolving the model from the stored firmware reply type keeps the combo box
            // selection and later saves tied to the same model.
            this.staticInstrumentConfiguration =
                InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(configurationObject.Instrument
                    .FirmwareReplyType);
            // Handlers are detached while controls are filled so that doing so neither marks the
            // panel dirty nor rebuilds Instrument. The finally block reattaches them even if the
            // refresh throws.
            EnableDisableControlEvents(false);
            try
            {
                RefreshConfigurationSettings();
            }
            finally
            {
                EnableDisableControlEvents(true);
            }

            // Set last, after the handlers are back, so loading settings leaves the panel clean
            // even if it was dirty before.
            Dirty = false;

        }


        public void SetConnectionInfo(IRCConnectionInfo connectionInfo)
        {
            Debug.Log();
            // Any connection info other than USBConnectionInfo throws InvalidCastException here.
            this.configurationObject.ConnectionInfo = (USBConnectionInfo)connectionInfo;
            // If the text changes, the attached TextChanged handler runs, finds the text equal to
            // the address and sets Dirty to false.
            this.textBoxSerialNumber.Text = this.configurationObject.ConnectionInfo.Address;
        }

        public void SetReadOnlyMode(bool readOnly)
        {
            if (InvokeRequired)
            {
                Invoke(new Action(delegate { SetReadOnlyMode(readOnly); }));
                return;
            }

            // Disabling the control also disables all of its child controls.
            Enabled = !readOnly;
        }

        public void ShowHelp()
        {
            Debug.Log();
            if (InvokeRequired)
            {
                Invoke(new Action(ShowHelp));
                return;
            }

            HelpProvider.ShowHelp(this);
        }

        public bool ValidateConfigSettings()
        {
            Debug.Log();
            if (this.InvokeRequired)
            {
                return this.Invoke(new Func<bool>(ValidateConfigSettings));
            }

            // -1 is the state the Load handler leaves when no settings were loaded.
            if (this.comboBoxInstruments.SelectedIndex == -1)
            {
                return false;
            }

            // A name made only of spaces passes this check.
            if (this.textBoxName.Text == string.Empty)
            {
                return false;
            }

            if (!isValidSerialNumber(textBoxSerialNumber.Text))
            {
                return false;
            }


            Debug.Log("valid=true");
            return true;
        }

        /// <summary>
        /// Allows 4 to 10 characters inclusive: "1234" passes, "123" fails. Digits are enforced
        /// only by the KeyPress filter.
        /// </summary>
        private static bool isValidSerialNumber(string serialNumber)
        {
            return (serialNumber.Length >= 4) &&
                   !(serialNumber.Length > 10);
        }

        #endregion

        /// <summary>
        /// Always replaces the detector list with a single absorbance detector and switches both
        /// lamps on. Nothing happens until an instrument is known.
        /// </summary>
        private void ChangeInstrumentType()
        {
            Debug.Log();
            if (this.staticInstrumentConfiguration == null)
            {
                return;
            }

            // Changes the existing Instrument instead of replacing it, so its FirmwareReplyType is
            // kept.
            List<InstrumentDetector> detectors = new List<InstrumentDetector>(){new InstrumentDetector()
                {
                    Description = "Absorbance Detector",
                    Name = "AbsDetector",
                    Index = 0,
                    Type = "38509999"
            } };
            configurationObject.Instrument.UVLamp = true;
            configurationObject.Instrument.VISLamp = true;
            configurationObject.Instrument.Detectors = detectors;
        }

        private void comboBoxInstruments_SelectedIndexChanged(object sender, EventArgs e)
        {

            // Clearing the selection to -1 leaves configurationObject and Dirty untouched.
            if (this.comboBoxInstruments.SelectedItem != null)
            {
                // The cast holds because the combo box is bound to the list of
                // InstrumentsInstrument.
                this.staticInstrumentConfiguration = (InstrumentsInstrument)comboBoxInstruments.SelectedItem;
                List<InstrumentDetector> detectors = new List<InstrumentDetector>() {new InstrumentDetector()
                {
                    Description = "Absorbance Detector",
                    Name = "AbsDetector",
                    Index = 0,
                    Type = "38509999"
                } };
                // A new Instrument replaces the old one and drops any other values it held; the
                // firmware reply type ties it to the chosen model for GetConfigSettings.
                this.configurationObject.Instrument = new Instrument
                {
                    UVLamp = true,
                    VISLamp = true,
                    Detectors = detectors,
                    FirmwareReplyType = staticInstrumentConfiguration.FirmwareReplyType
                };
                // The name box is overwritten with the model description, so choosing an
                // instrument discards any typed name.
                textBoxName.Text = staticInstrumentConfiguration.FullDescription;
                ChangeInstrumentType();
                // Set after every field is filled, so DirtyEvent listeners see the finished
                // Instrument.
                Dirty = true;
            }
        }

        private void ConfigUI_Load(object sender, EventArgs e)
        {
            Debug.Log();
            this.EnableDisableControlEvents(false);

            try
            {
                // Binding the source selects the first item. With handlers detached this neither
                // rebuilds Instrument nor sets Dirty.
                comboBoxInstruments.DataSource = instrumentsBindingSource;
                comboBoxInstruments.ValueMember = "FirmwareReplyType";
                // The list shows FullDescription, the same text the name box receives when an
                // entry is chosen.
                comboBoxInstruments.DisplayMember = "FullDescription";

                // Settings loaded before Load are shown here. The return still runs the finally
                // block.
                if (this.staticInstrumentConfiguration != null)
                {
                    RefreshConfigurationSettings();
                    // Returning here skips resetting the index, so the loaded model stays
                    // selected.
                    return;
                }

                // With no loaded settings, nothing is preselected, so validation fails until the
                // user chooses an instrument.
                comboBoxInstruments.SelectedIndex = -1;
            }

            finally
            {
                this.EnableDisableControlEvents(true);
            }
        }

        /// <summary>
        /// The designer already subscribes these handlers, so calls must alternate false/true.
        /// Enabling twice would make every handler fire twice.
        /// </summary>
        private void EnableDisableControlEvents(bool enable)
        {
            Debug.Log("enable=" + enable);
            if (enable)
            {
                this.comboBoxInstruments.SelectedIndexChanged += this.comboBoxInstruments_SelectedIndexChanged;
                this.textBoxSerialNumber.TextChanged += this.textBoxSerialNumber_TextChanged;
                this.textBoxSerialNumber.KeyPress += this.textBoxSerialNumber_KeyPress;
                return;
            }

            // Removing a handler that is not attached does nothing, so an extra false call is
            // harmless.
            this.comboBoxInstruments.SelectedIndexChanged -= this.comboBoxInstruments_SelectedIndexChanged;
            this.textBoxSerialNumber.TextChanged -= this.textBoxSerialNumber_TextChanged;
            this.textBoxSerialNumber.KeyPress -= this.textBoxSerialNumber_KeyPress;
        }

        private void EnableDisableControls()
        {
        }
        private string GetAddress(string[] serialNumbers)
        {
            // For example, {"1234", "5678"} gives "1234;5678".
            return String.Join(";", serialNumbers);
        }

        private bool IsConfigChanged()
        {
            // Only the serial number is compared, so typing the stored address back clears Dirty.
            return textBoxSerialNumber.Text != configurationObject.ConnectionInfo.Address;
        }

        private void RefreshConfigurationSettings()
        {
            // When called from SetConfigSettings or Load, handlers are detached, so these
            // assignments do not recompute Dirty.
            textBoxSerialNumber.Text = configurationObject.ConnectionInfo.Address;
            textBoxName.Text = configurationObject.DeviceName;

            // Resets lamps and detectors on the loaded Instrument to the fixed set, overriding
            // what the XML held.
            ChangeInstrumentType();
            // Matching uses FirmwareReplyType because that is the ValueMember. Events must be
            // detached, or this would reset Instrument and the name.
            comboBoxInstruments.SelectedValue = configurationObject.Instrument.FirmwareReplyType;

            EnableDisableControls();
        }

        private void textBoxSerialNumber_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only digits and control keys such as Backspace get through. Once 12 characters are
            // present, further digits are blocked, although validation accepts at most 10.
            if (((!char.IsControl(e.KeyChar)) && !(char.IsDigit(e.KeyChar))) ||
		        ((textBoxSerialNumber.Text.Length >= 12) && (!char.IsControl(e.KeyChar))))
            {
                e.Handled = true;
            }
        }

        private void textBoxSerialNumber_TextChanged(object sender, EventArgs e)
        {
            this.EnableDisableControls();
            // Only serial number edits drive Dirty here; the name box has no handler, so editing
            // the name alone leaves Dirty unchanged.
            Dirty = this.IsConfigChanged();
        }

        #region Events

        /// <summary>
        /// The empty default delegates let events be raised without a null check, as Dirty does.
        /// </summary>
        public event DirectControlEventHandler DirectControl = delegate { };

        /// <summary>
        /// Raised synchronously by the Dirty setter each time the value changes.
        /// </summary>
        public event DirtyEventHandler DirtyEvent = delegate { };

        public event DriverRequestEventHandler DriverRequest = delegate(
            string[] locatorStrings,
            ref IRCDriverRequest[] driverRequests)
        {
        };

        public event LogEntryEventHandler LogEntry = delegate { };

        public event RequestResponseEventHandler RequestResponse = delegate { };

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Designer components are disposed only on an explicit Dispose, not during finalization;
        /// the base class disposes the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sizes, texts and fonts come from the resource file through ApplyResources. The serial
        /// number and combo box handlers are subscribed here once, which the alternating calls to
        /// EnableDisableControlEvents rely on.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ConfigUI));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            this.panelDummy = new Panel();
            this.ultraGroupBoxOptions = new UltraGroupBox();
            this.ultraGroupBoxCommunication = new UltraGroupBox();
            this.labelType = new Label();
            this.textBoxSerialNumber = new TextBox();
            this.comboBoxInstruments = new ComboBox();
            this.labelName = new Label();
            this.labelSerial = new Label();
            this.textBoxName = new TextBox();
            this.panelDummy.SuspendLayout();
            ((ISupportInitialize)(this.ultraGroupBoxOptions)).BeginInit();
            ((ISupportInitialize)(this.ultraGroupBoxCommunication)).BeginInit();
            this.ultraGroupBoxCommunication.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelDummy
            // 
            this.panelDummy.Controls.Add(this.ultraGroupBoxOptions);
            this.panelDummy.Controls.Add(this.ultraGroupBoxCommunication);
            resources.ApplyResources(this.panelDummy, "panelDummy");
            this.panelDummy.Name = "panelDummy";
            // 
            // ultraGroupBoxOptions
            // 
            this.ultraGroupBoxOptions.ContentPadding.Bottom = 2;
            this.ultraGroupBoxOptions.ContentPadding.Left = 4;
            this.ultraGroupBoxOptions.ContentPadding.Right = 4;
            this.ultraGroupBoxOptions.ContentPadding.Top = 2;
            resources.ApplyResources(this.ultraGroupBoxOptions, "ultraGroupBoxOptions");
            appearance1.BackColor = Color.FromArgb(225, 227, 229);
            appearance1.FontData.Name = resources.GetString("resource.Name");
            appearance1.FontData.SizeInPoints = (float)resources.GetObject("resource.SizeInPoints");
            this.ultraGroupBoxOptions.HeaderAppearance = appearance1;
            this.ultraGroupBoxOptions.Name = "ultraGroupBoxOptions";
            // 
            // ultraGroupBoxCommunication
            // 
            this.ultraGroupBoxCommunication.ContentPadding.Bottom = 2;
            this.ultraGroupBoxCommunication.ContentPadding.Left = 4;
            this.ultraGroupBoxCommunication.ContentPadding.Right = 4;
            this.ultraGroupBoxCommunication.ContentPadding.Top = 2;
            this.ultraGroupBoxCommunication.Controls.Add(this.labelType);
            this.ultraGroupBoxCommunication.Controls.Add(this.textBoxSerialNumber);
            this.ultraGroupBoxCommunication.Controls.Add(this.comboBoxInstruments);
            this.ultraGroupBoxCommunication.Controls.Add(this.labelName);
            this.ultraGroupBoxCommunication.Controls.Add(this.labelSerial);
            this.ultraGroupBoxCommunication.Controls.Add(this.textBoxName);
            resources.ApplyResources(this.ultraGroupBoxCommunication, "ultraGroupBoxCommunication");
            appearance2.BackColor = Color.FromArgb(225, 227, 229);
            appearance2.FontData.Name = resources.GetString("resource.Name1");
            appearance2.FontData.SizeInPoints = (float)resources.GetObject("resource.SizeInPoints1");
            this.ultraGroupBoxCommunication.HeaderAppearance = appearance2;
            this.ultraGroupBoxCommunication.Name = "ultraGroupBoxCommunication";
            // 
            // labelType
            // 
            resources.ApplyResources(this.labelType, "labelType");
            this.labelType.Name = "labelType";
            // 
            // textBoxSerialNumber
            // 
            resources.ApplyResources(this.textBoxSerialNumber, "textBoxSerialNumber");
            this.textBoxSerialNumber.Name = "textBoxSerialNumber";
            this.textBoxSerialNumber.TextChanged += new EventHandler(this.textBoxSerialNumber_TextChanged);
            this.textBoxSerialNumber.KeyPress += new KeyPressEventHandler(this.textBoxSerialNumber_KeyPress);
            // 
            // comboBoxInstruments
            // 
            this.comboBoxInstruments.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxInstruments.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxInstruments, "comboBoxInstruments");
            this.comboBoxInstruments.Name = "comboBoxInstruments";
            this.comboBoxInstruments.SelectedIndexChanged += new EventHandler(this.comboBoxInstruments_SelectedIndexChanged);
            // 
            // labelName
            // 
            resources.ApplyResources(this.labelName, "labelName");
            this.labelName.Name = "labelName";
            // 
            // labelSerial
            // 
            resources.ApplyResources(this.labelSerial, "labelSerial");
            this.labelSerial.Name = "labelSerial";
            // 
            // textBoxName
            // 
            resources.ApplyResources(this.textBoxName, "textBoxName");
            this.textBoxName.Name = "textBoxName";
            // 
            // ConfigUI
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Window;
            this.Controls.Add(this.panelDummy);
            this.Name = "ConfigUI";
            this.Load += new EventHandler(this.ConfigUI_Load);
            this.panelDummy.ResumeLayout(false);
            ((ISupportInitialize)(this.ultraGroupBoxOptions)).EndInit();
            ((ISupportInitialize)(this.ultraGroupBoxCommunication)).EndInit();
            this.ultraGroupBoxCommunication.ResumeLayout(false);
            this.ultraGroupBoxCommunication.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
