/*
 * Wraps one SampleCenter instrument behind IDevice. Open builds an InstrumentControl around a
 * SampleCenter for a serial number, subscribes to its status, state and connection events, and
 * waits for the connection; Close, Dispose and a failed Open release it again. Nearly every
 * command method forwards one call to that SampleCenter inside a try block, logs any exception and
 * returns false, so they depend on a prior successful Open through InitializeDevice or
 * GetLiveInstrumentConfiguration. Requested property values are raised as StatusChanged strings on
 * a thread-pool thread under lockStatus. State notifications are cleaned up and forwarded, with a
 * failure reported once until Reset clears the shared failed flag.
 */
using IC.SampleCenter;
using IC.SampleCenter.SparkClasses;

using Velvivel.IC.Configuration.Dictionary;
using Velvivel.IC.Control;
using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.Method;
using Velvivel.IC.Method.Instruments;
using Velvivel.IC.Method.Instruments.Modules;
using Velvivel.IC.Method.StatusPanel;
using Velvivel.IC.RCNet.Alias.RunTimeEventsArgs;
using Velvivel.IC.RCNet.Communication;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;

namespace Velvivel.IC.RCNet.Alias
{
    internal class AliasDevice : IDevice, IDisposable
    {
        /// <summary>
        /// Identifier passed to SampleCenter.Stop; it is the only place this constant is used.
        /// </summary>
        private const int AliasDeviceID = 0;

        /// <summary>
        /// Supplies the serial number that InitializeDevice parses and opens; only the two-argument
        /// constructor assigns it.
        /// </summary>
        private readonly ConfigurationObject configDataObject;

        /// <summary>
        /// Null until Open connects, and set back to null by a failed Open, Close and
        /// DisposeDevice. Command methods dereference it directly, so a command called while it is
        /// null ends in its catch block, is logged and returns false.
        /// </summary>
        private InstrumentControl aliasInstrumentControl;

        /// <summary>
        /// Becomes true when the first Failed state is forwarded and stays true until Reset clears
        /// it; while it is true, further Failed notifications are only logged. It is written under
        /// statusTriggerLock.
        /// </summary>
        private volatile bool instrumentFailedEventTriggered;

        private volatile ConnectionState localConnectionState;

        /// <summary>
        /// Serializes the conversion and raising of requested status values, so queued broadcasts
        /// from different pool threads never run their StatusChanged handlers at the same time.
        /// </summary>
        private readonly object lockStatus = new object();

        /// <summary>
        /// Guards the failed flag together with the state event dispatch, so checking the flag,
        /// raising the event and setting the flag happen as one step.
        /// </summary>
        private readonly object statusTriggerLock = new object();


        #region Constructors
        /// <summary>
        /// Starts with the rack location set to the description of the Home special position, the
        /// same value a successful Reset restores.
        /// </summary>
        public AliasDevice()
        {
            this.CurrentRackLocation = EnumHelper<TraySpecialPosition>.GetEnumDescription(TraySpecialPosition.Home.ToString());
            Debug.Log(1, "CurrentRackLocation = " + this.CurrentRackLocation);
        }


        /// <summary>
        /// Chains to the parameterless constructor first, so the rack location is initialised
        /// before the configuration and device number are stored.
        /// </summary>
        public AliasDevice(int deviceNum, ConfigurationObject configurationObject) : this()
        {
            this.configDataObject = configurationObject;
            this.DeviceNumber = deviceNum;
        }

        #endregion Constructors

        #region Public Events
        /// <summary>
        /// Raised for every SampleCenter connection change, always with Reason.Disconnected; the
        /// reason the instrument reported is only logged.
        /// </summary>
        public event AliasConnectionChangedHandler ConnectionChanged;

        /// <summary>
        /// Raised from SampleCenterInstrumentStateChanged with the cleaned description, derived
        /// status and decoded error code.
        /// </summary>
        public event InstrumentStateChangedEventHandler InstrumentStateChanged;

        /// <summary>
        /// Receives both the SampleCenter's own status events, passed through unchanged, and the
        /// values produced by RequestPropertyValue.
        /// </summary>
        public event global::IC.SampleCenter.SampleCenter.StatusChangedHandler StatusChanged;

        #endregion Public Events

        #region Public Delegates



        public delegate void AliasConnectionChangedHandler(object sender, AliasConnectionChangedEventArgs e);

