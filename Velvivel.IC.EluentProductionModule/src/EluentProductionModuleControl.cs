using System;
using System.Diagnostics;
using System.Reflection;
using Velvivel.IC.Control;
using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.EluentProductionModule.Connection;
using Velvivel.IC.EluentProductionModule.Production;
using Velvivel.IC.EluentProductionModule.Utility;
using Debug = Velvivel.IC.EluentProductionModule.Utility.Debug;

namespace Velvivel.IC.EluentProductionModule
{
    /// <summary>
    /// The eluent production module controller class.
    /// </summary>
    public class EluentProductionModuleControl : IDisposable
    {
        #region Fields

        /// <summary>
        /// Upper dosing rate in µl/min. The check is inclusive.
        /// </summary>
        private const float MaxRate = 166.0f;

        /// <summary>
        /// Upper volume for a single piston step in µl. The check is inclusive.
        /// </summary>
        private const float MaxStepvolume = 99999.99f;

        /// <summary>
        /// Upper volume for prep and empty in µl. The check is inclusive.
        /// </summary>
        private const float MaxTubevolume = 20000f;

        /// <summary>
        /// Lower dosing rate in µl/min, so a rate of 0 is rejected.
        /// </summary>
        private const float MinRate = 0.01f;

        /// <summary>
        /// A step volume of 0 is allowed.
        /// </summary>
        private const float MinStepvolume = 0f;

        /// <summary>
        /// A tube volume of 0 is allowed.
        /// </summary>
        private const float MinTubevolume = 0f;

        /// <summary>
        /// Shared by status and message forwarding so their subscribers are called one at a time.
        /// </summary>
        private readonly object lockStatusChangedObject = new object();

        /// <summary>
        /// Created by Initialize and set back to null by CloseDevice. While null, every
        /// pass-through returns InvalidAction.
        /// </summary>
        private CMainControl mainControl;

        /// <summary>
        /// Exists only after the main control has initialized successfully. It is stopped and
        /// disposed before the main control.
        /// </summary>
        private ProductionWorker productionWorker;

        private string configurationName;

