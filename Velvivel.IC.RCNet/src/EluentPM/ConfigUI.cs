/*
 * Provides the configuration control for an eluent production module. The user picks an instrument
 * from the "941" catalog list, enters a name and a serial of 4 to 6 digits, and for each of four
 * sensor slots chooses a rod length and whether an MSB device is attached; UpdateMode derives the
 * matching mode combo from those two choices. SetConfigSettings parses the host's XML into
 * configurationObject, and LoadDefaultSettings then binds the combos and restores their selections
 * from the stored module and MSB devices. GetConfigSettings works the other way: it turns combo
 * positions into an EluentPModule with level sensors and Dosinos and serializes the whole object
 * to XML. ShowDosinoSettingsForm edits one Dosino through a dialog and writes the result into both
 * the MSB device list and the Dosino list, while public entry points re-run themselves on the UI
 * thread through Invoke when called from another thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.Types;
using Agilent.RapidControl.UI.ConfigInterfaces;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Velvivel.IC.Method.Instruments.MSBDevices;
using Velvivel.IC.Method.Instruments.Modules;
using Velvivel.IC.RCNet.DosinoSettings;
using Velvivel.IC.RCNet.EluentPM;
using Velvivel.IC.RCNet.Helper;
using Dosino = Velvivel.IC.Method.Instruments.MSBDevices.Dosino;

namespace Velvivel.IC.RCNet.EluentPM
{
    public partial class ConfigUI : WinFormsControlBase, IRCUIConfigControl
    {
        #region Fields

        /// <summary>
        /// Catalog entries of type "941", filled once in the constructor and shown in
        /// comboBoxInstruments through instrumentsBindingSource.
        /// </summary>
        private readonly List<InstrumentsInstrument> instruments = new List<InstrumentsInstrument>();
        private readonly BindingSource instrumentsBindingSource = new BindingSource();
        /// <summary>
        /// One BindingSource per slot, all over the same list: combos sharing a single
        /// BindingSource would share its current position, so picking a mode in one slot would move
        /// the other three as well. The MSB and rod-length arrays below follow the same rule.
        /// </summary>
        private readonly BindingSource[] modeBindingSource = { new BindingSource(), new BindingSource(), new BindingSource(), new BindingSource() };
        private readonly BindingSource[] msbBindingSource = { new BindingSource(), new BindingSource(), new BindingSource(), new BindingSource() };
        private readonly BindingSource[] rodLengthBindingSource = { new BindingSource(), new BindingSource(), new BindingSource(), new BindingSource() };

        /// <summary>
        /// Backing field for Dirty; assign through the property so that DirtyEvent fires.
        /// </summary>
        private bool dirty;

        /// <summary>
        /// Catalog entry of the chosen instrument, null until one is selected in the combo or found
        /// by firmware reply type. GetConfigSettings and ShowDosinoSettingsForm read its
        /// FirmwareReplyType and FullDescription.
        /// </summary>
        private InstrumentsInstrument staticInstrumentConfiguration;
        /// <summary>
        /// Working configuration that the Get and Set methods read and write; SetConfigSettings
        /// replaces it with the deserialized object.
        /// </summary>
        private ConfigurationObject configurationObject = new ConfigurationObject("config", DeviceControl.DeviceTypeEnum.EluentPM);

        #endregion Fields

        #region Events

        /// <summary>
        /// Each event starts with an empty delegate, so raising it, as Dirty does with
        /// DirtyEvent(), needs no null check even when nothing has subscribed.
        /// </summary>
        public event DirectControlEventHandler DirectControl = delegate { };

        public event DirtyEventHandler DirtyEvent = delegate { };

        public event DriverRequestEventHandler DriverRequest = delegate { };

        public event LogEntryEventHandler LogEntry = delegate { };

        public event RequestResponseEventHandler RequestResponse = delegate { };

        #endregion Events

        /// <summary>
        /// Builds the fixed option lists for the combos; binding them to the combos happens later
        /// in LoadDefaultSettings, on Load and again in SetConfigSettings.
        /// </summary>
        public ConfigUI()
        {
            Debug.Log(1, string.Empty);

            Application.EnableVisualStyles();

            InitializeComponent();

            try
            {
                // fill the combobox with all the 941 instruments
                instruments.AddRange(InstrumentConfigurationsHelper.GetInstrumentByInstrumentType("941"));
                instrumentsBindingSource.DataSource = instruments;

                // Rod-length choices in the order None, Short, Long. UpdateMode and
                // GetConfigSettings read positions 0 to 2 of this list as SelectedIndex, so the
                // order here must stay as it is.
                List<InstrumentsInstrument> rodLengths = new List<InstrumentsInstrument>
                {
                    new InstrumentsInstrument
                    {
                        Type = EluentPModule.EluentPMRodLength.None.ToString(),
                        FullDescription = "None"
                    },
                    new InstrumentsInstrument
                    {
                        Type = EluentPModule.EluentPMRodLength.Short.ToString(),
                        FullDescription = "Short"
                    },
                    new InstrumentsInstrument
                    {
                        Type = EluentPModule.EluentPMRodLength.Long.ToString(),
                        FullDescription = "Long"
                    },
                };

                rodLengthBindingSource[0].DataSource = rodLengths;
                rodLengthBindingSource[1].DataSource = rodLengths;
                rodLengthBindingSource[2].DataSource = rodLengths;
                rodLengthBindingSource[3].DataSource = rodLengths;

                // Mode choices. UpdateMode selects them by position (0 None, 1 and 2 monitoring, 3
                // and 4 production), and GetConfigSettings casts the position straight to
                // EluentPMMode, so the list order has to follow the enum's numeric order.
                List<InstrumentsInstrument> modes = new List<InstrumentsInstrument>
                {
                    new InstrumentsInstrument
                    {
                        Type = EluentPModule.EluentPMMode.None.ToString(),
                        FullDescription = "None"
                    },
                    new InstrumentsInstrument
                    {
                        Type = (EluentPModule.EluentPMMode.MonitoringFull).ToString(),
                        FullDescription = "Monitoring Full"
                    },
                    new InstrumentsInstrument
                    {
                        Type = (EluentPModule.EluentPMMode.MonitoringEmpty).ToString(),
                        FullDescription = "Monitoring Empty"
                    },
                    new InstrumentsInstrument
                    {
                        Type = (EluentPModule.EluentPMMode.ProductionFull).ToString(),
                        FullDescription = "Production Full"
                    },
                    new InstrumentsInstrument
                    {
                        Type = (EluentPModule.EluentPMMode.ProductionEmpty).ToString(),
                        FullDescription = "Production Empty"
                    },
                };
                modeBindingSource[0].DataSource = modes;
                modeBindingSource[1].DataSource = modes;
                modeBindingSource[2].DataSource = modes;
                modeBindingSource[3].DataSource = modes;

                // Position 0 means no MSB device and position 1 is a clone of the first "800"
                // catalog entry; the handlers treat any position above 0 as an MSB being present.
                List<InstrumentsInstrument> msbOptions = new List<InstrumentsInstrument>
                {
                    new InstrumentsInstrument
                    {
                        Type = "None",
                        FullDescription = "None"
                    },
                    InstrumentConfigurationsHelper.GetInstrumentByInstrumentType("800").First().Clone()
                };

                msbBindingSource[0].DataSource = msbOptions;
                msbBindingSource[1].DataSource = msbOptions;
                msbBindingSource[2].DataSource = msbOptions;
                msbBindingSource[3].DataSource = msbOptions;

                // The sensor slots stay disabled until RefreshStaticInstrumentConfiguration sees
                // an instrument selection.
                ultraGroupBoxSensor.Enabled = false;
            }
            catch (Exception ex)
            {
                Debug.LogError(1, ex.Message);
                throw;
            }
        }

        #region Properties

        /// <summary>
        /// Raises DirtyEvent only when the value actually changes, so repeated assignments of true
        /// fire the event once.
        /// </summary>
        private bool Dirty
        {
            get => dirty;
            set
            {
                if (dirty == value)
                {
                    return;
                }

                dirty = value;

                DirtyEvent();
            }
        }

        /// <summary>
        /// Module parsed from the stored XML by LoadDefaultSettings, and only while this is still
        /// null. RefreshConfigurationSettings restores the slot combos from its lists.
        /// </summary>
        private EluentPModule EluentPModule { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        ///  Retrieve the Configuration settings (as Xml), previously configured through the UI
        /// </summary>
        public void GetConfigSettings(out string xmlConfigSettings)
        {
            // Any exception below ends in the catch with a null result and Dirty left unchanged.
            // This includes a null staticInstrumentConfiguration when no instrument was chosen and
            // an MSB volume that does not parse.
            try
            {
                if (InvokeRequired)
                {
                    // A lambda cannot capture an out parameter, so the marshalled call writes into
                    // this local. Invoke waits for the call to finish, and the local is then
                    // copied out.
                    string settings = string.Empty;
                    Invoke(new Action(() => GetConfigSettings(out settings)));
                    xmlConfigSettings = settings;
                    return;
                }

                // DeviceID comes from the catalog entry that has the same firmware reply type, and
                // the serial number also serves as the connection address.
                configurationObject.DeviceID = InstrumentConfigurationsHelper
                    .GetInstrumentByFirmwareReplyType(staticInstrumentConfiguration.FirmwareReplyType).AutoConfigId;
                configurationObject.ConnectionInfo.Address = textBoxSerialNumber.Text;
                configurationObject.SerialNumber = textBoxSerialNumber.Text;
                configurationObject.Instrument.FirmwareReplyType = staticInstrumentConfiguration.FirmwareReplyType;
                configurationObject.DeviceName = textBoxName.Text;
                // Extension modules and the old module XML are cleared so that the output holds
                // only the module rebuilt below.
                configurationObject.Instrument.ExtensionModules.Clear();
                configurationObject.Instrument.InstrumentEluentPM = null;

                // The casts turn each combo position into an enum value, so position 0 maps to the
                // enum's zero value; an unselected combo (-1) yields -1.
                EluentPModule eluentPModule = new EluentPModule
                {
                    Dosinos = new List<Dosino>(),
                    RodLengths = new List<EluentPModule.EluentPMRodLength>
                    {
                        (EluentPModule.EluentPMRodLength)comboBoxRodLength1.SelectedIndex,
                        (EluentPModule.EluentPMRodLength)comboBoxRodLength2.SelectedIndex,
                        (EluentPModule.EluentPMRodLength)comboBoxRodLength3.SelectedIndex,
                        (EluentPModule.EluentPMRodLength)comboBoxRodLength4.SelectedIndex
                    },
                    Modes = new List<EluentPModule.EluentPMMode>
                    {
                        (EluentPModule.EluentPMMode)comboBoxMode1.SelectedIndex,
                        (EluentPModule.EluentPMMode)comboBoxMode2.SelectedIndex,
                        (EluentPModule.EluentPMMode)comboBoxMode3.SelectedIndex,
                        (EluentPModule.EluentPMMode)comboBoxMode4.SelectedIndex,
                    },
                    MsbDevices =  new List<EluentPModule.EluentPMMsbDevices>
                    {
                        (EluentPModule.EluentPMMsbDevices)comboBoxMSB1.SelectedIndex,
                        (EluentPModule.EluentPMMsbDevices)comboBoxMSB2.SelectedIndex,
                        (EluentPModule.EluentPMMsbDevices)comboBoxMSB3.SelectedIndex,
                        (EluentPModule.EluentPMMsbDevices)comboBoxMSB4.SelectedIndex,
                    }
                };

                // The Dosino list is rebuilt from scratch out of MsbDevices, so only the Serial
                // and Volume stored on each MSB device carry over from earlier dialog edits;
                // dosinoDeviceId numbers the new Dosinos in the order they are created.
                configurationObject.Dosinos.Clear();
                int dosinoDeviceId = 0;
                // Slot 1 is added whenever its rod combo has any selection, including None, which
                // makes the sensor inactive. This slot has no MSB lookup, so its sensor never gets
                // a DosingDevice.
                if (comboBoxRodLength1.SelectedIndex >= 0)
                {
                    EluentLevelSensor eps = new EluentLevelSensor
                    {
                        Active = comboBoxRodLength1.SelectedIndex > 0,
                        Type = comboBoxRodLength1.Text,
                        DeviceID = 0,
                        DosingDevice = null,
                        Index = 1,                 // (all EPM)
                        InstrumentID = 1,          // (all EPM)
                        Mode = EluentLevelSensor.ProductionMode.Full,          // EPM OPT 1 always '1' = Production Mode Full
                        Monitoring = EluentLevelSensor.MonitoringAction.RecordMessage,     // EPM OPT 1 always '1' = Monitoring Action Record Message
                        Dosinos = new List<Dosino>()
                    };

                    // A mode position above 2, one of the last two entries of the mode list,
                    // switches the sensor to Empty; positions 0 to 2 keep it at Full.
                    if (comboBoxMode1.SelectedIndex > 2)
                    {
                        eps.Mode = EluentLevelSensor.ProductionMode.Empty;
                    }

                    eluentPModule.EluentLevelSensors.Add(eps);
                }

                if (comboBoxRodLength2.SelectedIndex >= 0)
                {
                    EluentLevelSensor eps = new EluentLevelSensor
                    {
                        Active = comboBoxRodLength2.SelectedIndex > 0,
                        Type = comboBoxRodLength2.Text,
                        DeviceID = 0,
                        DosingDevice = null,
                        Index = 2,                 // (all EPM)
                        InstrumentID = 1,          // (all EPM)
                        Mode = EluentLevelSensor.ProductionMode.Full,          // EPM OPT 1 always '1' = Production Mode Full
                        Monitoring = EluentLevelSensor.MonitoringAction.RecordMessage,     // EPM OPT 1 always '1' = Monitoring Action Record Message
                        Dosinos = new List<Dosino>()
                    };

                    if (comboBoxMode2.SelectedIndex > 2)
                    {
                        eps.Mode = EluentLevelSensor.ProductionMode.Empty;
                    }

                    // Slot 2 pairs with the MSB device of Index 1; in general slot n uses Index
                    // n-1. With an MSB chosen, a Dosino is built from that device's serial and
                    // volume, and Int32.Parse throws on a non-numeric volume, which sends the
                    // method to the catch. With None chosen, the stored device for this index is
                    // deleted so that it is not serialized.
                    if (comboBoxMSB2.SelectedIndex > 0)
                    {
                        foreach (InstrumentMsbDevice msbDevice in configurationObject.Instrument.MsbDevices)
                        {
                            if (msbDevice.Index == 1)
                            {
                                Dosino dosino = Dosino.CreateNew(0, staticInstrumentConfiguration.FirmwareReplyType, dosinoDeviceId, msbDevice.Index,
                                    staticInstrumentConfiguration.FullDescription, msbDevice.Serial, "800", Int32.Parse(msbDevice.Volume));
                                configurationObject.Dosinos.Add(dosino);
                                dosinoDeviceId++;

                                eps.DosingDevice = dosino;
                                break;
                            }
                        }
                    }
                    else
                    {
                        configurationObject.Instrument.MsbDevices.RemoveAll(dos => dos.Index == 1);
                    }

                    eluentPModule.EluentLevelSensors.Add(eps);
                }


                if (comboBoxRodLength3.SelectedIndex >= 0)
                {
                    EluentLevelSensor eps = new EluentLevelSensor
                    {
                        Active = comboBoxRodLength3.SelectedIndex > 0,
                        Type = comboBoxRodLength3.Text,
                        DeviceID = 0,
                        DosingDevice = null,
                        Index = 3,                 // (all EPM)
                        InstrumentID = 1,          // (all EPM)
                        Mode = EluentLevelSensor.ProductionMode.Full,          // EPM OPT 1 always '1' = Production Mode Full
                        Monitoring = EluentLevelSensor.MonitoringAction.RecordMessage,     // EPM OPT 1 always '1' = Monitoring Action Record Message
                        Dosinos = new List<Dosino>()
                    };

                    if (comboBoxMode3.SelectedIndex > 2)
                    {
                        eps.Mode = EluentLevelSensor.ProductionMode.Empty;
                    }

                    // Same steps as slot 2, this time against MSB Index 2.
                    if (comboBoxMSB3.SelectedIndex > 0)
                    {
                        foreach (InstrumentMsbDevice msbDevice in configurationObject.Instrument.MsbDevices)
                        {
                            if (msbDevice.Index == 2)
                            {
                                Dosino dosino = Dosino.CreateNew(0, staticInstrumentConfiguration.FirmwareReplyType, dosinoDeviceId, msbDevice.Index,
                                    staticInstrumentConfiguration.FullDescription, msbDevice.Serial, "800", Int32.Parse(msbDevice.Volume));
                                configurationObject.Dosinos.Add(dosino);
                                dosinoDeviceId++;

                                eps.DosingDevice = dosino;
                                break;
                            }
                        }
                    }
                    else
                    {
                        configurationObject.Instrument.MsbDevices.RemoveAll(dos => dos.Index == 2);
                    }

                    eluentPModule.EluentLevelSensors.Add(eps);
                }



                if (comboBoxRodLength4.SelectedIndex >= 0)
                {
                    EluentLevelSensor eps = new EluentLevelSensor
                    {
                        Active = comboBoxRodLength4.SelectedIndex > 0,
                        Type = comboBoxRodLength4.Text,
                        DeviceID = 0,
                        DosingDevice = null,
                        Index = 4,                 // (all EPM)
                        InstrumentID = 1,          // (all EPM)
                        Mode = EluentLevelSensor.ProductionMode.Full,          // EPM OPT 1 always '1' = Production Mode Full
                        Monitoring = EluentLevelSensor.MonitoringAction.RecordMessage,     // EPM OPT 1 always '1' = Monitoring Action Record Message
                        Dosinos = new List<Dosino>()
                    };

                    if (comboBoxMode4.SelectedIndex > 2)
                    {
                        eps.Mode = EluentLevelSensor.ProductionMode.Empty;
                    }

                    // Same steps as slot 2, against MSB Index 3. As the last slot it does not
                    // advance dosinoDeviceId.
                    if (comboBoxMSB4.SelectedIndex > 0)
                    {
                        foreach (InstrumentMsbDevice msbDevice in configurationObject.Instrument.MsbDevices)
                        {
                            if (msbDevice.Index == 3)
                            {
                                Dosino dosino = Dosino.CreateNew(0, staticInstrumentConfiguration.FirmwareReplyType, dosinoDeviceId, msbDevice.Index,
                                    staticInstrumentConfiguration.FullDescription, msbDevice.Serial, "800", Int32.Parse(msbDevice.Volume));
                                configurationObject.Dosinos.Add(dosino);

                                eps.DosingDevice = dosino;
                                break;
                            }
                        }
                    }
                    else
                    {
                        configurationObject.Instrument.MsbDevices.RemoveAll(dos => dos.Index == 3);
                    }

                    eluentPModule.EluentLevelSensors.Add(eps);
                }

                // Every Dosino is attached to every level sensor, not only to the sensor whose
                // DosingDevice it is, and also to the module's own list. For example, two Dosinos
                // and four sensors give eight sensor entries.
                foreach (Dosino dosino in configurationObject.Dosinos)
                {
                    foreach (EluentLevelSensor sensor in eluentPModule.EluentLevelSensors)
                    {
                        sensor.Dosinos.Add(dosino);
                    }

                    eluentPModule.Dosinos.Add(dosino);
                }

                if (configurationObject.Instrument.MsbDevices.Count > 0)
                {
                    // Sorting by Index and then counting from 0 gives the sequential DeviceIds.
                    // For example, devices with Index 3 and Index 1 end up as Index 1 with
                    // DeviceId 0 and Index 3 with DeviceId 1.
                    configurationObject.Instrument.MsbDevices.Sort((x, y) => x.Index.CompareTo(y.Index));

                    dosinoDeviceId = 0;
                    foreach (var device in configurationObject.Instrument.MsbDevices)
                    {
                        // Adjust DeviceId to ensure sequential mapping  with the modules DeviceID
                        device.DeviceId = dosinoDeviceId++;
                    }
                }

                // The module is stored as its own XML string inside the instrument entry, at Index
                // 0.
                configurationObject.Instrument.InstrumentEluentPM = new InstrumentInstrumentEluentPM
                {
                    Index = 0,
                    EluentProductionModule = eluentPModule.Xml()
                };

                SerializableHelper.GetXml(configurationObject, out xmlConfigSettings);
                Debug.Log(1, xmlConfigSettings);

                // Dirty is cleared only after serialization has succeeded.
                Dirty = false;
            }
            catch (Exception)
            {
                xmlConfigSettings = null;
            }
        }

        /// <summary>
        ///  Retrieves the Connection info on the UI
        /// </summary>
        public void GetConnectionInfo(out IRCConnectionInfo connectionInfo)
        {
            Debug.Log(1, string.Empty);

            // The address is refreshed from the serial text before the connection info is handed
            // out, so the result reflects edits that have not been saved yet.
            configurationObject.ConnectionInfo.Address = textBoxSerialNumber.Text;
            connectionInfo = configurationObject.ConnectionInfo;
        }

        /// <summary>
        ///  Determines if the User have changed the UI Configuration
        /// </summary>
        public bool IsDirty()
        {
            // When called from another thread, re-runs itself on the UI thread and returns that
            // result.
            if (InvokeRequired)
            {
                return Invoke(new Func<bool>(IsDirty));
            }

            return Dirty;
        }

        /// <summary>
        ///  Returns the Simulation Results from the UI
        /// </summary>
        public void ReturnedRequestResponse(string xmlResponse)
        {
            throw new NotImplementedException("This method serves no purpose in the context of the Velvivel IC Driver.");
        }

        /// <summary>
        ///  Set the Configuration on the UI from xml
        /// </summary>
        public void SetConfigSettings(string xmlConfigSettings)
        {
            Debug.Log(1, xmlConfigSettings);

            // Marshals to the UI thread like the other entry points; Invoke blocks until the whole
            // load has completed.
            if (InvokeRequired)
            {
                Invoke(new Action(() => SetConfigSettings(xmlConfigSettings)));
                return;
            }

            // A false result from SetXml throws RCFatalException before any control is touched.
            if (!SerializableHelper.SetXml(out configurationObject, xmlConfigSettings))
            {
                throw new RCFatalException("configuration settings are invalid. could not set the configuration settings");
            }

            // Runs before staticInstrumentConfiguration is reassigned below, so it still sees the
            // previous instrument. On the first load that value is null, and the instrument
            // selection is cleared.
            LoadDefaultSettings();

            // Selecting this entry in the combo through the refresh methods can raise
            // ComboBoxInstruments_SelectedIndexChanged, which replaces the name text with the
            // catalog description and sets Dirty.
            staticInstrumentConfiguration = InstrumentConfigurationsHelper
                .GetInstrumentByFirmwareReplyType(configurationObject.Instrument.FirmwareReplyType);

            if (staticInstrumentConfiguration != null)
            {
                //IC instrument found
                RefreshStaticConfigurationSettings();
            }
            else
            {
                //not an IC instrument so refresh as a new one
                RefreshStaticInstrumentConfiguration();
            }

            // Loading runs combo handlers that set Dirty to true; resetting it here makes freshly
            // loaded settings read as unchanged.
            Dirty = false;
        }

        /// <summary>
        ///  Set the Connection Info on the UI from xml text
        /// </summary>
        public void SetConnectionInfo(IRCConnectionInfo connectionInfo)
        {
            Debug.Log(1, string.Empty);

            // The cast throws InvalidCastException if the host passes any other IRCConnectionInfo
            // implementation.
            configurationObject.ConnectionInfo = (USBConnectionInfo)connectionInfo;

            textBoxSerialNumber.Text = configurationObject.ConnectionInfo.Address;
        }



        /// <summary>
        ///  Disables or Enables the UI
        /// </summary>
        public void SetReadOnlyMode(bool readOnly)
        {
            if (InvokeRequired)
            {
                Invoke(new Action(() => SetReadOnlyMode(readOnly)));
                return;
            }

            // Disabling the control also disables all of its child controls.
            Enabled = !readOnly;
        }

        /// <summary>
        ///  Shows the help for this control
        /// </summary>
        public void ShowHelp()
        {
            Debug.Log(1, string.Empty);

            if (InvokeRequired)
            {
                Invoke(new Action(ShowHelp));
                return;
            }

            // Runs only on the UI thread, after the same Invoke check as the other entry points.
            HelpProvider.ShowHelp(this);
        }

        /// <summary>
        ///  Called by Rapid Control Application Server to validate the settings entered on the UI control
        /// </summary>
        public bool ValidateConfigSettings()
        {
            Debug.Log(1, string.Empty);

            if (InvokeRequired)
            {
                return Invoke(new Func<bool>(ValidateConfigSettings));
            }

            // The rules are checked in this order: an instrument is chosen, the name is not empty,
            // the serial has 4 to 6 characters, and the MSB devices match the MSB selections. The
            // first rule that fails returns false.
            if (comboBoxInstruments.SelectedIndex == -1)
            {
                return false;
            }

            if (textBoxName.Text == string.Empty)
            {
                return false;
            }

            if (!isValidSerialnumber(textBoxSerialNumber.Text))
            {
                return false;
            }

            //check for serialnumbers if present
            if (!IsValidMsbDevices())
            {
                return false;
            }

            Debug.Log(1, "valid=true");
            return true;
        }

        /// <summary>
        /// Copies a Dosino by round-tripping it through XML, so the dialog edits a separate object
        /// and a cancelled dialog does not alter the stored one.
        /// </summary>
        private static Dosino DeepClone(Dosino source)
        {
            return Deserialize(Serialize(source));
        }

        private static Dosino Deserialize(string dosinoXml)
        {
            Debug.Log(1, "start");
            // Unknown nodes and attributes are logged through the handlers below instead of being
            // treated as errors; XmlSerializer then skips them.
            var serializer = new XmlSerializer(typeof(Dosino));
            serializer.UnknownNode += OnDeserializeUnknownNode;
            serializer.UnknownAttribute += OnDeserializeUnknownAttribute;

            using (TextReader tr = new StringReader(dosinoXml))
            {
                Debug.Log(1, "end");
                return serializer.Deserialize(tr) as Dosino;
            }
        }

        /// <summary>
        /// Splits a ';'-separated address and drops empty entries: "1234;;5678;" gives ["1234",
        /// "5678"].
        /// </summary>
        private static string[] GetSerialNumbers(string address)
        {
            char[] delimiterChars = { ';' };

            return address.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Checks only the length: "1234" through "123456" pass and "123" fails. Digits are
        /// enforced by TextBoxSerialNumber_KeyPress, not here.
        /// </summary>
        private static bool isValidSerialnumber(string serialNumber)
        {
            return (serialNumber.Length >= 4 && serialNumber.Length <= 6);
        }

        private static void OnDeserializeUnknownAttribute(object sender, XmlAttributeEventArgs e)
        {
            Debug.LogErrorFormat(1, "Unknown attribute: {0}=\"{1}\"", e.Attr.Name, e.Attr.Value);
        }

        private static void OnDeserializeUnknownNode(object sender, XmlNodeEventArgs e)
        {
            Debug.LogErrorFormat(1, "Unknown node: {0}, {1}", e.Name, e.Text);
        }

        /// <summary>
        /// Serializes with the runtime type. On any failure it logs the error and returns an empty
        /// string instead of throwing.
        /// </summary>
        private static string Serialize(Dosino dosino)
        {
            Debug.Log(1, "Start");
            string typeXml = string.Empty;
            try
            {
                XmlSerializer ser = new XmlSerializer(dosino.GetType());
                using (StringWriter sw = new StringWriter())
                {
                    ser.Serialize(sw, dosino);
                    typeXml = sw.ToString();
                }
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
            }

            Debug.Log(1, "End");
            return typeXml;
        }

        /// <summary>
        /// Each configure button passes the zero-based MSB index, one less than its slot number:
        /// slot 1 passes 0 and slot 4 passes 3.
        /// </summary>
        private void ButtonConfigureMSB1_Click(object sender, EventArgs e)
        {
            ShowDosinoSettingsForm(0);
        }

        private void ButtonConfigureMSB2_Click(object sender, EventArgs e)
        {
            ShowDosinoSettingsForm(1);
        }

        private void ButtonConfigureMSB3_Click(object sender, EventArgs e)
        {
            ShowDosinoSettingsForm(2);
        }

        private void ButtonConfigureMSB4_Click(object sender, EventArgs e)
        {
            ShowDosinoSettingsForm(3);
        }

        private void ChangeInstrumentType()
        {
            Debug.Log(1, string.Empty);

            if (staticInstrumentConfiguration == null)
            {
                return;
            }
        }

        /// <summary>
        /// The MSB handlers pass -1 as msbIndex, so UpdateMode recomputes this slot's mode without
        /// changing the Enabled state of any MSB combo.
        /// </summary>
        private void ComboBoxMsb1_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = ((ComboBox)sender).SelectedIndex;
            int rodSelectIndex = comboBoxRodLength1.SelectedIndex;

            UpdateMode(1, -1, rodSelectIndex, index);
            buttonConfigureMSB1.Enabled = index > 0;
        }

        private void ComboBoxMsb2_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = ((ComboBox)sender).SelectedIndex;
            int rodSelectIndex = comboBoxRodLength2.SelectedIndex;

            UpdateMode(2, -1, rodSelectIndex, index);
            buttonConfigureMSB2.Enabled = index > 0;

            // When slot 2's MSB returns to None or loses its selection, the Dosino for MSB Index 1
            // is dropped, so validation and later dialogs no longer see it. Slot 1's handler has
            // no such step.
            if (index < 1)
            {
                configurationObject.Dosinos.RemoveAll(dos => dos.Index == 1);
            }
        }

        private void ComboBoxMsb3_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = ((ComboBox)sender).SelectedIndex;
            int rodSelectIndex = comboBoxRodLength3.SelectedIndex;

            UpdateMode(3, -1, rodSelectIndex, index);
            buttonConfigureMSB3.Enabled = index > 0;

            if (index < 1)
            {
                configurationObject.Dosinos.RemoveAll(dos => dos.Index == 2);
            }
        }

        private void ComboBoxMsb4_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = ((ComboBox)sender).SelectedIndex;
            int rodSelectIndex = comboBoxRodLength4.SelectedIndex;

            UpdateMode(4, -1, rodSelectIndex, index);
            buttonConfigureMSB4.Enabled = index > 0;

            if (index < 1)
            {
                configurationObject.Dosinos.RemoveAll(dos => dos.Index == 3);
            }
        }

        /// <summary>
        /// Rod handlers pass their own slot as msbIndex, so UpdateMode also updates that slot's MSB
        /// combo: slot 1's is disabled, and slots 2 to 4 are enabled unless the rod is None.
        /// </summary>
        private void ComboBoxRodLength1_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = ((ComboBox)sender).SelectedIndex;
            int msbindex = comboBoxMSB1.SelectedIndex;
            UpdateMode(1, 1, index, msbindex);
        }

        private void ComboBoxRodLength2_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = ((ComboBox)sender).SelectedIndex;
            int msbindex = comboBoxMSB2.SelectedIndex;
            UpdateMode(2, 2, index, msbindex);
        }

        private void ComboBoxRodLength3_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = ((ComboBox)sender).SelectedIndex;
            int msbindex = comboBoxMSB3.SelectedIndex;
            UpdateMode(3, 3, index, msbindex);
        }

        private void ComboBoxRodLength4_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = ((ComboBox)sender).SelectedIndex;
            int msbindex = comboBoxMSB4.SelectedIndex;
            UpdateMode(4, 4, index, msbindex);
        }

        /// <summary>
        /// Each instrument selection resets the name to the catalog description and marks the
        /// control dirty.
        /// </summary>
        private void ComboBoxInstruments_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshStaticInstrumentConfiguration();
        }

        /// <summary>
        /// Binds the combos when the control first loads; SetConfigSettings calls the same method
        /// again after loading XML.
        /// </summary>
        private void ConfigUI_Load(object sender, EventArgs e)
        {
            LoadDefaultSettings();
        }

        /// <summary>
        /// A configure button can be used only while its slot has an MSB device selected, that is,
        /// a position above 0.
        /// </summary>
        private void EnableDisableControls()
        {
            buttonConfigureMSB1.Enabled =comboBoxMSB1.SelectedIndex > 0;
            buttonConfigureMSB2.Enabled =comboBoxMSB2.SelectedIndex > 0;
            buttonConfigureMSB3.Enabled =comboBoxMSB3.SelectedIndex > 0;
            buttonConfigureMSB4.Enabled = comboBoxMSB4.SelectedIndex > 0;
        }

        /// <summary>
        /// Inverse of GetSerialNumbers: ["1234", "5678"] gives "1234;5678".
        /// </summary>
        private string GetAddress(string[] serialNumbers)
        {
            return string.Join(";", serialNumbers);
        }

        /// <summary>
        /// Compares only the serial and name text with the stored values; combo selections play no
        /// part.
        /// </summary>
        private bool IsConfigChanged()
        {
            return (textBoxSerialNumber.Text != configurationObject.ConnectionInfo.Address ||
                    textBoxName.Text != configurationObject.DeviceName );
        }

        /// <summary>
        /// Counts the slots that have an MSB selected and fails if more are selected than there are
        /// stored MSB devices; for example, three selections with two configured devices returns
        /// false. It also fails when any Dosino in the list has no serial number.
        /// </summary>
        private bool IsValidMsbDevices()
        {
            int msbCount = 0;

            if (comboBoxMSB1.SelectedIndex > 0)
            {
                msbCount++;
            }

            if (comboBoxMSB2.SelectedIndex > 0)
            {
                msbCount++;

            }


            if (comboBoxMSB3.SelectedIndex > 0)
            {
                msbCount++;

            }

            if (comboBoxMSB4.SelectedIndex > 0)
            {
                msbCount++;
            }

            if (msbCount > configurationObject.Instrument.MsbDevices.Count)
            {
                return false;
            }

            foreach (Dosino dosino in configurationObject.Dosinos)
            {
                if (string.IsNullOrEmpty(dosino.SerialNumber))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Binds each combo to its own BindingSource and restores selections from
        /// configurationObject. The later SelectedIndex assignments run the combo handlers, which
        /// recompute the modes and set Dirty.
        /// </summary>
        private void LoadDefaultSettings()
        {
            Debug.Log(1, string.Empty);

            comboBoxInstruments.DataSource = instrumentsBindingSource;
            comboBoxInstruments.ValueMember = "FirmwareReplyType";
            comboBoxInstruments.DisplayMember = "FullDescription";

            comboBoxMode1.DataSource = modeBindingSource[0];
            comboBoxMode1.ValueMember = "DisplayType";
            comboBoxMode1.DisplayMember = "FullDescription";

            comboBoxMode2.DataSource = modeBindingSource[1];
            comboBoxMode2.ValueMember = "DisplayType";
            comboBoxMode2.DisplayMember = "FullDescription";

            comboBoxMode3.DataSource = modeBindingSource[2];
            comboBoxMode3.ValueMember = "DisplayType";
            comboBoxMode3.DisplayMember = "FullDescription";

            comboBoxMode4.DataSource = modeBindingSource[3];
            comboBoxMode4.ValueMember = "DisplayType";
            comboBoxMode4.DisplayMember = "FullDescription";

            comboBoxMSB1.DataSource = msbBindingSource[0];
            comboBoxMSB1.ValueMember = "DisplayType";
            comboBoxMSB1.DisplayMember = "FullDescription";

            comboBoxMSB2.DataSource = msbBindingSource[1];
            comboBoxMSB2.ValueMember = "DisplayType";
            comboBoxMSB2.DisplayMember = "FullDescription";

            comboBoxMSB3.DataSource = msbBindingSource[2];
            comboBoxMSB3.ValueMember = "DisplayType";
            comboBoxMSB3.DisplayMember = "FullDescription";

            comboBoxMSB4.DataSource = msbBindingSource[3];
            comboBoxMSB4.ValueMember = "DisplayType";
            comboBoxMSB4.DisplayMember = "FullDescription";

            comboBoxRodLength1.DataSource = rodLengthBindingSource[0];
            comboBoxRodLength1.ValueMember = "DisplayType";
            comboBoxRodLength1.DisplayMember = "FullDescription";

            comboBoxRodLength2.DataSource = rodLengthBindingSource[1];
            comboBoxRodLength2.ValueMember = "DisplayType";
            comboBoxRodLength2.DisplayMember = "FullDescription";

            comboBoxRodLength3.DataSource = rodLengthBindingSource[2];
            comboBoxRodLength3.ValueMember = "DisplayType";
            comboBoxRodLength3.DisplayMember = "FullDescription";

            comboBoxRodLength4.DataSource = rodLengthBindingSource[3];
            comboBoxRodLength4.ValueMember = "DisplayType";
            comboBoxRodLength4.DisplayMember = "FullDescription";


            // The module XML is parsed only while no module is held, and nothing else in this
            // class resets the property, so it is read once per control instance.
            if (this.EluentPModule == null && configurationObject.Instrument.InstrumentEluentPM
                    .EluentProductionModule != null)
            {
                this.EluentPModule = EluentPModule.FromXml(configurationObject.Instrument.InstrumentEluentPM
                    .EluentProductionModule);
            }

            if (this.EluentPModule != null)
            {
                // Each stored sensor with Index 1 to 4 moves its slot's rod combo to position 1
                // (Short). RefreshConfigurationSettings below may overwrite these positions from
                // RodLengths.
                foreach (EluentLevelSensor sensor in EluentPModule.EluentLevelSensors)
                {
                    switch (sensor.Index)
                    {
                        case 1:
                            comboBoxRodLength1.SelectedIndex = 1;
                            break;
                        case 2:
                            comboBoxRodLength2.SelectedIndex = 1;
                            break;
                        case 3:
                            comboBoxRodLength3.SelectedIndex = 1;
                            break;
                        case 4:
                            comboBoxRodLength4.SelectedIndex = 1;
                            break;
                    }
                }

                // MSB device Index 0 to 3 selects position 1 in MSB combos 1 to 4, the same
                // index-to-slot offset that GetConfigSettings uses.
                foreach (InstrumentMsbDevice device in configurationObject.Instrument.MsbDevices)
                {
                    switch (device.Index)
                    {
                        case 0:
                            comboBoxMSB1.SelectedIndex = 1;
                            break;
                        case 1:
                            comboBoxMSB2.SelectedIndex = 1;

                            break;
                        case 2:
                            comboBoxMSB3.SelectedIndex = 1;

                            break;
                        case 3:
                            comboBoxMSB4.SelectedIndex = 1;
                            break;
                    }
                }
            }

            //Set config settings on the UI here
            if (staticInstrumentConfiguration != null)
            {
                // Restores the texts, the instrument and the slot selections; this path is reached
                // only when staticInstrumentConfiguration was set by an earlier load or selection.
                RefreshConfigurationSettings();
            }
            else
            {
                //no config yet (means its new), so leave the instrument selection empty
                comboBoxInstruments.SelectedIndex = -1;
            }
        }

        private void RefreshConfigurationSettings()
        {
            textBoxSerialNumber.Text = configurationObject.ConnectionInfo.Address;
            textBoxName.Text = configurationObject.DeviceName;

            ChangeInstrumentType();

            if (!string.IsNullOrEmpty(configurationObject.Instrument.FirmwareReplyType))
            {
                // SelectedValue is matched against the ValueMember FirmwareReplyType. If the
                // selection changes, ComboBoxInstruments_SelectedIndexChanged runs and sets the
                // name text to the catalog description.
                comboBoxInstruments.SelectedValue = configurationObject.Instrument.FirmwareReplyType;
            }

            if (configurationObject.Instrument.InstrumentEluentPM != null)
            {
                if (this.EluentPModule == null)
                {
                    // Without a parsed module the slot combos are left as they are, and
                    // EnableDisableControls is skipped.
                    return;
                }
            
                // MSB combos are restored before the rod lengths because each rod handler reads
                // the slot's current MSB selection to pick the mode, so the last UpdateMode for
                // each slot sees both restored values. For example, MSB position 1 and rod
                // position 2 (Long) give mode 4.
                for (int i = 0; i < this.EluentPModule.MsbDevices.Count; i++)
                {
                    switch (i)
                    {
                        case 0:
                            comboBoxMSB1.SelectedIndex = (int)this.EluentPModule.MsbDevices[i] ;
                            break;
                        case 1:
                            comboBoxMSB2.SelectedIndex = (int)this.EluentPModule.MsbDevices[i];
                            break;
                        case 2:
                            comboBoxMSB3.SelectedIndex = (int)this.EluentPModule.MsbDevices[i];
                            break;
                        case 3:
                            comboBoxMSB4.SelectedIndex = (int)this.EluentPModule.MsbDevices[i];

                            break;
                    }
                }

                for (int i = 0; i < this.EluentPModule.RodLengths.Count; i++)
                {
                    switch (i)
                    {
                        case 0:
                            comboBoxRodLength1.SelectedIndex = (int)this.EluentPModule.RodLengths[i];
                            break;
                        case 1:
                            comboBoxRodLength2.SelectedIndex = (int)this.EluentPModule.RodLengths[i];

                            break;
                        case 2:
                            comboBoxRodLength3.SelectedIndex = (int)this.EluentPModule.RodLengths[i];
                            break;
                        case 3:
                            comboBoxRodLength4.SelectedIndex = (int)this.EluentPModule.RodLengths[i];

                            break;
                    }
                }
            }

            EnableDisableControls();
        }

        /// <summary>
        /// Called on every change of the instrument combo. A null SelectedItem, meaning the
        /// selection was cleared, disables the sensor slots and keeps the previous
        /// staticInstrumentConfiguration.
        /// </summary>
        private void RefreshStaticInstrumentConfiguration()
        {
            if (comboBoxInstruments.SelectedItem != null)
            {
                ultraGroupBoxSensor.Enabled = true;
                staticInstrumentConfiguration = (InstrumentsInstrument)comboBoxInstruments.SelectedItem;
                textBoxName.Text = staticInstrumentConfiguration.FullDescription; //default name

                ChangeInstrumentType();

                Dirty = true;
            }
            else
            {
                ultraGroupBoxSensor.Enabled = false;
            }
        }

        /// <summary>
        /// Used by SetConfigSettings; unlike RefreshConfigurationSettings it restores only the
        /// serial text and the instrument selection.
        /// </summary>
        private void RefreshStaticConfigurationSettings()
        {
            textBoxSerialNumber.Text = configurationObject.ConnectionInfo.Address;

            ChangeInstrumentType();

            if (!string.IsNullOrEmpty(configurationObject.Instrument.FirmwareReplyType))
            {
                comboBoxInstruments.SelectedValue = configurationObject.Instrument.FirmwareReplyType;
            }
        }

        /// <summary>
        /// msbIndex is the zero-based MSB index, the slot number minus one. Nothing happens until
        /// an instrument is chosen, because a new Dosino needs that instrument's firmware reply
        /// type and description.
        /// </summary>
        private void ShowDosinoSettingsForm(int msbIndex)
        {
            if (staticInstrumentConfiguration == null)
            {
                return;
            }

            // Defaults for a slot with no stored MSB device. A stored device supplies its own
            // DeviceId, serial and parsed volume, and TryParse writes 0 when the volume text does
            // not parse.
            int volume = 10;
            int deviceId = 0;
            string serialNumber = string.Empty;
            InstrumentMsbDevice msbDevice = configurationObject.Instrument.MsbDevices.Find(dev => dev.Index == msbIndex);

            if (msbDevice != null)
            {

                if (msbDevice.Volume != null)
                {
                    Int32.TryParse(msbDevice.Volume, out volume);
                }

                deviceId = msbDevice.DeviceId;
                serialNumber = msbDevice.Serial;
                Int32.TryParse(msbDevice.Volume, out volume);
            }

            // If no Dosino exists for this index, one is created and added before the dialog
            // opens, so it stays in the list even if the dialog is cancelled. An existing Dosino
            // has its DeviceID reset to 0.
            Dosino dos =configurationObject.Dosinos.Find(d => d.Index == msbIndex);

            if (dos == null)
            {
                dos = Dosino.CreateNew(0, staticInstrumentConfiguration.FirmwareReplyType, deviceId, msbIndex,
                    staticInstrumentConfiguration.FullDescription, serialNumber, "800", volume);

                configurationObject.Dosinos.Add(dos);
            }
            else
            {
                dos.DeviceID = 0;
            }

            // The dialog edits a deep copy, so Cancel leaves the stored Dosino as it was, apart
            // from the steps above.
            DosinoSettings.DosinoSettings dosinoSettings = new DosinoSettings.DosinoSettings { MethodDosino = DeepClone(dos) };

            if (dosinoSettings.ShowDialog(this) == DialogResult.OK)
            {
                if (msbDevice == null)
                {
                    // A new MSB device takes the current device count as its DeviceId;
                    // GetConfigSettings renumbers all devices later.
                    deviceId= configurationObject.Instrument.MsbDevices.Count;

                    InstrumentMsbDevice newMsbDevice = new InstrumentMsbDevice
                    {
                        Type = "800",
                        Index = msbIndex,
                        Description = $"Dosino(MSB {msbIndex})",
                        Name = "DosUnits",
                        DeviceId = deviceId,
                        Volume = dosinoSettings.MethodDosino.Volume.ToString(),
                        Serial = dosinoSettings.MethodDosino.SerialNumber
                    };

                    configurationObject.Instrument.MsbDevices.Add(newMsbDevice);
                }
                else
                {
                    // For an existing device only the volume and serial are updated; its Index and
                    // DeviceId stay as they were.
                    msbDevice.Volume = dosinoSettings.MethodDosino.Volume.ToString();
                    msbDevice.Serial = dosinoSettings.MethodDosino.SerialNumber;
                }


                // Remove entry from dosino device list based on MSB Index (UI hack)
                // Dosino config object must have the correct MSB Index linked
                configurationObject.Dosinos.RemoveAll(dosino => dosino.Index == msbIndex);

                // Store dosino obj with desired MSB index link
                dos = DeepClone(dosinoSettings.MethodDosino);
                configurationObject.Dosinos.Add(dos); 

                // Sort and adjust Dosino device IDs
                configurationObject.Dosinos.Sort((x, y) => x.Index.CompareTo(y.Index));
                // After sorting by Index, each DeviceID becomes Index - 1 whatever its position in
                // the list: Dosinos for MSB indices 1 and 3 get DeviceIDs 0 and 2.
                foreach (Dosino dosino in configurationObject.Dosinos)
                {
                    dosino.DeviceID = dosino.Index-1;
                }
            }

            // A form shown with ShowDialog is not disposed when it closes, so the dialog is
            // disposed here.
            dosinoSettings.Dispose();
        }

        private void TextBoxSerialNumber_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Blocks any non-control character that is not a digit, and any non-control character
            // once six characters are present. Control keys such as Backspace are never blocked,
            // so with "123456" entered, typing 7 is rejected while Backspace still works.
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar)
                || textBoxSerialNumber.Text.Length >= 6 && !char.IsControl(e.KeyChar))
            {
                // Prevent the user from enter text other than numbers
                e.Handled = true;
            }
        }

        /// <summary>
        /// Dirty takes the result of the text comparison and replaces whatever value it held
        /// before.
        /// </summary>
        private void TextBoxSerialNumber_TextChanged(object sender, EventArgs e)
        {
            EnableDisableControls();
            Dirty = IsConfigChanged();
        }

        /// <summary>
        /// index is the slot whose mode combo is set, and msbIndex is the slot whose MSB combo gets
        /// its Enabled state, or -1 for none. The last two parameters are that slot's current rod
        /// and MSB positions.
        /// </summary>
        private void UpdateMode(int index, int msbIndex, int rodSelectedIndex, int msbSelectedIndex)
        {
            int modeIndex = 0;

            // The mode position follows from the rod and MSB choices: None gives 0; Short gives 1
            // without an MSB or 3 with one; Long gives 2 or 4. Only an MSB position of exactly 0
            // counts as no MSB, so an unselected MSB combo (-1) gives the MSB variant, while an
            // unselected rod (-1) leaves the mode at 0.
            switch (rodSelectedIndex)
            {
                case 0: // Rod = none
                    modeIndex = 0;
                    break;
                case 1: // Rod = short, // First rod checked for long 
                    modeIndex = msbSelectedIndex == 0 ? 1 : 3;
                    break;
                case 2: // Rod = long
                    modeIndex = msbSelectedIndex == 0 ? 2 : 4;
                    break;
            }

            switch (index)
            {
                case 1:
                    comboBoxMode1.SelectedIndex = modeIndex; // Set the mode combobox selected index
                    break;
                case 2:
                    comboBoxMode2.SelectedIndex = modeIndex; // Set the mode combobox selected index
                    break;
                case 3:
                    comboBoxMode3.SelectedIndex = modeIndex; // Set the mode combobox selected index
                    break;
                case 4:
                    comboBoxMode4.SelectedIndex = modeIndex; // Set the mode combobox selected index
                    break;
            }

            switch (msbIndex)
            {
                case 1:
                    // Slot 1's MSB combo is disabled whatever the rod choice, which matches
                    // GetConfigSettings never attaching a Dosino to slot 1.
                    comboBoxMSB1.Enabled = false;
                    break;
                case 2:
                    comboBoxMSB2.Enabled = rodSelectedIndex != 0;
                    break;
                case 3:
                    comboBoxMSB3.Enabled = rodSelectedIndex != 0;
                    break;
                case 4:
                    comboBoxMSB4.Enabled = rodSelectedIndex != 0;
                    break;
            }

            EnableDisableControls();
            // Any rod or MSB change marks the configuration dirty, including changes made while
            // settings are being loaded.
            Dirty = true;
        }

        #endregion Methods
    }
}
