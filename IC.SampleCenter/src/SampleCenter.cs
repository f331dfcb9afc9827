using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Threading;

using IC.SampleCenter.SparkClasses;

using Microsoft.Win32;

using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.Method;
using Velvivel.IC.Method.ChannelData;
using Velvivel.IC.Method.Instruments.Modules;
using Velvivel.IC.Method.StatusPanel;

namespace IC.SampleCenter
{
    /// <summary>
    /// Front end of one sample center on its serial link (an FTDI virtual COM port): it connects,
    /// keeps what it read from the device, turns the driver's calls into PFCs and polls status,
    /// injector valve, errors and temperature while connected.
    /// </summary>
    public class SampleCenter : IDisposable
    {
        /// <summary>
        /// Environment variable naming the serial port, for a port the FTDI lookup cannot find
        /// (another system, a pseudo-terminal).
        /// </summary>
        public const string PortNameVariable = "VELVIVEL_SC_PORT";

        /// <summary>
        /// The configuration code (Config158) that marks a sample center with cooling.
        /// </summary>
        private const string CoolingInstrumentType = "889.0020";

        private const int ReadTimeout = 1000;

        private const int PollPeriod = 1000;

        private readonly int deviceID;

        private readonly ManualResetEvent connectDone = new ManualResetEvent(false);

        private readonly Stopwatch clock = new Stopwatch();

        private readonly object pollLock = new object();

        private SerialPort port;

        private PfcAccessor accessor;

        private Timer pollTimer;

        private int lastStatus = -1;

        private int lastError;

        private readonly Dictionary<SCStatusProperty, object> lastValues = new Dictionary<SCStatusProperty, object>();

        private string needlePosition = string.Empty;

        private RackType leftRack = RackType.None;

        private RackType rightRack = RackType.None;

        #region Constructors

        /// <summary>
        /// The connection type is the caller's; one sample center is on one link, so it is not
        /// needed here.
        /// </summary>
        public SampleCenter(int connectionType, int deviceID, string serialNumber)
        {
            this.deviceID = deviceID;
            Debug.GetInstance(serialNumber);
        }

        #endregion Constructors

        #region Events

        public delegate void StatusChangedHandler(object sender, ScStatusChangedEventArgs e);

        public delegate void ScConnectionChangedHandler(ScConnectionChangedEventArgs e);

        public event StatusChangedHandler StatusChanged;

        public event EventHandler<StateNotificationEventArgs> InstrumentStateChanged;

        public event EventHandler<ChannelDataChangedEventArgs> ChannelDataChanged;

        public event ScConnectionChangedHandler ConnectionChanged;

        #endregion Events

        #region Properties

        public bool IsConnected { get; private set; }

        public string FirmwareVersion { get; private set; }

        /// <summary>
        /// "889." followed by the four digits of the device's configuration code, e.g. "889.0020".
        /// </summary>
        public string InstrumentType { get; private set; }

        public int CurrentBufferLoopVolume { get; private set; }

        public int CurrentNeedleToValveVolume { get; private set; }

        public int CurrentSampleLoopVolume { get; private set; }

        public int CurrentSyringeVolume { get; private set; }

        /// <summary>
        /// Description of the rack on the left (back) plate, e.g. "48 Vials".
        /// </summary>
        public string LeftRackType
        {
            get { return EnumHelper<RackType>.GetEnumDescription(leftRack.ToString()); }
        }

        public string RightRackType
        {
            get { return EnumHelper<RackType>.GetEnumDescription(rightRack.ToString()); }
        }

        #endregion Properties

        #region Connection

        /// <summary>
        /// Starts connecting in the background; WaitForConnect tells the outcome.
        /// </summary>
        public void Initialize(string serial)
        {
            connectDone.Reset();
            ThreadPool.QueueUserWorkItem(c => Connect(serial));
        }

        public bool WaitForConnect(int seconds)
        {
            connectDone.WaitOne(TimeSpan.FromSeconds(seconds));
            return IsConnected;
        }