        #endregion Fields

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EluentProductionModuleControl"/> class.
        /// </summary>
        /// <param name="configurationName">The configuration name.</param>
        public EluentProductionModuleControl(string configurationName)
        {
            try
            {
                // Set first so the name is kept even if the log call below throws. The constructor
                // swallows and logs any exception.
                this.ConfigurationName = configurationName;

                Debug.GetInstance(configurationName)
                    .LogFormat(
                        1,
                        "Create instance of MainThread - File version: {0}",
                        EluentProductionModuleControl.AssemblyFileVersion());
            }
            catch (Exception exp)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exp);
            }
        }

        /// <summary>
        /// Finalize for the EluentProductionModuleControl class
        /// </summary>
        ~EluentProductionModuleControl()
        {
            // Finalizer path: passes false, so the device is not closed and no garbage collection
            // is forced on the finalizer thread.
            this.Dispose(false);
        }

        #endregion Constructors and Destructors

        #region Delegates

        /// <summary>
        /// delegat for connection status changed event
        /// </summary>
        /// <param name="sender">object that triggered the event</param>
        /// <param name="e">connection event args containing the current status</param>
        public delegate void ConnectionChangedEventHandler(object sender, ConnectionEventArgs e);

        /// <summary>
        /// delegate for error message event
        /// </summary>
        /// <param name="device">device number</param>
        /// <param name="index">index of the slave of the device</param>
        /// <param name="productionMode">mode of production at the eluent production module</param>
        /// <param name="itemID">id of the message</param>
        /// <param name="value">value of the message</param>
        /// <param name="type">type of the value</param>
        public delegate void MessageEventHandler(int device, int index, Method.Instruments.Modules.EluentLevelSensor.ProductionMode productionMode, DeviceProperty itemID, object value, ItemValueType type);

        /// <summary>
        /// delegate for the device changed event
        /// </summary>
        /// <param name="device">device number</param>
        /// <param name="state">state of the device</param>
        public delegate void StateChangedEventHandler(int device, DeviceState state);

        /// <summary>
        /// delegate for the status changed event
        /// </summary>
        /// <param name="device">device number</param>
        /// <param name="index">index of the slave of the device</param>
        /// <param name="itemID">itemID of the property that changed</param>
        /// <param name="value">value of the property that changed</param>
        /// <param name="type">value type of the property that changed</param>
        public delegate void StatusChangedEventHandler(int device, int index, DeviceProperty itemID, object value, ItemValueType type);

        #endregion Delegates

        #region Public Events

        /// <summary>
        /// event that is triggered if connection status changed
        /// </summary>
        public event ConnectionChangedEventHandler ConnectionChanged;

        /// <summary>
        /// event that is triggered on message events
        /// </summary>
        public event MessageEventHandler MessageEvent;

        /// <summary>
        /// event that is triggered if device state changed
        /// </summary>
        public event StateChangedEventHandler StateChanged;

        /// <summary>
        /// event that is triggered on status change events
        /// </summary>
        public event StatusChangedEventHandler StatusChanged;

        #endregion Public Events

        #region Public Properties

        /// <summary>
        /// gets a value indecating if interface controller is inicialized and ready
        /// </summary>
        public bool HasIC
        {
            // False until Initialize has created the main control, and again after CloseDevice.
            get { return this.mainControl != null ? this.mainControl.HasIC : false; }
        }

        /// <summary>
        /// gets a value indicating whether an instrument is connected
        /// </summary>
        public bool IsConnected { get; private set; }

        /// <summary>
        /// Gets or sets the configurationName for the EluentProductionController
        /// </summary>
        public String ConfigurationName
        {
            get
            {
                return configurationName;
            }
            set
            {
                configurationName = value;
            }
        }

        #endregion Public Properties

        #region Public Methods and Operators

        /// <summary>
        /// Runs the adjustment of the device.
        /// </summary>
        /// <param name="device">The device to adjust.</param>
        /// <param name="index">The index.</param>
        /// <param name="direction">The direction of adjustment.</param>
        /// <returns>The <see cref="ReturnState"/> value the result state of the operation.</returns>
        public ReturnState Adjust(int device, int index, Direction direction)
        {
            // Every pass-through starts with InvalidAction. That value is returned when nothing is
            // initialized or when the call threw; the exception is only logged.
            ReturnState rv = ReturnState.InvalidAction;
            try
            {
                if (this.mainControl != null)
                {
                    rv = this.mainControl.Adjust(device, index, direction);
                }
            }
            catch (Exception exp)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exp);
            }

            return rv;
        }

        /// <summary>
        /// Clears the error stack at the eluent production module.
        /// </summary>
        /// <param name="device">The device to clear the error of.</param>
        /// <returns>The <see cref="ReturnState"/> value the result state of the operation.</returns>
        public ReturnState ClearErrorStack(int device)
        {
            ReturnState rv = ReturnState.InvalidAction;
            try
            {
                if (this.mainControl != null)
                {
                    rv = this.mainControl.ClearErrorStack(device);
                }
            }
            catch (Exception exp)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exp);
            }

            return rv;
        }

        /// <summary>
        /// Closes the device.
        /// </summary>
        /// <param name="unbindPipes">indicating whether the pipes shall be unbinded</param>
        public void CloseDevice(bool unbindPipes)
        {
            try
            {
                // Cleared before disposal so that the connection event below always reports false,
                // even if disposal fails.
                this.IsConnected = false;
                this.DisposeDevice();
                // Fired on every close, also when nothing was open, so subscribers may receive
                // repeated disconnects.
                this.RaiseConnectionChanged(this.IsConnected, 0);
                Debug.GetInstance().Log(1, "Device Closed");
            }
            catch (Exception exp)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exp);
            }
        }

        /// <summary>
        /// Gets the position of the cock of the eluent production module.
        /// </summary>
        /// <param name="device">The device to get the cock position of.</param>
        /// <param name="index">The index.</param>
        /// <param name="position">position of the cock.</param>
        /// <returns>The <see cref="ReturnState"/> value the result state of the operation.</returns>
        public ReturnState CockPos(int device, int index, out int position)
        {
            var rv = ReturnState.InvalidAction;
            // Out values are set before the try, so they hold defined defaults (0, empty string,
            // String, UNDEFINED) whenever the return state is not from the device.
            position = 0;
            try
            {
                if (this.mainControl != null)
                {
                    rv = this.mainControl.CockPos(device, index, out position);
                }
            }
            catch (Exception exp)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exp);
            }

            return rv;
        }

        /// <summary>
        /// Continues the specified device.
        /// </summary>
        /// <param name="device">The device to continue.</param>
        /// <returns>The <see cref="ReturnState"/> value the result state of the operation.</returns>
        public ReturnState Continue(int device)
        {
            ReturnState rv = ReturnState.InvalidAction;
            try
            {
                if (this.mainControl != null)
                {
                    rv = this.mainControl.Continue(device);
                }
            }
            catch (Exception exp)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exp);
            }

            return rv;
        }

        /// <summary>
        /// Sets a value indicating whether a determination is running.
        /// </summary>
        /// <param name="value">value indicating whether a determination is running</param>
        /// <returns>The <see cref="ReturnState"/> value the result state of the operation.</returns>
        public ReturnState DeterminationRunning(bool value)
        {
            // Goes to the production worker, not the main control. Before a successful Initialize
            // this returns InvalidAction.
            ReturnState rv = ReturnState.InvalidAction;
            try
            {
                if (this.productionWorker != null)
                {
                    rv = this.productionWorker.DeterminationRunning(value);
                }
            }
            catch (Exception exp)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exp);
            }

            return rv;
        }

        /// <summary>
        /// Disposes of instance.
        /// </summary>
        public void Dispose()
        {
            // Closes the device, which disposes the worker and main control. Suppressing
            // finalization afterwards skips the no-op finalizer.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Runs the cock adjustment of the Dosing or Prep Unit (DU) of the eluent production module.
        /// </summary>
        /// <param name="device">The device to run the cock adjustment of.</param>
        /// <param name="index">The index.</param>
        /// <param name="port">The port number.</param>
        /// <param name="move">The move direction of the cock.</param>
        /// <param name="notOver">The not-over flag passed to the device.</param>
        /// <returns>The <see cref="ReturnState"/> value the result state of the operation.</returns>
        public ReturnState DU_Cock(int device, int index, int port, CockMove move, int notOver)
        {
            ReturnState rv = ReturnState.InvalidAction;
            try
            {
                if (this.mainControl != null)
                {
                    rv = this.mainControl.DU_Cock(device, index, port, move, notOver);
                }
            }
            catch (Exception exp)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exp);
            }

            return rv;
        }

        /// <summary>
        /// Runs an exchange of the Dosing or Prep Unit (DU) of the eluent production module.
        /// </summary>
        /// <param name="device">The device to run the exchange of.</param>
        /// <param name="index">The index.</param>
        /// <param name="port">The port number</param>
        /// <param name="revRate">The reverse rate.</param>
        /// <returns>The <see cref="ReturnState"/> value the result state of the operation.</returns>
        public ReturnState DU_Exchange(int device, int index, int port, double revRate)
        {
            ReturnState rv = ReturnState.InvalidAction;
            try
            {
                if (this.mainControl != null)
                {
                    rv = this.mainControl.DU_Exchange(device, index, port, revRate);
                }
            }
            catch (Exception exp)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exp);
            }

            return rv;
        }

        /// <summary>
        /// Runs a fill of the Dosing or Prep Unit (DU) of the eluent production module.
        /// </summary>
        /// <param name="device">The device to run the fill of.</param>
        /// <param name="index">The index.</param>
        /// <param name="port">The port number.</param>
        /// <param name="revRate">The reverse rate.</param>
        /// <returns>The <see cref="ReturnState"/> value the result state of the operation.</returns>
        public ReturnState DU_Fill(int device, int index, int port, double revRate)
        {
            ReturnState rv = ReturnState.InvalidAction;
            try
            {
                if (this.mainControl != null)
                {
                    rv = this.mainControl.DU_Fill(device, index, port, revRate);
                }
            }
            catch (Exception exp)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exp);
            }

            return rv;
        }

        /// <summary>
        /// Runs a single step of the Dosing or Prep Unit (DU) of the eluent production module.
        /// </summary>
        /// <param name="device">The device to run the step of.</param>
        /// <param name="index">The index.</param>
        /// <param name="fillPort">The port number (index starts with 1) of the port to which the volume should be added.</param>
        /// <param name="volume">The volume to inflate/deflate by a single step in µl.</param>
        /// <param name="direction">The direction of piston movement (INFLATE or DEFLATE).</param>
        /// <param name="fwdRate">The forward rate</param>
        /// <param name="revRate">The reverse rate.</param>
        /// <returns>The <see cref="ReturnState"/> value the result state of the operation.</returns>
        public ReturnState DU_MakeStep(int device, int index, int fillPort, double volume, Direction direction, double fwdRate, double revRate)
        {
            ReturnState rv = ReturnState.InvalidAction;
            try
            {
                // Port must be 1 to 4 and volume 0 to MaxStepvolume. 99999.99f widens to
                // 99999.9921875, so a volume of exactly 99999.99 passes. Direction must be a named
                // member, so an integer cast to Direction with no matching name is rejected. Both
                // rates must be 0.01 to 166. Because this check runs before the main-control test,
                // bad arguments give ArgumentError even when nothing is initialized.
                if (CheckPort(fillPort) == false
                    || volume < 0
                    || volume > (double)MaxStepvolume
                    || Enum.IsDefined(typeof(Direction), direction) == false
                    || CheckDosingSpeed(fwdRate) == false
                    || CheckDosingSpeed(revRate) == false)
                {
                    return ReturnState.ArgumentError;
                }

                if (this.mainControl != null)
                {
                    rv = this.mainControl.DU_MakeStep(device, index, fillPort, volume, direction, fwdRate, revRate);
                }
            }
            catch (Exception exp)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exp);
            }

            return rv;
        }

        /// <summary>
        /// Runs prep operation of the Dosing or Prep Unit (DU) of the eluent production module.
        /// </summary>
        /// <param name="device">The device to run the preparation of.</param>
        /// <param name="index">The index.</param>
        /// <param name="inPort">The port number from which to take eluent.</param>
        /// <param name="inVolume">The max. volume to take [µl] (0 =till empty).</param>
        /// <param name="inRate">The rate to fill the piston with [µl/min].</param>
        /// <param name="outPort">The port number to which to give the eluent.</param>
        /// <param name="outVolume">The volume to give back [µl].</param>
        /// <param name="outRate">The rate to give the eluent [µl/min].</param>
        /// <param name="specPort">
        /// The port that is inhibited to eluent.
        /// </param>
        /// <param name="specVolume">The max volume to take [µl] (0 =all, till empty).</param>
        /// <param name="specRate">The rate to fill the piston with the inhibited volume [µl/min].</param>
        /// <returns>The <see cref="ReturnState"/> value the result state of the operation.</returns>
        public ReturnState DU_Prep(int device, int index, int inPort, double inVolume, double inRate, int outPort, double outVolume, double outRate, int specPort, double specVolume, double specRate)
        {
            ReturnState rv = ReturnState.InvalidAction;
            try
            {
                // Each port must be 1 to 4, and all three must differ, so one of the four ports is
                // always left out. For example, in 1, out 2, spec 2 is rejected. Volumes must be 0
                // to 20000, where 0 is allowed, and rates 0.01 to 166. Any failure returns
                // ArgumentError before the device is touched.
                if (CheckPort(inPort) == false ||
                    CheckPort(outPort) == false ||
                    CheckPort(specPort) == false ||
                    CheckTubeVolume(inVolume) == false ||
                    CheckTubeVolume(outVolume) == false ||
                    CheckTubeVolume(specVolume) == false ||
                    CheckDosingSpeed(inRate) == false ||
                    CheckDosingSpeed(outRate) == false ||
                    CheckDosingSpeed(specRate) == false ||
                    inPort == outPort ||
                    inPort == specPort ||
                    outPort == specPort)
                {
                    return ReturnState.ArgumentError;
                }

                if (this.mainControl != null)
                {
                    rv = this.mainControl.DU_Prep(device, index, inPort, inVolume, inRate, outPort, outVolume, outRate, specPort, specVolume, specRate);
                }
            }
            catch (Exception exp)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exp);
            }

            return rv;
        }

        /// <summary>
        /// Runs ToEnd operation of the Dosing or Prep Unit (DU) of the eluent production module.
        /// </summary>
        /// <param name="device">The device to run to the end.</param>
        /// <param name="index">The index.</param>
        /// <param name="fwdRate">The forward rate.</param>
        /// <returns>The <see cref="ReturnState"/> value the result state of the operation.</returns>
        public ReturnState DU_ToEnd(int device, int index, double fwdRate)
        {
            ReturnState rv = ReturnState.InvalidAction;
            try
            {
                if (this.mainControl != null)
                {
                    rv = this.mainControl.DU_ToEnd(device, index, fwdRate);
                }
            }
            catch (Exception exp)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exp);
            }

            return rv;
        }

        /// <summary>
        /// Runs an empty operation of the Dosing or Prep Unit (DU) of the eluent production module.
        /// </summary>
        /// <param name="device">The device to empty.</param>
        /// <param name="index">The index.</param>
        /// <param name="inPort">The port number from which to take eluent.</param>
        /// <param name="inVolume">The max. volume to take [µl].</param>
        /// <param name="inRate">The rate to fill the piston with [µl/min].</param>
        /// <param name="outPort">The port number to which to give the eluent.</param>
        /// <param name="outVolume">The volume to give back [µl].</param>
        /// <param name="outRate">The rate to give the eluent [µl/min].</param>
        /// <param name="specPort">
        /// The port that is inhibited to eluent.
        /// </param>
        /// <param name="specVolume">
        /// The max volume to take [µl].
        /// </param>
        /// <param name="specRate">The rate to fill the piston with the inhibited volume [µl/min].</param>
        /// <returns>The <see cref="ReturnState"/> value the result state of the operation.</returns>
        public ReturnState Empty(int device, int index, int inPort, double inVolume, double inRate, int outPort, double outVolume, double outRate, int specPort, double specVolume, double specRate)
        {
            ReturnState rv = ReturnState.InvalidAction;
            try
            {
                // Same rules as DU_Prep: three different ports in 1 to 4, volumes 0 to 20000,
                // rates 0.01 to 166. A violation returns ArgumentError even without an initialized
                // device.
                if (CheckPort(inPort) == false ||
                    CheckPort(outPort) == false ||
                    CheckPort(specPort) == false ||
                    CheckTubeVolume(inVolume) == false ||
                    CheckTubeVolume(outVolume) == false ||
                    CheckTubeVolume(specVolume) == false ||
                    CheckDosingSpeed(inRate) == false ||
                    CheckDosingSpeed(outRate) == false ||
                    CheckDosingSpeed(specRate) == false ||
                    inPort == outPort ||
                    inPort == specPort ||
                    outPort == specPort)
                {
                    return ReturnState.ArgumentError;
                }

                if (this.mainControl != null)
                {
                    rv = this.mainControl.Empty(device, index, inPort, inVolume, inRate, outPort, outVolume, outRate, specPort, specVolume, specRate);
                }
            }
            catch (Exception exp)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exp);
            }

            return rv;
        }

        /// <summary>
        /// Gets the configuration of the eluent production module.
        /// </summary>
        /// <param name="systemProcID">The system processor ID.</param>
        /// <param name="configuration">Configuration as string, includes all available module settings</param>
        /// <returns>The <see cref="ReturnState"/> value the result state of the operation.</returns>
        public ReturnState GetConfiguration(int systemProcID, out string configuration)
        {
            var rv = ReturnState.InvalidAction;
            configuration = string.Empty;
            try
            {
                if (this.mainControl != null)
                {
                    rv = this.mainControl.GetConfiguration(systemProcID, out configuration);
                }
            }
            catch (Exception exp)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exp);
            }

            return rv;
        }

        /// <summary>
        /// Gets the volume of the cylinder.
        /// </summary>
        /// <param name="device">The device to get the cylinder volume of.</param>
        /// <param name="index">The index.</param>
        /// <param name="volume">Volume of the cylinder.</param>
        /// <returns>The <see cref="ReturnState"/> value the result state of the operation.</returns>
        public ReturnState GetCylVolume(int device, int index, out int volume)
        {
            var rv = ReturnState.InvalidAction;
            volume = 0;
            try
            {
                if (this.mainControl != null)
                {
                    rv = this.mainControl.GetCylVolume(device, index, out volume);
                }
            }
            catch (Exception exp)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exp);
            }

            return rv;
        }

        /// <summary>
        /// Gets the value type of the specified property of the eluent production module device.
        /// </summary>
        /// <param name="device">The device number.</param>
        /// <param name="propertyName">Property name.</param>
        /// <param name="type">Value type of the property.</param>
        /// <returns>The <see cref="ReturnState"/> value the result state of the operation.</returns>
        public ReturnState GetDevicePropertyItemValueType(int device, DeviceProperty propertyName, out ItemValueType type)
        {
            var rv = ReturnState.InvalidAction;
            // Type stays String when the device was not asked.
            type = ItemValueType.String;
            try
            {
                if (this.mainControl != null)
                {
                    rv = this.mainControl.GetDevicePropertyItemValueType(device, propertyName, out type);
                }
            }
            catch (Exception exp)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exp);
            }

            return rv;
        }

        /// <summary>
        /// Gets the serial number of the eluent production module device.
        /// </summary>
        /// <param name="device">The device to get the serial number of.</param>
        /// <param name="serialNumber">serial number of the device as string.</param>
        /// <returns>The <see cref="ReturnState"/> value the result state of the operation.</returns>
        public ReturnState GetDeviceSerialNumber(int device, out string serialNumber)
        {
            var rv = ReturnState.InvalidAction;
            serialNumber = string.Empty;
            try
            {
                if (this.mainControl != null)
                {
                    rv = this.mainControl.GetDeviceSerialNumber(device, out serialNumber);
                }
            }
            catch (Exception exp)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exp);
            }

            return rv;
        }

        /// <summary>
        /// Gets the type of the device.
        /// </summary>
        /// <param name="device">The device to get the type of.</param>
        /// <param name="type">The eluent production module device type as string.</param>
        /// <returns>The <see cref="ReturnState"/> value the result state of the operation.</returns>
        public ReturnState GetDeviceType(int device, out string type)
        {
            var rv = ReturnState.InvalidAction;
            type = string.Empty;
            try
            {
                if (this.mainControl != null)
                {
                    rv = this.mainControl.GetDeviceType(device, out type);
                }
            }
            catch (Exception exp)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exp);
            }

            return rv;
        }

        /// <summary>
        /// Gets the general error of the eluent production module.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="errorIndex">Index of the error to fetch (use index 0 to initiate a stack readout).</param>
        /// <param name="errorCode">General error code or an empty string if there is no error.</param>
        /// <returns>The <see cref="ReturnState"/> value the result state of the operation.</returns>
        public ReturnState GetGeneralError(int device, int errorIndex, out string errorCode)
        {
            var rv = ReturnState.InvalidAction;
            // Stays empty when the device was not asked, which looks the same as no error. The
            // return state tells the two cases apart.
            errorCode = string.Empty;
            try
            {
                if (this.mainControl != null)
                {
                    rv = this.mainControl.GetGeneralError(device, errorIndex, out errorCode);
                }
            }
            catch (Exception exp)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exp);
            }

            return rv;
        }

        /// <summary>
        /// Gets the module error of the eluent production module.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="index">The slave index.</param>
        /// <param name="moduleIndex">Module index.</param>
        /// <param name="property">The module property.</param>
        /// <returns>The <see cref="ReturnState"/> value the result state of the operation.</returns>
        public ReturnState GetModuleError(int device, int index, out int moduleIndex, out DeviceProperty property)
        {
            moduleIndex = 0;
            // Defaults to Unknown and module index 0 when the device was not asked.
            property = DeviceProperty.Unknown;
            var rv = ReturnState.InvalidAction;
            try
            {
                if (this.mainControl != null)
                {
                    rv = this.mainControl.GetModuleError(device, index, out moduleIndex, out property);
                }
            }
            catch (Exception exp)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exp);
            }

            return rv;
        }

        /// <summary>
        /// Gets the number of eluent production module devices connected.
        /// </summary>
        /// <param name="count">Number of devices connected</param>
        /// <returns>The <see cref="ReturnState"/> value the result state of the operation.</returns>
        public ReturnState GetNumberOfDevices(out int count)
        {
            ReturnState rv = ReturnState.InvalidAction;
            count = 0;
            try
            {
                if (this.mainControl != null)
                {
                    rv = this.mainControl.GetNumberOfDevices(out count);
                }
            }
            catch (Exception exp)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exp);
            }

            return rv;
        }

        /// <summary>
        /// Gets the program version of the eluent production module.
        /// </summary>
        /// <param name="device">The device to get the program version of.</param>
        /// <param name="programVersion">Program version of the device.</param>
        /// <returns>The <see cref="ReturnState"/> value the result state of the operation.</returns>
        public ReturnState GetProgramVersion(int device, out string programVersion)
        {
            var rv = ReturnState.InvalidAction;
            programVersion = string.Empty;
            try
            {
                if (this.mainControl != null)
                {
                    rv = this.mainControl.GetProgramVersion(device, out programVersion);
                }
            }
            catch (Exception exp)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exp);
            }

            return rv;
        }

        /// <summary>
        /// Gets the value of a device property of the eluent production module.
        /// </summary>
        /// <param name="device">The device to get the property of.</param>
        /// <param name="index">The index.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="propertyValue">Value of the property</param>
        /// <param name="type">Type of the value</param>
        /// <returns>The <see cref="ReturnState"/> value the result state of the operation.</returns>
        public ReturnState GetPropertyValue(int device, int index, DeviceProperty propertyName, out object propertyValue, out ItemValueType type)
        {
            // -1 is passed as the service identifier when the caller gives none.
            return this.GetPropertyValue(-1, device, index, propertyName, out propertyValue, out type);
        }

        /// <summary>
        /// Gets the value of a device property of the eluent production module.
        /// </summary>
        /// <param name="serviceId">The service identifier.</param>
        /// <param name="device">The device to get the property of.</param>
        /// <param name="index">The index.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="propertyValue">Value of the property</param>
        /// <param name="type">Type of the value</param>
        /// <returns>The <see cref="ReturnState"/> value the result state of the operation.</returns>
        public ReturnState GetPropertyValue(int serviceId, int device, int index, DeviceProperty propertyName, out object propertyValue, out ItemValueType type)
        {
            // Logged before any check, so every property read is logged, even before
            // initialization.
            Debug.GetInstance().LogFormat(1, "service: {0}, device: {1}, index: {2}, propertyName: {3}", serviceId, device, index, propertyName);

            var rv = ReturnState.InvalidAction;
            // Before initialization or after an exception the value stays an empty string, not
            // null, and the type stays String, so callers must check the return state before using
            // the value.
            propertyValue = string.Empty;
            type = ItemValueType.String;
            try
            {
                // The position-value property is answered here whenever a production worker
                // exists, without asking the device. It returns 1 when production is idle and 0
                // otherwise, as an Int32 with Ok. Every other property, and this one before
                // Initialize has created a worker, goes to the main control.
                if (this.productionWorker != null && propertyName == DeviceProperty.EluentProductionModuleStateProductionIdle)
                {
                    var isIdle = this.productionWorker.IsProductionIdle();
                    propertyValue = Convert.ToInt32(isIdle);
                    type = ItemValueType.Integer;
                    rv = ReturnState.Ok;
                }
                else if (this.mainControl != null)
                {
                    rv = this.mainControl.GetPropertyValue(serviceId, device, index, propertyName, out propertyValue, out type);
                }
            }
            catch (Exception exp)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exp);
            }

            return rv;
        }

        /// <summary>
        /// Gets the specific error of the eluent production module.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="errorIndex">Index of the error to fetch (use index 0 to initiate a stack readout).</param>
        /// <param name="errorCode">Error code or an empty string if there is no error.</param>
        /// <returns>The <see cref="ReturnState"/> value the result state of the operation.</returns>
        public ReturnState GetSpecificError(int device, int errorIndex, out string errorCode)
        {
            var rv = ReturnState.InvalidAction;
            // Stays empty when the device was not asked, which looks the same as no error. The
            // return state tells the two cases apart.
            errorCode = string.Empty;
            try
            {
                if (this.mainControl != null)
                {
                    rv = this.mainControl.GetSpecificError(device, errorIndex, out errorCode);
                }
            }
            catch (Exception exp)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exp);
            }

            return rv;
        }

        /// <summary>
        /// Goes to the given position.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="index">The index.</param>
        /// <param name="position">The position to go to.</param>
        /// <param name="rate">The rate.</param>
        /// <returns>The <see cref="ReturnState"/> value the result state of the operation.</returns>
        public ReturnState GoPos(int device, int index, int position, double rate)
        {
            var rv = ReturnState.InvalidAction;
            try
            {
                if (this.mainControl != null)
                {
                    rv = this.mainControl.GoPos(device, index, position, rate);
                }
            }
            catch (Exception exp)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exp);
            }

            return rv;
        }

        /// <summary>
        /// Holds the specified device.
        /// </summary>
        /// <param name="device">The device to hold.</param>
        /// <returns>The <see cref="ReturnState"/> value the result state of the operation.</returns>
        public ReturnState Hold(int device)
        {
            var rv = ReturnState.InvalidAction;
            try
            {
                if (this.mainControl != null)
                {
                    rv = this.mainControl.Hold(device);
                }
            }
            catch (Exception exp)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exp);
            }

            return rv;
        }

        /// <summary>
        /// Initializes the specified serial number.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <returns>The <see cref="bool"/> value, if the initialize was successfull.</returns>
        public bool Initialize(string serialNumber)
        {
            bool rv = false;
            try
            {
                Debug.GetInstance().Log(1, "CloseDevice");
                // Any existing worker and main control are torn down first. This also raises
                // ConnectionChanged with false, so subscribers always see a disconnect just before
                // the result of this Initialize.
                this.CloseDevice(false);

                Debug.GetInstance().Log(1, "Create instance of mainControl");
                // CloseDevice normally leaves this null. If disposal threw before clearing it, no
                // new instance is made and Initialize returns false.
                if (this.mainControl == null)
                {
                    this.mainControl = new CMainControl(this.ConfigurationName);
                    mainControl.ConnectionChanged += new CMainControl.ConnectionChangedHandler(MainControl_ConnectionChanged);

                    // If device initialization fails, the new main control stays assigned, so the
                    // pass-through calls still reach it, but no worker is created. The next
                    // Initialize or CloseDevice disposes it.
                    if (this.mainControl.Initialize(serialNumber))
                    {
                        Debug.GetInstance().Log(1, "Create instance of productionWorker");
                        if (this.productionWorker == null)
                        {
                            // State and status forwarding is attached only together with a new
                            // worker, so a failed device initialization forwards no state or
                            // status changes.
                            this.mainControl.StateChanged += this.MainControlOnStateChanged;
                            this.mainControl.StatusChanged += this.MainControlOnStatusChanged;
                            this.productionWorker = new ProductionWorker(this.mainControl);
                            this.productionWorker.MessageEvent += this.RaiseMessageEvent;
                            // Status changes from the worker and from the main control go to the
                            // same handler. StatusChanged subscribers therefore receive both
                            // sources, one at a time under the shared lock.
                            this.productionWorker.StatusChanged += this.MainControlOnStatusChanged;
                            // Started only after all handlers are attached, so events the worker
                            // raises from the start are forwarded.
                            this.productionWorker.Start();
                        }

                        rv = true;
                    }
                }
            }
            catch (Exception exp)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exp);
            }

            // This runs outside the try, so IsConnected is false and ConnectionChanged fires even
            // when initialization threw. An exception from a ConnectionChanged subscriber here is
            // not caught and leaves Initialize.
            this.IsConnected = rv;
            this.RaiseConnectionChanged(this.IsConnected, 0);
            return rv;
        }

        private void MainControl_ConnectionChanged(Int32 error)
        {
            // Reports this object's connected flag together with the error code from the main
            // control. The flag itself is changed only by Initialize and CloseDevice.
            this.RaiseConnectionChanged(this.IsConnected, error);
        }

        /// <summary>
        /// Determines whether [is production idle].
        /// </summary>
        /// <returns>The <see cref="bool"/>value indicating whether [is production idle].</returns>
        public bool IsProductionIdle()
        {
            var rv = false;
            try
            {
                if (this.productionWorker != null)
                {
                    // False both when production is not idle and when no worker exists, so false
                    // alone does not mean production is running.
                    rv = this.productionWorker.IsProductionIdle();
                }
            }
            catch (Exception exp)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exp);
            }

            return rv;
        }

        /// <summary>
        /// Gets the position of the piston of the eluent production module.
        /// </summary>
        /// <param name="device">The device to get the piston position of.</param>
        /// <param name="index">The index.</param>
        /// <param name="position">position of the piston.</param>
        /// <returns>The <see cref="ReturnState"/> value the result state of the operation.</returns>
        public ReturnState PistonPos(int device, int index, out int position)
        {
            var rv = ReturnState.InvalidAction;
            position = 0;
            try
            {
                if (this.mainControl != null)
                {
                    rv = this.mainControl.PistonPos(device, index, out position);
                }
            }
            catch (Exception exp)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exp);
            }

            return rv;
        }

        /// <summary>
        /// Scans lines of the remote connector of the eluent production module.
        /// </summary>
        /// <param name="device">The device to scan the lines of.</param>
        /// <param name="index">The index.</param>
        /// <param name="value">The scan pattern.</param>
        /// <param name="timeOut">Maximum scan time (0 = no limit).</param>
        /// <returns>The <see cref="ReturnState"/> value the result state of the operation.</returns>
        public ReturnState RemoteBoxScanLines(int device, int index, string value, int timeOut)
        {
            ReturnState rv = ReturnState.InvalidAction;
            try
            {
                if (this.mainControl != null)
                {
                    // 0 means no limit for the caller and is passed on as Int32.MaxValue. All
                    // other values, negative ones included, pass unchanged.
                    if (timeOut == 0)
                    {
                        // Example: timeOut 0 becomes 2147483647.
                        timeOut = Int32.MaxValue;
                    }

                    rv = this.mainControl.RemoteBoxScanLines(device, index, value, timeOut);
                }
            }
            catch (Exception exp)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exp);
            }

            return rv;
        }

        /// <summary>
        /// Sets or resets lines of the remote connector of the eluent production module.
        /// </summary>
        /// <param name="device">The device to set or reset the lines of.</param>
        /// <param name="index">The index.</param>
        /// <param name="mask">Mask.</param>
        /// <param name="level">Level.</param>
        /// <param name="pulse">Pulse.</param>
        /// <returns>The <see cref="ReturnState"/> value the result state of the operation.</returns>
        public ReturnState RemoteBoxSetLines(int device, int index, int mask, int level, int pulse)
        {
            ReturnState rv = ReturnState.InvalidAction;
            try
            {
                if (this.mainControl != null)
                {
                    rv = this.mainControl.RemoteBoxSetLines(device, index, mask, level, pulse);
                }
            }
            catch (Exception exp)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exp);
            }

            return rv;
        }

        /// <summary>
        /// Sets the device property of the eluent production module to the given value.
        /// </summary>
        /// <param name="device">The device to set the property of.</param>
        /// <param name="index">The index.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="propertyValue">Value of the property</param>
        /// <param name="type">Type of the value</param>
        /// <returns>The <see cref="ReturnState"/> value the result state of the operation.</returns>
        public ReturnState SetPropertyValue(int device, int index, DeviceProperty propertyName, object propertyValue, ItemValueType type)
        {
            // -1 is passed as the service identifier when the caller gives none.
            return this.SetPropertyValue(-1, device, index, propertyName, propertyValue, type);
        }

        /// <summary>
        /// Sets the device property of the eluent production module to the given value.
        /// </summary>
        /// <param name="serviceId">The service identifier.</param>
        /// <param name="device">The device to set the property of.</param>
        /// <param name="index">The index.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="propertyValue">Value of the property</param>
        /// <param name="type">Type of the value</param>
        /// <returns>The <see cref="ReturnState"/> value the result state of the operation.</returns>
        public ReturnState SetPropertyValue(int serviceId, int device, int index, DeviceProperty propertyName, object propertyValue, ItemValueType type)
        {
            var rv = ReturnState.InvalidAction;
            try
            {
                if (this.mainControl != null)
                {
                    rv = this.mainControl.SetPropertyValue(serviceId, device, index, propertyName, propertyValue, type);
                }
            }
            catch (Exception exp)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exp);
            }

            return rv;
        }

        /// <summary>
        /// Sets the start parameters.
        /// </summary>
        /// <param name="method">The method.</param>
        /// <returns>The <see cref="ReturnState"/> value the result state of the operation.</returns>
        public ReturnState SetStartParameters(Method.Method method)
        {
            var rv = ReturnState.InvalidAction;
            try
            {
                if (this.productionWorker != null)
                {
                    // Needs the worker, so it returns InvalidAction until Initialize has succeeded.
                    rv = this.productionWorker.SetStartParameters(method);
                }
            }
            catch (Exception exp)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exp);
            }

            return rv;
        }

        /// <summary>
        /// Shutdowns the eluent production module.
        /// </summary>
        public void Shutdown()
        {
            try
            {
                // Only the worker is shut down. The main control and the connection stay as they
                // are until CloseDevice or Dispose.
                if (this.productionWorker != null)
                {
                    this.productionWorker.Shutdown();
                }
            }
            catch (Exception exp)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exp);
            }
        }

        /// <summary>
        /// Starts the production task.
        /// </summary>
        /// <param name="eluentLevelSensors">The eluent level sensors.</param>
        /// <returns>The <see cref="ReturnState"/> value the result state of the operation.</returns>
        public ReturnState StartProductionTask(Method.Instruments.Modules.EluentLevelSensor eluentLevelSensors)
        {
            var rv = ReturnState.InvalidAction;
            try
            {
                if (this.productionWorker != null)
                {
                    // Returns InvalidAction when no worker exists, that is before a successful
                    // Initialize or after CloseDevice.
                    rv = this.productionWorker.StartProductionTask(eluentLevelSensors);
                }
            }
            catch (Exception exp)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exp);
            }

            return rv;
        }

        /// <summary>
        /// Fetches the current device state of the eluent production module.
        /// </summary>
        /// <param name="device">The device to get the state of.</param>
        /// <param name="deviceState">Device state of the eluent production module.</param>
        /// <returns>The <see cref="ReturnState"/> value the result state of the operation.</returns>
        public ReturnState StateOfDevice(int device, out DeviceState deviceState)
        {
            var rv = ReturnState.InvalidAction;
            // Default when the device was not asked: UNDEFINED rather than a running or idle
            // state.
            deviceState = DeviceState.UNDEFINED;
            try
            {
                if (this.mainControl != null)
                {
                    rv = this.mainControl.StateOfDevice(device, out deviceState);
                }
            }
            catch (Exception exp)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exp);
            }

            return rv;
        }

        /// <summary>
        /// Gets the Status of the eluent production module.
        /// </summary>
        /// <param name="device">The device to get the status of.</param>
        /// <param name="state">Status of the device.</param>
        /// <returns>The <see cref="ReturnState"/> value the result state of the operation.</returns>
        public ReturnState Status(int device, out bool state)
        {
            var rv = ReturnState.InvalidAction;
            // Default status is false when the device was not asked.
            state = false;
            try
            {
                if (this.mainControl != null)
                {
                    rv = this.mainControl.Status(device, out state);
                }
            }
            catch (Exception exp)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exp);
            }

            return rv;
        }

        /// <summary>
        /// Stops the specified device.
        /// </summary>
        /// <param name="device">The device to stop.</param>
        /// <returns>The <see cref="ReturnState"/> value the result state of the operation.</returns>
        public ReturnState Stop(int device)
        {
            var rv = ReturnState.InvalidAction;
            try
            {
                if (this.mainControl != null)
                {
                    rv = this.mainControl.Stop(device);
                }
            }
            catch (Exception exp)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exp);
            }

            return rv;
        }

        /// <summary>
        /// Stops all.
        /// </summary>
        /// <returns>The <see cref="ReturnState"/> value the result state of the operation.</returns>
        public ReturnState StopAll()
        {
            var rv = ReturnState.InvalidAction;
            try
            {
                if (this.productionWorker != null)
                {
                    // Goes through the production worker rather than calling Stop per device on
                    // the main control. Without a worker nothing is stopped and InvalidAction is
                    // returned.
                    rv = this.productionWorker.StopAll();
                }
            }
            catch (Exception exp)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exp);
            }

            return rv;
        }

        /// <summary>
        /// Stops the production task.
        /// </summary>
        /// <returns>The <see cref="ReturnState"/> value the result state of the operation.</returns>
        public ReturnState StopProductionTask()
        {
            var rv = ReturnState.InvalidAction;
            try
            {
                if (this.productionWorker != null)
                {
                    // Without a worker this returns InvalidAction and no device command is sent.
                    rv = this.productionWorker.StopProductionTask();
                }
            }
            catch (Exception exp)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exp);
            }

            return rv;
        }

        /// <summary>
        /// Gets the volume of a device of the eluent production module.
        /// </summary>
        /// <param name="device">The device to get the volume of.</param>
        /// <param name="index">The index.</param>
        /// <param name="volume">Volume of the diven module.</param>
        /// <returns>The <see cref="ReturnState"/> value the result state of the operation.</returns>
        public ReturnState Volume(int device, int index, out double volume)
        {
            var rv = ReturnState.InvalidAction;
            // Default volume is 0 when the device was not asked.
            volume = 0;
            try
            {
                if (this.mainControl != null)
                {
                    rv = this.mainControl.Volume(device, index, out volume);
                }
            }
            catch (Exception exp)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exp);
            }

            return rv;
        }

        /// <summary>
        /// Runs the zero adjustment of the device.
        /// </summary>
        /// <param name="device">The device to adjust.</param>
        /// <param name="index">The index.</param>
        /// <param name="revRate">The reverse rate.</param>
        /// <returns>The <see cref="ReturnState"/> value the result state of the operation.</returns>
        public ReturnState ZeroAdjust(int device, int index, double revRate)
        {
            var rv = ReturnState.InvalidAction;
            try
            {
                if (this.mainControl != null)
                {
                    rv = this.mainControl.ZeroAdjust(device, index, revRate);
                }
            }
            catch (Exception exp)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exp);
            }

            return rv;
        }

        #endregion Public Methods and Operators

        #region Methods

        /// <summary>
        /// Virtual Dispose method
        /// </summary>
        /// <param name="disposing">Disposing true/false.</param>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                // Only an explicit Dispose closes the device. From the finalizer nothing is
                // released and no other objects are touched, since they may already be finalized.
                if (disposing)
                {
                    this.CloseDevice(true);
                }
            }
            catch (Exception exp)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exp);
            }
        }

        private static string AssemblyFileVersion()
        {
            string rv = string.Empty;
            try
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                // Any failure to read the file version is logged and yields an empty version
                // string, so the constructor still completes.
                if (assembly.Location != null)
                {
                    FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(assembly.Location);
                    rv = fvi.FileVersion;
                }
            }
            catch (Exception exp)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exp);
            }

            return rv;
        }

        private static bool CheckDosingSpeed(double dosingSpeed)
        {
            // The float limits are widened to double before comparing, so the real bounds are the
            // float values. 0.01f widens to about 0.0099999998, so a rate of exactly 0.01 passes,
            // and 166f is exact. Both ends are inclusive: 0.01 and 166 pass, 0 and 166.5 fail.
            return dosingSpeed >= (double)MinRate && dosingSpeed <= (double)MaxRate;
        }

        private static bool CheckPort(int port)
        {
            // Ports are numbered from 1. Valid values are 1, 2, 3 and 4, and 0 is rejected.
            return port >= 1 && port <= 4;
        }

        private static bool CheckTubeVolume(double volume)
        {
            // Both ends are inclusive and 0 passes. The prep command reads a volume of 0 as take
            // until empty.
            return volume >= (double)MinTubevolume && volume <= (double)MaxTubevolume;
        }

        /// <summary>
        /// Disposes the device.
        /// </summary>
        private void DisposeDevice()
        {
            try
            {
                Debug.GetInstance().Log(1, "DisposeDevice");

                Debug.GetInstance().Log(1, "Dispose productionWorker");
                if (this.productionWorker != null)
                {
                    // The worker is stopped before its handlers are removed and before it is
                    // disposed. It is released before the main control because it was built on
                    // that main control.
                    this.productionWorker.Stop();
                    // Removed after Stop so events raised while stopping are still forwarded.
                    this.productionWorker.MessageEvent -= this.RaiseMessageEvent;
                    this.productionWorker.StatusChanged -= this.MainControlOnStatusChanged;
                    this.productionWorker.Dispose();
                    // Cleared so that production calls return InvalidAction until the next
                    // successful Initialize.
                    this.productionWorker = null;
                }

                Debug.GetInstance().Log(1, "Dispose mainControl");
                if (this.mainControl != null)
                {
                    // Handlers are detached before disposal so the disposed instance raises
                    // nothing further into this object.
                    this.mainControl.StateChanged -= this.MainControlOnStateChanged;
                    this.mainControl.StatusChanged -= this.MainControlOnStatusChanged;
                    this.mainControl.Dispose();
                    // Cleared so that HasIC reports false and later calls return InvalidAction.
                    this.mainControl = null;
                }

                Debug.GetInstance().Log(1, "GC.Collect");
                // Forces a full collection and blocks until pending finalizers have run, so the
                // released worker and main control are finalized before CloseDevice returns. This
                // makes every Close or Initialize wait on the collector.
                GC.Collect();
                Debug.GetInstance().Log(1, "GC.WaitForPendingFinalizers");
                GC.WaitForPendingFinalizers();
            }
            catch (Exception exp)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exp);
            }
        }

        private void MainControlOnStateChanged(int deviceID, DeviceState state)
        {
            try
            {
                // Copying the delegate first keeps the null check and the call on the same list
                // when subscribers change on another thread.
                var handler = this.StateChanged;
                if (handler == null)
                {
                    return;
                }

                handler(deviceID, state);
            }
            catch (Exception exp)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exp);
            }
        }

        private void MainControlOnStatusChanged(int deviceID, int index, DeviceProperty itemID, object value, ItemValueType type)
        {
            try
            {
                // StatusChanged and MessageEvent share this lock, so their subscribers never run
                // at the same time. Subscribers run while the lock is held, so a subscriber must
                // not block on another thread that raises either event.
                lock (this.lockStatusChangedObject)
                {
                    var handler = this.StatusChanged;
                    if (handler == null)
                    {
                        return;
                    }

                    handler(deviceID, index, itemID, value, type);
                }
            }
            catch (Exception exp)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exp);
            }
        }

        /// <summary>
        /// Unlike the other raisers this one has no try/catch. A subscriber exception reaches the
        /// caller, which is caught in CloseDevice but not at the end of Initialize or in
        /// MainControl_ConnectionChanged.
        /// </summary>
        private void RaiseConnectionChanged(bool isConnected, int error)
        {
            // Reads the event separately from the copy below, so the log text can differ from what
            // is invoked if subscribers change in between.
            var debug = this.ConnectionChanged == null ? "no event handler" : string.Empty;
            Debug.GetInstance().LogFormat(1, String.Format("isConnected={0}, ErrorCode={1}, {2}", isConnected, error, debug));
            var handler = this.ConnectionChanged;
            if (handler != null)
            {
                handler(this, new ConnectionEventArgs { IsConnected = isConnected, ErrorCode = error });
            }
        }

        private void RaiseMessageEvent(int deviceID, int index, Method.Instruments.Modules.EluentLevelSensor.ProductionMode productionMode, DeviceProperty itemID, object value, ItemValueType type)
        {
            try
            {
                // Same lock as status forwarding: messages and status changes reach subscribers
                // strictly one after another.
                lock (this.lockStatusChangedObject)
                {
                    var handler = this.MessageEvent;
                    if (handler == null)
                    {
                        return;
                    }

                    handler(deviceID, index, productionMode, itemID, value, type);
                }
            }
            catch (Exception exp)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", exp);
            }
        }

        #endregion Methods
    }
}
