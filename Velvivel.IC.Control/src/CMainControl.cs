using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.Method;
using Velvivel.IC.Method.ChannelData;
using Velvivel.IC.Method.Instruments.Modules;
using Velvivel.IC.Method.TimeProgram.TimeProgramData.Dosino;
using Velvivel.IC.Method.TimeProgram.TimeProgramData.Gradient;
using Velvivel.IC.UsbIO;
using Velvivel.IC.Method.Instruments.MSBDevices;
using Velvivel.IC.Control.Communication;
using Velvivel.IC.Control.ReferenceDevices;
using System.ComponentModel;
using Velvivel.IC.Control.Common;
using Velvivel.IC.Control.Utility;
using System.Reflection;
// The module classes of the method (Velvivel.IC.Method.Instruments.*) share these names.
using CockMove = Velvivel.IC.Control.Interfaces.CockMove;
using ColumnHeater = Velvivel.IC.Control.ReferenceDevices.ColumnHeater;
using ConductivityDetector = Velvivel.IC.Control.ReferenceDevices.ConductivityDetector;
using Degasser = Velvivel.IC.Control.ReferenceDevices.Degasser;
using Injector = Velvivel.IC.Control.ReferenceDevices.Injector;
using Pump = Velvivel.IC.Control.ReferenceDevices.Pump;