        public void Disconnect()
        {
            pollTimer?.Dispose();
            pollTimer = null;
            port?.Close();
            if (IsConnected)
            {
                IsConnected = false;
                RaiseConnectionChanged(new ScConnectionChangedEventArgs { Reason = Reason.Disconnected, Sender = this });
            }
        }

        public void Dispose()
        {
            Disconnect();
        }

        /// <summary>
        /// The configuration of a sample center is its instrument type.
        /// </summary>
        public bool GetConfiguration(ref string configuration)
        {
            configuration = InstrumentType;
            return !string.IsNullOrEmpty(configuration);
        }

        private void Connect(string serial)
        {
            try
            {
                string portName = FindPortName(serial);
                if (portName == null)
                {
                    throw new IOException("No serial port found for sample center " + serial);
                }

                port = new SerialPort(portName, (int)CommunicationMode.Standard) { ReadTimeout = ReadTimeout, WriteTimeout = ReadTimeout };
                port.Open();
                accessor = new PfcAccessor(port.BaseStream);
                accessor.ConnectionChanged += OnAccessorConnectionChanged;

                int value;
                if (!Query(PfcFactory.Config158, out value))
                {
                    throw new IOException("Sample center on " + portName + " does not answer");
                }

                InstrumentType = "889." + value.ToString("0000", CultureInfo.InvariantCulture);
                FirmwareVersion = Query(PfcFactory.FirmwareVersion, out value) ? value.ToString(CultureInfo.InvariantCulture) : string.Empty;
                CurrentBufferLoopVolume = Query(PfcFactory.QueryBufferVolume, out value) ? value : 0;
                CurrentNeedleToValveVolume = Query(PfcFactory.QueryTubingNeedleValveVolume, out value) ? value : 0;
                CurrentSampleLoopVolume = Query(PfcFactory.QuerySampleLoopVolume, out value) ? value : 0;
                CurrentSyringeVolume = Query(PfcFactory.QuerySyringeVolume, out value) ? value : 0;
                if (Query(PfcFactory.QueryTray, out value))
                {
                    // The left (back) tray type is the tens digit, as SetTray sends it.
                    leftRack = (RackType)(value / 10);
                    rightRack = (RackType)(value % 10);
                }

                IsConnected = true;
                clock.Restart();
                pollTimer = new Timer(Poll, null, PollPeriod, PollPeriod);
            }
            catch (Exception e)
            {
                Debug.GetInstance().LogError(1, e.Message);
                port?.Close();
            }
            finally
            {
                connectDone.Set();
            }
        }

