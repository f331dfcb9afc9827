/*
 * Provides the WinForms settings panel through which the host reads and writes this instrument's
 * configuration as XML via IRCUIConfigControl. The constructor loads the selectable instrument
 * types, the rack list and three MSB slot lists, and ConfigUI_Load binds them to the combo boxes.
 * SetConfigSettings deserializes XML into the shared configurationObject and pushes it into the
 * controls, while GetConfigSettings pulls control values back into that object, rebuilds its MSB
 * device and Dosino lists, and serializes it. User edits set Dirty, which raises DirtyEvent, and
 * the combo, serial and stirrer handlers are detached while settings are written into the controls
 * by code. Several public methods re-enter themselves on the UI thread through Invoke when called
 * from another thread.
 */
namespace Velvivel.IC.RCNet.Flamingo
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;

    using Agilent.RapidControl;
    using Agilent.RapidControl.DataInterfaces;
    using Agilent.RapidControl.Types;
    using Agilent.RapidControl.UI.ConfigInterfaces;

    using Velvivel.IC.Method.Instruments.MSBDevices;
    using Velvivel.IC.RCNet.Helper;
    using Velvivel.IC.RCNet.Properties;

    using System.Xml.Serialization;

    public partial class ConfigUI : WinFormsControlBase, IRCUIConfigControl
    {
        #region private fields

        /// <summary>
        /// Backing value for Dirty; assign through the property so DirtyEvent is raised on each
        /// change.
        /// </summary>
        private bool dirty;

        /// <summary>
        /// Catalogue entry for the chosen instrument; null until an instrument is selected or
        /// settings are loaded. ChangeInstrumentType returns early while it is null, and
        /// GetConfigSettings and ShowDosinoSettingsForm read it without a null check.
        /// </summary>
        private InstrumentsInstrument staticInstrumentConfiguration;

        /// <summary>
        /// The configuration being edited. SetConfigSettings replaces the whole object,
        /// comboBoxInstruments_SelectedIndexChanged replaces its Instrument, and GetConfigSettings
        /// serializes it.
        /// </summary>
        private ConfigurationObject configurationObject = new ConfigurationObject("config", DeviceControl.DeviceTypeEnum.Flamingo);
        /// <summary>
        /// Catalogue entries of type "858", bound through instrumentsBindingSource to
        /// comboBoxInstruments.
        /// </summary>
        private readonly List<InstrumentsInstrument> instruments = new List<InstrumentsInstrument>();
        private readonly BindingSource instrumentsBindingSource = new BindingSource();

        /// <summary>
        /// Each slot has its own list and BindingSource, so the three combo boxes keep independent
        /// selections; combo boxes bound to one shared BindingSource would move together.
        /// </summary>
        private readonly List<InstrumentsInstrument> msb1 = new List<InstrumentsInstrument>();
        private readonly List<InstrumentsInstrument> msb2 = new List<InstrumentsInstrument>();
        private readonly List<InstrumentsInstrument> msb3 = new List<InstrumentsInstrument>();
        private readonly BindingSource msbBindingSource1 = new BindingSource();
        private readonly BindingSource msbBindingSource2 = new BindingSource();
        private readonly BindingSource msbBindingSource3 = new BindingSource();
        private readonly BindingSource rackBindingSource = new BindingSource();

        #endregion

        #region events

        /// <summary>
        /// Every event starts with an empty handler, so raising it, as Dirty does with
        /// DirtyEvent(), needs no null check.
        /// </summary>
        public event DirectControlEventHandler DirectControl = command => { };

        public event DirtyEventHandler DirtyEvent = () => { };

        public event DriverRequestEventHandler DriverRequest = (string[] requests, ref IRCDriverRequest[] driverRequests) => { };

        public event LogEntryEventHandler LogEntry = (message, details) => { };

        public event RequestResponseEventHandler RequestResponse = response => { };

        #endregion

        #region constructors and destructors

        /// <summary>
        /// Fills the lists that ConfigUI_Load later binds. Any failure, including First() throwing
        /// when the catalogue has no "800" entry, is logged and rethrown, so the control is never
        /// built half-filled.
        /// </summary>
        public ConfigUI()
        {
            Velvivel.IC.RCNet.Helper.Debug.Log(1, string.Empty);
            Application.EnableVisualStyles();
            InitializeComponent();

            try
            {
                this.instruments.AddRange(InstrumentConfigurationsHelper.GetInstrumentByInstrumentType("858"));
                this.instrumentsBindingSource.DataSource = this.instruments;

                // Position 0 of every slot list is the "None" entry; the rest of the class treats
                // SelectedIndex > 0 as "a device is fitted in this slot".
                this.msb1.Add(new InstrumentsInstrument { Type = "None", FullDescription = "None" });
                // Each slot gets its own clone of the first "800" catalogue entry, so the three
                // lists hold separate objects.
                this.msb1.Add(InstrumentConfigurationsHelper.GetInstrumentByInstrumentType("800").First().Clone());

                this.msb2.Add(new InstrumentsInstrument { Type = "None", FullDescription = "None" });
                this.msb2.Add(InstrumentConfigurationsHelper.GetInstrumentByInstrumentType("800").First().Clone());

                this.msb3.Add(new InstrumentsInstrument { Type = "None", FullDescription = "None" });
                this.msb3.Add(InstrumentConfigurationsHelper.GetInstrumentByInstrumentType("800").First().Clone());

                var rackList = RackMappingsHelper.GetRacks();

                this.msbBindingSource1.DataSource = this.msb1;
                this.msbBindingSource2.DataSource = this.msb2;
                this.msbBindingSource3.DataSource = this.msb3;
                this.rackBindingSource.DataSource = rackList;
            }
            catch (Exception exception)
            {
               Debug.LogError(1, exception.Message);
               throw;
            }
        }
        #endregion

        /// <summary>
        /// Raises DirtyEvent only on a real change: setting true twice raises it once.
        /// </summary>
        private bool Dirty
        {
            get
            {
                return this.dirty;
            }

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

        #region public methods

        /// <summary>
        /// The out parameter cannot be captured by a lambda, so the off-thread path calls itself
        /// through a local and copies the result afterwards.
        /// </summary>
        public void GetConfigSettings(out string xmlConfigSettings)
        {
           if (this.InvokeRequired)
            {
               var settings = string.Empty;
               this.Invoke(new Action(() => GetConfigSettings(out settings)));
               xmlConfigSettings = settings;
               return;
            }

            // Requires an instrument to be chosen; DeviceID comes from the catalogue entry found
            // by the instrument's firmware reply type.
            configurationObject.DeviceID = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(this.staticInstrumentConfiguration.FirmwareReplyType).AutoConfigId;
            // The serial-number text serves as both the connection address and the serial number.
            this.configurationObject.ConnectionInfo.Address = this.textBoxSerialNumber.Text;
            this.configurationObject.SerialNumber = this.textBoxSerialNumber.Text;
            this.configurationObject.Instrument.Stirrer = this.checkBoxStirrer.Checked;
            this.configurationObject.Instrument.FirmwareReplyType = this.staticInstrumentConfiguration.FirmwareReplyType;
            this.configurationObject.DeviceName = this.textBoxName.Text;

            // Saves each slot's volume and serial before the device list is cleared so the rebuilt
            // devices keep them; for example, a slot 1 device with Volume "20" and Serial "1234"
            // comes back with those values. Empty slots default to "0" and an empty serial.
            var volumeList = new[] { "0", "0", "0" };
            var serialList = new[] { string.Empty, string.Empty, string.Empty };

            // Devices with an index outside 0 to 2 are ignored here and are dropped by the Clear
            // below.
            foreach (InstrumentMsbDevice dev in configurationObject.Instrument.MsbDevices)
            {
                switch (dev.Index)
                {
                    case 0:
                        {
                            volumeList[0] = dev.Volume;
                            serialList[0] = dev.Serial;
                            break;
                        }

                    case 1:
                        {
                            volumeList[1] = dev.Volume;
                            serialList[1] = dev.Serial;
                            break;
                        }

                    case 2:
                        {
                            volumeList[2] = dev.Volume;
                            serialList[2] = dev.Serial;
                            break;
                        }
                }
            }

            this.configurationObject.Instrument.MsbDevices.Clear();
            // Requires a rack to be selected; a null SelectedItem fails when rackCode is read.
            this.configurationObject.Instrument.RackCode = ((RacksRack)this.comboBoxRack.SelectedItem).rackCode;

            // A slot is written only when something other than "None" is chosen. Display type
            // "770" is named "RemBox" and all others "DosUnits"; the first slot always gets
            // DeviceId 1.
            if (comboBoxMSB1.SelectedIndex > 0)
            {
                var device = new InstrumentMsbDevice
                {
                    Type = ((InstrumentsInstrument)this.comboBoxMSB1.SelectedItem).DisplayType,
                    Index = 0,
                    Description = ((InstrumentsInstrument)this.comboBoxMSB1.SelectedItem).Description,
                    Name = ((InstrumentsInstrument)this.comboBoxMSB1.SelectedItem).DisplayType == "770" ? "RemBox" : "DosUnits",
                    DeviceId = 1,
                    Serial = serialList[0],
                    Volume = volumeList[0]
                };

                this.configurationObject.Instrument.MsbDevices.Add(device);

                // For an "800" device an existing Dosino for this slot is kept, and otherwise one
                // is created from the saved volume; int.Parse throws if Volume is not an integer,
                // while the default "0" gives volume 0.
                if (device.Type == "800")
                {
                    var dosino = this.configurationObject.Dosinos.Find(dos => dos.Index == 0);
                    if (dosino == null)
                    {
                        dosino = Dosino.CreateNew(0, this.staticInstrumentConfiguration.FirmwareReplyType, device.DeviceId, 0, this.staticInstrumentConfiguration.FullDescription, device.Serial, "800", int.Parse(device.Volume));
                        this.configurationObject.Dosinos.Add(dosino);
                    }
                }
                else
                {
                    // Any other device type, or "None" in the else below, removes this slot's
                    // Dosino so Dosinos only hold entries for fitted "800" slots.
                    this.configurationObject.Dosinos.RemoveAll(dos => dos.Index == 0);
                }
            }
            else
            {
                this.configurationObject.Dosinos.RemoveAll(dos => dos.Index == 0);
            }

            // DeviceIds count only fitted slots: slot 2 gets 2 when slot 1 is fitted and 1 when it
            // is empty.
            if (comboBoxMSB2.SelectedIndex > 0)
            {
                var device = new InstrumentMsbDevice
                {
                    Type = ((InstrumentsInstrument)this.comboBoxMSB2.SelectedItem).DisplayType,
                    Index = 1,
                    Description = ((InstrumentsInstrument)this.comboBoxMSB2.SelectedItem).Description,
                    Name = ((InstrumentsInstrument)this.comboBoxMSB2.SelectedItem).DisplayType == "770" ? "RemBox" : "DosUnits",
                    DeviceId = (this.comboBoxMSB1.SelectedIndex > 0 ? 2 : 1),
                    Serial = serialList[1],
                    Volume = volumeList[1]
                };

                this.configurationObject.Instrument.MsbDevices.Add(device);

                if (device.Type == "800")
                {
                    var dosino = this.configurationObject.Dosinos.Find(dos => dos.Index == 1);
                    if (dosino == null)
                    {
                        dosino = Dosino.CreateNew(0, this.staticInstrumentConfiguration.FirmwareReplyType, device.DeviceId, 1, this.staticInstrumentConfiguration.FullDescription, device.Serial, "800", int.Parse(device.Volume));
                        this.configurationObject.Dosinos.Add(dosino);
                    }
                }
                else
                {
                    this.configurationObject.Dosinos.RemoveAll(dos => dos.Index == 1);
                }
            }
            else
            {
                this.configurationObject.Dosinos.RemoveAll(dos => dos.Index == 1);
            }

            // The third slot's DeviceId follows the same count: slots 1 and 3 fitted gives 2, all
            // three gives 3, and slot 3 alone gives 1.
            if (comboBoxMSB3.SelectedIndex > 0)
            {
                var deviceNr = 1;
                if (comboBoxMSB1.SelectedIndex > 0 && comboBoxMSB2.SelectedIndex > 0)
                {
                    deviceNr = 3;
                }
                else if (comboBoxMSB1.SelectedIndex > 0 || comboBoxMSB2.SelectedIndex > 0)
                {
                    deviceNr = 2;
                }

                var device = new InstrumentMsbDevice
                {
                    Type = ((InstrumentsInstrument)this.comboBoxMSB3.SelectedItem).DisplayType,
                    Index = 2,
                    Description = ((InstrumentsInstrument)this.comboBoxMSB3.SelectedItem).Description,
                    Name = ((InstrumentsInstrument)this.comboBoxMSB3.SelectedItem).DisplayType == "770" ? "RemBox" : "DosUnits",
                    DeviceId = deviceNr,
                    Serial = serialList[2],
                    Volume = volumeList[2]
                };

                this.configurationObject.Instrument.MsbDevices.Add(device);

                if (device.Type == "800")
                {
                    var dosino = this.configurationObject.Dosinos.Find(dos => dos.Index == 2);
                    if (dosino == null)
                    {
                        dosino = Dosino.CreateNew(0, this.staticInstrumentConfiguration.FirmwareReplyType, device.DeviceId, 2, this.staticInstrumentConfiguration.FullDescription, device.Serial, "800", int.Parse(device.Volume));
                        this.configurationObject.Dosinos.Add(dosino);
                    }
                }
                else
                {
                    this.configurationObject.Dosinos.RemoveAll(dos => dos.Index == 2);
                }
            }
            else
            {
                this.configurationObject.Dosinos.RemoveAll(dos => dos.Index == 2);
            }

            // Serializing clears Dirty, so the host sees the control as clean until the next edit.
            SerializableHelper.GetXml<ConfigurationObject>(this.configurationObject, out xmlConfigSettings);
            Velvivel.IC.RCNet.Helper.Debug.Log(1, xmlConfigSettings);
            this.Dirty = false;
        }

        /// <summary>
        /// Reads the text box directly and does not marshal to the UI thread.
        /// </summary>
        public void GetConnectionInfo(out IRCConnectionInfo connectionInfo)
        {
            Velvivel.IC.RCNet.Helper.Debug.Log(1, string.Empty);
            this.configurationObject.ConnectionInfo.Address = this.textBoxSerialNumber.Text;
            connectionInfo = this.configurationObject.ConnectionInfo;
        }

        public bool IsDirty()
        {
           if (this.InvokeRequired)
           {
              return (bool) this.Invoke(new Func<bool>(this.IsDirty));
           }

            return this.Dirty;
        }

        /// <summary>
        /// Always throws NotImplementedException.
        /// </summary>
        public void ReturnedRequestResponse(string xmlResponse)
        {
            throw new NotImplementedException("This method serves no purpose in the context of the Velvivel IC Driver.");
        }

        public void SetConfigSettings(string xmlConfigSettings)
        {
            Velvivel.IC.RCNet.Helper.Debug.Log(1, xmlConfigSettings);
            if (this.InvokeRequired)
            {
               this.Invoke(new Action(() => SetConfigSettings(xmlConfigSettings)));
               return;
            }

            // The out argument replaces configurationObject outright; if the XML cannot be read,
            // RCFatalException is thrown before any control changes.
            if (SerializableHelper.SetXml<ConfigurationObject>(out this.configurationObject, xmlConfigSettings) == false)
            {
                throw new RCFatalException("configuration settings are invalid. could not set the configuration settings");
            }

            // This catalogue entry decides, in ChangeInstrumentType, how many MSB slots are shown.
            this.staticInstrumentConfiguration = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(this.configurationObject.Instrument.FirmwareReplyType);

            // Handlers must be detached here: if comboBoxInstruments_SelectedIndexChanged ran
            // while the instrument combo is set, it would replace Instrument with a new one and
            // wipe the MSB devices just loaded. The finally reattaches them even when the refresh
            // throws.
            EnableDisableControlEvents(false);
            try
            {
                this.RefreshConfigurationSettings();
            }
            finally
            {
                EnableDisableControlEvents(true);
            }

            // Writing the name text box still raises SettingChanged because its handler is not
            // detached, so Dirty is cleared again after the load.
            this.Dirty = false;
        }

        /// <summary>
        /// Throws InvalidCastException unless the info is a USBConnectionInfo. Setting the text
        /// raises TextChanged, which runs SettingChanged when its handler is attached.
        /// </summary>
        public void SetConnectionInfo(IRCConnectionInfo connectionInfo)
        {
            Velvivel.IC.RCNet.Helper.Debug.Log(1, string.Empty);
            this.configurationObject.ConnectionInfo = (USBConnectionInfo)connectionInfo;
            this.textBoxSerialNumber.Text = this.configurationObject.ConnectionInfo.Address;
        }

        /// <summary>
        /// Read-only mode disables the whole control, including its children.
        /// </summary>
        public void SetReadOnlyMode(bool readOnly)
        {
           if (this.InvokeRequired)
           {
               this.Invoke(new Action(() => SetReadOnlyMode(readOnly)));
               return;
           }

            this.Enabled = !readOnly;
        }

        public void ShowHelp()
        {
            Velvivel.IC.RCNet.Helper.Debug.Log(1, string.Empty);
            if (this.InvokeRequired)
            {
               this.Invoke(new Action(this.ShowHelp));
               return;
            }

            Velvivel.IC.RCNet.HelpProvider.ShowHelp((UserControl)this);
        }

        /// <summary>
        /// Checks run in order and stop at the first failure: an instrument is chosen, the name is
        /// not empty, the serial has 4 to 6 characters, and every slot showing "800 Dosino" has a
        /// Dosino.
        /// </summary>
        public bool ValidateConfigSettings()
        {
            Velvivel.IC.RCNet.Helper.Debug.Log(1, string.Empty);
            if (this.InvokeRequired)
            {
               return (bool)this.Invoke(new Func<bool>(this.ValidateConfigSettings));
            }

            if (this.comboBoxInstruments.SelectedIndex == -1)
            {
                return false;
            }

            if (this.textBoxName.Text == string.Empty)
            {
                return false;
            }

            if (ConfigUI.IsValidSerialNumber(this.textBoxSerialNumber.Text) == false)
            {
                return false;
            }

            if (this.isValidMsbDevices() == false)
            {
                return false;
            }

            Velvivel.IC.RCNet.Helper.Debug.Log(1, "valid=true");
            return true;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Compares the displayed combo text, not DisplayType. A slot shown as "800 Dosino" passes
        /// only if Dosinos holds an entry with that slot index, which ShowDosinoSettingsForm or
        /// GetConfigSettings creates.
        /// </summary>
        private bool isValidMsbDevices()
        {
            if (this.comboBoxMSB1.Text == "800 Dosino")
            {
                if (this.configurationObject.Dosinos.Find(dos => dos.Index == 0) == null)
                {
                    return false;
                }
            }

            if (this.comboBoxMSB2.Text == "800 Dosino")
            {
                if (this.configurationObject.Dosinos.Find(dos => dos.Index == 1) == null)
                {
                    return false;
                }
            }

            if (this.comboBoxMSB3.Text == "800 Dosino")
            {
                if (this.configurationObject.Dosinos.Find(dos => dos.Index == 2) == null)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Splits on ';' and drops empty parts, so "12;;34" gives ["12","34"]; GetAddress joins the
        /// parts back with ';', so empty parts are lost in a round trip.
        /// </summary>
        private static string[] GetSerialNumbers(string address)
        {
            var splitter = new[] { ';' };
            return address.Split(splitter, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Checks length only, 4 to 6 inclusive: "123" fails, "1234" passes, "1234567" fails.
        /// Digits are enforced as keys are typed in textBoxSerialNumber_KeyPress.
        /// </summary>
        private static bool IsValidSerialNumber(string serialNumber)
        {
            return serialNumber.Length >= 4 && serialNumber.Length <= 6;
        }

        /// <summary>
        /// Accepts integers 0 to 235 inclusive: "235" passes, "236", "-1" and "abc" fail.
        /// </summary>
        private static bool IsValidLiftPosition(string liftPosition)
        {
            int position;
            if (int.TryParse(liftPosition, out position) == false)
            {
                return false;
            }

            if (position < 0 || position > 235)
            {
               return false;
            }

            return true;
        }

        /// <summary>
        /// The text goes through ReplaceDecimalPoint before parsing; values from 0.0 to 120.0
        /// inclusive pass.
        /// </summary>
        private static bool IsValidAngle(string angle)
        {
            double dAngle;
            if (double.TryParse(angle.ReplaceDecimalPoint(), out dAngle) == false)
            {
                return false;
            }

            if (dAngle < 0.0 || dAngle > 120.0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Shows an error box whose text and caption come from the resource strings, marshalled to
        /// the UI thread first.
        /// </summary>
        private void ConnectionFailedMessage()
        {
           if (this.InvokeRequired)
           {
               this.Invoke(new Action(this.ConnectionFailedMessage));
               return;
           }

            MessageBox.Show(Resource.ConfigUI_ConnectionFailedMessage_Connection_failed, Resource.ConfigUI_ConnectionFailedMessage_Connect, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Does nothing until an instrument is known. The configure buttons enable only for slots
        /// whose item has DisplayType "800". MaxMsb 1 shows only slot 1, 2 shows slots 1 and 2, and
        /// 3 shows all three; hiding a slot leaves its selection in place.
        /// </summary>
        private void ChangeInstrumentType()
        {
            Velvivel.IC.RCNet.Helper.Debug.Log(1, string.Empty);
            if (this.staticInstrumentConfiguration == null)
            {
                return;
            }

            this.buttonConfigureMSB1.Enabled = this.comboBoxMSB1.SelectedIndex > -1 && ((InstrumentsInstrument)this.comboBoxMSB1.SelectedItem).DisplayType == "800";
            this.buttonConfigureMSB2.Enabled = this.comboBoxMSB2.SelectedIndex > -1 && ((InstrumentsInstrument)this.comboBoxMSB2.SelectedItem).DisplayType == "800";
            this.buttonConfigureMSB3.Enabled = this.comboBoxMSB3.SelectedIndex > -1 && ((InstrumentsInstrument)this.comboBoxMSB3.SelectedItem).DisplayType == "800";

            this.comboBoxMSB2.Visible = this.staticInstrumentConfiguration.MaxMsb >= 2;
            this.buttonConfigureMSB2.Visible = this.staticInstrumentConfiguration.MaxMsb >= 2;
            this.labelMSB2.Visible = this.staticInstrumentConfiguration.MaxMsb >= 2;
            this.comboBoxMSB3.Visible = this.staticInstrumentConfiguration.MaxMsb == 3;
            this.buttonConfigureMSB3.Visible = this.staticInstrumentConfiguration.MaxMsb == 3;
            this.labelMSB3.Visible = this.staticInstrumentConfiguration.MaxMsb == 3;
        }

        /// <summary>
        /// Choosing an instrument replaces Instrument with a fresh object, discarding its MSB
        /// devices, stirrer and rack code, and fills the name with the catalogue description.
        /// </summary>
        private void comboBoxInstruments_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.comboBoxInstruments.SelectedItem != null)
            {
                this.staticInstrumentConfiguration = (InstrumentsInstrument)this.comboBoxInstruments.SelectedItem;
                this.configurationObject.Instrument = new Instrument();
                this.textBoxName.Text = this.staticInstrumentConfiguration.FullDescription;

                this.ChangeInstrumentType();
                this.Dirty = true;
            }
        }

        /// <summary>
        /// Unless the combo shows "880 Dosino", changing slot 1 removes its Dosino and renumbers
        /// the rest through UpdateDosinoCollection.
        /// </summary>
        private void ComboBoxMsb1SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((sender as ComboBox)?.Text != "880 Dosino")
            {
                UpdateDosinoCollection(0);
            }

            this.EnableDisableControls();
            this.Dirty = true;
        }

        /// <summary>
        /// Same as slot 1, for slot index 1.
        /// </summary>
        private void ComboBoxMsb2SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((sender as ComboBox)?.Text != "880 Dosino")
            {
                UpdateDosinoCollection(1);
            }

            this.EnableDisableControls();
            this.Dirty = true;
        }

        /// <summary>
        /// Same as slot 1, for slot index 2; it is attached only through
        /// EnableDisableControlEvents.
        /// </summary>
        private void ComboBoxMsb3SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((sender as ComboBox)?.Text != "880 Dosino")
            {
                UpdateDosinoCollection(2);
            }

            this.EnableDisableControls();
            this.Dirty = true;
        }

        /// <summary>
        /// Removes the slot's Dosino, sorts the rest by slot index and renumbers DeviceID from 1.
        /// For example, Dosinos at slots 0, 1 and 2 with IDs 1, 2 and 3 lose slot 1 and become
        /// slots 0 and 2 with IDs 1 and 2. With no Dosino for the slot, IDs stay as they are.
        /// </summary>
        private void UpdateDosinoCollection(int msbIndex)
        {
            var dosino = this.configurationObject.Dosinos.Find(dos => dos.Index == msbIndex);

            if (dosino != null)
            {
                this.configurationObject.Dosinos.Remove(dosino);
                this.configurationObject.Dosinos.Sort((x, y) => x.Index.CompareTo(y.Index));

                for (var index = 0; index < this.configurationObject.Dosinos.Count; index++)
                {
                    this.configurationObject.Dosinos[index].DeviceID = index + 1;
                }
            }
        }

        private void comboBoxRack_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.EnableDisableControls();
            this.Dirty = true;
        }

        #endregion


        #region Event Handlers
        /// <summary>
        /// DataSource is assigned with handlers detached because binding selects the first item,
        /// which would otherwise raise SelectedIndexChanged and mark the control dirty.
        /// </summary>
        private void ConfigUI_Load(object sender, EventArgs e)
        {
            Velvivel.IC.RCNet.Helper.Debug.Log(1, string.Empty);
            this.EnableDisableControlEvents(false);
            try
            {
                this.comboBoxInstruments.DataSource = this.instrumentsBindingSource;
                this.comboBoxInstruments.ValueMember = "FirmwareReplyType";
                this.comboBoxInstruments.DisplayMember = "FullDescription";

                this.comboBoxMSB1.DataSource = this.msbBindingSource1;
                this.comboBoxMSB1.ValueMember = "DisplayType";
                this.comboBoxMSB1.DisplayMember = "FullDescription";

                this.comboBoxMSB2.DataSource = this.msbBindingSource2;
                this.comboBoxMSB2.ValueMember = "DisplayType";
                this.comboBoxMSB2.DisplayMember = "FullDescription";

                this.comboBoxMSB3.DataSource = this.msbBindingSource3;
                this.comboBoxMSB3.ValueMember = "DisplayType";
                this.comboBoxMSB3.DisplayMember = "FullDescription";

                this.comboBoxRack.DataSource = this.rackBindingSource;
                this.comboBoxRack.ValueMember = "rackCode";
                this.comboBoxRack.DisplayMember = "name";

                // SelectedValue only works once the lists are bound, so settings loaded before
                // Load are pushed into the controls here; with none loaded, no instrument is
                // selected.
                if (this.staticInstrumentConfiguration != null)
                {
                    this.RefreshConfigurationSettings();
                }
                else
                {
                    this.comboBoxInstruments.SelectedIndex = -1;
                }
            }
            finally
            {
                this.EnableDisableControlEvents(true);
            }
        }

        /// <summary>
        /// Each false call must be followed by a true call, as the callers' finally blocks do: +=
        /// adds a handler again every time, so repeated enables would raise each handler more than
        /// once.
        /// </summary>
        private void EnableDisableControlEvents(bool enable)
        {
           if (this.InvokeRequired)
           {
               this.Invoke(new Action(() => EnableDisableControlEvents(enable)));
               return;
           }

            Velvivel.IC.RCNet.Helper.Debug.Log(1, $"enable={enable}");
            if (enable)
            {
                this.comboBoxInstruments.SelectedIndexChanged += this.comboBoxInstruments_SelectedIndexChanged;
                this.comboBoxMSB1.SelectedIndexChanged += this.ComboBoxMsb1SelectedIndexChanged;
                this.comboBoxMSB2.SelectedIndexChanged += this.ComboBoxMsb2SelectedIndexChanged;
                this.comboBoxMSB3.SelectedIndexChanged += this.ComboBoxMsb3SelectedIndexChanged;
                this.comboBoxRack.SelectedIndexChanged += this.comboBoxRack_SelectedIndexChanged;
                this.textBoxSerialNumber.TextChanged += this.SettingChanged;
                this.checkBoxStirrer.CheckedChanged += this.SettingChanged;
            }
            else
            {
                this.comboBoxInstruments.SelectedIndexChanged -= this.comboBoxInstruments_SelectedIndexChanged;
                this.comboBoxMSB1.SelectedIndexChanged -= this.ComboBoxMsb1SelectedIndexChanged;
                this.comboBoxMSB2.SelectedIndexChanged -= this.ComboBoxMsb2SelectedIndexChanged;
                this.comboBoxMSB3.SelectedIndexChanged -= this.ComboBoxMsb3SelectedIndexChanged;
                this.comboBoxRack.SelectedIndexChanged -= this.comboBoxRack_SelectedIndexChanged;
                this.textBoxSerialNumber.TextChanged -= this.SettingChanged;
                this.checkBoxStirrer.CheckedChanged -= this.SettingChanged;
            }
        }

        /// <summary>
        /// Unlike ChangeInstrumentType, this also requires an instrument to be selected before a
        /// configure button is enabled.
        /// </summary>
        private void EnableDisableControls()
        {
           if (this.InvokeRequired)
           {
               this.Invoke(new Action(this.EnableDisableControls));
               return;
           }

            this.buttonConfigureMSB1.Enabled = this.comboBoxInstruments.SelectedIndex > -1 && this.comboBoxMSB1.SelectedIndex > -1 && ((InstrumentsInstrument)this.comboBoxMSB1.SelectedItem).DisplayType == "800";
            this.buttonConfigureMSB2.Enabled = this.comboBoxInstruments.SelectedIndex > -1 && this.comboBoxMSB2.SelectedIndex > -1 && ((InstrumentsInstrument)this.comboBoxMSB2.SelectedItem).DisplayType == "800";
            this.buttonConfigureMSB3.Enabled = this.comboBoxInstruments.SelectedIndex > -1 && this.comboBoxMSB3.SelectedIndex > -1 && ((InstrumentsInstrument)this.comboBoxMSB3.SelectedItem).DisplayType == "800";
        }

        private string GetAddress(string[] serialNumbers)
        {
            return string.Join(";", serialNumbers);
        }

        /// <summary>
        /// Compares only serial, name and stirrer with the stored configuration; a null stored
        /// stirrer counts as unchecked.
        /// </summary>
        private bool IsConfigChanged()
        {
            var stirrer = false;

            if (this.configurationObject.Instrument.Stirrer.HasValue)
            {
                stirrer = this.configurationObject.Instrument.Stirrer.Value;
            }

            return this.textBoxSerialNumber.Text != this.configurationObject.ConnectionInfo.Address
                   || this.textBoxName.Text != this.configurationObject.DeviceName
                   || this.checkBoxStirrer.Checked != stirrer;
        }

        /// <summary>
        /// The slot combos match each device's Type against DisplayType, their ValueMember.
        /// ChangeInstrumentType must run after them because it reads their selections; the
        /// instrument combo is set next, which is safe only with its handler detached.
        /// </summary>
        private void RefreshConfigurationSettings()
        {
            this.textBoxSerialNumber.Text = this.configurationObject.ConnectionInfo.Address;
            this.textBoxName.Text = this.configurationObject.DeviceName;
            
            foreach (InstrumentMsbDevice dev in this.configurationObject.Instrument.MsbDevices)
            {
                switch (dev.Index)
                {
                    case 0:
                        {
                            this.comboBoxMSB1.SelectedValue = dev.Type;
                            break;
                        }

                    case 1:
                        {
                            this.comboBoxMSB2.SelectedValue = dev.Type;
                            break;
                        }

                    case 2:
                        {
                            this.comboBoxMSB3.SelectedValue = dev.Type;
                            break;
                        }

                    // Devices with index -1 are skipped; any other index outside 0 to 2 throws
                    // ArgumentException.
                    case -1:
                    {
                        break;
                    }

                    default:
                        throw new ArgumentException("MsbDevice index out of range", dev.Index.ToString());
                }
            }

            this.ChangeInstrumentType();

            this.comboBoxInstruments.SelectedValue = this.configurationObject.Instrument.FirmwareReplyType;

            // A null stirrer or rack code leaves the checkbox or rack combo as it is.
            if (this.configurationObject.Instrument.Stirrer != null)
            {
                this.checkBoxStirrer.Checked = this.configurationObject.Instrument.Stirrer.Value;
            }

            if (this.configurationObject.Instrument.RackCode != null)
            {
                this.comboBoxRack.SelectedValue = this.configurationObject.Instrument.RackCode;
            }
        }

        /// <summary>
        /// Only digits and control keys such as Backspace get through; once the text has 6
        /// characters, every non-control key is rejected as well.
        /// </summary>
        private void textBoxSerialNumber_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!(char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar)) || (this.textBoxSerialNumber.Text.Length >= 6 && !char.IsControl(e.KeyChar)))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Dirty stays set once any edit has set it, and otherwise is computed from the serial
        /// number, name and stirrer.
        /// </summary>
        private void SettingChanged(object sender, EventArgs e)
        {
            // Button state is updated on every tracked edit.
            this.EnableDisableControls();
            this.Dirty = this.Dirty || this.IsConfigChanged();
        }

        /// <summary>
        /// Checks the type again so only an "800" slot opens the dialog; each slot button passes
        /// its own index.
        /// </summary>
        private void buttonConfigureMSB1_Click(object sender, EventArgs e)
        {
            if (((InstrumentsInstrument)this.comboBoxMSB1.SelectedItem).DisplayType == "800")
            {
                this.ShowDosinoSettingsForm(0);
            }
        }

        private void buttonConfigureMSB2_Click(object sender, EventArgs e)
        {
            if (((InstrumentsInstrument)this.comboBoxMSB2.SelectedItem).DisplayType == "800")
            {
                this.ShowDosinoSettingsForm(1);
            }
        }

        private void buttonConfigureMSB3_Click(object sender, EventArgs e)
        {
            if (((InstrumentsInstrument)this.comboBoxMSB3.SelectedItem).DisplayType == "800")
            {
                this.ShowDosinoSettingsForm(2);
            }
        }

        /// <summary>
        /// Defaults are volume 10 and a DeviceId counted from slots 1 and 2, as for slot 3 in
        /// GetConfigSettings. An existing device for the slot overrides them; int.TryParse sets
        /// volume to 0 if its Volume is not an integer, e.g. "abc".
        /// </summary>
        private void ShowDosinoSettingsForm(int msbIndex)
        {
            var volume = 10;
            var deviceId = 1;
            var serialNo = string.Empty;

            if (this.comboBoxMSB1.SelectedIndex > 0 && this.comboBoxMSB2.SelectedIndex > 0)
            {
                deviceId = 3;
            }
            else if (this.comboBoxMSB1.SelectedIndex > 0 || this.comboBoxMSB2.SelectedIndex > 0)
            {
                deviceId = 2;
            }

            var configDosino = this.configurationObject.Instrument.MsbDevices.Find(dev => dev.Index == msbIndex);

            if (configDosino != null)
            {
                if (configDosino.Volume != null)
                {
                    int.TryParse(configDosino.Volume, out volume);
                }

                deviceId = configDosino.DeviceId;
                serialNo = configDosino.Serial;
            }

            // A Dosino for the slot is created now if missing, and it stays in the list even if
            // the dialog is cancelled; an existing one only gets its DeviceID updated.
            var dosino = this.configurationObject.Dosinos.Find(dos => dos.Index == msbIndex);
            if (dosino == null)
            {
                dosino = Dosino.CreateNew(0, this.staticInstrumentConfiguration.FirmwareReplyType, deviceId, msbIndex, this.staticInstrumentConfiguration.FullDescription, serialNo, "800", volume);
                this.configurationObject.Dosinos.Add(dosino);
            }
            else
            {
                dosino.DeviceID = deviceId;
            }

            // The dialog edits a deep copy, so Cancel leaves the stored Dosino as it was.
            var dosSettings = new Velvivel.IC.RCNet.DosinoSettings.DosinoSettings { MethodDosino = DeepClone(dosino) };
            if (dosSettings.ShowDialog(this) == DialogResult.OK)
            {
                // On OK a missing device is added with name "DosUnits" and no serial; an existing
                // one only takes the new volume.
                if (configDosino == null)
                {
                    var type = string.Empty;
                    var description = string.Empty;

                    switch (msbIndex)
                    {
                        case 0:
                            {
                                type = ((InstrumentsInstrument)this.comboBoxMSB1.SelectedItem).DisplayType;
                                description = ((InstrumentsInstrument)this.comboBoxMSB1.SelectedItem).Description;
                                break;
                            }

                        case 1:
                            {
                                type = ((InstrumentsInstrument)this.comboBoxMSB2.SelectedItem).DisplayType;
                                description = ((InstrumentsInstrument)this.comboBoxMSB2.SelectedItem).Description;
                                break;
                            }

                        case 2:
                            {
                                type = ((InstrumentsInstrument)this.comboBoxMSB3.SelectedItem).DisplayType;
                                description = ((InstrumentsInstrument)this.comboBoxMSB3.SelectedItem).Description;
                                break;
                            }
                    }

                    var newDevice = new InstrumentMsbDevice
                    {
                        Type = type,
                        Index = msbIndex,
                        Description = description,
                        Name = "DosUnits",
                        DeviceId = deviceId,
                        Volume = dosSettings.MethodDosino.Volume.ToString()
                    };

                    this.configurationObject.Instrument.MsbDevices.Add(newDevice);
                }
                else
                {
                    configDosino.Volume = dosSettings.MethodDosino.Volume.ToString();
                }

                // The edited copy replaces the slot's Dosino, then the list is sorted by slot
                // index and DeviceIDs are renumbered 1 to n as in UpdateDosinoCollection.
                this.configurationObject.Dosinos.RemoveAll(dos => dos.Index == msbIndex);
                dosino = DeepClone(dosSettings.MethodDosino);
                this.configurationObject.Dosinos.Add(dosino);
                this.configurationObject.Dosinos.Sort((x, y) => x.Index.CompareTo(y.Index));
                for (var index = 0; index < this.configurationObject.Dosinos.Count; index++)
                {
                    this.configurationObject.Dosinos[index].DeviceID = index + 1;
                }

                this.Dirty = true;
            }

            // A form shown with ShowDialog is not disposed on closing, so it is disposed here on
            // both OK and Cancel.
            dosSettings.Dispose();
        }

        /// <summary>
        /// Copies through an XML round trip, so only members XmlSerializer writes are carried over.
        /// </summary>
        private static Dosino DeepClone(Dosino source)
        {
            return Deserialize(Serialize(source));
        }

        /// <summary>
        /// Serialization errors are logged and an empty string is returned instead of throwing.
        /// </summary>
        private static string Serialize(Dosino dosino)
        {
            Velvivel.IC.RCNet.Helper.Debug.Log(1, "Start");
            var result = string.Empty;
            try
            {
                var xs = new XmlSerializer(dosino.GetType());
                using (var textWriter = new StringWriter())
                {
                    xs.Serialize(textWriter, dosino);
                    result = textWriter.ToString();
                }
            }
            catch (Exception ex)
            {
                Velvivel.IC.RCNet.Helper.Debug.LogErrorFormat(1, "{0}", ex);
            }
            Velvivel.IC.RCNet.Helper.Debug.Log(1, "End");
            return result;
        }

        /// <summary>
        /// Unknown nodes and attributes are logged through the handlers below rather than stopping
        /// deserialization.
        /// </summary>
        private static Dosino Deserialize(string dosinoXml)
        {
            Velvivel.IC.RCNet.Helper.Debug.Log(1, "start");
            var xs = new XmlSerializer(typeof(Dosino));
            xs.UnknownNode += OnDeserializeUnknownNode;
            xs.UnknownAttribute += OnDeserializeUnknownAttribute;
            using (var textWriter = new StringReader(dosinoXml))
            {
                Velvivel.IC.RCNet.Helper.Debug.Log(1, "end");
                return xs.Deserialize(textWriter) as Dosino;
            }
        }

        /// <summary>
        /// Logs each unknown XML attribute by name and value.
        /// </summary>
        private static void OnDeserializeUnknownAttribute(object sender, XmlAttributeEventArgs e)
        {
            Velvivel.IC.RCNet.Helper.Debug.LogErrorFormat(1, "Unknown attribute: {0}=\"{1}\"", e.Attr.Name, e.Attr.Value);
        }

        /// <summary>
        /// Logs each unknown XML node by name and text.
        /// </summary>
        private static void OnDeserializeUnknownNode(object sender, XmlNodeEventArgs e)
        {
            Velvivel.IC.RCNet.Helper.Debug.LogErrorFormat(1, "Unknown node: {0}, {1}", e.Name, e.Text);
        }

        #endregion
    }
}