        public delegate void InstrumentStateChangedEventHandler(object sender, AliasStateNotificationEventArgs e);

        public delegate void ManualControlStatusChangedHandler(object sender, ScStatusChangedEventArgs e);

        #endregion Public Delegates

        #region Public Properties

        /// <summary>
        /// Filled by InitializeDevice from SampleCenter.GetConfiguration after a successful Open.
        /// </summary>
        public string Configuration { get; private set; }

        /// <summary>
        /// Set only by InitializeDevice, from the instrument type the SampleCenter reports.
        /// </summary>
        public bool CoolingIsAvailable { get; private set; }

        /// <summary>
        /// The last rack position the instrument accepted; SetSamplePosition sends it as both the
        /// first and the last sample position.
        /// </summary>
        public string CurrentRackLocation { get; private set; }

        /// <summary>
        /// Gets the firmware version.
        /// </summary>
        /// <value>The firmware version.</value>
        public string FirmwareVersion { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this instance is failed.
        /// </summary>
        /// <value><c>true</c> if this instance is failed; otherwise, <c>false</c>.</value>
        public bool IsInstrumentFailed
        {
            get
            {
                // Reads the flag under the same lock that the state handler and Reset use when
                // they change it.
                lock (this.statusTriggerLock)
                {
                    return this.instrumentFailedEventTriggered;
                }
            }
        }


        /// <summary>
        /// Overwritten by each call to GetLiveInstrumentConfiguration, even when that call then
        /// fails to open.
        /// </summary>
        public string SerialNumber { get; private set; }

        /// <summary>
        /// Gets the device number.
        /// </summary>
        /// <value>The device number.</value>
        private int DeviceNumber { get; }

        /// <summary>
        /// Set on a successful Open from the instrument type; it is copied into the Instrument
        /// built by GetLiveInstrumentConfiguration.
        /// </summary>
        private string FirmwareReplyType { get; set;}

        #endregion Public Properties

        #region Public Methods

        public void Close(bool unbindPipes)
        {
            try
            {
                // The unbindPipes argument is only logged; nothing else in Close reads it.
                Debug.Log(1, string.Format("unbindPipes={0}", unbindPipes));
                // Disconnects first, then removes the handlers, then disposes, so the SampleCenter
                // is closed before it is released.
                if(this.aliasInstrumentControl.SampleCenter.IsConnected)
                {
                    this.aliasInstrumentControl.SampleCenter.Disconnect();
                }

                // Removing the three handlers here means events the disposed SampleCenter might
                // still raise no longer reach this device.
                this.aliasInstrumentControl.SampleCenter.StatusChanged -= this.SampleCenterStatusChanged;
                this.aliasInstrumentControl.SampleCenter.InstrumentStateChanged -= this.SampleCenterInstrumentStateChanged;
                this.aliasInstrumentControl.SampleCenter.ConnectionChanged -= this.SampleCenterConnectionChanged;

                this.aliasInstrumentControl.SampleCenter.Dispose();
                // Re-checks the connection after Dispose; a connection that is still reported is
                // only logged, and the release continues.
                if (this.aliasInstrumentControl.SampleCenter.IsConnected)
                {
                    Debug.LogError(1, string.Format("sampleCenter.Disconnect(0).IsConnected={0}", this.aliasInstrumentControl.SampleCenter.IsConnected));
                }

                // The SampleCenter is cleared and the InstrumentControl released, so a later Open
                // builds a new one.
                this.aliasInstrumentControl.SampleCenter = null;
                // After this the control is null, so every command fails until Open runs again.
                this.aliasInstrumentControl.Dispose();
                this.aliasInstrumentControl = null;
            }
            catch (Exception e)
            {
                Debug.LogError(1, e.Message);
                // Unlike the command methods, Close logs and then rethrows, so callers see the
                // failure.
                throw;
            }
        }

        public void Dispose()
        {
            // Dispose goes through DisposeDevice, which disposes the SampleCenter without
            // disconnecting it first or removing the handlers the way Close does.
            Debug.Log(3, "start");
            this.DisposeDevice();
        }


        public bool FullLoopInjection(int injectionVolume, int rinsingVolume, bool airSegment, bool headSpacePressure, bool washAfterInjection)
        {
            // Returns the SampleCenter result, or false when the call throws; the partial and
            // pick-up injections follow the same pattern.
            var retVal = false;
            try
            {
                retVal = this.aliasInstrumentControl.SampleCenter.FullLoopInjection(injectionVolume, rinsingVolume, airSegment, headSpacePressure, washAfterInjection);
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
            }

            return retVal;
        }

        public Instrument GetLiveInstrumentConfiguration(int deviceNumber, string serialNumber)
        {
            Instrument instrument = null;
            // The serial is stored before the empty check, so a null or empty serial leaves
            // SerialNumber empty and the method returns null without touching the instrument.
            this.SerialNumber = serialNumber;

            if (!string.IsNullOrEmpty(this.SerialNumber))
            {
                // Open runs only when no control exists; an existing control is reused as it is. A
                // non-numeric serial makes int.Parse throw out of this method, since it is not
                // inside a try block.
                if ((this.aliasInstrumentControl == null) && !this.Open(int.Parse(this.SerialNumber)))
                {
                    Debug.LogError(1, "Failed to open device with serial " + this.SerialNumber);
                    return null;
                }

                // The volumes are read live from the connected SampleCenter; the rack type texts
                // go through GetTrayTypeFromDescription, so unrecognised text becomes the integer
                // value of RackType.None.
                instrument = new Instrument
                {
                    FirmwareReplyType = this.FirmwareReplyType,
                    NeedleVolume = this.aliasInstrumentControl.SampleCenter.CurrentNeedleToValveVolume,
                    BufferLoopVolume = this.aliasInstrumentControl.SampleCenter.CurrentBufferLoopVolume,
                    SyringeVolume = this.aliasInstrumentControl.SampleCenter.CurrentSyringeVolume,
                    SampleLoopVolume = this.aliasInstrumentControl.SampleCenter.CurrentSampleLoopVolume,
                    LeftRackType = (int)GetTrayTypeFromDescription(this.aliasInstrumentControl.SampleCenter.LeftRackType),
                    RightRackType = (int)GetTrayTypeFromDescription(this.aliasInstrumentControl.SampleCenter.RightRackType)
                };
            }

            return instrument;
        }

        /// <summary>
        /// Initializes the device.
        /// </summary>
        public bool InitializeDevice(out string errorMessage)
        {
            // Opens the instrument with the configured serial and, on success, reads its firmware
            // version, configuration and type. Open returns false when a control already exists,
            // so calling this on an already opened device returns false and leaves the stored
            // values unchanged.
            Debug.Log(1, string.Empty);
             // errorMessage is always returned empty; failures show only through the false result
             // and the log.
             errorMessage = String.Empty;
            // int.Parse runs outside any try block, so a non-numeric configured serial throws to
            // the caller.
            var isOpened = this.Open(int.Parse(this.configDataObject.SerialNumber));
            if (isOpened)
            {
                string configuration = null;
                this.FirmwareVersion = this.aliasInstrumentControl.SampleCenter.FirmwareVersion;
                // GetConfiguration fills the string through its ref parameter; it starts as null,
                // so Configuration keeps whatever value the call leaves.
                this.aliasInstrumentControl.SampleCenter.GetConfiguration(ref configuration);
                this.Configuration = configuration;
                // This DivisionCode identifies a 889 SC with Cooling
                this.CoolingIsAvailable = this.aliasInstrumentControl.SampleCenter.InstrumentType == "889.0020";
            }

            if (!isOpened)
            {
                return false;
            }

            Debug.Log(1, "Create new instance of icControl");
            return true;
        }

        /// <summary>
        /// Opens the device with the specified identifier.
        /// </summary>
        public bool Open(int serialNumber)
        {
            // Returns true only when it creates a new control and the connection comes up within
            // the wait. When a control already exists nothing happens and the result is false, and
            // any exception is logged and also gives false.
            Debug.Log(1, string.Format("serialNumber={0}", serialNumber));

            var retVal = false;

            try
            {
                if (this.aliasInstrumentControl == null)
                {
                    // The SampleCenter is created with the serial number as a string, and the same
                    // string is passed again to Initialize.
                    this.aliasInstrumentControl = new InstrumentControl
                    {
                        ConnectionType = global::Velvivel.IC.Configuration.Dictionary.Configuration.ConnectionType.SampleCenter,
                        SampleCenter = new global::IC.SampleCenter.SampleCenter(0, 0, serialNumber.ToString())
                    };

                    // Handlers are attached before Initialize, so events raised while connecting
                    // already reach this device.
                    this.aliasInstrumentControl.SampleCenter.StatusChanged += this.SampleCenterStatusChanged;
                    this.aliasInstrumentControl.SampleCenter.InstrumentStateChanged += this.SampleCenterInstrumentStateChanged;
                    this.aliasInstrumentControl.SampleCenter.ConnectionChanged += this.SampleCenterConnectionChanged;

                    this.aliasInstrumentControl.SampleCenter.Initialize(serialNumber.ToString());
                    // A connection that fails within the wait releases the control and its
                    // handlers, so a later Open tries again.
                    if (this.aliasInstrumentControl.SampleCenter.WaitForConnect(30))
                    {
                        retVal = true;
                        // Prefixes the reported instrument type with "0"; a reported type of "X"
                        // is stored as "0X".
                        this.FirmwareReplyType = "0" + this.aliasInstrumentControl.SampleCenter.InstrumentType;
                    }
                    else
                    {
                        this.aliasInstrumentControl.SampleCenter.StatusChanged -= this.SampleCenterStatusChanged;
                        this.aliasInstrumentControl.SampleCenter.InstrumentStateChanged -= this.SampleCenterInstrumentStateChanged;
                        this.aliasInstrumentControl.SampleCenter.ConnectionChanged -= this.SampleCenterConnectionChanged;
                        this.aliasInstrumentControl.SampleCenter.Dispose();
                        this.aliasInstrumentControl.Dispose();
                        this.aliasInstrumentControl = null;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
            }

            return retVal;
        }

        public bool PartialLoopInjection(int injectionVolume, int rinsingVolume, bool airSegment, bool headSpacePressure, bool washAfterInjection)
        {
            var retVal = false;
            try
            {
                retVal = this.aliasInstrumentControl.SampleCenter.PartialLoopInjection(injectionVolume, rinsingVolume, airSegment, headSpacePressure, washAfterInjection);
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
            }

            return retVal;
        }


        public bool PickUpLoopInjection(int injectionVolume, int transportVolume, bool airSegment, bool headSpacePressure, bool washAfterInjection)
        {
            var retVal = false;
            try
            {
                retVal = this.aliasInstrumentControl.SampleCenter.PickUpLoopInjection(injectionVolume, transportVolume, airSegment, headSpacePressure, washAfterInjection);
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
            }

            return retVal;
        }

        public void RequestPropertyValue(int index, SCStatusProperty propertyId)
        {
           // Queries one property synchronously, then hands the value to BroadcastScStatusChanged,
           // so the StatusChanged event arrives later on a pool thread. Nothing happens when the
           // SampleCenter is null.
           try
            {
                if(this.aliasInstrumentControl.SampleCenter != null)
                {
                    int type;
                    // Starts as an empty string; each request method receives it by ref and may
                    // replace it, and it sets type through its out parameter.
                    object value = string.Empty;
                   
                    switch(propertyId)
                    {
                        case SCStatusProperty.Status:
                            this.aliasInstrumentControl.SampleCenter.RequestStatus(ref value, out type);
                            break;
                        case SCStatusProperty.CoolingTemperature:
                            this.aliasInstrumentControl.SampleCenter.RequestCoolingTemperature(ref value, out type);
                            break;
                        case SCStatusProperty.CoolingOnOff:
                            this.aliasInstrumentControl.SampleCenter.RequestCoolingOnOff(ref value, out type);
                            break;
                        case SCStatusProperty.CoolingSetPoint:
                            this.aliasInstrumentControl.SampleCenter.RequestCoolingSetPoint(ref value, out type);
                            break;
                        case SCStatusProperty.ValvePosition:
                            this.aliasInstrumentControl.SampleCenter.RequestValvePosition(ref value, out type);
                            break;
                        case SCStatusProperty.LeftRackType:
                            this.aliasInstrumentControl.SampleCenter.RequestLeftRackType(ref value, out type);
                            break;
                        case SCStatusProperty.RightRackType:
                            this.aliasInstrumentControl.SampleCenter.RequestRightRackType(ref value, out type);
                            break;
                        case SCStatusProperty.RackPosition:
                            this.aliasInstrumentControl.SampleCenter.RequestRackPosition(ref value, out type);
                            break;
                        case SCStatusProperty.NeedlePosition:
                            this.aliasInstrumentControl.SampleCenter.RequestNeedlePosition(ref value, out type);
                            break;
                        case SCStatusProperty.SyringeValvePosition:
                            this.aliasInstrumentControl.SampleCenter.RequestSyringeValvePosition(ref value, out type);
                            break;
                        case SCStatusProperty.CompressorOnOff:
                            this.aliasInstrumentControl.SampleCenter.RequestCompressorOnOff(ref value, out type);
                            break;
                        // Properties without a request here, such as the volume properties
                        // SetLiveVolume handles, throw an ArgumentException that the catch below
                        // logs, so no status event is raised.
                        default:
                            throw new ArgumentException(string.Format("Unknown property id ({0})", propertyId));
                    }

                    // The integer type is cast to ItemValueType; values outside the four types
                    // UpdateScStatusChanged handles make that method throw on the pool thread.
                    this.BroadcastScStatusChanged(index, propertyId, value, (ItemValueType)type);
                }
            }
            catch(Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
            }
        }

        public bool Reset()
        {
            Debug.Log(1, string.Empty);
            var retVal = false;
            try
            {
                // Only a successful ResetError moves the remembered rack location back to the Home
                // description.
                retVal = this.aliasInstrumentControl.SampleCenter.ResetError();
                if (retVal)
                {
                    this.CurrentRackLocation = EnumHelper<TraySpecialPosition>.GetEnumDescription(TraySpecialPosition.Home.ToString());
                    Debug.Log(1, "CurrentRackLocation = " + this.CurrentRackLocation);
                }

                // The failed flag is cleared whether ResetError returned true or false, so the
                // next Failed state is forwarded again. If ResetError throws, the flag stays set.
                lock (this.statusTriggerLock)
                {
                    this.instrumentFailedEventTriggered = false;
                }
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
            }

            return retVal;
        }

        public bool SetCompressorOnOff(OnOff onOff)
        {
            var retVal = false;
            try
            {
               // Passes the OnOff value through unchanged; the cooling switch and set point
               // methods below follow the same pattern.
               retVal = this.aliasInstrumentControl.SampleCenter.CompressorOnOff(onOff);
            }
            catch(Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
            }

            return retVal;
        }

        public bool SetCoolingOnOff(OnOff onOff)
        {
            var retVal = false;
            try
            {
                retVal = this.aliasInstrumentControl.SampleCenter.CoolingOnOff(onOff);
            }
            catch(Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
            }

            return retVal;
        }

        public bool SetCoolingSetPoint(int setPoint)
        {
            var retVal = false;
            try
            {
                retVal = this.aliasInstrumentControl.SampleCenter.SetCoolingSetPoint(setPoint);
            }
            catch(Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
            }

            return retVal;
        }

        public bool SetInjectorPosition(InjectorStartPosition position)
        {
            var retVal = false;
            try
            {
                // The instrument receives the enum member name as text, for example the name of
                // the chosen InjectorStartPosition member.
                retVal = this.aliasInstrumentControl.SampleCenter.SetInjectorValve(position.ToString());
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
            }

            return retVal;
        }

        public void SetLiveVolume(SCStatusProperty property, int value)
        {
            // Sets one calibrated volume on the instrument; nothing is returned, so failures show
            // only in the log.
            var retVal = false;
            try
            {
                if (this.aliasInstrumentControl.SampleCenter != null)
                {
                    switch (property)
                    {
                        case SCStatusProperty.BufferLoopVolume:
                            retVal = this.aliasInstrumentControl.SampleCenter.SetBufferLoopVolume(value);
                            break;
                        case SCStatusProperty.SyringeVolume:
                            retVal = this.aliasInstrumentControl.SampleCenter.SetSyringeVolume(value);
                            break;
                        case SCStatusProperty.NeedleVolume:
                            retVal = this.aliasInstrumentControl.SampleCenter.SetNeedleToValveVolume(value);
                            break;
                        case SCStatusProperty.SampleLoopVolume:
                            retVal = this.aliasInstrumentControl.SampleCenter.SetSampleLoopVolume(value);
                            break;
                        // Any other property leaves retVal false, so it is logged below as a
                        // failed set without contacting the instrument.
                        default:
                            break;
                    }

                    if(!retVal)
                    {
                        Debug.LogError(1, string.Format("Failed to set {0} = {1}", property, value));
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(1, string.Format("Set {0} = {1} is failed", property, value), ex);
            }
        }

        public bool SetNeedleHeight(float depth)
        {
            var retVal = false;
            try
            {
                retVal = this.aliasInstrumentControl.SampleCenter.SetNeedleHeight(depth);
            }
            catch(Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
            }

            return retVal;
        }

        public bool SetNeedlePosition(NeedlePosition position)
        {
            var retVal = false;
            try
            {
                // The position is sent as the enum member name together with a fixed true
                // argument.
                retVal = this.aliasInstrumentControl.SampleCenter.SetNeedlePosition(position.ToString(), true);
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
            }

            return retVal;
        }

        /// <summary>
        /// Sends the enum member name to the instrument but stores its description as the current
        /// location, so the stored text can differ from what was sent.
        /// </summary>
        public bool SetRackPosition(TraySpecialPosition position)
        {
            var retVal = false;
            try
            {
                retVal = this.aliasInstrumentControl.SampleCenter.SetRackPosition(position.ToString());
                if (retVal)
                {
                    this.CurrentRackLocation = EnumHelper<TraySpecialPosition>.GetEnumDescription(position.ToString());
                    Debug.Log(1, "CurrentRackLocation = " + this.CurrentRackLocation);
                }
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
            }

            return retVal;
        }

        /// <summary>
        /// This overload stores the given string unchanged, so CurrentRackLocation may hold either
        /// a raw position or an enum description, depending on which overload ran last.
        /// </summary>
        public bool SetRackPosition(string position)
        {
            var retVal = false;
            try
            {
                retVal = this.aliasInstrumentControl.SampleCenter.SetRackPosition(position);
                if (retVal)
                {
                    this.CurrentRackLocation = position;
                    Debug.Log(1, "CurrentRackLocation = " + this.CurrentRackLocation);
                }
            }
            catch(Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
            }

            return retVal;
        }

        public bool SetRackType(string type, string platePosition)
        {
            var retVal = false;
            try
            {
                retVal = this.aliasInstrumentControl.SampleCenter.SetRackType(type, platePosition);
            }
            catch(Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
            }

            return retVal;
        }

        public bool SetSamplePosition()
        {
            // Uses the remembered rack location for both the first and the last sample position;
            // the last is sent only after the first succeeds, and the result is that of the last
            // call.
            Debug.Log(1, "CurrentRackLocation = " + this.CurrentRackLocation);
            var retVal = false;
            try
            {          
                retVal = this.aliasInstrumentControl.SampleCenter.FirstSamplePosition(this.CurrentRackLocation);
                if (retVal)
                {
                    // Always update the last sample position for broadcasting position
                    retVal = this.aliasInstrumentControl.SampleCenter.LastSamplePostion(this.CurrentRackLocation);
                }
            }
            catch(Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
            }

            return retVal;
        }

        public bool SetSyringe(SyringeMode mode, SyringeValvePosition port, int volume, string speed)
        {
            var retVal = false;
            try
            {
                retVal = this.aliasInstrumentControl.SampleCenter.SetSyringe(mode, port, volume, speed);
            }
            catch(Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
            }

            return retVal;
        }

        public bool SetSyringeSpeed(int speed)
        {
            var retVal = false;
            try
            {
                // The speed is always sent with a fixed false second argument.
                retVal = this.aliasInstrumentControl.SampleCenter.SetSyringeSpeed(speed, false);
            }
            catch(Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
            }

            return retVal;
        }

        public bool SoftReset()
        {
            // The flag is read here without statusTriggerLock; when no failure has been forwarded,
            // the method returns true without contacting the instrument, and otherwise the result
            // is that of Reset.
            Debug.Log(1, string.Format("instrumentFailedEventTriggered = {0}", this.instrumentFailedEventTriggered));
            if (!this.instrumentFailedEventTriggered)
                return true; //when there is no failure no need to reset
            return this.Reset();
        }

        public bool Stop()
        {
            var retVal = false;
            try
            {
                // Stops with the fixed device identifier 0 from AliasDeviceID.
                retVal = this.aliasInstrumentControl.SampleCenter.Stop(AliasDeviceID);
            }
            catch(Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
            }

            return retVal;
        }

        public bool SwitchSyringe(SyringeValvePosition port)
        {
            var retVal = false;
            try
            {
                retVal = this.aliasInstrumentControl.SampleCenter.SetSyringePort(port);
            }
            catch(Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
            }

            return retVal;
        }

        public bool Wash(OnOff onOff)
        {
            var retVal = false;
            try
            {
                // On maps to YesNo.Yes and every other OnOff value to YesNo.No, both with a fixed
                // false second argument.
                retVal = (onOff == OnOff.On) ? this.aliasInstrumentControl.SampleCenter.WashStartStop(YesNo.Yes, false) : this.aliasInstrumentControl.SampleCenter.WashStartStop(YesNo.No, false);
            }
            catch(Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
            }
            return retVal;
        }

        #endregion Public Methods

        #region Protected Methods

        protected virtual void RaiseStatusChanged(ScStatusChangedEventArgs e)
        {
            // Raises StatusChanged with this device as sender, whereas SampleCenterStatusChanged
            // passes the SampleCenter's own sender through.
            this.StatusChanged?.Invoke(this, e);
        }

        #endregion Protected Methods

        #region Private Methods

        private void BroadcastScStatusChanged(int index, SCStatusProperty itemId, object value, ItemValueType type)
        {
            // Returns as soon as the work item is queued, so the caller never waits for the event.
            // Queued items take the lock one at a time, but the pool does not guarantee they run
            // in the order they were queued.
            Debug.Log(3, "start");

            ThreadPool.QueueUserWorkItem(c =>
            {
                try
                {
                    // The lock is taken again inside UpdateScStatusChanged; Monitor locks are
                    // reentrant on the same thread, so the nested lock does not block.
                    lock (this.lockStatus)
                    {
                        this.UpdateScStatusChanged(index, itemId, value, type);
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions from the conversion or from subscribers end here and are only
                    // logged, since nothing waits on the work item.
                    Debug.LogErrorFormat(1, "{0}", ex);
                }
            });

            Debug.Log(3, "end");
        }

        private void DisposeDevice()
        {
            Debug.Log(3, "start");

            // A second call finds the control already null and only repeats the garbage collection
            // below.
            if (this.aliasInstrumentControl != null)
            {
                this.aliasInstrumentControl.SampleCenter?.Dispose();

                this.aliasInstrumentControl.Dispose();
                this.aliasInstrumentControl = null;
            }

            // Forces a full collection and then blocks the caller until pending finalizers have
            // run.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        private int GetInstrumentErrorCode(string description)
        {
            // The numeric code is taken from the description text by ErrorDecodingHelper.
            return ErrorDecodingHelper.GetErrorCode(description);
        }

        /// <summary>
        /// Descriptions must match these texts exactly, including case and spacing; anything else
        /// maps to None.
        /// </summary>
        private RackType GetTrayTypeFromDescription(string description)
        {
            var trayType = RackType.None;
            // A string switch compares ordinally and exactly, and a null description matches no
            // case, so it also yields RackType.None.
            switch (description)
            {
                case "48 Vials":
                    trayType = RackType.Vials48;
                    break;
                case "12 Vials":
                    trayType = RackType.Vials12;
                    break;
                case "96 Well Low":
                    trayType = RackType.Well96Low;
                    break;
                case "96 Well High":
                    trayType = RackType.Well96High;
                    break;
                case "384 Well Low":
                    trayType = RackType.Well384Low;
                    break;
            }

            return trayType;
        }

        private void RaiseInstrumentStateChanged(AliasStateNotificationEventArgs e)
        {
            InstrumentStateChangedEventHandler handler = this.InstrumentStateChanged;
            if (handler != null)
            {
                Debug.LogFormat(1, "Status: {0}, Desc: {1}, Code: {2}", e.Status, e.Description, e.ErrorCode);
                handler(this, e);
            }
        }

        private void SampleCenterConnectionChanged(ScConnectionChangedEventArgs e)
        {
            // The reported reason goes only to the log; subscribers always receive Disconnected.
            Debug.Log(1, e.Reason.ToString());
            this.ConnectionChanged?.Invoke(this, new AliasConnectionChangedEventArgs{ Reason = Reason.Disconnected });
        }

        /// <summary>
        /// Handles the State event of the aliasInstrumentControl control.
        /// </summary>
        private void SampleCenterInstrumentStateChanged(object sender, StateNotificationEventArgs e)
        {
            // For a description such as "Moving.", the status is Running, the trailing period is
            // dropped to give "Moving", and the error code comes from ErrorDecodingHelper.
            Debug.Log(1, e.Description);
            // Subscribers run while this lock is held, so IsInstrumentFailed readers and Reset on
            // other threads wait until they return.
            lock (this.statusTriggerLock)
            {
                // Any description that begins with "Error" marks a failure; everything else counts
                // as Running.
                var status = e.Description.StartsWith("Error") ? AliasStatus.Failed : AliasStatus.Running;
                var errorCode = this.GetInstrumentErrorCode(e.Description);
                var description = e.Description.EndsWith(".") ? e.Description.Substring(0, e.Description.Length - 1) : e.Description;
                // The trailing period is removed before the first eight characters of an error
                // description are dropped.
                description = description.StartsWith("Error") ? description.Substring(8) : description;
                // Any description that still contains "Exception" is forwarded as empty text.
                if (description.Contains("Exception"))
                    description = string.Empty;
                // Error code 317 replaces the text with a fixed message, whatever the status.
                if (errorCode == 317)
                    description = "No vial detected at this position";
                if (status == AliasStatus.Failed)
                {
                    // Only the first Failed notification reaches subscribers; the flag is set
                    // after they return and is cleared only by Reset.
                    if (!this.instrumentFailedEventTriggered)
                    {
                        // The SampleCenter's sender is passed on instead of this device.
                        this.InstrumentStateChanged?.Invoke(sender, new AliasStateNotificationEventArgs { Description = description, Status = status, ErrorCode = errorCode });
                        this.instrumentFailedEventTriggered = true;
                    }
                    else
                    {
                        Debug.Log(1, "Instrument already in 'Failed' state, instrumentFailedEventTriggered = true");
                    }
                }
                else
                {
                    // Running notifications are forwarded even while the failed flag is set, and
                    // they do not clear it.
                    this.InstrumentStateChanged?.Invoke(sender,
                       new AliasStateNotificationEventArgs { Description = description, Status = status, ErrorCode = errorCode });
                }
            }
        }

        /// <summary>
        /// Handles the Status event of the aliasInstrumentControl control.
        /// </summary>
        private void SampleCenterStatusChanged(object sender, ScStatusChangedEventArgs e)
        {
            // Passes the SampleCenter's arguments and sender through unchanged, without the string
            // conversion that requested values receive.
            this.StatusChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Updates the IC manual control status changed.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="itemId">The item id.</param>
        /// <param name="value">The value.</param>
        private void UpdateScStatusChanged(int index, SCStatusProperty itemId, object value, ItemValueType itemValueType)
        {
            Debug.Log(1, "start");

            // The same lock the queued callback holds, so this re-entry does not block.
            lock (this.lockStatus)
            {
                string itemValue;
                switch (itemValueType)
                {
                    case ItemValueType.Enum:
                        itemValue = value.ToString();
                        break;
                    case ItemValueType.Float:
                        // Floats are parsed with the current culture and written with the
                        // invariant one; a string "1,5" under a culture that uses a decimal comma
                        // becomes 1.5 and is sent as "1.5".
                        itemValue = Convert.ToSingle(value, CultureInfo.CurrentCulture).ToString(CultureInfo.InvariantCulture);
                        break;
                    case ItemValueType.Integer:
                        itemValue = value.ToString();
                        break;
                    case ItemValueType.String:
                        itemValue = value.ToString();
                        break;
                    default:
                        Debug.LogErrorFormat(1, "Unexpected type={0}. Ignoring", itemValueType);
                        Debug.LogFormat(5, string.Format("index: {0}, itemId: {1}, value: {2}, ItemValueType: {3}", index, itemId, value, itemValueType));
                        // Unknown value types throw on the pool thread, where the queued callback
                        // logs them.
                        throw new ArgumentOutOfRangeException("itemValueType");
                }

                // The value is always passed on as a string, together with its original type so
                // receivers can interpret it.
                var statusArgs = new ScStatusChangedEventArgs { Index = index, Property = itemId, Type = itemValueType, Value = itemValue };
                this.RaiseStatusChanged(statusArgs);
            }

            Debug.Log(1, "end");
        }

        #endregion Private Methods
    }
}