namespace Velvivel.IC.Control
{
    /// <summary>
    /// COM entry point: clients see the IIonChrom interface by default and receive events through
    /// IIonChromEvents, because no class interface is generated.
    /// </summary>
    [Guid("234BDCB3-0E0A-4A3C-9EE0-582A537010D1")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IIonChrom))]
    [ComSourceInterfaces(typeof(IIonChromEvents))]
    [ComVisible(true)]
    public sealed class CMainControl : IIonChrom, IDisposable
    {
        /// <summary>
        /// Instrument id used for every module's InitializeModule call and reported as InstrumentId
        /// in channel data events.
        /// </summary>
        private const int DeviceId = 0;

        /// <summary>
        /// Dosing rate limits in ml/min, both bounds inclusive, checked by CheckDosingSpeed; 0.01
        /// and 166 pass, 0 and 166.5 fail.
        /// </summary>
        private const float MaxRate = 166f;
        /// <summary>
        /// Step volume limits used only by DU_MakeStep; the bounds are inclusive.
        /// </summary>
        private const float MaxStepvolume = 99999.99f;
        /// <summary>
        /// Tube volume limits used by CheckTubeVolume; the bounds are inclusive.
        /// </summary>
        private const float MaxTubevolume = 20000f;
        private const float MinRate = 0.01f;
        private const float MinStepvolume = 0f;
        private const float MinTubevolume = 0f;

        /// <summary>
        /// List ids passed as the first argument of SetItem and GetPropertyValue to address the
        /// conductivity or VA detector item list.
        /// </summary>
        private const int ConductivityDetectorList = 8;
        private const int VaDetectorList = 9;
        /// <summary>
        /// Compared with the string from GetDeviceType to decide which devices get trace items.
        /// </summary>
        private const string DosinoDeviceType = "800";
        private const string RemoteBoxDeviceType = "770";
        /// <summary>
        /// Attempts made for detector cell settings; the result of the last attempt is returned.
        /// </summary>
        private const int MaxRetry = 5;

        private ColumnHeater columnHeater;
        private Degasser degasser;
        private ConductivityDetector detector;
        private ReferenceDevices.Dosino dosino;
        private GeneralDevice generalDevice;
        private GradientControl gradientControl;
        private Injector injector;
        private MainThread mainThread;
        private MCS mcs;
        private MSM msm;
        private PeristalticMSM peristalticMSM;
        private Pump pump;
        private bool isConnected = false;
        private RemoteBoxControl remoteBox;
        /// <summary>
        /// Serializes raising StatusChanged, because it is raised from both mainThread and dosino.
        /// </summary>
        private readonly object statusChangedLocker = new object();
        /// <summary>
        /// Guards every use of dosino, including its replacement and disposal, so no command runs
        /// on a disposed dosino.
        /// </summary>
        private readonly object dosinoLocker = new object();
        private VaDetector vadetector;

        /// <summary>
        /// Any failure here is only logged, which leaves mainThread null; Initialize then tries to
        /// create it again.
        /// </summary>
        public CMainControl(string configurationName)
        {
            try
            {
                ConfigurationName = configurationName;
                Debug.GetInstance(configurationName).LogFormat(Debug.LEVEL1,
                    "Create instance of MainThread - File version: {0}",
                    AssemblyFileVersion());
                InitializeMainThread();
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
        }

        /// <summary>
        /// Configuration name for original configuration
        /// </summary>
        private string ConfigurationName { get; }

        #region PUBLIC EVENTS

        /// <summary>
        /// Event triggered in case of a data point is ready at a channel
        /// </summary>
        public event ChannelDataChangedEventHandler ChannelDataChanged
        {
            add
            {
                // The public accessors forward to the internal events under one lock, so adds and
                // removes from several COM threads do not race.
                lock (this)
                {
                    Debug.GetInstance().Log(Debug.LEVEL1, "DataChangedEvent - ADDED");
                    InternalChannelDataChangedEvent += value;
                }
            }
            remove
            {
                lock (this)
                {
                    Debug.GetInstance().Log(Debug.LEVEL1,
                        "DataChangedEvent  - REMOVE (Remove subscriber to internal event)");
                    InternalChannelDataChangedEvent -= value;
                }
            }
        }

        /// <summary>
        /// Event notification: connection changed
        /// error 0 --> OK, (error != 0) --> NOK, Disconnected
        /// </summary>
        public event ConnectionChangedHandler ConnectionChanged;

        /// <summary>
        /// Event triggered if the state of a device has changed
        /// </summary>
        public event StateChangedEventHandler StateChanged
        {
            add
            {
                lock (this)
                {
                    Debug.GetInstance().Log(Debug.LEVEL1, "StateChangedEvent - ADDED");
                    InternalStateChangedEvent += value;
                }
            }
            remove
            {
                lock (this)
                {
                    Debug.GetInstance().Log(Debug.LEVEL1,
                        "StateChangedEvent  - REMOVE (Remove subscriber to internal event)");
                    InternalStateChangedEvent -= value;
                }
            }
        }

        /// <summary>
        /// Event triggered if an status of an item has changed
        /// </summary>
        public event StatusChangedEventHandler StatusChanged
        {
            add
            {
                lock (this)
                {
                    Debug.GetInstance().Log(Debug.LEVEL1, "StatusChangedEvent - ADDED");
                    InternalStatusChangedEvent += value;
                }
            }
            remove
            {
                lock (this)
                {
                    Debug.GetInstance().Log(Debug.LEVEL1,
                        "StatusChangedEvent  - REMOVE (Remove subscriber to internal event)");
                    InternalStatusChangedEvent -= value;
                }
            }
        }

        #endregion

        #region INTERNAL EVENTS

        /// <summary>
        /// These events are raised from the On* handlers and cleared in bulk by
        /// UnsubscribeAllDeadClients.
        /// </summary>
        internal event ChannelDataChangedEventHandler InternalChannelDataChangedEvent;
        internal event StateChangedEventHandler InternalStateChangedEvent;
        internal event StatusChangedEventHandler InternalStatusChangedEvent;

        #endregion

        /// <summary>
        /// True, if at least one installed instrument has a conductivity detector
        /// </summary>
        public bool HasConductivityDetector => mainThread != null && mainThread.HasConductivityDetector;

        /// <summary>
        /// True, if at least one installed instrument is an IC instrument
        /// </summary>
        public bool HasIC => mainThread != null && mainThread.HasIC;

        /// <summary>
        /// True, if at least one installed instrument has a VA detector
        /// </summary>
        public bool HasVADetector => mainThread != null && mainThread.HasVADetector;

        #region CONTROL

        /// <summary>
        /// This command adjusts the buret volume
        /// </summary>
        /// <param name="device">Device Id</param>
        /// <param name="index">Index of the dosino in device</param>
        /// <param name="direction">Direction (+ or -)</param>
        /// <returns>Return state</returns>
        public ReturnState Adjust(int device, int index, Direction direction)
        {
            // InvalidAction is returned when no dosino exists or when the call throws.
            ReturnState retVal = ReturnState.InvalidAction;
            try
            {
                lock (dosinoLocker)
                {
                    if (dosino != null)
                    {
                        retVal = dosino.Adjust(device, index, direction);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// Clears the device error stack; InvalidAction is returned without a general device.
        /// </summary>
        public ReturnState ClearErrorStack(int device)
        {
            ReturnState retVal = ReturnState.InvalidAction;
            try
            {
                if (generalDevice != null)
                {
                    retVal = generalDevice.ClearErrorStack(device);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// This method takes the current cock position of the specified dosino buret
        /// </summary>
        /// <param name="device">Device Id</param>
        /// <param name="index">Index of the dosino in device</param>
        /// <param name="position">current cock position</param>
        /// <returns>Return state</returns>
        public ReturnState CockPos(int device, int index, out int position)
        {
            ReturnState retVal = ReturnState.InvalidAction;
            position = 0;
            try
            {
                lock (dosinoLocker)
                {
                    if (dosino != null)
                    {
                        retVal = dosino.CockPos(device, index, out position);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// Switches the Column Heater on/off
        /// </summary>
        /// <param name="device">Device Id</param>
        /// <param name="index">Index of the column heater in device</param>
        /// <param name="onOff">VelvivelConstants.On / .Off</param>
        /// <returns>Return state</returns>
        public ReturnState ColumnHeaterOnOff(int device, int index, OnOff onOff)
        {
            ReturnState retVal = ReturnState.InvalidAction;
            try
            {
                if (columnHeater != null)
                {
                    retVal = columnHeater.ColumnHeaterOnOff(device, index, onOff);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// This command switches the instrument to Operation mode.
        /// </summary>
        /// <param name="device">Device Id</param>
        /// <returns>Return state</returns>
        public ReturnState Continue(int device)
        {
            ReturnState retVal = ReturnState.InvalidAction;
            try
            {
                if (generalDevice != null)
                {
                    retVal = generalDevice.Continue(device);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// Switches the Degasser on/off
        /// </summary>
        /// <param name="device">Device Id</param>
        /// <param name="index">Index of the degasser in device</param>
        /// <param name="onOff">VelvivelConstants.On / .Off</param>
        /// <returns>Return state</returns>
        public ReturnState DegasserOnOff(int device, int index, OnOff onOff)
        {
            ReturnState retVal = ReturnState.InvalidAction;
            try
            {
                if (degasser != null)
                {
                    retVal = degasser.DegaserOnOff(device, index, onOff);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// This command resets the point data buffer.
        /// </summary>
        /// <param name="device">Device Id</param>
        /// <param name="index">Index of the conductivity detector in device</param>
        /// <param name="measurementType">MeasurementType</param>
        public void ResetDataBuffer(int device, int index, MeasurementType measurementType)
        {
            try
            {
                if (generalDevice != null)
                {
                    generalDevice.ResetDataBuffer(device, index, measurementType);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
        }

        /// <summary>
        /// This command starts the acquisition of the channel data from the specified channel.
        /// </summary>
        /// <param name="device">Device Id</param>
        /// <param name="index">Index of the conductivity detector in device</param>
        /// <param name="measurementType">MeasurementType</param>
        public void StartBufferingChannelData(int device, int index,
            MeasurementType measurementType)
        {
            Debug.GetInstance().Log(Debug.LEVEL1, "start");
            try
            {
                if (generalDevice != null)
                {
                    generalDevice.StartBufferingChannelData(device, index,
                        measurementType);
                }
                else
                {
                    Debug.GetInstance().LogError(Debug.LEVEL1, "generalDevice == null");
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            Debug.GetInstance().Log(Debug.LEVEL1, "end");
        }

        /// <summary>
        /// This command starts the data acquisition of the Conductivity Detector
        /// </summary>
        /// <param name="device">Device Id</param>
        /// <param name="index">Index of the conductivity detector in device</param>
        public void DetectorStartDataAcquisition(int device, int index)
        {
            Debug.GetInstance().Log(Debug.LEVEL1, "start");
            try
            {
                if (detector != null)
                {
                    detector.StartStopDataAcquisition(device, index, OnOff.On);
                }
                else
                {
                    Debug.GetInstance().LogError(Debug.LEVEL1, "detector == null");
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            Debug.GetInstance().Log(Debug.LEVEL1, "end");
        }

        /// <summary>
        /// This command stops the acquisition of the channel data from the specified channel.
        /// </summary>
        /// <param name="device">Device Id</param>
        /// <param name="index">Index of the conductivity detector in device</param>
        /// <param name="measurementType">MeasurementType</param>
        public void StopBufferingChannelData(int device, int index,
            MeasurementType measurementType)
        {
            Debug.GetInstance().Log(Debug.LEVEL1, "start");
            try
            {
                if (generalDevice != null)
                {
                    generalDevice.StopBufferingChannelData(device, index,
                        measurementType);
                }
                else
                {
                    Debug.GetInstance().LogError(Debug.LEVEL1, "generalDevice == null");
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            Debug.GetInstance().Log(Debug.LEVEL1, "end");
        }

        /// <summary>
        /// This command stops the data acquisition of the Conductivity Detector
        /// </summary>
        /// <param name="device">Device Id</param>
        /// <param name="index">Index of the conductivity detector in device</param>
        public void DetectorStopDataAcquisition(int device, int index)
        {
            Debug.GetInstance().Log(Debug.LEVEL1, "start");
            try
            {
                if (detector != null)
                {
                    detector.StartStopDataAcquisition(device, index, OnOff.Off);
                }
                else
                {
                    Debug.GetInstance().LogError(Debug.LEVEL1, "detector == null");
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            Debug.GetInstance().Log(Debug.LEVEL1, "end");
        }

        /// <summary>
        /// Shut down all
        /// </summary>
        public void Dispose()
        {
            try
            {
                // Disconnect neither disposes nor clears gradientControl and vadetector, so they
                // are disposed here.
                UnsubscribeAllDeadClients();
                if (gradientControl != null)
                {
                    gradientControl.Dispose();
                }
                if (vadetector != null)
                {
                    vadetector.Dispose();
                }
                Disconnect();
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
        }

        /// <summary>
        /// Sends program to dosino module.
        /// </summary>
        /// <param name="device">Device Id</param>
        /// <param name="index">Index of the dosino in device</param>
        /// <param name="data">Program</param>
        /// <returns>Return state</returns>
        public ReturnState DosinoGradientProgram(int device, int index, DosinoGradientTimeTableData data)
        {
            Debug.GetInstance().Log(Debug.LEVEL1, "start");
            ReturnState retVal = ReturnState.InvalidAction;
            try
            {
                lock (dosinoLocker)
                {
                    if (dosino != null)
                    {
                        retVal = dosino.GradientProgram(device, index, data);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            Debug.GetInstance().LogFormat(Debug.LEVEL1, "end [Result = {0}]", retVal);
            return retVal;
        }

        public DosinoGradientData GetDosinoGradientData()
        {
            Debug.GetInstance().Log(Debug.LEVEL1, "start");
            DosinoGradientData retVal = null;
            try
            {
                lock (dosinoLocker)
                {
                    if (dosino != null)
                    {
                        retVal = dosino.GetDosinoGradientData();
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            Debug.GetInstance().Log(Debug.LEVEL1, "end");
            return retVal;
        }

        /// <summary>
        /// Checks if Dosino is ready to receive new programs 
        /// </summary>
        /// <returns>True, if Dosino is idle</returns>
        public bool IsDoseInGradientIdle()
        {
            Debug.GetInstance().Log(Debug.LEVEL1, "start");
            bool retVal = false;
            try
            {
                lock (dosinoLocker)
                {
                    // Without a dosino this reports idle, so callers are not blocked; an exception
                    // reports not idle.
                    retVal = dosino == null || dosino.IsDoseInGradientIdle();
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            Debug.GetInstance().LogFormat(Debug.LEVEL1, "end [Result = {0}]", retVal);
            return retVal;
        }

        /// <summary>
        /// Command operates a single Dispensette Organic II QC dosing unit cocks.
        /// </summary>
        /// <param name="device">Device Id</param>
        /// <param name="index">Index of the dosino in device</param>
        /// <param name="port">Dosing port to move the cock to (allowed: 1..4)</param>
        /// <param name="move">Cock move type (see <see cref="CockMove"/> for allowed values)</param>
        /// <param name="notOver">If 1 the command ignores the end-of-cylinder measurement.</param>
        /// <returns>Return state</returns>
        public ReturnState DU_Cock(int device, int index, int port, CockMove move, int notOver)
        {
            ReturnState retVal = ReturnState.InvalidAction;
            try
            {
                lock (dosinoLocker)
                {
                    if (dosino != null)
                    {
                        retVal = dosino.DU_Cock(device, index, port, move, notOver);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// Command exchanges content of the specified port.
        /// </summary>
        /// <param name="device">Device Id</param>
        /// <param name="index">Index of the dosino in device</param>
        /// <param name="port">Port (0..4)</param>
        /// <param name="revRate">Reversing rate in ml/min (0.01...166).</param>
        /// <returns>Return state</returns>
        public ReturnState DU_Exchange(int device, int index, int port, double revRate)
        {
            ReturnState retVal = ReturnState.InvalidAction;
            try
            {
                lock (dosinoLocker)
                {
                    if (dosino != null)
                    {
                        retVal = dosino.DU_Exchange(device, index, port, revRate);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// Command fills the specified port.
        /// </summary>
        /// <param name="device">Device Id</param>
        /// <param name="index">Index of the dosino in device</param>
        /// <param name="port">The port to use for filling (0..4).</param>
        /// <param name="revRate">Reversing rate in ml/min (0.01...166).</param>
        /// <returns>Return state</returns>
        public ReturnState DU_Fill(int device, int index, int port, double revRate)
        {
            ReturnState retVal = ReturnState.InvalidAction;
            try
            {
                lock (dosinoLocker)
                {
                    if (dosino != null)
                    {
                        retVal = dosino.DU_Fill(device, index, port, revRate);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// Initializes a Dispensette Organic II QC dosing unit for a specific application.
        /// </summary>
        /// <param name="methodDosino">Dosino configuration</param>
        /// <returns>Return state</returns>
        public  ReturnState DU_Init(Method.Instruments.MSBDevices.Dosino methodDosino)
        {
            ReturnState retVal = ReturnState.InvalidAction;
            try
            {
                // Any rejected argument returns ArgumentError before the dosino lock is taken; the
                // ports must also differ from each other. A null methodDosino throws here, which
                // is caught, so InvalidAction is returned.
                if (!CheckPort((int)methodDosino.TubingDosingPort1.Port) ||
                !CheckPort((int)methodDosino.TubingDosingPort2.Port) ||
                !CheckPort((int)methodDosino.TubingFillPort.Port) ||
                !CheckTubeVolume((int)methodDosino.TubingSpecialPort.Port) ||
                methodDosino.TubingDosingPort1.Port == methodDosino.TubingDosingPort2.Port ||
                methodDosino.TubingDosingPort1.Port == methodDosino.TubingSpecialPort.Port ||
                methodDosino.TubingDosingPort2.Port == methodDosino.TubingSpecialPort.Port)
                {
                    return ReturnState.ArgumentError;
                }
                lock (dosinoLocker)
                {
                    if (dosino != null)
                    {
                        retVal = dosino.DU_Init(methodDosino);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// Command dispenses a certain volume of reagent from the specified port into the system.
        /// </summary>
        /// <param name="device">Device Id</param>
        /// <param name="index">Index of the dosino in device</param>
        /// <param name="fillPort">Port (0..4)</param>
        /// <param name="volume">Volume in microliter (0...20000.00)</param>
        /// <param name="direction">Direction (0...1).</param>
        /// <param name="fwdRate">Forwarding rate in ml/min (0.01...166).</param>
        /// <param name="revRate">Reversing rate in ml/min (0.01...166).</param>
        /// <returns>Return state</returns>
        public ReturnState DU_MakeStep(int device, int index, int fillPort, double volume, Direction direction,
            double fwdRate, double revRate)
        {
            ReturnState retVal = ReturnState.InvalidAction;
            try
            {
                // Enum.IsDefined rejects integers cast to Direction that have no named value,
                // which COM callers can pass.
                if (!CheckPort(fillPort) || volume < MinStepvolume || volume > MaxStepvolume ||
                    !Enum.IsDefined(typeof(Direction), direction) || !CheckDosingSpeed(fwdRate) ||
                    !CheckDosingSpeed(revRate))
                {
                    return ReturnState.ArgumentError;
                }
                lock (dosinoLocker)
                {
                    if (dosino != null)
                    {
                        retVal = dosino.DU_MakeStep(device, index, fillPort, volume, direction, fwdRate, revRate);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// This command conditions/flushes the specified format of a Dispensette Organic II QC
        /// dosing unit, i.e. reverses the cylinder piston until in-, out-, and specport are filled.
        /// </summary>
        /// <param name="device">Device Id</param>
        /// <param name="index">Index of the dosino in device</param>
        /// <param name="inPort">The first port.</param>
        /// <param name="inVolume">In-port volume in microliter (0...20000.00).</param>
        /// <param name="inRate">In-port door return speed in ml/min (0.01...166)</param>
        /// <param name="outPort">The second port.</param>
        /// <param name="outVolume">Out-port volume in microliter (0...20000.0)</param>
        /// <param name="outRate">Out-port door return speed in ml/min (0.01...166)</param>
        /// <param name="specPort">The third port.</param>
        /// <param name="specVolume">Special-port volume in microliter (0...20000.0)</param>
        /// <param name="specRate">Special-port door return speed in ml/min (0.01...166)</param>
        /// <returns>Return state</returns>
        public ReturnState DU_Prep(int device, int index, int inPort, double inVolume, double inRate, int outPort,
            double outVolume, double outRate, int specPort, double specVolume, double specRate)
        {
            ReturnState retVal = ReturnState.InvalidAction;
            try
            {
                // All three ports must be in 1..4 and distinct; for example inPort = outPort = 2
                // returns ArgumentError.
                if (!CheckPort(inPort) || !CheckPort(outPort) || !CheckPort(specPort) ||
                    !CheckTubeVolume(inVolume) ||
                    !CheckTubeVolume(outVolume) || !CheckTubeVolume(specVolume) || !CheckDosingSpeed(inRate) ||
                    !CheckDosingSpeed(outRate) ||
                    !CheckDosingSpeed(specRate) || inPort == outPort || inPort == specPort || outPort == specPort)
                {
                    return ReturnState.ArgumentError;
                }
                lock (dosinoLocker)
                {
                    if (dosino != null)
                    {
                        retVal = dosino.DU_Prep(device, index, inPort, inVolume, inRate, outPort, outVolume, outRate,
                            specPort, specVolume, specRate);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// This command operates a single Dispensette Organic II QC dosing unit piston,
        /// moving it to the very end.
        /// </summary>
        /// <param name="device">Device Id</param>
        /// <param name="index">Index of the dosino in device</param>
        /// <param name="fwdRate">Forwarding rate in ml/min (0.01...166)</param>
        /// <returns>Return state</returns>
        public ReturnState DU_ToEnd(int device, int index, double fwdRate)
        {
            ReturnState retVal = ReturnState.InvalidAction;
            try
            {
                lock (dosinoLocker)
                {
                    if (dosino != null)
                    {
                        retVal = dosino.DU_ToEnd(device, index, fwdRate);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// This command empties a Dispensette Organic II QC dosing unit, i.e. empties the three ports
        /// and drives the piston to the zero.
        /// </summary>
        /// <param name="device">Device Id</param>
        /// <param name="index">Index of the dosino in device</param>
        /// <param name="inPort">The first port (0..4).</param>
        /// <param name="inVolume">In-port volume in microliter (0...20000.00).</param>
        /// <param name="inRate">In-port door return speed in ml/min (0.01...166)</param>
        /// <param name="outPort">The second port (0..4).</param>
        /// <param name="outVolume">Out-port volume in microliter (0...20000.0)</param>
        /// <param name="outRate">Out-port door return speed in ml/min (0.01...166)</param>
        /// <param name="specPort">The third port (0..4).</param>
        /// <param name="specVolume">Special-port volume in microliter (0...20000.0)</param>
        /// <param name="specRate">Special-port door return speed in ml/min (0.01...166)</param>
        /// <returns>Return state</returns>
        public ReturnState Empty(int device, int index, int inPort, double inVolume, double inRate, int outPort,
            double outVolume, double outRate, int specPort, double specVolume, double specRate)
        {
            ReturnState retVal = ReturnState.InvalidAction;
            try
            {
                // Same validation as DU_Prep: three distinct ports in 1..4, volumes and rates in
                // range.
                if (!CheckPort(inPort) || !CheckPort(outPort) || !CheckPort(specPort) ||
                    !CheckTubeVolume(inVolume) ||
                    !CheckTubeVolume(outVolume) || !CheckTubeVolume(specVolume) || !CheckDosingSpeed(inRate) ||
                    !CheckDosingSpeed(outRate) ||
                    !CheckDosingSpeed(specRate) || inPort == outPort || inPort == specPort || outPort == specPort)
                {
                    return ReturnState.ArgumentError;
                }

                lock (dosinoLocker)
                {
                    if (dosino != null)
                    {
                        retVal = dosino.Empty(device, index, inPort, inVolume, inRate, outPort, outVolume, outRate,
                                        specPort, specVolume, specRate);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// Gets the configuration of the requested device
        /// </summary>
        /// <param name="device">Device ID</param>
        /// <param name="configuration">Configuration string</param>
        /// <returns>Return state</returns>
        public ReturnState GetConfiguration(int device, out string configuration)
        {
            Debug.GetInstance().LogFormat(Debug.LEVEL1, "start. device={0}", device);
            configuration = string.Empty;
            ReturnState retVal = ReturnState.InvalidAction;
            try
            {
                if (generalDevice != null)
                {
                    retVal = generalDevice.GetConfiguration(device, out configuration);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// This method takes the cylinder volume of the specified dosino buret
        /// </summary>
        /// <param name="device">Device Id</param>
        /// <param name="index">Index of the dosino in device</param>
        /// <param name="volume">Cylinder volume</param>
        /// <returns>Return state</returns>
        public ReturnState GetCylVolume(int device, int index, out int volume)
        {
            ReturnState retVal = ReturnState.InvalidAction;
            volume = 0;
            try
            {
                lock (dosinoLocker)
                {
                    if (dosino != null)
                    {
                        retVal = dosino.GetCylVolume(device, index, out volume);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// Get the object index in the device
        /// </summary>
        /// <param name="device">Device Id</param>
        /// <param name="index">Index of the object in device</param>
        /// <returns>Return state</returns>
        public ReturnState GetDeviceIndex(int device, out int index)
        {
            ReturnState retVal = ReturnState.InvalidAction;
            index = -1;
            try
            {
                if (generalDevice != null)
                {
                    retVal = generalDevice.GetDeviceIndex(device, out index);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        public ReturnState GetDevicePropertyItemValueType(int device, DeviceProperty propertyName,
            out ItemValueType type)
        {
            ReturnState retVal = ReturnState.InvalidAction;
            type = ItemValueType.String;
            try
            {
                if (generalDevice != null)
                {
                    retVal = generalDevice.GetDevicePropertyItemValueType(device, propertyName, out type);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// This command takes the device serial number
        /// </summary>
        /// <param name="device">Device Id</param>
        /// <param name="serialNumber">Device serial number</param>
        /// <returns>Return state</returns>
        public ReturnState GetDeviceSerialNumber(int device, out string serialNumber)
        {
            ReturnState retVal = ReturnState.InvalidAction;
            serialNumber = string.Empty;
            try
            {
                if (generalDevice != null)
                {
                    retVal = generalDevice.GetDeviceSerialNumber(device, out serialNumber);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// This command takes the device type
        /// </summary>
        /// <param name="device">Device Id</param>
        /// <param name="type">Device type</param>
        /// <returns>Return state</returns>
        public ReturnState GetDeviceType(int device, out string type)
        {
            ReturnState retVal = ReturnState.InvalidAction;
            type = string.Empty;
            try
            {
                if (generalDevice != null)
                {
                    retVal = generalDevice.GetDeviceType(device, out type);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// This command takes the general errors.
        /// Error of a device that has no property
        /// </summary>
        /// <param name="device">Device Id</param>
        /// <param name="errorIndex">Error index</param>
        /// <param name="errorCode">Error code</param>
        /// <returns>Return state</returns>
        public ReturnState GetGeneralError(int device, int errorIndex, out string errorCode)
        {
            ReturnState retVal = ReturnState.InvalidAction;
            errorCode = string.Empty;
            try
            {
                if (generalDevice != null)
                {
                    retVal = generalDevice.GetGeneralError(device, errorIndex,
                        out errorCode);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }
        /// <summary>
        /// Get the module errors
        /// </summary>
        /// <param name="device">Device ID</param>
        /// <param name="index">Index of the object in the device</param>
        /// <param name="moduleIndex">Module index</param>
        /// <param name="property">Device property</param>
        /// <returns>Return state</returns>
        public ReturnState GetModuleError(int device, int index, out int moduleIndex,
            out DeviceProperty property)
        {
            moduleIndex = 0;
            property = DeviceProperty.Unknown;
            ReturnState retVal = ReturnState.InvalidAction;
            try
            {
                if (generalDevice != null)
                {
                    retVal = generalDevice.GetModuleError(device, index, out moduleIndex, out property);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// This command takes the number of objects found by the controller.
        /// </summary>
        /// <param name="count">Number of objects</param>
        /// <returns>Return state</returns>
        public ReturnState GetNumberOfDevices(out int count)
        {
            ReturnState retVal = ReturnState.InvalidAction;
            count = 0;
            try
            {
                if (generalDevice != null)
                {
                    retVal = generalDevice.GetNumberOfDevices(out count);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// This command takes the version of the device's firmware.
        /// </summary>
        /// <param name="device">Device Id</param>
        /// <param name="programVersion">Firmware version</param>
        /// <returns>Return state</returns>
        public ReturnState GetProgramVersion(int device, out string programVersion)
        {
            ReturnState retVal = ReturnState.InvalidAction;
            programVersion = string.Empty;
            try
            {
                if (generalDevice != null)
                {
                    retVal = generalDevice.GetProgramVersion(device, out programVersion);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }
        /// <summary>
        /// This command takes the current properties of the specified device.
        /// </summary>
        /// <param name="device">Device Id</param>
        /// <param name="index">Index of the property in the device</param>
        /// <param name="propertyName">Property name such as ‘PropertyName’</param>
        /// <param name="propertyValue">Property value</param>
        /// <param name="type">Item value type</param>
        /// <returns>Return state</returns>
        public ReturnState GetPropertyValue(int device, int index, DeviceProperty propertyName,
                                            out object propertyValue, out ItemValueType type)
        {
            // -1 means no service id is given.
            return GetPropertyValue(-1, device, index, propertyName, out propertyValue, out type);
        }

        /// <summary>
        /// This command takes the current properties of the specified device/module.
        /// </summary>
        /// <param name="serviceId">Service id, -1 if not given</param>
        /// <param name="device">Device Id</param>
        /// <param name="index">Index of the property in the device</param>
        /// <param name="propertyName">Property name such as ‘PropertyName’</param>
        /// <param name="propertyValue">Property value</param>
        /// <param name="type">Item value type</param>
        /// <returns>Return state</returns>
        public ReturnState GetPropertyValue(int serviceId, int device, int index, DeviceProperty propertyName,
                                            out object propertyValue, out ItemValueType type)
        {
            Debug.GetInstance().LogFormat(Debug.LEVEL1, "service: {0}, device: {1}, index: {2}, propertyName: {3}", serviceId,
                                            device, index, propertyName);
            ReturnState retVal = ReturnState.InvalidAction;
            propertyValue = string.Empty;
            type = ItemValueType.String;
            try
            {
                // The whole read holds the dosino lock. A general device and a dosino are both
                // required, even for non-buret properties; otherwise an empty string with
                // InvalidAction is returned.
                lock (dosinoLocker)
                {
                    if (generalDevice != null && dosino != null)
                    {
                        switch (propertyName)
                        {
                            // Buret values come from the dosino and are returned as
                            // invariant-culture strings typed String, not Integer.
                            case DeviceProperty.BuretPistonPos:
                                int pos;
                                retVal = dosino.PistonPos(device, index, out pos);
                                propertyValue = pos.ToString(System.Globalization.CultureInfo.InvariantCulture);
                                type = ItemValueType.String;
                                break;

                            case DeviceProperty.BuretActualVolume:

                                int volume;
                                retVal = dosino.GetCylVolume(device, index, out volume);
                                propertyValue = volume.ToString(System.Globalization.CultureInfo.InvariantCulture);
                                type = ItemValueType.String;
                                break;

                            case DeviceProperty.BuretCockPos:
                                int cockPos;
                                retVal = dosino.CockPos(device, index, out cockPos);
                                propertyValue = cockPos.ToString(System.Globalization.CultureInfo.InvariantCulture);
                                type = ItemValueType.String;
                                break;

                            // Everything that is not a buret property is read through the general
                            // device.
                            default:
                                retVal = generalDevice.GetPropertyValue(serviceId, device, index, propertyName,
                                    out propertyValue, out type);
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// This command takes the specific errors
        /// </summary>
        /// <param name="device">Device Id</param>
        /// <param name="errorIndex">Error index</param>
        /// <param name="errorCode">Error code</param>
        /// <returns>Return state</returns>
        public ReturnState GetSpecificError(int device, int errorIndex, out string errorCode)
        {
            ReturnState retVal = ReturnState.InvalidAction;
            errorCode = string.Empty;
            try
            {
                if (generalDevice != null)
                {
                    retVal = generalDevice.GetSpecificError(device, errorIndex, out errorCode);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// This command operates a Dispensette Organic II QC dosing unit piston,
        /// moving it to a certain position.
        /// </summary>
        /// <param name="device">Device Id</param>
        /// <param name="index">Index of the dosino in device</param>
        /// <param name="position">Position in microliter (0.00...20000.00)</param>
        /// <param name="rate">Speed in ml/min (0.01...166)</param>
        /// <returns>Return state</returns>
        public ReturnState GoPos(int device, int index, int position, double rate)
        {
            ReturnState retVal = ReturnState.InvalidAction;
            try
            {
                lock (dosinoLocker)
                {
                    if (dosino != null)
                    {
                        retVal = dosino.GoPos(device, index, position, rate);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// This command switches the Gradient Pump On/Off.
        /// </summary>
        /// <param name="device">Device Id</param>
        /// <param name="onOff">VelvivelConstants.On / .Off</param>
        /// <returns>Return state</returns>
        public ReturnState GradientOnOff(int device, OnOff onOff)
        {
            ReturnState retVal = ReturnState.InvalidAction;
            try
            {
                if (gradientControl != null)
                {
                    retVal = gradientControl.GradientOnOff(device, onOff);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// This command sets the Gradient Pump service parameters.
        /// </summary>
        /// <param name="data">Gradient program data. List contains <see cref="GradientLine"/></param>
        /// <returns>Return state</returns>
        public ReturnState GradientProgram(BindingList<GradientLine> data)
        {
            ReturnState retVal = ReturnState.InvalidAction;
            try
            {
                if (gradientControl != null)
                {
                    retVal = gradientControl.GradientProgram(data);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// This command sets the gradient flow.
        /// </summary>
        /// <param name="device">Device Id</param>
        /// <param name="flow">flow value</param>
        /// <returns>Return state</returns>
        public ReturnState GradientSetFlow(int device, float flow)
        {
            ReturnState retVal = ReturnState.InvalidAction;
            try
            {
                if (gradientControl != null)
                {
                    retVal = gradientControl.GradientSetFlow(device, flow);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// This command switches the instrument to Standby mode.
        /// </summary>
        /// <param name="device">Device Id</param>
        /// <returns>Return state</returns>
        public ReturnState Hold(int device)
        {
            ReturnState retVal = ReturnState.InvalidAction;
            try
            {
                if (generalDevice != null)
                {
                    retVal = generalDevice.Hold(device);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// Callback binary
        /// </summary>
        public void IcDetectorSetValue(int nodeId, int index, byte[] data)
        {
            try
            {
                if (mainThread != null && mainThread.HasIC)
                {
                    // Memory items are written through the SetItem overload without a device
                    // argument.
                    mainThread.SetItem(ConductivityDetectorList, index, nodeId, Common.COMMONid.SET_TYPE.SET_MEMORY,
                        data, ItemValueType.Memory, false);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
        }

        /// <summary>
        /// This method reads the double of an IC object item.
        /// </summary>
        /// <param name="nodeId">Item identifier</param>
        /// <param name="index">Index of the item, in many cases index 0.</param>
        /// <returns>value; in case of an error 0</returns>
        public double IcGetDouble(int nodeId, int index)
        {
            double retVal = 0;
            // The property id is looked up outside the try, so anything this lookup throws reaches
            // the caller.
            DeviceProperty propertyName = CommonDecl.GetDevicePropertyID(nodeId);
            try
            {
                if (mainThread != null && mainThread.HasIC)
                {
                    object propertyValue;
                    ItemValueType type;
                    // The conductivity list id goes in as the service id, with device 0.
                    if (GetPropertyValue(ConductivityDetectorList, 0, index, propertyName,
                        out propertyValue, out type) == ReturnState.Ok)
                    {
                        if (type == ItemValueType.Float)
                        {
                            double result;
                            if (double.TryParse(propertyValue.ToString(), out result))
                            {
                                retVal = result;
                            }
                            else
                            {
                                Debug.GetInstance().LogError(Debug.LEVEL1, "double.TryParse failed");
                            }
                        }
                        else
                        {
                            Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "Property {0} is of type {1} (not float)",
                                propertyName, type);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// This method reads the integer of an IC object item.
        /// </summary>
        /// <param name="nodeId">Item identifier</param>
        /// <param name="index">Index of the item, in many cases index 0.</param>
        /// <returns>integer value; in case of an error 0</returns>
        public int IcGetInt(int nodeId, int index)
        {
            var retVal = 0;
            var propertyName = CommonDecl.GetDevicePropertyID(nodeId);
            try
            {
                if (mainThread != null && mainThread.HasIC)
                {
                    object propertyValue;
                    ItemValueType type;
                    if (GetPropertyValue(ConductivityDetectorList, 0, index, propertyName, out propertyValue,
                        out type) == ReturnState.Ok)
                    {
                        // Enum values are accepted as well, because they come back as integer
                        // text.
                        if (type == ItemValueType.Integer || type == ItemValueType.Enum)
                        {
                            int result;
                            if (Int32.TryParse(propertyValue.ToString(), out result))
                            {
                                retVal = result;
                            }
                            else
                            {
                                Debug.GetInstance().LogError(Debug.LEVEL1, "Int32.TryParse failed");
                            }
                        }
                        else
                        {
                            Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "Property {0} is of type {1} (not int)",
                                propertyName, type);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// This method returns an IC value as string; e.g. analysis mode.
        /// </summary>
        /// <param name="nodeId">Item identifier</param>
        /// <param name="index">Index of the item, in many cases index 0.</param>
        /// <returns>string value; in case of an error empty string</returns>
        public string IcGetString(int nodeId, int index)
        {
            var retVal = String.Empty;
            var propertyName = CommonDecl.GetDevicePropertyID(nodeId);
            try
            {
                if (mainThread != null && mainThread.HasIC)
                {
                    object propertyValue;
                    ItemValueType type;
                    if (GetPropertyValue(ConductivityDetectorList, 0, index, propertyName, out propertyValue,
                        out type) == ReturnState.Ok)
                    {
                        if (type == ItemValueType.String)
                        {
                            // Only String-typed values are returned; any other type gives an empty
                            // string.
                            retVal = propertyValue.ToString();
                        }
                        else
                        {
                            Debug.GetInstance().LogError(Debug.LEVEL1,
                                String.Format("Property {0} is of type {1} (not string). Value={2}", propertyName, type,
                                    propertyValue));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// This method sets an IC value as integer
        /// </summary>
        /// <param name="nodeId">Item identifier</param>
        /// <param name="index">Index of the item, in many cases index 0. Remark: is not the index of the device</param>
        /// <param name="value">Value to set</param>
        public void IcSetValue(int nodeId, int index, int value)
        {
            try
            {
                if (mainThread != null && mainThread.HasIC)
                {
                    // Values are sent as invariant-culture text, so a double is written with '.'
                    // whatever the host culture is.
                    mainThread.SetItem(ConductivityDetectorList, 0, index, nodeId, Common.COMMONid.SET_TYPE.UNKNOWN,
                        value.ToString(System.Globalization.CultureInfo.InvariantCulture), ItemValueType.Integer, false);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
        }

        /// <summary>
        /// This method sets an IC value as double.
        /// </summary>
        /// <param name="nodeId">Item identifier</param>
        /// <param name="index">Index of the item, in many cases index 0. Remark: is not the index of the device</param>
        /// <param name="value">Value to set</param>
        public void IcSetValue(int nodeId, int index, double value)
        {
            try
            {
                if (mainThread != null && mainThread.HasIC)
                {
                    mainThread.SetItem(ConductivityDetectorList, 0, index, nodeId, Common.COMMONid.SET_TYPE.UNKNOWN,
                        value.ToString(System.Globalization.CultureInfo.InvariantCulture), ItemValueType.Float, false);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
        }

        /// <summary>
        /// This method sets an IC value as string.
        /// </summary>
        /// <param name="nodeId">Item identifier</param>
        /// <param name="index">Index of the item, in many cases index 0. Remark: is not the index of the device</param>
        /// <param name="value">Actuall parameter</param>
        public void IcSetValue(int nodeId, int index, string value)
        {
            try
            {
                if (mainThread != null && mainThread.HasIC)
                {
                    mainThread.SetStringItem(ConductivityDetectorList, 0, index, nodeId, value, false);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
        }

        /// <summary>
        /// After calling this command you MUST call the Start command and then the Connect command successfully
        /// before you can use the CMainControl again.
        /// </summary>
        /// <param name="serialNumber">Serial number of a specific software licence, not the serial number of the instrument.</param>
        /// <returns>True, if no error</returns>
        public bool Initialize(string serialNumber)
        {
            Debug.GetInstance().Log(Debug.LEVEL1, "Start.");
            var retVal = false;
            try
            {
                // Shutdown and Dispose set mainThread to null, so it is rebuilt here before Start.
                if (mainThread == null)
                {
                    InitializeMainThread();
                }

                if (mainThread != null)
                {
                    retVal = mainThread.Start(serialNumber);
                    if (retVal && generalDevice != null)
                    {
                        int count;
                        if (generalDevice.GetNumberOfDevices(out count) == ReturnState.Ok)
                        {                            
                            // The remote box object must exist before trace items are set up, or
                            // remote boxes are skipped there.
                            if (mainThread != null && mainThread.RemoteBoxesCount > 0)
                            {
                                remoteBox = new RemoteBoxControl(mainThread);
                            }
                            InitializeOtherDevicesTraceItems(count, true);
                            // The IC modules are created only for IC instruments; for other
                            // instruments they stay null and their commands return InvalidAction.
                            if (mainThread.HasIC)
                            {
                                columnHeater = new ColumnHeater(mainThread);
                                gradientControl = new GradientControl(mainThread);
                                vadetector = new VaDetector(mainThread);  
                                if (vadetector != null)
                                {
                                    vadetector.InitializeModule(DeviceId);
                                }
                                
                                detector = new ConductivityDetector(mainThread);
                                if (detector != null)
                                {
                                    detector.InitializeModule(DeviceId);
                                }
                                degasser = new Degasser(mainThread);
                                if (degasser != null)
                                {
                                    degasser.InitializeModule(DeviceId);
                                }
                                injector = new Injector(mainThread);
                                if (injector != null)
                                {
                                    injector.InitializeModule(DeviceId);
                                }
                                mcs = new MCS(mainThread);
                                if (mcs != null)
                                {
                                    mcs.InitializeModule(DeviceId);
                                }
                                msm = new MSM(mainThread);
                                if (msm != null)
                                {
                                    msm.InitializeModule(DeviceId);
                                }
                                peristalticMSM = new PeristalticMSM(mainThread);
                                if (peristalticMSM != null)
                                {
                                    peristalticMSM.InitializeModule(DeviceId);
                                }
                                pump = new Pump(mainThread);
                                if (pump != null)
                                {
                                    pump.InitializeModule(DeviceId);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            Debug.GetInstance().LogFormat(Debug.LEVEL1, "End. result={0}", retVal);
            return retVal;
        }

        public ReturnState InjectorFill(int device, int index)
        {
            ReturnState retVal = ReturnState.InvalidAction;
            try
            {
                if (injector != null)
                {
                    retVal = injector.InjectorFill(device, index);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// Switches the Injection Valve into Inject mode
        /// </summary>
        /// <param name="device">Device ID</param>
        /// <param name="index">Index of the injector in device</param>
        /// <returns>Return state</returns>
        public ReturnState InjectorInject(int device, int index)
        {
            ReturnState retVal = ReturnState.InvalidAction;
            try
            {
                if (injector != null)
                {
                    retVal = injector.InjectorInject(device, index);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// Switches the MCS on/off
        /// </summary>
        /// <param name="device">Device Id</param>
        /// <param name="index">Index of the MSC in device</param>
        /// <param name="onOff">VelvivelConstants.On / .Off</param>
        /// <returns>Return state</returns>
        public ReturnState MCSOnOff(int device, int index, OnOff onOff)
        {
            ReturnState retVal = ReturnState.InvalidAction;
            try
            {
                if (mcs != null)
                {
                    retVal = mcs.MCSOnOff(device, index, onOff);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// Automatic MSM step
        /// </summary>
        /// <param name="device">Device ID</param>
        /// <param name="index">Index of the dosino in device</param>
        /// <param name="onOff">OnOff</param>
        /// <returns>Return state</returns>
        public ReturnState MSMAutoStep(int device, int index, OnOff onOff)
        {
            ReturnState retVal = ReturnState.InvalidAction;
            try
            {
                if (msm != null)
                {
                    retVal = msm.MSMAutoStep(device, index, onOff);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// Returns the MSM Step Timer Time
        /// </summary>
        /// <param name="device">Device Id</param>
        /// <param name="index">Index of the MSM in device</param>
        /// <param name="stepTime">MSM Step Timer Time</param>
        /// <returns>ReturnState</returns>
        public ReturnState MSMGetStepTime(int device, int index, out int stepTime)
        {
            ReturnState retVal = ReturnState.InvalidAction;
            stepTime = 0;
            try
            {
                if (msm != null)
                {
                    retVal = msm.MSMGetStepTime(device, index, out stepTime);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// Sets the MSM Step Timer Time
        /// </summary>
        /// <param name="deviceId">Device Id</param>
        /// <param name="index">Index of the MSM in device</param>
        /// <param name="stepTime">MSM Step Timer Time</param>
        /// <returns>ReturnState</returns>
        public ReturnState MSMSetStepTime(int deviceId, int index, int stepTime)
        {
            ReturnState retVal = ReturnState.InvalidAction;
            try
            {
                if (msm != null)
                {
                    retVal = msm.MSMSetStepTime(deviceId, index, stepTime);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// Does a MSM step
        /// </summary>
        /// <param name="device">Device ID</param>
        /// <param name="index">Index of the dosino in device</param>
        /// <returns>Return state</returns>
        public ReturnState MSMStep(int device, int index)
        {
            ReturnState retVal = ReturnState.InvalidAction;
            try
            {
                if (msm != null)
                {
                    retVal = msm.MSMStep(device, index);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// Send MSM State Changed event to dosino object if needed.
        /// </summary>
        /// <param name="instrumentID">instrument ID</param>
        /// <param name="deviceID">device id</param>
        /// <param name="index">Index of the MSM in device</param>
        public void MsmStateChanged(int instrumentID, int deviceID, int index)
        {
            try
            {
                lock (dosinoLocker)
                {
                    if (dosino != null)
                    {
                        dosino.MsmStateChanged(instrumentID, deviceID, index);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
        }

        /// <summary>
        /// Returns the rate and direction
        /// </summary>
        /// <param name="device">Device Id</param>
        /// <param name="index">Index of the dosing pump in device</param>
        /// <param name="rate">Rate</param>
        /// <param name="direction">Direction</param>
        /// <returns>Return state</returns>
        public ReturnState PeristalticMSMGetRate(int device, int index, out int rate, out Direction direction)
        {
            ReturnState retVal = ReturnState.InvalidAction;
            rate = 0;
            direction = Direction.BACKWARD;
            try
            {
                if (peristalticMSM != null)
                {
                    retVal = peristalticMSM.PeristalticMSMGetRate(device, index, out rate, out direction);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// Switches the Peristaltic MSM on/off
        /// </summary>
        /// <param name="device">Device Id</param>
        /// <param name="index">Index of the dosing pump in device</param>
        /// <param name="onOff">VelvivelConstants.On / .Off</param>
        /// <returns>Return state</returns>
        public ReturnState PeristalticMSMOnOff(int device, int index, OnOff onOff)
        {
            ReturnState retVal = ReturnState.InvalidAction;
            try
            {
                if (peristalticMSM != null)
                {
                    retVal = peristalticMSM.PeristalticMSMOnOff(device, index, onOff);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// Sets the rate and direction
        /// </summary>
        /// <param name="device">Device Id</param>
        /// <param name="index">Index of the dosing pump in device</param>
        /// <param name="rate">Rate</param>
        /// <param name="direction">Direction</param>
        /// <returns>Return state</returns>
        public ReturnState PeristalticMSMSetRate(int device, int index, int rate, Direction direction)
        {
            ReturnState retVal = ReturnState.InvalidAction;
            try
            {
                if (peristalticMSM != null)
                {
                    retVal = peristalticMSM.PeristalticMSMSetRate(device, index, rate, direction);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// This command takes the current piston position of the specified dosino.
        /// </summary>
        /// <param name="device">Device Id</param>
        /// <param name="index">Index of the dosino in device</param>
        /// <param name="position">Piston position</param>
        /// <returns>Return state</returns>
        public ReturnState PistonPos(int device, int index, out int position)
        {
            ReturnState retVal = ReturnState.InvalidAction;
            position = 0;
            try
            {
                lock (dosinoLocker)
                {
                    if (dosino != null)
                    {
                        retVal = dosino.PistonPos(device, index, out position);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// Switches the general Pump on/off.
        /// </summary>
        /// <param name="device">Device Id</param>
        /// <param name="index">Index of the pump in device</param>
        /// <param name="onOff">OnOff</param>
        /// <param name="flow">Flow</param>
        /// <param name="startUpTime">Startup time</param>
        /// <returns>Return state</returns>
        public ReturnState PumpOnOff(int device, int index, OnOff onOff, double flow, int startUpTime)
        {
            ReturnState retVal = ReturnState.InvalidAction;
            try
            {
                if (pump != null)
                {
                    retVal = pump.PumpOnOff(device, index, onOff, flow, startUpTime);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// This command resets the pressure max/min levels to the current pump pressure
        /// </summary>
        /// <param name="device">Device Id</param>
        /// <param name="index">Index of the pump in device</param>
        /// <returns>Return state</returns>
        public ReturnState PumpResetPressureLimits(int device, int index)
        {
            ReturnState retVal = ReturnState.InvalidAction;
            try
            {
                if (pump != null)
                {
                    retVal = pump.PumpResetPressureLimits(device, index);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// Starts / cancels a line scanning
        /// </summary>
        /// <param name="device">Device ID</param>
        /// <param name="index">Index of the RemoteBox in device</param>
        /// <param name="value">Value to be set (e.g. HEX)</param>
        /// <param name="timeOut">Timeout</param>
        /// <returns>Return state</returns>
        public ReturnState RemoteBoxScanLines(int device, int index, string value, int timeOut)
        {
            ReturnState retVal = ReturnState.InvalidAction;
            try
            {
                if (remoteBox != null)
                {
                    retVal = remoteBox.ScanLines(device, index, value, timeOut);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// Sets the lines 0..3 of the RemoteBox
        /// </summary>
        /// <param name="device">Device ID</param>
        /// <param name="index">Index of the RemoteBox in device</param>
        /// <param name="mask">Mask (4 bits)</param>
        /// <param name="level">Level (4 bits)</param>
        /// <param name="pulse">Pulse length in ms</param>
        /// <returns>Return state</returns>
        public ReturnState RemoteBoxSetLines(int device, int index, int mask, int level, int pulse)
        {
            ReturnState retVal = ReturnState.InvalidAction;
            try
            {
                if (remoteBox != null)
                {
                    retVal = remoteBox.SetLines(device, index, mask, level, pulse);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        public ReturnState SetGradientStartParameters(int device, Gradient gradient)
        {
            ReturnState retVal = ReturnState.InvalidAction;
            try
            {
                if (gradientControl != null)
                {
                    retVal = gradientControl.InitializeGradientControl(device, gradient);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// This command allows the host to set a property value on a specified object.
        /// </summary>
        /// <param name="serviceId">Service id, -1 if not given</param>
        /// <param name="device">Device Id</param>
        /// <param name="index">Index of the propertioes in the device</param>
        /// <param name="propertyName">Property to be changed</param>
        /// <param name="propertyValue">Property value</param>
        /// <param name="type">ItemValueType</param>
        /// <returns>Return state</returns>
        public ReturnState SetPropertyValue(int serviceId, int device, int index, DeviceProperty propertyName,
                                            object propertyValue, ItemValueType type)
        {
            ReturnState retVal = ReturnState.InvalidAction;
            try
            {
                if (generalDevice != null)
                {
                    // Cell temperature and cell constant go to the detector with up to MaxRetry
                    // attempts. If no detector exists, they fall through to the general device.
                    if (propertyName == DeviceProperty.ConductivityDetectorThermostat && detector != null)
                    {
                        for (int i = 0; i < MaxRetry; i++)
                        {
                            retVal = detector.SetCellTemperature(device, index, propertyValue, type);
                            if (retVal == ReturnState.Ok)
                            {
                                break;
                            }
                        }
                    }
                    else if (propertyName == DeviceProperty.ConductivityDetectorCellConstant && detector != null)
                    {
                        for (int i = 0; i < MaxRetry; i++)
                        {
                            retVal = detector.SetCellConstant(device, index, propertyValue, type);
                            if (retVal == ReturnState.Ok)
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        retVal = generalDevice.SetPropertyValue(serviceId, device, index, propertyName,
                            propertyValue, type);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// This command allows the host to set a property value on a specified object.
        /// </summary>
        /// <param name="device">Device Id</param>
        /// <param name="index">Index of the propertioes in the device</param>
        /// <param name="propertyName">Property to be changed</param>
        /// <param name="propertyValue">Property value</param>
        /// <param name="type">ItemValueType</param>
        /// <returns>Return state</returns>
        public ReturnState SetPropertyValue(int device, int index, DeviceProperty propertyName,
                                            object propertyValue, ItemValueType type)
        {
            return SetPropertyValue(-1, device, index, propertyName, propertyValue, type);
        }

        /// <summary>
        /// This command switches the server to shutdown mode. To restart the shutdown server
        /// the command Start must be called.
        /// </summary>
        public void Shutdown()
        {
            // The parameterless form treats the instrument as connected, so trace items are
            // switched off during disconnect.
            Shutdown(true);
        }

        /// <summary>
        /// This command switches the server to shutdown mode. To restart the shutdown server
        /// the command Start must be called.
        /// </summary>
        /// <param name="connected">If true set instrument in line, otherwise off line</param>
        public void Shutdown(bool connected)
        {
            try
            {
                // Subscribers are removed first, so no events reach clients while the modules are
                // being torn down.
                UnsubscribeAllDeadClients();
                Disconnect(connected);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
        }

        /// <summary>
        /// Sends program to dosino module.
        /// </summary>
        /// <param name="dosinoRegenerationData">program</param>
        /// <returns>Return state</returns>
        public ReturnState DosinoRegenerationProgram(Msm dosinoRegenerationData)
        {
            Debug.GetInstance().Log(Debug.LEVEL1, "start");
            ReturnState retVal = ReturnState.InvalidAction;
            try
            {
                lock (dosinoLocker)
                {
                    if (dosino != null)
                    {
                        retVal = dosino.DosinoRegenerationProgram(dosinoRegenerationData);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            Debug.GetInstance().Log(Debug.LEVEL1, "end");
            return retVal;
        }

        /// <summary>
        /// This command takes the state of the device.
        /// </summary>
        /// <param name="device">Device Id</param>
        /// <param name="deviceState">State of the device</param>
        /// <returns>Return state</returns>
        public ReturnState StateOfDevice(int device, out DeviceState deviceState)
        {
            ReturnState retVal = ReturnState.InvalidAction;
            deviceState = DeviceState.UNDEFINED;
            try
            {
                if (generalDevice != null)
                {
                    retVal = generalDevice.StateOfDevice(device, out deviceState);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// This command takes the status of the device.
        /// </summary>
        /// <param name="device">Device Id</param>
        /// <param name="state">True, if the device is busy</param>
        /// <returns>Return state</returns>
        public ReturnState Status(int device, out bool state)
        {
            ReturnState retVal = ReturnState.InvalidAction;
            state = false;
            try
            {
                if (generalDevice != null)
                {
                    retVal = generalDevice.Status(device, out state);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// This command switches the instrument to Stop mode.
        /// </summary>
        /// <param name="device">Device Id</param>
        /// <returns>Return state</returns>
        public ReturnState Stop(int device)
        {
            ReturnState retVal = ReturnState.InvalidAction;
            try
            {
                if (generalDevice != null)
                {
                    retVal = generalDevice.Stop(device);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        public void StopDosinoGradient()
        {
            try
            {
                lock (dosinoLocker)
                {
                    if (dosino != null)
                    {
                        dosino.Stop();
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
        }

        public void StopGradient()
        {
            try
            {
                if (gradientControl != null)
                {
                    gradientControl.Stop();
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
        }

        /// <summary>
        /// This command stops currently running processes.
        /// </summary>
        /// <returns>Return state</returns>
        public ReturnState StopProcesses()
        {
            ReturnState retVal = ReturnState.InvalidAction;
            try
            {
                if (generalDevice != null)
                {
                    retVal = generalDevice.StopProcesses();
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// Switches the VA Detector Measurement Cell on/off
        /// </summary>
        /// <param name="device">Device Id</param>
        /// <param name="index">Index of the VA Detector in device</param>
        /// <param name="onOff">VelvivelConstants.On / .Off</param>
        /// <returns>Return state</returns>
        public ReturnState VaDetectorCellOnOff(int device, int index, OnOff onOff)
        {
            ReturnState retVal = ReturnState.InvalidAction;
            try
            {
                if (vadetector != null)
                {
                    retVal = vadetector.CellOnOff(device, index, onOff);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// Sets the VA Detector Measurement Cell temperature controller
        /// </summary>
        /// <param name="device">Device Id</param>
        /// <param name="index">Index of the VA Detector in device</param>
        /// <param name="temp">Temperature</param>
        /// <returns>Return state</returns>
        public ReturnState VaDetectorCellTemperature(int device, int index, float temp)
        {
            ReturnState retVal = ReturnState.InvalidAction;
            try
            {
                if (vadetector != null)
                {
                    retVal = vadetector.SetCellTemperature(device, index, temp);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// This method generates a VADetector device action item.
        /// </summary>
        /// <param name="nodeId">Node ID</param>
        /// <param name="index">Index</param>
        /// <param name="action">Action value</param>
        public void VaDetectorSetAction(int nodeId, int index, int action, bool isSynchronized = false)
        {
            try
            {
                if (mainThread != null)
                {
                    mainThread.SetItem(VaDetectorList, 0, index, nodeId, Common.COMMONid.SET_TYPE.SET_ACTION,
                        action.ToString(System.Globalization.CultureInfo.InvariantCulture), ItemValueType.Action,
                        isSynchronized);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
        }

        /// <summary>
        /// Callback binary
        /// </summary>
        public void VaDetectorSetValue(int nodeId, int index, byte[] data)
        {
            try
            {
                if (mainThread != null)
                {
                    mainThread.SetItem(VaDetectorList, index, nodeId, Common.COMMONid.SET_TYPE.SET_MEMORY, data,
                        ItemValueType.Memory, false);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
        }

        /// <summary>
        /// This method sets an IC value as integer
        /// </summary>
        /// <param name="nodeId">Node ID</param>
        /// <param name="index">Index of the item, in many cases index 0. Remark: is not the index of the device</param>
        /// <param name="value">Value to set</param>
        public void VaDetectorSetValue(int nodeId, int index, int value)
        {
            try
            {
                if (mainThread != null)
                {
                    mainThread.SetItem(VaDetectorList, 0, index, nodeId, Common.COMMONid.SET_TYPE.UNKNOWN,
                        value.ToString(System.Globalization.CultureInfo.InvariantCulture), ItemValueType.Integer, false);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
        }

        /// <summary>
        /// This method sets an IC value as double.
        /// </summary>
        /// <param name="nodeId">Node ID</param>
        /// <param name="index">Index of the item, in many cases index 0. Remark: is not the index of the device</param>
        /// <param name="value">Value to set</param>
        public void VaDetectorSetValue(int nodeId, int index, double value)
        {
            try
            {
                if (mainThread != null)
                {
                    mainThread.SetItem(VaDetectorList, 0, index, nodeId, Common.COMMONid.SET_TYPE.UNKNOWN,
                        value.ToString(System.Globalization.CultureInfo.InvariantCulture), ItemValueType.Float, false);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
        }

        /// <summary>
        /// This method sets an IC value as string.
        /// </summary>
        /// <param name="nodeId">Node ID</param>
        /// <param name="index">Index of the item, in many cases index 0. Remark: is not the index of the device</param>
        /// <param name="value">Actuall parameter</param>
        public void VaDetectorSetValue(int nodeId, int index, string value)
        {
            try
            {
                if (mainThread != null)
                {
                    mainThread.SetStringItem(VaDetectorList, 0, index, nodeId, value, false);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
        }

        /// <summary>
        /// This method reads the integer of an IC object item.
        /// </summary>
        /// <param name="nodeId">Item identifier</param>
        /// <param name="index">Index of the item, in many cases index 0.</param>
        /// <returns>integer value; in case of an error 0</returns>
        public int VaGetInt(int nodeId, int index)
        {
            var retVal = 0;
            var propertyName = CommonDecl.GetDevicePropertyID(nodeId);
            try
            {
                object propertyValue;
                ItemValueType type;
                if (GetPropertyValue(VaDetectorList, 0, index, propertyName, out propertyValue, out type) ==
                    ReturnState.Ok)
                {
                    if (type == ItemValueType.Integer)
                    {
                        int result;
                        if (Int32.TryParse(propertyValue.ToString(), out result))
                        {
                            retVal = result;
                        }
                        else
                        {
                            Debug.GetInstance().LogError(Debug.LEVEL1, "Int32.TryParse failed");
                        }
                    }
                    else
                    {
                        Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "Property {0} is of type {1} (not int)",
                            propertyName, type);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// This command returns a byte[] of an VA object item or null if the conversion to byte[] failed.
        /// </summary>
        /// <param name="nodeId">Node ID</param>
        /// <param name="index">Index of the item, in many cases index 0.</param>
        /// <returns>Byte array; in ANSI C++ format or null if an error occurs</returns>
        public byte[] VaGetMemory(int nodeId, int index)
        {
            byte[] retVal = null;
            var propertyName = CommonDecl.GetDevicePropertyID(nodeId);
            try
            {
                object propertyValue;
                ItemValueType type;
                // This uses the overload without a service id, with device 0.
                if (GetPropertyValue(0, index, propertyName, out propertyValue, out type) == ReturnState.Ok)
                {
                    if (type == ItemValueType.Memory)
                    {
                        try
                        {
                            // Spaces are removed before hex conversion; for example "0A 1B"
                            // becomes "0A1B". A conversion failure leaves null.
                            retVal = Utility.Misc.ConvertHexStringToByteArray(((string)propertyValue).Replace(" ", ""));
                        }
                        catch (Exception)
                        {
                            Debug.GetInstance().LogError(Debug.LEVEL1, "Parse to byte[] failed");
                        }
                    }
                    else
                    {
                        Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "Property {0} is of type {1} (not memory)",
                            propertyName, type);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// This command takes the current buret volume of the specified dosino buret.
        /// </summary>
        /// <param name="device">Device Id</param>
        /// <param name="index">Index of the dosino in device</param>
        /// <param name="volume">Current buret volume</param>
        /// <returns>Return state</returns>
        public ReturnState Volume(int device, int index, out double volume)
        {
            ReturnState retVal = ReturnState.InvalidAction;
            volume = 0;
            try
            {
                lock (dosinoLocker)
                {
                    if (dosino != null)
                    {
                        retVal = dosino.Volume(device, index, out volume);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        /// <summary>
        /// This command adjusts zero of a Dispensette Organic QC dosing unit.
        /// </summary>
        /// <param name="device">Device Id</param>
        /// <param name="index">Index of the dosino in device</param>
        /// <param name="revRate">Backward speed in microliter / sec</param>
        /// <returns>Return state</returns>
        public ReturnState ZeroAdjust(int device, int index, double revRate)
        {
            ReturnState retVal = ReturnState.InvalidAction;
            try
            {
                lock (dosinoLocker)
                {
                    if (dosino != null)
                    {
                        retVal = dosino.ZeroAdjust(device, index, revRate);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return retVal;
        }

        #endregion CONTROL

        #region PRIVATE METHODS

        private static string AssemblyFileVersion()
        {
            string ret = string.Empty;
            try
            {
                var assembly = Assembly.GetExecutingAssembly();
                System.Diagnostics.FileVersionInfo fv = System.Diagnostics.FileVersionInfo.GetVersionInfo(assembly.Location);
                ret = fv.FileVersion;
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            return ret;
        }

        private static bool CheckDosingSpeed(double dosingSpeed)
        {
            return dosingSpeed >= MinRate && dosingSpeed <= MaxRate;
        }

        private static bool CheckPort(int port)
        {
            return port >= 1 && port <= 4;
        }

        private static bool CheckTubeVolume(double volume)
        {
            return volume >= MinTubevolume && volume <= MaxTubevolume;
        }

        /// <summary>
        /// Closes the port and stops all background threads. Releases any ressources.
        /// </summary>
        /// <param name="connected">If true set instrument in line, otherwise off line</param>
        private void Disconnect(bool connected = true)
        {
            // Order matters. Trace items are switched off while dosino and generalDevice still
            // exist, and mainThread is disposed last because every module was built on it.
            Debug.GetInstance().Log(Debug.LEVEL1, "start");
            try
            {
                // mColumnHeater
                Debug.GetInstance().Log(Debug.LEVEL1, "mColumnHeater");
                if (columnHeater != null)
                {
                    columnHeater.Dispose();
                    columnHeater = null;
                }

                // detector
                Debug.GetInstance().Log(Debug.LEVEL1, "detector");
                if (detector != null)
                {
                    detector.Dispose();
                    detector = null;
                }

                // mDegasser
                Debug.GetInstance().Log(Debug.LEVEL1, "mDegasser");
                if (degasser != null)
                {
                    degasser.Dispose();
                    degasser = null;
                }

                // TraceItems OFF
                Debug.GetInstance().Log(Debug.LEVEL1, "TraceItems OFF");
                // Trace items are switched off only when a dosino exists, the caller asked for
                // connected mode, and the last connection report had error 0.
                if (dosino != null && connected && mainThread != null && isConnected)
                {
                    if (generalDevice != null)
                    {
                        int count;
                        if (generalDevice.GetNumberOfDevices(out count) == ReturnState.Ok)
                        {
                            InitializeOtherDevicesTraceItems(count, false);
                        }
                    }
                }

                // mDosino
                Debug.GetInstance().Log(Debug.LEVEL1, "mDosino");
                if (dosino != null)
                {
                    // Unhook before Dispose, under the lock, so no command or status event reaches
                    // a disposed dosino.
                    lock (dosinoLocker)
                    {
                        dosino.StatusChangedEvent -= OnStatusChanged;
                        dosino.Dispose();
                        dosino = null;
                    }
                }

                // mGeneralDevice
                Debug.GetInstance().Log(Debug.LEVEL1, "mGeneralDevice");
                if (generalDevice != null)
                {
                    generalDevice.Dispose();
                    generalDevice = null;
                }

                // mInjectormInjector
                Debug.GetInstance().Log(Debug.LEVEL1, "mInjectormInjector");
                if (injector != null)
                {
                    injector.Dispose();
                    injector = null;
                }

                // mMCS
                Debug.GetInstance().Log(Debug.LEVEL1, "mMCS");
                if (mcs != null)
                {
                    mcs.Dispose();
                    mcs = null;
                }

                // mMSM
                Debug.GetInstance().Log(Debug.LEVEL1, "mMSM");
                if (msm != null)
                {
                    msm.Dispose();
                    msm = null;
                }

                // mPeristalticMSM
                Debug.GetInstance().Log(Debug.LEVEL1, "mPeristalticMSM");
                if (peristalticMSM != null)
                {
                    peristalticMSM.Dispose();
                    peristalticMSM = null;
                }

                // mPump
                Debug.GetInstance().Log(Debug.LEVEL1, "mPump");
                if (pump != null)
                {
                    pump.Dispose();
                    pump = null;
                }

                // RemoteBox
                Debug.GetInstance().Log(Debug.LEVEL1, "Remote Box");
                if (remoteBox != null)
                {
                    remoteBox.Dispose();
                    remoteBox = null;
                }

                // mMainThread
                Debug.GetInstance().Log(Debug.LEVEL1, "mMainThread");
                if (mainThread != null)
                {
                    // Handlers are detached before Dispose, so late reports from the thread do not
                    // reach this object.
                    mainThread.ChannelDataChangedReporter -= OnChannelDataChanged;
                    mainThread.StateChangedReporter -= OnStateChanged;
                    mainThread.StatusChangedReporter -= OnStatusChanged;
                    mainThread.ConnectionChanged -= OnConnectionChanged;
                    mainThread.Dispose();
                    mainThread = null;
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            Debug.GetInstance().Log(Debug.LEVEL1, "end");
        }

        private void InitializeMainThread()
        {
            Debug.GetInstance().Log(Debug.LEVEL1, "Start");
            try
            {
                // generalDevice must be created before dosino, because the dosino is given it.
                mainThread = new MainThread(ConfigurationName);
                mainThread.ConnectionChanged += OnConnectionChanged;
                mainThread.ChannelDataChangedReporter += OnChannelDataChanged;
                mainThread.StateChangedReporter += OnStateChanged;
                mainThread.StatusChangedReporter += OnStatusChanged;
                generalDevice = new GeneralDevice(mainThread);
                lock (dosinoLocker)
                {
                    dosino = new ReferenceDevices.Dosino(mainThread, generalDevice);
                    dosino.StatusChangedEvent += OnStatusChanged;
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
        }

        private void InitializeOtherDevicesTraceItems(int count, bool traceOn)
        {
            try
            {
                // Device ids 0 through count inclusive are probed; ids whose type lookup fails are
                // skipped.
                for (var i = 0; i <= count; i++)
                {
                    string type;
                    if (generalDevice.GetDeviceType(i, out type) == ReturnState.Ok)
                    {
                        // traceOn selects which of the two values is sent; the same loop switches
                        // trace items on and off.
                        var traceItem = 2048;
                        if (traceOn)
                        {
                            traceItem = 1792;
                        }
                        if (type == DosinoDeviceType && dosino != null)
                        {
                            int index;
                            if (generalDevice.GetDeviceIndex(i, out index) == ReturnState.Ok)
                            {
                                lock (dosinoLocker)
                                {
                                    dosino.InitializeTraceItems(i, index, traceItem);
                                }
                            }
                        }
                        else if (type == RemoteBoxDeviceType)
                        {
                            if (remoteBox != null)
                            {
                                remoteBox.InitializeTraceItems(i, traceItem);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
        }

        private void OnChannelDataChanged(int deviceID, int index, IDataPoint dataPoint)
        {
            try
            {
                // Copied to a local, so an unsubscribe between the null check and the call cannot
                // cause a null invoke.
                ChannelDataChangedEventHandler eventHandler = InternalChannelDataChangedEvent;
                if (eventHandler == null) return;
                eventHandler(this, new ChannelDataChangedEventArgs
                {
                    DataPoint = dataPoint,
                    DeviceId = deviceID,
                    Index = index,
                    InstrumentId = DeviceId
                });
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
        }

        private void OnConnectionChanged(ConnectionEventArgs info)
        {
            RaiseConnectionChanged(info.ErrorCode);
        }

        private void OnStateChanged(int deviceID, DeviceState state)
        {
            try
            {
                StateChangedEventHandler eventHandler = InternalStateChangedEvent;
                if (eventHandler == null) return;

                eventHandler(deviceID, state);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
        }

        private void OnStatusChanged(int deviceID, int index, DeviceProperty itemID, object value, ItemValueType type)
        {
            try
            {
                lock (statusChangedLocker)
                {
                    // The handler list is read and invoked under the lock, so status updates reach
                    // clients one at a time.
                    StatusChangedEventHandler eventHandler = InternalStatusChangedEvent;
                    if (eventHandler == null) return;
                    eventHandler(deviceID, index, itemID, value, type);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
        }

        private void RaiseConnectionChanged(int error)
        {
            ConnectionChangedHandler eventHandler = ConnectionChanged;
            // isConnected is updated even with no subscribers, because Disconnect relies on it.
            isConnected = error == 0;
            if (eventHandler != null)
            {
                Debug.GetInstance().LogFormat(Debug.LEVEL1, "error: {0}", error);
                eventHandler(error);
            }
        }

        private void UnsubscribeAllDeadClients()
        {
            Debug.GetInstance().Log(Debug.LEVEL1, "start");
            try
            {
                if (InternalChannelDataChangedEvent != null)
                {
                    // GetInvocationList returns a copy, so removing handlers while iterating over
                    // it is allowed; every handler is removed, not only unreachable ones.
                    var delName = InternalChannelDataChangedEvent.GetInvocationList();
                    foreach (Delegate d in delName)
                    {
                        var dataEH = (ChannelDataChangedEventHandler)d;
                        Debug.GetInstance().Log(Debug.LEVEL1, "[InternalDataChangedEvent -= dataEH]");
                        InternalChannelDataChangedEvent -= dataEH;
                    }
                }

                if (InternalStateChangedEvent != null)
                {
                    var delName = InternalStateChangedEvent.GetInvocationList();
                    foreach (Delegate d in delName)
                    {
                        var eh = (StateChangedEventHandler)d;
                        Debug.GetInstance().Log(Debug.LEVEL1, "[InternalStatusEvent -= eh]");
                        InternalStateChangedEvent -= eh;
                    }
                }

                if (InternalStatusChangedEvent != null)
                {
                    var delName = InternalStatusChangedEvent.GetInvocationList();
                    foreach (Delegate d in delName)
                    {
                        var eh = (StatusChangedEventHandler)d;
                        Debug.GetInstance().Log(Debug.LEVEL1, "[InternalStatusEvent -= eh]");
                        InternalStatusChangedEvent -= eh;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }
            Debug.GetInstance().Log(Debug.LEVEL1, "end");
        }

        #endregion PRIVATE METHODS

        #region DELEGATES

        /// <summary>
        /// The delegates are hidden from COM; COM clients get events through IIonChromEvents.
        /// </summary>
        [ComVisible(false)]
        public delegate void ChannelDataChangedEventHandler(object sender, ChannelDataChangedEventArgs e);

        [ComVisible(false)]
        public delegate void ConnectionChangedHandler(int error);

        [ComVisible(false)]
        public delegate void StateChangedEventHandler(int device, DeviceState state);

        [ComVisible(false)]
        public delegate void StatusChangedEventHandler(int device, int index, DeviceProperty itemID, object value,
            ItemValueType type);

        #endregion DELEGATES
    }
}
