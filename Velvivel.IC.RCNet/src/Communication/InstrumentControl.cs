/*
 * Manages one connection to one kind of device: a main-control device (Mconfiguration or
 * Defender), a sample center, or an eluent production module, chosen by the type passed to
 * Connect. Connect first tears down any earlier device objects through Disconnect. It then stores
 * the serial and IDs, creates the matching device object and attaches private handlers to its
 * events. After initializing it, Connect reads its configuration text, writes that text to a log
 * folder and parses it with MConfiguration into InstrumentsDictionary. Each private handler
 * re-raises the device event through this class's own events, with this instance as sender and
 * InstrumentID stamped in. ModulesDictionary and MSBDevicesDictionary are lazy caches built from
 * InstrumentsDictionary and cleared on each Connect. GetSpConfiguration works the same way against
 * a SampleProcessor that is assigned from outside, since Connect never creates one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Velvivel.IC.Configuration;
using Velvivel.IC.Configuration.Dictionary.Configuration;
using Velvivel.IC.Control;
using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.EluentProductionModule;
using Velvivel.IC.EluentProductionModule.Connection;
using Velvivel.IC.Method;
using Velvivel.IC.Method.ChannelData;
using static Velvivel.IC.Method.Instruments.Modules.EluentLevelSensor;
using Velvivel.IC.RCNet.EluentPM.RunTimeEventArgs;
using Velvivel.IC.RCNet.Flamingo;
using Velvivel.IC.RCNet.Helper;
using Instruments = Velvivel.IC.Configuration.Dictionary.Configuration.Instruments;
using Velvivel.IC.RCNet.Virgo.Control;
using Velvivel.IC.RCNet.Virgo.RunTimeEventArgs;
using IC.SampleCenter;

using ChannelDataChangedEventArgs = Velvivel.IC.Method.ChannelData.ChannelDataChangedEventArgs;

namespace Velvivel.IC.RCNet.Communication
{
    /// <summary>
    /// InstrumentControl
    /// </summary>
    public sealed class InstrumentControl : IDisposable
    {
        #region EVENT ------------------------------

        /// <summary>
        /// Channel data changed event handler
        /// </summary>
        /// <param name="sender">ICControl</param>
        /// <param name="e">Change event arguments</param>
        public delegate void ChannelDataChangedEventHandler(object sender, ChannelDataChangedEventArgs e);

        /// <summary>
        /// Connection changed handler
        /// </summary>
        /// <param name="sender">MConfiguration</param>
        /// <param name="e">Change event arguments</param>
        public delegate void ConnectionChangedHandler(object sender, ConnectionChangedEventArgs e);

        /// <summary>
        /// EluentProductionModule Connection changed handler
        /// </summary>
        /// <param name="sender">EPMDevice</param>
        /// <param name="e">Change event arguments</param>
        public delegate void EluentProductionModuleConnectionChangedEventHandler(object sender, ConnectionChangedEventArgs e);

        /// <summary>
        /// EluentProductionModule state changed event handler
        /// </summary>
        /// <param name="sender">EPMDevice</param>
        /// <param name="e">Change event arguments</param>
        public delegate void EluentProductionModuleStateChangedEventHandler(object sender, IcStateChangedEventArgs e);

        /// <summary>
        /// EluentProductionModule status changed event handler
        /// </summary>
        /// <param name="sender">EPMDevice</param>
        /// <param name="e">Change event arguments</param>
        public delegate void EluentProductionModuleStatusChangedEventHandler(object sender, EluentPMStatusChangedEventArgs e);

        /// <summary>
        /// IC state changed event handler
        /// </summary>
        /// <param name="sender">ICControl</param>
        /// <param name="e">Change event arguments</param>
        public delegate void IcStateChangedEventHandler(object sender, IcStateChangedEventArgs e);

        /// <summary>
        /// IC status changed event handler
        /// </summary>
        /// <param name="sender">ICControl</param>
        /// <param name="e">Change event arguments</param>
        public delegate void IcStatusChangedEventHandler(object sender, IcStatusChangedEventArgs e);

        /// <summary>
        /// Sc Instrument State changed event handler
        /// </summary>
        /// <param name="sender">SampleCenter</param>
        /// <param name="e">Change event arguments</param>
        public delegate void ScInstrumentStateChangedHandler(object sender, Velvivel.IC.Method.StateNotificationEventArgs e);

        /// <summary>
        /// Sc status changed event handler
        /// </summary>
        /// <param name="sender">Subscriber</param>
        /// <param name="e">Change event arguments</param>
        public delegate void ScStatusChangedHandler(object sender, ScStatusChangedEventArgs e);

        /// <summary>
        /// SP instrument state changed event handler
        /// </summary>
        /// <param name="sender">SPControl</param>
        /// <param name="e">Change event arguments</param>
        public delegate void SpInstrumentStateChangedHandler(object sender, Velvivel.IC.RCNet.Virgo.RunTimeEventArgs.StateNotificationEventArgs e);

        /// <summary>
        /// Channel data changed event
        /// </summary>
        public event ChannelDataChangedEventHandler ChannelDataChangedEvent;


        /// <summary>
        /// MConfiguration connection changed event
        /// </summary>
        public event ConnectionChangedHandler IcConnectionChangedEvent;


        /// <summary>
        /// IC state changed event
        /// </summary>
        public event IcStateChangedEventHandler IcStateChangedEvent;

        /// <summary>
        /// IC status changed event
        /// </summary>
        public event IcStatusChangedEventHandler IcStatusChangedEvent;

        /// <summary>
        /// Sc connection changed event
        /// </summary>
        public event SampleCenter.ScConnectionChangedHandler ScConnectionChangedEvent;

        /// <summary>
        /// Sc Instrument State changed event
        /// </summary>
        public event ScInstrumentStateChangedHandler ScInstrumentStateChangedEvent;

        /// <summary>
        /// Sc status changed event
        /// </summary>
        public event ScStatusChangedHandler ScStatusChangedEvent;

        /// <summary>
        /// EluentProductionModule Connection changed event
        /// </summary>
        internal event EluentProductionModuleConnectionChangedEventHandler EluentProductionModuleConnectionChanged;

        /// <summary>
        /// EluentProductionModule state changed event
        /// </summary>
        internal event EluentProductionModuleStateChangedEventHandler EluentProductionModuleStateChanged;

        /// <summary>
        /// EluentProductionModule status changed event
        /// </summary>
        internal event EluentProductionModuleStatusChangedEventHandler EluentProductionModuleStatusChanged;
        #endregion

        #region PROPERTIES ------------------------------

        /// <summary>
        /// Gets or sets ConnectionType
        /// </summary>
        public ConnectionType ConnectionType { get; set; }

        /// <summary>
        /// Gets or sets description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets device ID.
        /// </summary>
        public int DeviceID { get; private set; }

        /// <summary>
        /// Gets or sets DeviceName
        /// </summary>
        public string DeviceName { get; set; }

        /// <summary>
        /// Gets or sets EPMControl
        /// </summary>
        public EluentProductionModuleControl EluentProductionModuleControl { get; set; }

        /// <summary>
        /// Gets or sets SampleProcessor
        /// </summary>
        public SampleProcessor SampleProcessor { get; set; }

        /// <summary>
        /// Gets or sets InstrumentID
        /// </summary>
        public int InstrumentID { get; set; }

        /// <summary>
        /// Gets or sets InstrumentsDictionary
        /// </summary>
        public Configuration.Dictionary.Configuration.Instrument InstrumentsDictionary { get; set; }

        /// <summary>
        /// Gets MainControl
        /// </summary>
        public CMainControl MainControl { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsConnected this instance is initialized.
        /// </summary>
        private bool IsConnected
        {
            get
            {
                return this.isConnected;
            }

            set
            {
                // The setter only logs and stores when the value really changes, so assigning the
                // same value again writes no log line.
                if (this.isConnected != value)
                {
                    Debug.Log(Debug.ID.RCNET, string.Format("IsConnected changed from {0} to {1}", isConnected, value));
                    this.isConnected = value;
                }
            }
        }

        /// <summary>
        /// Gets ModulesDictionary
        /// </summary>
        public List<Module> ModulesDictionary
        {
            get
            {
                // The module list is built once per connection and cached, and other changes to
                // InstrumentsDictionary are not picked up. It returns null while
                // InstrumentsDictionary is null and keeps trying on each call until a dictionary
                // is present.
                if (this.mModulesDictionary == null && this.InstrumentsDictionary != null)
                {
                    this.mModulesDictionary = new List<Module>();

                    // The instrument's own modules come first, then the modules of each extension
                    // module in order. Add does no duplicate check, so a module listed in both
                    // places appears twice.
                    foreach (Module module in this.InstrumentsDictionary.Modules)
                    {
                        Debug.LogFormat(3, "Adding module={0} to mModulesDictionary", module.Name);

                        this.mModulesDictionary.Add(module);
                    }

                    foreach (ExtensionModule extensionModule in this.InstrumentsDictionary.ExtensionModules)
                    {
                        foreach (Module module in extensionModule.Modules)
                        {
                            this.mModulesDictionary.Add(module);
                        }
                    }
                }

                return this.mModulesDictionary;
            }
        }

        /// <summary>
        /// Gets MSBDevicesDictionary
        /// </summary>
        public List<MSBDevice> MSBDevicesDictionary
        {
            get
            {
                // Built the same way as the module cache. It stays null while
                // InstrumentsDictionary is null, and it is reset to null by each Connect.
                if (this.mMSBDevicesDictionary == null && this.InstrumentsDictionary != null)
                {
                    this.mMSBDevicesDictionary = new List<MSBDevice>();

                    foreach (MSBDevice msbDevice in this.InstrumentsDictionary.MSBDevices)
                    {
                        this.mMSBDevicesDictionary.Add(msbDevice);
                    }
                }

                return this.mMSBDevicesDictionary;
            }
        }

        /// <summary>
        /// Gets or sets SampleCenter
        /// </summary>
        public SampleCenter SampleCenter { get; set; }

        /// <summary>
        /// Gets or sets Serial
        /// </summary>
        public string Serial { get; set; }

        /// <summary>
        /// Gets or sets SYSConfiguration
        /// </summary>
        public string SYSConfiguration { get; set; }

        /// <summary>
        /// Gets or sets Type
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Read by Connect and by every configuration reader. After formatting through
        /// Utility.FormatSerialNumber it becomes the name argument of each new device object and
        /// the name of the log subfolder, so it has to be set before Connect.
        /// </summary>
        public string ConfigurationName;

        /// <summary>
        /// Holds the IC configuration text that MainControl or SampleProcessor returned. The sample
        /// center and eluent production module paths never write it, and GetIcObject parses it.
        /// </summary>
        public string ICConfiguration { get; set; }

        #endregion

        #region CLASS FUNCTIONS ------------------------------

        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentControl"/> class.
        /// </summary>
        public InstrumentControl()
        {
            // Every connection-related member is reset here. Connect then fills these members for
            // a single device type.
            this.ConnectionType        = default(ConnectionType);
            this.ICConfiguration       = string.Empty;
            this.MainControl           = null;
            this.InstrumentID          = 0;
            this.InstrumentsDictionary = null;
            this.SampleCenter          = null;
            this.Serial                = string.Empty;
            this.SYSConfiguration      = string.Empty;
            // This assignment goes through the setter. The backing field already starts as false,
            // so nothing is logged here.
            this.IsConnected           = false;
        }

        private void EluentProductionModule_ConnectionChanged(object sender, ConnectionEventArgs e)
        {
            // This text only feeds the log line below. It marks a connection change that arrives
            // while nobody has subscribed to the internal event.
            string errorMsg = EluentProductionModuleConnectionChanged == null ? "no event handler" : "";

            Debug.Log(Debug.ID.RCNET, $"IsConnected={e.IsConnected}, ErrorCode={e.ErrorCode}, {errorMsg}");

            // Connected means the error code equals ReturnState.Ok. The e.IsConnected flag is only
            // logged and is not used.
            this.IsConnected = e.ErrorCode == (int)ReturnState.Ok;

            // The forwarded arguments carry only the error code and InstrumentID, not the device's
            // IsConnected flag. Receivers have to judge the connection from Error, just as the
            // line above does.
            EluentProductionModuleConnectionChanged?.Invoke(this,
                new ConnectionChangedEventArgs()
                {
                    Error            = e.ErrorCode,
                    InstrumentId     = InstrumentID,
                });
        }

        /// <summary>
        /// Forwards through the same EluentProductionModuleStatusChanged event as
        /// EluentProductionModule_StatusChanged. The only difference is that ProductionMode is
        /// filled here, while the other handler leaves it at its default.
        /// </summary>
        private void EluentProductionModule_MessageEvent(int deviceID, int index, ProductionMode productionMode, DeviceProperty itemID, object value, ItemValueType type)
        {
            try
            {
                EluentProductionModuleStatusChanged?.Invoke(this,
                    new EluentPMStatusChangedEventArgs()
                    {
                        ConnectionType = this.ConnectionType,
                        DeviceId       = deviceID,
                        Index          = index,
                        InstrumentId   = this.InstrumentID,
                        ItemId         = itemID,
                        Type           = type,
                        Value          = value,
                        ProductionMode = productionMode
                    });
            }
            catch (Exception ex)
            {
                // An exception from a subscriber is logged and swallowed, so it does not reach the
                // device object that raised the event. Because the handlers form a multicast
                // delegate, any handlers after the one that threw are not called for this event.
                Debug.LogErrorFormat(Debug.ID.RCNET, "{0}", ex);
            }
        }

        /// <summary>
        /// Eluent production module state changes reuse IcStateChangedEventArgs, the same argument
        /// type used for main-control state changes. Only the event they arrive on tells the two
        /// sources apart.
        /// </summary>
        private void EluentProductionModule_StateChanged(int deviceID, DeviceState state)
        {
            try
            {
                EluentProductionModuleStateChanged?.Invoke(this,
                    new IcStateChangedEventArgs()
                    {
                        DeviceId     = deviceID,
                        InstrumentId = this.InstrumentID,
                        State        = state
                    });
            }

            catch (Exception ex)
            {
                Debug.LogErrorFormat(Debug.ID.RCNET, "{0}", ex);
            }
        }

        /// <summary>
        /// ProductionMode is not set here, so subscribers get that property's default value for
        /// plain status updates.
        /// </summary>
        private void EluentProductionModule_StatusChanged(int deviceID, int index, DeviceProperty itemID, object value, ItemValueType type)
        {
            try
            {
                EluentProductionModuleStatusChanged?.Invoke(this,
                    new EluentPMStatusChangedEventArgs()
                    {
                        ConnectionType = this.ConnectionType,
                        DeviceId       = deviceID,
                        Index          = index,
                        InstrumentId   = this.InstrumentID,
                        ItemId         = itemID,
                        Type           = type,
                        Value          = value
                    });
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(Debug.ID.RCNET, "{0}", ex);
            }
        }

        /// <summary>
        /// Connect to a MConfiguration device
        /// </summary>
        /// <param name="connectionType">Connection Type</param>
        /// <param name="serial">Connection serial number to connect to the session.</param>
        /// <param name="deviceID">Device ID for this instance</param>
        public bool Connect(ConnectionType connectionType, string serial, int deviceID)
        {
            // Returns true only when the chosen device initializes, or for the sample center,
            // connects within the wait. A null or empty serial returns false and leaves the
            // current connection untouched. An unsupported type returns false after the old
            // connection has already been torn down.
            Debug.Log(Debug.ID.RCNET, string.Format("start. connectionType={0}, serial={1}, deviceID={2}", connectionType, serial, deviceID));

            bool result = false;

            try
            {
                if (!string.IsNullOrEmpty(serial))
                {
                    // Any earlier device objects of all three kinds are released before new ones
                    // are made. Disconnect only returns false when one of its steps threw, and in
                    // that case no new connection is attempted.
                    if (this.Disconnect())
                    {
                        this.ConnectionType = connectionType;
                        this.Serial         = serial;
                        // InstrumentID is the numeric value of the connection type. Every event
                        // this class forwards is tagged with it, so two instances connected with
                        // the same type report the same InstrumentID.
                        this.InstrumentID   = (int)this.ConnectionType;
                        this.DeviceID       = deviceID;
                        // Clearing both caches makes the next property read rebuild them.
                        // InstrumentsDictionary itself is not cleared, so it keeps the previous
                        // device's data until a configuration reader replaces it.
                        this.mModulesDictionary    = null;
                        this.mMSBDevicesDictionary = null;

                        switch (connectionType)
                        {
                            case ConnectionType.Mconfiguration:
                                this.MainControl = new CMainControl(Utility.FormatSerialNumber(this.ConfigurationName));

                                // Handlers are attached before Initialize, so any event raised
                                // while Initialize runs already reaches this class.
                                this.MainControl.ConnectionChanged    += OnIcConnectionChanged;
                                this.MainControl.ChannelDataChanged   += OnChannelDataChanged;
                                this.MainControl.StateChanged         += OnStateChanged;
                                this.MainControl.StatusChanged        += OnStatusChanged;

                                // The configuration is read only when Initialize succeeds.
                                // GetConfiguration returns nothing, so a failed configuration
                                // query still leaves result true.
                                result = this.MainControl.Initialize(serial);

                                if (result)
                                {
                                    Debug.Log(Debug.ID.RCNET, "fill the config with device info");

                                    this.GetConfiguration(ConnectionType.Mconfiguration);
                                }

                                Debug.LogFormat(Debug.ID.RCNET, "Result : {0}", result);
                                Debug.Log(Debug.ID.RCNET, "end");
                                break;

                            case ConnectionType.Defender:
                                // This path matches the Mconfiguration path. The only difference
                                // is the type handed to GetConfiguration, which picks the DET_
                                // file-name prefix.
                                this.MainControl = new CMainControl(Utility.FormatSerialNumber(this.ConfigurationName));

                                this.MainControl.ConnectionChanged += OnIcConnectionChanged;
                                this.MainControl.ChannelDataChanged += OnChannelDataChanged;
                                this.MainControl.StateChanged += OnStateChanged;
                                this.MainControl.StatusChanged += OnStatusChanged;

                                result = this.MainControl.Initialize(serial);

                                if (result)
                                {
                                    Debug.Log(Debug.ID.RCNET, "fill the config with device info");
                                    this.GetConfiguration(ConnectionType.Defender);
                                }

                                Debug.LogFormat(Debug.ID.RCNET, "Result : {0}", result);
                                Debug.Log(Debug.ID.RCNET, "end");
                                break;

                            case ConnectionType.SampleCenter:
                                Debug.LogFormat(Debug.ID.RCNET, "ConnectionType={0}", connectionType);

                                this.SampleCenter = new SampleCenter((int)connectionType, deviceID, Utility.FormatSerialNumber(this.ConfigurationName));
                                this.SampleCenter.StatusChanged          += OnSCStatusChanged;
                                this.SampleCenter.InstrumentStateChanged += OnSCInstrumentStateChanged;
                                this.SampleCenter.ChannelDataChanged     += this.OnChannelDataChanged;
                                this.SampleCenter.ConnectionChanged      += this.OnSCConnectionChanged;
                                // The return value of Initialize is not checked on this path.
                                // WaitForConnect alone decides success, and the log text treats
                                // its argument as seconds.
                                this.SampleCenter.Initialize(serial);

                                Debug.LogFormat(Debug.ID.RCNET, "SampleCenter WaitForConnect({0})", 30);

                                if (this.SampleCenter.WaitForConnect(30))
                                {
                                    // GetScConfiguration runs before result is set. If it throws,
                                    // the catch below returns false even though the sample center
                                    // did connect.
                                    this.GetScConfiguration();

                                    result = true;
                                }
                                else
                                {
                                    // On a timeout the SampleCenter object stays assigned and
                                    // subscribed. The next Connect or Dispose releases it through
                                    // Disconnect.
                                    Debug.LogErrorFormat(Debug.ID.RCNET, "Could not connect to sample center within {0} seconds", 30);
                                }
                                break;

                            case ConnectionType.EluentProductionModule:
                                Debug.LogFormat(Debug.ID.RCNET, "ConnectionType={0}", connectionType);

                                this.EluentProductionModuleControl = new EluentProductionModuleControl(Utility.FormatSerialNumber(this.ConfigurationName));

                                // The ConnectionChanged handler attached here is the one that
                                // updates IsConnected for this device type. State, message and
                                // status events go straight to the internal events.
                                this.EluentProductionModuleControl.StateChanged        += new EluentProductionModuleControl.StateChangedEventHandler(EluentProductionModule_StateChanged);
                                this.EluentProductionModuleControl.MessageEvent        += new EluentProductionModuleControl.MessageEventHandler(EluentProductionModule_MessageEvent);
                                this.EluentProductionModuleControl.StatusChanged       += new EluentProductionModuleControl.StatusChangedEventHandler(EluentProductionModule_StatusChanged);
                                this.EluentProductionModuleControl.ConnectionChanged   += new EluentProductionModuleControl.ConnectionChangedEventHandler(EluentProductionModule_ConnectionChanged);

                                // Here Initialize decides success directly, and the configuration
                                // is read only when it succeeds.
                                if (this.EluentProductionModuleControl.Initialize(serial))
                                {
                                    this.GetEluentPMConfiguration();

                                    result = true;
                                }
                                else
                                {
                                    Debug.LogError(Debug.ID.RCNET, "Could not connect to Eluent Production Module");
                                }
                                break;

                            // Any other type, including SampleProcessor, ends here with result
                            // false and no device object, even though the old connection is
                            // already gone.
                            default:
                                break;
                        }
                    }
                    else
                    {
                        Debug.LogError(Debug.ID.RCNET, "Disconnect() failed");
                    }
                }
            }
            catch (Exception ex)
            {
                // The result keeps the value it had when the exception was thrown. A failure while
                // writing configuration files after a successful Initialize still returns true for
                // Mconfiguration and Defender, but false for the sample center and the eluent
                // production module.
                Debug.LogErrorFormat(Debug.ID.RCNET, "{0}", ex);
            }

            return result;
        }

        /// <summary>
        /// Get the Configuration from an XML
        /// </summary>
        public void GetSpConfiguration()
        {
            // Does nothing when SampleProcessor is null. The SYS text is queried first, and the IC
            // text is queried only if that succeeds. If only the first query succeeds,
            // SYSConfiguration is updated while ICConfiguration and InstrumentsDictionary keep
            // their old values.
            Debug.Log(Debug.ID.RCNET, "Start");

            if (this.SampleProcessor != null)
            {
                string cfgVal = "0.SYS=$Q";
                string sysmConfiguration;

                // Only the zero value of this ReturnState enum counts as success, because that is
                // what default() yields for an enum.
                if (this.SampleProcessor.GetConfiguration(cfgVal, out sysmConfiguration) == default(Velvivel.IC.OEMInterface.ReturnState))
                {
                    // The prefix names the files SP_SYS.txt and SP_IC.txt in the log folder.
                    string TimeStamp = "SP_";

                    this.SYSConfiguration = sysmConfiguration;

                    string logFilePath = @"c:\temp\Velvivel\Log\" + Utility.FormatSerialNumber(this.ConfigurationName);

                    // The folder is created on first use. File.WriteAllText replaces any earlier
                    // file with the same name, so each read keeps only the latest text.
                    if (!Directory.Exists(logFilePath))
                    {
                        Directory.CreateDirectory(logFilePath);
                    }
                    File.WriteAllText(logFilePath + @"\" + TimeStamp + "SYS.txt", sysmConfiguration, Encoding.UTF8);

                    Debug.LogFormat(Debug.ID.RCNET, "SampleProcessor.SYSConfiguration = {0}", sysmConfiguration);

                    cfgVal = "1.IC=$Q";
                    string icConfiguration;

                    if (this.SampleProcessor.GetConfiguration(cfgVal, out icConfiguration) == default(Velvivel.IC.OEMInterface.ReturnState))
                    {
                        this.ICConfiguration = icConfiguration;
                        File.WriteAllText(logFilePath + @"\" + TimeStamp + "IC.txt", icConfiguration, Encoding.UTF8);

                        Debug.LogFormat(Debug.ID.RCNET, "SampleProcessor.ICConfiguration = {0}", icConfiguration);

                        #region Create Instance of new Instruments

                        Debug.Log(Debug.ID.RCNET, "Create instance of new Instruments");

                        Instruments instruments = new Instruments();
                        // The type is given as SampleProcessor so that MConfiguration parses both
                        // texts for that device kind.
                        instruments = new MConfiguration().GetConfiguration(instruments, ConnectionType.SampleProcessor, this.InstrumentID, this.SYSConfiguration, this.ICConfiguration);

                        if (instruments != null)
                        {
                            Debug.LogFormat(Debug.ID.RCNET, "instruments.Count = {0}", instruments.Items.Count);

                            // Only the first parsed instrument is used. An empty Items list throws
                            // ArgumentOutOfRangeException, and because this method has no catch,
                            // the exception reaches the caller.
                            this.InstrumentsDictionary = instruments.Items[0];
                            this.DeviceName = this.InstrumentsDictionary.Description;

                            if (this.InstrumentsDictionary != null)
                            {
                                Debug.Log(Debug.ID.RCNET, "InstrumentsDictionary has been successfully created");
                            }
                        }
                        #endregion
                    }
                }
            }

            Debug.Log(Debug.ID.RCNET, "End");
        }

        /// <summary>
        /// Dispose and release the resources.
        /// </summary>
        public void Dispose()
        {
            try
            {
                // Subscribers are removed before Disconnect, so the events handled there no longer
                // reach outside code during teardown. IcConnectionChangedEvent,
                // ScConnectionChangedEvent, ScInstrumentStateChangedEvent and the internal eluent
                // events keep their subscribers.
                this.UnsubscribeAllDeadClients();
                this.Disconnect();
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(Debug.ID.RCNET, "{0}", ex);
            }
        }

        /// <summary>
        /// Gets Result as Object
        /// </summary>
        /// <returns>Result</returns>
        public object GetIcObject()
        {
            // Parses whatever ICConfiguration currently holds and returns null if parsing throws.
            // The string is only filled by a successful main-control or SampleProcessor read;
            // otherwise it is empty or holds an earlier device's text.
            Debug.Log(Debug.ID.RCNET, "begin");

            object icObject = null;

            try
            {
                icObject = new MConfiguration().ToObject(this.ICConfiguration);
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(Debug.ID.RCNET, "{0}", ex);
            }

            Debug.Log(Debug.ID.RCNET, "end");

            return icObject;
        }

        /// <summary>
        /// SYSConfiguration is written by the main-control, SampleProcessor and eluent readers, but
        /// not by GetScConfiguration. After a sample center connection this still holds whatever an
        /// earlier read stored.
        /// </summary>
        public object GetSystemObject()
        {
            Debug.Log(Debug.ID.RCNET, "begin");

            object systemObject = null;

            try
            {
                systemObject = new MConfiguration().ToObject(this.SYSConfiguration);
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(Debug.ID.RCNET, "{0}", ex);
            }

            Debug.Log(Debug.ID.RCNET, "end");

            return systemObject;
        }

        /// <summary>
        /// Disconnect from currently connected device
        /// </summary>
        private bool Disconnect()
        {
            // All three device objects are released, whichever one is active. The method returns
            // true when no step threw, and SampleProcessor is left untouched.
            Debug.Log(Debug.ID.RCNET, "start");

            bool result = false;

            try
            {
                if (this.MainControl != null)
                {
                    // Handlers are removed before Shutdown, so events raised while the device
                    // shuts down no longer reach this class. The current connection flag is passed
                    // on as it stands.
                    this.MainControl.ConnectionChanged  -= OnIcConnectionChanged;
                    this.MainControl.ChannelDataChanged -= OnChannelDataChanged;
                    this.MainControl.StateChanged       -= OnStateChanged;
                    this.MainControl.StatusChanged      -= OnStatusChanged;
                    this.MainControl.Shutdown(this.IsConnected);
                }
                // IsConnected is not reset here. It keeps its last value until a connection event
                // from a new device object changes it.
                this.MainControl = null;

                if (this.SampleCenter != null)
                {
                    // Disconnect is called while the handlers are still attached, so a status or
                    // connection event raised during it is still forwarded. The object is
                    // unsubscribed and disposed only afterwards.
                    this.SampleCenter.Disconnect();
                    this.SampleCenter.StatusChanged          -= OnSCStatusChanged;
                    this.SampleCenter.InstrumentStateChanged -= OnSCInstrumentStateChanged;
                    this.SampleCenter.ChannelDataChanged     -= OnChannelDataChanged;
                    this.SampleCenter.ConnectionChanged      -= OnSCConnectionChanged;
                    this.SampleCenter.Dispose();
                    this.SampleCenter = null;
                }

                if (this.EluentProductionModuleControl != null)
                {
                    // Unsubscribing before Dispose keeps events raised during disposal from
                    // reaching the handlers of this class.
                    this.EluentProductionModuleControl.StateChanged      -= EluentProductionModule_StateChanged;
                    this.EluentProductionModuleControl.MessageEvent      -= EluentProductionModule_MessageEvent;
                    this.EluentProductionModuleControl.StatusChanged     -= EluentProductionModule_StatusChanged;
                    this.EluentProductionModuleControl.ConnectionChanged -= EluentProductionModule_ConnectionChanged;
                    this.EluentProductionModuleControl.Dispose();
                    this.EluentProductionModuleControl = null;
                }

                result = true;
            }
            catch (Exception ex)
            {
                // An exception skips the release of every object after the failing step. The false
                // result then makes Connect refuse to set up a new connection.
                Debug.LogErrorFormat(Debug.ID.RCNET, "{0}", ex);
            }

            return result;
        }

        /// <summary>
        /// Get the Configuration from an XML
        /// </summary>
        private void GetConfiguration(ConnectionType connectionType)
        {
            // Reads the system text with SystemProcID and then the IC text with ICProcID. Each
            // text is stored, written to the log folder, and finally parsed into
            // InstrumentsDictionary. The IC query runs only if the system query returned
            // ReturnState.Ok.
            Debug.LogFormat(Debug.ID.RCNET, "start. connectionType={0}", connectionType);

            if (this.MainControl != null)
            {
                string TimeStamp = string.Empty;

                Debug.Log(Debug.ID.RCNET, "ICControl.GetConfiguration(SystemProcID)");

                // The prefix names the log files, for example IC_SYS.txt and IC_IC.txt for
                // Mconfiguration. The default value gives plain SYS.txt and IC.txt. Unlisted types
                // such as EluentProductionModule throw ArgumentOutOfRangeException, which Connect
                // catches.
                switch (connectionType)
                {
                    case default(ConnectionType):                                  break;
                    case ConnectionType.Mconfiguration:      TimeStamp = "IC_";  break;
                    case ConnectionType.SampleProcessor:     TimeStamp = "SP_";  break;
                    case ConnectionType.SampleCenter:        TimeStamp = "SC_";  break;
                    case ConnectionType.Defender:            TimeStamp = "DET_"; break;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(connectionType));
                }

                string sysmConfiguration;

                if (this.MainControl.GetConfiguration(SystemProcID, out sysmConfiguration) == ReturnState.Ok)
                {
                    this.SYSConfiguration = sysmConfiguration;

                    string logFilePath = @"c:\temp\Velvivel\Log\" + Utility.FormatSerialNumber(this.ConfigurationName);

                    if (!Directory.Exists(logFilePath))
                    {
                        Directory.CreateDirectory(logFilePath);
                    }

                    // The SYS file is written before the IC text is requested, so it still exists
                    // on disk if the IC query fails.
                    File.WriteAllText(logFilePath + @"\" + TimeStamp + "SYS.txt", sysmConfiguration, Encoding.UTF8);

                    Debug.LogFormat(Debug.ID.RCNET, "ICControl.SYSConfiguration = {0}", sysmConfiguration);

                    Debug.Log(Debug.ID.RCNET, "ICControl.GetConfiguration(ICProcID)");

                    string icConfiguration;
                    if (this.MainControl.GetConfiguration(ICProcID, out icConfiguration) == ReturnState.Ok)
                    {
                        this.ICConfiguration = icConfiguration;
                        File.WriteAllText(logFilePath + @"\" + TimeStamp + "IC.txt", icConfiguration, Encoding.UTF8);

                        Debug.LogFormat(Debug.ID.RCNET, "ICControl.ICConfiguration = {0}", icConfiguration);

                        Debug.Log(Debug.ID.RCNET, "Create instance of new Instruments");

                        Instruments instruments = new Instruments();
                        // The real connection type is passed through here, so Mconfiguration and
                        // Defender texts are parsed as their own device kinds.
                        instruments = new MConfiguration().GetConfiguration(instruments, connectionType, this.InstrumentID, this.SYSConfiguration, this.ICConfiguration);

                        if (instruments != null)
                        {
                            Debug.LogFormat(Debug.ID.RCNET, "instruments.Count = {0}", instruments.Items.Count);

                            // As in GetSpConfiguration, only the first instrument is kept, and an
                            // empty Items list throws to the caller.
                            this.InstrumentsDictionary = instruments.Items[0];
                            this.DeviceName = this.InstrumentsDictionary.Description;

                            if (this.InstrumentsDictionary != null)
                            {
                                Debug.Log(Debug.ID.RCNET, "InstrumentsDictionary has been successfully created");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets EluentPM configuration
        /// </summary>
        private void GetEluentPMConfiguration()
        {
            // Only the system text is read for this device kind. An empty string stands in for the
            // IC text when parsing, and ICConfiguration is left unchanged.
            Debug.Log(Debug.ID.RCNET, "Start");

            if (this.EluentProductionModuleControl != null)
            {
                string TimeStamp = "EPM_";

                string sysmConfiguration;
                if (this.EluentProductionModuleControl.GetConfiguration(SystemProcID, out sysmConfiguration) == ReturnState.Ok)
                {
                    this.SYSConfiguration = sysmConfiguration;

                    string logFilePath = @"c:\temp\Velvivel\Log\" + Utility.FormatSerialNumber(this.ConfigurationName);

                    if (!Directory.Exists(logFilePath))
                    {
                        Directory.CreateDirectory(logFilePath);
                    }

                    // The file lands next to the other logs as EPM_SYS.txt, replacing any earlier
                    // copy.
                    File.WriteAllText(logFilePath + @"\" + TimeStamp + "SYS.txt", sysmConfiguration, Encoding.UTF8);

                    Debug.LogFormat(Debug.ID.RCNET, "EluentProductionModuleControl.SYSConfiguration = {0}", sysmConfiguration);

                    #region Create Instance of new Instruments

                    Debug.Log(Debug.ID.RCNET, "Create instance of new Instruments");

                    Instruments instruments = new Instruments();
                    // InstrumentID is the numeric value of ConnectionType.EluentProductionModule
                    // here, because Connect sets it before calling this method.
                    instruments = new MConfiguration().GetConfiguration(instruments, ConnectionType.EluentProductionModule, this.InstrumentID, this.SYSConfiguration, string.Empty);

                    if (instruments != null)
                    {
                        Debug.LogFormat(Debug.ID.RCNET, "instruments.Count = {0}", instruments.Items.Count);

                        this.InstrumentsDictionary = instruments.Items[0];
                        this.DeviceName = this.InstrumentsDictionary.Description;

                        if (this.InstrumentsDictionary != null)
                        {
                            Debug.Log(Debug.ID.RCNET, "InstrumentsDictionary has been successfully created");
                        }
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// Gets Sc configuration
        /// </summary>
        private void GetScConfiguration()
        {
            // The sample center returns a single configuration text through a ref parameter. It is
            // neither stored in SYSConfiguration nor written to a file.
            Debug.Log(Debug.ID.RCNET, "Start");

            if (this.SampleCenter != null)
            {
                string sysmConfiguration = string.Empty;

                if (this.SampleCenter.GetConfiguration(ref sysmConfiguration))
                {
                    Debug.LogFormat(Debug.ID.RCNET, "SampleCenter configuration = {0}", sysmConfiguration);

                    #region Create Instance of new Instruments

                    Instruments instruments = new Instruments();
                    // The result of this call is used only as a non-null gate and for the count in
                    // the log. InstrumentsDictionary is taken from a second parse of the same text
                    // through ToConfiguration.
                    instruments = new MConfiguration().GetConfiguration(instruments, ConnectionType.SampleCenter, this.InstrumentID, sysmConfiguration, string.Empty);

                    if (instruments != null)
                    {
                        Debug.LogFormat(Debug.ID.RCNET, "instruments.Count = {0}", instruments.Items.Count);

                        Instruments scConfig = new MConfiguration().ToConfiguration(sysmConfiguration);

                        this.InstrumentsDictionary  = scConfig.Items[0];
                        this.DeviceName             = this.InstrumentsDictionary.Description;
                        // The module list owned by InstrumentsDictionary is sorted in place by
                        // Description with ordinal comparison. Uppercase letters sort before
                        // lowercase, so "Valve" comes before "detector". Because Connect cleared
                        // the cache, ModulesDictionary built afterwards follows this order.
                        this.InstrumentsDictionary.Modules.Sort((x, y) => string.Compare(x.Description, y.Description, StringComparison.Ordinal));
                        if (this.InstrumentsDictionary != null)
                        {
                            Debug.Log(Debug.ID.RCNET, "InstrumentsDictionary has been successfully created");
                        }
                    }
                    #endregion
                }
            }

            Debug.Log(Debug.ID.RCNET, "End");
        }

        /// <summary>
        /// Instrument data changed
        /// </summary>
        /// <param name="sender">Subscriber</param>
        /// <param name="e">change event arguments</param>
        private void OnChannelDataChanged(object sender, ChannelDataChangedEventArgs e)
        {
            // MainControl and SampleCenter share this handler. Only DataPoint, DeviceId and Index
            // are copied from e, and InstrumentId is replaced with this instance's value.
            try
            {
                this.ChannelDataChangedEvent?.Invoke(this, 
                    new ChannelDataChangedEventArgs()
                    {
                        DataPoint    = e.DataPoint,
                        DeviceId     = e.DeviceId,
                        Index        = e.Index,
                        InstrumentId = this.InstrumentID
                    });
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(Debug.ID.RCNET, "{0}", ex);
            }
        }

        /// <summary>
        /// Connection to the Session application was closed.
        /// </summary>
        private void OnIcConnectionChanged(int error)
        {
            // The delegate is copied to a local before the null check, so an unsubscribe on
            // another thread between the check and the call cannot leave a null to invoke.
            ConnectionChangedHandler ss = this.IcConnectionChangedEvent;

            // The connection flag is updated whether or not anyone subscribed. Any error code
            // other than ReturnState.Ok counts as disconnected.
            this.IsConnected = error == (int)ReturnState.Ok;

            if (ss != null)
            {
                Debug.LogFormat(Debug.ID.RCNET, "error: {0}", error);

                ss(this, 
                    new ConnectionChangedEventArgs()
                    {
                        Error        = error,
                        InstrumentId = InstrumentID
                    });
            }
        }

        /// <summary>
        /// Connection to the Sc changed.
        /// <param name="e"> OnConnectionChanged arguments</param>
        /// </summary>
        private void OnSCConnectionChanged(ScConnectionChangedEventArgs e)
        {
            // The sample center arguments are passed through unchanged and no sender is added.
            // Unlike the main-control path, IsConnected is not updated here.
            SampleCenter.ScConnectionChangedHandler ss = this.ScConnectionChangedEvent;

            if (ss != null)
            {
                Debug.Log(Debug.ID.RCNET, "error: " + e.Reason.ToString());
                ss(e);
            }
        }

        /// <summary>
        /// Sc Instrument State changed event
        /// </summary>
        /// <param name="sender">Subscriber</param>
        /// <param name="e">change event arguments</param>
        private void OnSCInstrumentStateChanged(object sender, Velvivel.IC.Method.StateNotificationEventArgs e)
        {
            // The arguments are forwarded unchanged, with this instance as sender. There is no
            // catch here, so an exception from a subscriber propagates into the code that raised
            // the sample center event.
            InstrumentControl.ScInstrumentStateChangedHandler ss = this.ScInstrumentStateChangedEvent;

            if (ss != null)
            {
                Debug.LogFormat(Debug.ID.RCNET, "InstrumentID: {0}, Desc: {1}", e.InstrumentID, e.Description);

                ss(this, e);
            }
        }

        /// <summary>
        /// Sc Status changed event
        /// </summary>
        /// <param name="sender">Subscriber</param>
        /// <param name="info">change event arguments</param>
        private void OnSCStatusChanged(object sender, ScStatusChangedEventArgs info)
        {
            Debug.Log(Debug.ID.RCNET, "start");

            try
            {
                // The delegate is copied before use for the same reason as in
                // OnIcConnectionChanged. A subscriber exception is logged and swallowed here,
                // unlike in the instrument-state handler.
                InstrumentControl.ScStatusChangedHandler ss = this.ScStatusChangedEvent;

                if (ss != null)
                {
                    Debug.LogFormat(Debug.ID.RCNET, "InstrumentID: {0}, DeviceID: {1}, Index: {2}, SCProperty: {3}, Value {4}", info.InstrumentID, info.DeviceID, info.Index, info.Property, info.Value);

                    ss(this, info);
                }
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(Debug.ID.RCNET, "{0}", ex);
            }

            Debug.Log(Debug.ID.RCNET, "end");
        }

        /// <summary>
        /// IC state changed event
        /// </summary>
        /// <param name="deviceID">Index of the device</param>
        /// <param name="state">State of Sample Processor</param>
        private void OnStateChanged(int deviceID, DeviceState state)
        {
            try
            {
                // Main-control state changes are stamped with InstrumentID. They use the same
                // argument type as eluent production module state changes.
                this.IcStateChangedEvent?.Invoke(this,
                    new IcStateChangedEventArgs()
                    {
                        DeviceId     = deviceID,
                        InstrumentId = this.InstrumentID,
                        State        = state
                    });
            }

            catch (Exception ex)
            {
                Debug.LogErrorFormat(Debug.ID.RCNET, "{0}", ex);
            }
        }

        /// <summary>
        /// IC status changed event
        /// </summary>
        private void OnStatusChanged(int deviceID, int index, DeviceProperty itemID, object value, ItemValueType type)
        {
            try
            {
                // The stored ConnectionType is added so subscribers can tell Mconfiguration status
                // from Defender status. Both types route through this handler.
                this.IcStatusChangedEvent?.Invoke(this,
                    new IcStatusChangedEventArgs()
                    {
                        ConnectionType = ConnectionType,
                        DeviceId       = deviceID,
                        Index          = index,
                        InstrumentId   = this.InstrumentID,
                        ItemId         = itemID,
                        Type           = type,
                        Value          = value
                    });
            }

            catch (Exception ex)
            {
                Debug.LogErrorFormat(Debug.ID.RCNET, "{0}", ex);
            }
        }

        /// <summary>
        /// Unsubscribe all dead clients (component is disposed, scripting client was shutdown). This is done to assert we have no invalid delegates.
        /// </summary>
        private void UnsubscribeAllDeadClients()
        {
            // Every handler is removed from four public events, leaving each of them null. An
            // exception stops the loop, so the events after the failing one keep their handlers.
            Debug.Log(Debug.ID.RCNET, "start");

            try
            {
                if (this.ChannelDataChangedEvent != null)
                {
                    // GetInvocationList returns a separate array, so removing handlers from the
                    // event inside the loop does not disturb the iteration.
                    foreach (ChannelDataChangedEventHandler eventHandler in this.ChannelDataChangedEvent.GetInvocationList())
                    {
                        Debug.Log(Debug.ID.RCNET, "[ChannelDataChangedEvent -= eventHandler]");

                        this.ChannelDataChangedEvent -= eventHandler;
                    }
                }

                if (this.IcStateChangedEvent != null)
                {
                    foreach (IcStateChangedEventHandler eventHandler in this.IcStateChangedEvent.GetInvocationList())
                    {
                        Debug.Log(Debug.ID.RCNET, "[IcStateChangedEvent -= eventHandler]");

                        this.IcStateChangedEvent -= eventHandler;
                    }
                }

                if (this.IcStatusChangedEvent != null)
                {
                    foreach (IcStatusChangedEventHandler eventHandler in this.IcStatusChangedEvent.GetInvocationList())
                    {
                        Debug.Log(Debug.ID.RCNET, "[IcStatusChangedEvent -= eventHandler]");

                        this.IcStatusChangedEvent -= eventHandler;
                    }
                }

                if (this.ScStatusChangedEvent != null)
                {
                    foreach (ScStatusChangedHandler eventHandler in this.ScStatusChangedEvent.GetInvocationList())
                    {
                        Debug.Log(Debug.ID.RCNET, "[ScStatusChangedEvent -= eventHandler]");

                        this.ScStatusChangedEvent -= eventHandler;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(Debug.ID.RCNET, "{0}", ex);
            }

            Debug.Log(Debug.ID.RCNET, "end");
        }
        #endregion

        #region VARIABLES ------------------------------

        #region Constants

        /// <summary>
        /// These IDs select which configuration text GetConfiguration asks for. SystemProcID yields
        /// the text stored in SYSConfiguration, and ICProcID yields the one stored in
        /// ICConfiguration.
        /// </summary>
        private const int ICProcID = 0; // Must be ICProcID = 0
        private const int SystemProcID = -1; // Must be SystemProcID = -1

        #endregion
        /// <summary>
        /// ModulesDictionary
        /// </summary>
        private List<Module> mModulesDictionary;

        /// <summary>
        /// MSBDevicesDictionary
        /// </summary>
        private List<MSBDevice> mMSBDevicesDictionary;

        /// <summary>
        /// Backing field of IsConnected. It is changed by connection events from MainControl and
        /// the eluent production module, and read when MainControl is shut down.
        /// </summary>
        private bool isConnected;
        #endregion
    }
}