        /// <summary>
        /// The port named by PortNameVariable, else the FTDI virtual COM port whose device key
        /// holds the serial number; null if neither is found.
        /// </summary>
        private static string FindPortName(string serial)
        {
            string portName = Environment.GetEnvironmentVariable(PortNameVariable);
            if (!string.IsNullOrEmpty(portName))
            {
                return portName;
            }

            using (RegistryKey bus = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Enum\FTDIBUS"))
            {
                foreach (string device in bus?.GetSubKeyNames() ?? new string[0])
                {
                    if (!device.Contains(serial))
                    {
                        continue;
                    }

                    using (RegistryKey parameters = bus.OpenSubKey(device + @"\0000\Device Parameters"))
                    {
                        portName = parameters?.GetValue("PortName") as string;
                        if (portName != null)
                        {
                            return portName;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// A device that stopped answering ends the connection.
        /// </summary>
        private void OnAccessorConnectionChanged(ScConnectionChangedEventArgs e)
        {
            pollTimer?.Dispose();
            pollTimer = null;
            IsConnected = false;
            RaiseConnectionChanged(e);
        }

        private void RaiseConnectionChanged(ScConnectionChangedEventArgs e)
        {
            ConnectionChanged?.Invoke(e);
        }

        /// <summary>
        /// Reports a changed status code, a changed injector valve position (the driver's time
        /// program takes the step to Inject as the injection performed) and a new error code, and the temperature (also as a
        /// status change, with the cooling on/off and set point) of a sample center with cooling.
        /// A poll still running when the next is due makes that one skip.
        /// </summary>
        private void Poll(object state)
        {
            if (!Monitor.TryEnter(pollLock))
            {
                return;
            }

            try
            {
                int value;
                if (Query(PfcFactory.ActualStatus, out value) && value != lastStatus)
                {
                    lastStatus = value;
                    string status = value.ToString(CultureInfo.InvariantCulture);
                    StatusChanged?.Invoke(this, new ScStatusChangedEventArgs { DeviceID = deviceID, Property = SCStatusProperty.Status, Type = ItemValueType.String, Value = status });
                    InstrumentStateChanged?.Invoke(this, new StateNotificationEventArgs { Description = status });
                }

                ReportChange(SCStatusProperty.ValvePosition, RequestValvePosition);

                if (Query(PfcFactory.ActualErrorCode, out value) && value != lastError)
                {
                    lastError = value;
                    if (value != 0)
                    {
                        InstrumentStateChanged?.Invoke(this, new StateNotificationEventArgs { Description = string.Format(CultureInfo.InvariantCulture, "Error : Sample center error, error code {{{0}}}", value) });
                    }
                }

                if (InstrumentType == CoolingInstrumentType && Query(PfcFactory.ActualCoolingTemperature, out value))
                {
                    var dataPoint = new DataPointSCTemperature { Time = clock.ElapsedMilliseconds, Value = value };
                    ChannelDataChanged?.Invoke(this, new ChannelDataChangedEventArgs { DataPoint = dataPoint, DeviceId = deviceID });
                    ReportChange(SCStatusProperty.CoolingTemperature, value, ItemValueType.Integer);
                    ReportChange(SCStatusProperty.CoolingOnOff, RequestCoolingOnOff);
                    ReportChange(SCStatusProperty.CoolingSetPoint, RequestCoolingSetPoint);
                }
            }
            catch (Exception e)
            {
                Debug.GetInstance().LogError(1, e.Message);
            }
            finally
            {
                Monitor.Exit(pollLock);
            }
        }

        /// <summary>
        /// The answer of a request, reported when it differs from the last one.
        /// </summary>
        private void ReportChange(SCStatusProperty property, RequestHandler request)
        {
            object value = null;
            int type;
            request(ref value, out type);
            ReportChange(property, value, (ItemValueType)type);
        }

        /// <summary>
        /// A value, reported when it differs from the last one of its property (null: none read).
        /// </summary>
        private void ReportChange(SCStatusProperty property, object value, ItemValueType type)
        {
            object last;
            if (value != null && (!lastValues.TryGetValue(property, out last) || !value.Equals(last)))
            {
                lastValues[property] = value;
                StatusChanged?.Invoke(this, new ScStatusChangedEventArgs { DeviceID = deviceID, Property = property, Type = type, Value = value });
            }
        }

        private delegate void RequestHandler(ref object value, out int type);

        #endregion Connection

        #region Commands

        public bool FullLoopInjection(int injectionVolume, int rinsingVolume, bool airSegment, bool headSpacePressure, bool washAfterInjection)
        {
            return Inject(InjectionMode.FullLoop, PfcFactory.SetFlushVolume(rinsingVolume), injectionVolume, airSegment, headSpacePressure, washAfterInjection);
        }

        public bool PartialLoopInjection(int injectionVolume, int rinsingVolume, bool airSegment, bool headSpacePressure, bool washAfterInjection)
        {
            return Inject(InjectionMode.PartialLoop, PfcFactory.SetFlushVolume(rinsingVolume), injectionVolume, airSegment, headSpacePressure, washAfterInjection);
        }

        public bool PickUpLoopInjection(int injectionVolume, int transportVolume, bool airSegment, bool headSpacePressure, bool washAfterInjection)
        {
            return Inject(InjectionMode.PickUp, PfcFactory.SetTransportVolume(transportVolume), injectionVolume, airSegment, headSpacePressure, washAfterInjection);
        }

        public bool ResetError()
        {
            return Send(PfcFactory.ResetError);
        }

        /// <summary>
        /// Stops the sample center; it is the only device on its link.
        /// </summary>
        public bool Stop(int deviceId)
        {
            return Send(PfcFactory.StopOrInitialize);
        }

        public bool CompressorOnOff(OnOff onOff)
        {
            return Send(onOff == OnOff.On ? PfcFactory.StartCompressor : PfcFactory.StopCompressor);
        }

        public bool CoolingOnOff(OnOff onOff)
        {
            return Send(onOff == OnOff.On ? PfcFactory.CoolingOn : PfcFactory.CoolingOff);
        }

        public bool SetCoolingSetPoint(int setPoint)
        {
            return Send(PfcFactory.SetCoolingSetpoint(setPoint));
        }

        /// <param name="position">An InjectorStartPosition name.</param>
        public bool SetInjectorValve(string position)
        {
            return Send(PfcFactory.SetInjectorValve((InjectorStartPosition)Enum.Parse(typeof(InjectorStartPosition), position)));
        }

        public bool SetBufferLoopVolume(int volume)
        {
            return Send(PfcFactory.SetBufferVolume(volume), () => CurrentBufferLoopVolume = volume);
        }

        public bool SetNeedleToValveVolume(int volume)
        {
            return Send(PfcFactory.SetNeedleVolume(volume), () => CurrentNeedleToValveVolume = volume);
        }

        public bool SetSampleLoopVolume(int volume)
        {
            return Send(PfcFactory.SetSampleLoopVolume(volume), () => CurrentSampleLoopVolume = volume);
        }

        public bool SetSyringeVolume(int volume)
        {
            return Send(PfcFactory.SetSyringeVolume(volume), () => CurrentSyringeVolume = volume);
        }

        public bool SetNeedleHeight(float depth)
        {
            return Send(PfcFactory.SetNeedleHeight(depth));
        }

        /// <summary>
        /// Top and Bottom move the needle up and down (Bottom detecting the plate or vial if asked);
        /// the other NeedlePosition names move it to that station. A move done is reported as a status change.
        /// </summary>
        public bool SetNeedlePosition(string position, bool detectPlateOrVial)
        {
            var target = (NeedlePosition)Enum.Parse(typeof(NeedlePosition), position);
            Pfc move = target == NeedlePosition.Top ? PfcFactory.MoveNeedleUp
                     : target == NeedlePosition.Bottom ? PfcFactory.MoveNeedleDown(detectPlateOrVial)
                     : PfcFactory.MoveNeedleHorizontalSpecialPosition(target);
            return Send(move, () => StatusChanged?.Invoke(this, new ScStatusChangedEventArgs { DeviceID = deviceID, Property = SCStatusProperty.NeedlePosition, Type = ItemValueType.String, Value = needlePosition = target.ToString() }));
        }

        /// <param name="position">A TraySpecialPosition name or a plate position such as "LA5".</param>
        public bool SetRackPosition(string position)
        {
            TraySpecialPosition special;
            if (Enum.TryParse(position, out special) && Enum.IsDefined(typeof(TraySpecialPosition), special))
            {
                return Send(PfcFactory.MoveTrayToSpecialPosition(special));
            }

            PlatePosition plate;
            char letter;
            int number;
            ParsePlatePosition(position, out plate, out letter, out number);
            return Send(PfcFactory.MovePlateToPosition(plate, (letter - 'A') * 100 + number));
        }

        /// <summary>
        /// Sets the rack on one plate; the other plate keeps its rack.
        /// </summary>
        public bool SetRackType(string type, string platePosition)
        {
            var rack = (RackType)Enum.Parse(typeof(RackType), type);
            var plate = (PlatePosition)Enum.Parse(typeof(PlatePosition), platePosition);
            if (!Send(PfcFactory.SetTray(rack, plate, plate == PlatePosition.Left ? rightRack : leftRack)))
            {
                return false;
            }

            if (plate == PlatePosition.Left)
            {
                leftRack = rack;
            }
            else
            {
                rightRack = rack;
            }

            return true;
        }

        /// <param name="location">A plate position such as "LA5".</param>
        public bool FirstSamplePosition(string location)
        {
            PlatePosition plate;
            char letter;
            int number;
            ParsePlatePosition(location, out plate, out letter, out number);
            return Send(PfcFactory.SetFirstSamplePosition(plate == PlatePosition.Left ? leftRack : rightRack, plate, letter, number));
        }

        public bool LastSamplePostion(string location)
        {
            PlatePosition plate;
            char letter;
            int number;
            ParsePlatePosition(location, out plate, out letter, out number);
            return Send(PfcFactory.SetLastSamplePosition(plate == PlatePosition.Left ? leftRack : rightRack, plate, letter, number));
        }

        /// <summary>
        /// Switches the syringe valve to the port, sets the speed (a SyringeSpeed name) and moves
        /// the syringe: Fill and Eject run it to its end, Aspirate and Dispense move the volume.
        /// </summary>
        public bool SetSyringe(SyringeMode mode, SyringeValvePosition port, int volume, string speed)
        {
            var syringeSpeed = (SyringeSpeed)Enum.Parse(typeof(SyringeSpeed), speed);
            Pfc move;
            switch (mode)
            {
                case SyringeMode.Fill:
                    move = PfcFactory.MoveSyringe(SyringePosition.Full);
                    break;
                case SyringeMode.Eject:
                    move = PfcFactory.MoveSyringe(SyringePosition.Empty);
                    break;
                case SyringeMode.Aspirate:
                    move = PfcFactory.Aspirate(volume);
                    break;
                case SyringeMode.Dispense:
                    move = PfcFactory.Dispense(volume);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("mode");
            }

            return Send(PfcFactory.SetSyringeValve(port), PfcFactory.SetSyringeSpeed((int)syringeSpeed), move);
        }

        /// <param name="readBack">Also query the speed and compare.</param>
        public bool SetSyringeSpeed(int speed, bool readBack)
        {
            int actual;
            return Send(PfcFactory.SetSyringeSpeed(speed))
                   && (!readBack || (Query(PfcFactory.QuerySyringeSpeed, out actual) && actual == speed));
        }

        public bool SetSyringePort(SyringeValvePosition port)
        {
            return Send(PfcFactory.SetSyringeValve(port));
        }

        /// <summary>
        /// Starts or stops the initial wash.
        /// </summary>
        /// <param name="setExecuteWash">Also switch the wash after each injection on or off with it.</param>
        public bool WashStartStop(YesNo start, bool setExecuteWash)
        {
            Pfc wash = start == YesNo.Yes ? PfcFactory.StartInitialWash : PfcFactory.StopInitialWash;
            return setExecuteWash ? Send(PfcFactory.SetExecuteWash(start == YesNo.Yes), wash) : Send(wash);
        }

        private bool Inject(InjectionMode mode, Pfc volumeSetting, int injectionVolume, bool airSegment, bool headSpacePressure, bool washAfterInjection)
        {
            return Send(PfcFactory.SetInjectionMode(mode),
                        volumeSetting,
                        PfcFactory.SetInjectionVolume(injectionVolume),
                        PfcFactory.SetAirSegment(airSegment),
                        PfcFactory.SetHeadspacePressure(headSpacePressure),
                        PfcFactory.SetExecuteWash(washAfterInjection),
                        PfcFactory.Start);
        }

        /// <summary>
        /// Sends the PFC; only when it went through does onSent record the new setting.
        /// </summary>
        private bool Send(Pfc pfc, Action onSent)
        {
            if (!Send(pfc))
            {
                return false;
            }

            onSent();
            return true;
        }

        /// <summary>
        /// Sends the PFCs in turn; false (and logged) at the first that fails.
        /// </summary>
        private bool Send(params Pfc[] pfcs)
        {
            try
            {
                foreach (Pfc pfc in pfcs)
                {
                    accessor.Command(pfc);
                }

                return true;
            }
            catch (Exception e)
            {
                Debug.GetInstance().LogError(1, e.Message);
                return false;
            }
        }

        #endregion Commands

        #region Requests

        public void RequestStatus(ref object value, out int type)
        {
            Reply(PfcFactory.ActualStatus, data => data.ToString(CultureInfo.InvariantCulture), ItemValueType.String, ref value, out type);
        }

        public void RequestCoolingTemperature(ref object value, out int type)
        {
            Reply(PfcFactory.ActualCoolingTemperature, data => data, ItemValueType.Integer, ref value, out type);
        }

        public void RequestCoolingOnOff(ref object value, out int type)
        {
            Reply(PfcFactory.QueryTemperatureControlOn, data => data, ItemValueType.Integer, ref value, out type);
        }

        public void RequestCoolingSetPoint(ref object value, out int type)
        {
            Reply(PfcFactory.QueryCoolingSetpoint, data => data, ItemValueType.Integer, ref value, out type);
        }

        public void RequestCompressorOnOff(ref object value, out int type)
        {
            Reply(PfcFactory.QueryCompressor, data => data, ItemValueType.Integer, ref value, out type);
        }

        public void RequestValvePosition(ref object value, out int type)
        {
            Reply(PfcFactory.ActualInjectorValvePosition, data => ((InjectorStartPosition)data).ToString(), ItemValueType.String, ref value, out type);
        }

        public void RequestSyringeValvePosition(ref object value, out int type)
        {
            Reply(PfcFactory.QuerySyringeValvePosition, data => ((SyringeValvePosition)data).ToString(), ItemValueType.String, ref value, out type);
        }

        public void RequestLeftRackType(ref object value, out int type)
        {
            Reply(PfcFactory.QueryTray, data => EnumHelper<RackType>.GetEnumDescription((leftRack = (RackType)(data / 10)).ToString()), ItemValueType.String, ref value, out type);
        }

        public void RequestRightRackType(ref object value, out int type)
        {
            Reply(PfcFactory.QueryTray, data => EnumHelper<RackType>.GetEnumDescription((rightRack = (RackType)(data % 10)).ToString()), ItemValueType.String, ref value, out type);
        }

        /// <summary>
        /// A plate position as "LA5" (plate, letter, number), else the TraySpecialPosition name.
        /// </summary>
        public void RequestRackPosition(ref object value, out int type)
        {
            Reply(PfcFactory.ActualSamplePosition,
                  data => data >= 10000
                              ? (data / 10000 == 1 ? "L" : "R") + (char)('A' + data % 10000 / 100) + (data % 100).ToString(CultureInfo.InvariantCulture)
                              : ((TraySpecialPosition)data).ToString(),
                  ItemValueType.String,
                  ref value,
                  out type);
        }

        /// <summary>
        /// The needle position last moved to; the sample center has no query for it.
        /// </summary>
        public void RequestNeedlePosition(ref object value, out int type)
        {
            value = needlePosition;
            type = (int)ItemValueType.String;
        }

        /// <summary>
        /// Asks the query; its data, converted, becomes the value (left unchanged if there is no
        /// answer).
        /// </summary>
        private void Reply(Pfc query, Func<int, object> convert, ItemValueType itemValueType, ref object value, out int type)
        {
            type = (int)itemValueType;
            int data;
            if (Query(query, out data))
            {
                value = convert(data);
            }
        }

        /// <summary>
        /// Request answers a failure with a PFC of device identifier 0.
        /// </summary>
        private bool Query(Pfc query, out int data)
        {
            Pfc reply = accessor.Request(query);
            data = reply.PfcData;
            return reply.ID != 0;
        }

        /// <summary>
        /// Reads a plate position such as "LA5": plate L or R, a letter and a number.
        /// </summary>
        private static void ParsePlatePosition(string position, out PlatePosition plate, out char letter, out int number)
        {
            plate = position[0] == 'L' ? PlatePosition.Left : PlatePosition.Right;
            letter = char.ToUpper(position[1]);
            number = int.Parse(position.Substring(2), CultureInfo.InvariantCulture);
        }

        #endregion Requests
    }
}
