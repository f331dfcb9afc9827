using System;
using System.Linq;
using Velvivel.IC.OEMInterface.SourceFiles;

namespace Velvivel.IC.OEMInterface
{
    /// <summary>
    /// The OEM interface over the device pool: a device number is the index of a device in the
    /// pool, each call fetches the command of its FUNCTIONS from that device, sets the command's
    /// parameters and runs it. This file holds the pool, the device information, errors, query and
    /// state; the other parts hold the dosing, changer and measuring calls.
    /// </summary>
    public partial class CVelvivelOEMApplication : CVelvivelOEMInterface
    {
        /// <summary>
        /// All devices found by InitVelvivelOEMInterface, root devices with their sub devices.
        /// </summary>
        private readonly CDevicePool m_DevicePool = new CDevicePool();

        /// <param name="configuration">Not used: the pool reads all it needs from the devices
        /// when InitVelvivelOEMInterface builds it (the only caller passes an empty string).</param>
        public CVelvivelOEMApplication(string configuration)
        {
        }

        #region device pool

        public bool CheckValidDeviceNumber(int gn)
        {
            return gn >= 0 && gn < m_DevicePool.GetSizeOfDevicePool();
        }

        /// <summary>
        /// A sub device number is its slot on the root device: 0 to 3 for dosinos, stirrers and
        /// remote boxes.
        /// </summary>
        public bool CheckValidSubDeviceNumber(int dn)
        {
            return dn >= 0 && dn < CVelvivelOEMInterfaceConst.MAX_846_DOSINOS;
        }

        /// <summary>
        /// Device numbers are the pool indices themselves, so a valid number maps to itself and
        /// any other to NPOS.
        /// </summary>
        public int Interfacemap(int Gn)
        {
            return CheckValidDeviceNumber(Gn) ? Gn : CVelvivelOEMInterfaceConst.NPOS;
        }

        /// <summary>
        /// Releases the devices of an earlier call first, because the pool only finds devices that
        /// are not in use. Without the native USB library no device can be reached, which gives
        /// false.
        /// </summary>
        public bool InitVelvivelOEMInterface()
        {
            Shutdown();
            try
            {
                return m_DevicePool.InitDevicePool();
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException || ex is BadImageFormatException)
            {
                return false;
            }
        }

        public ReturnState Disconnect(int device)
        {
            return m_DevicePool.DisconnectDevice(device);
        }

        /// <summary>
        /// Disconnects every root device, together with its sub devices, from the end of the pool,
        /// so the indices still to visit do not move; then empties the pool.
        /// </summary>
        public void Shutdown()
        {
            for (var i = m_DevicePool.GetSizeOfDevicePool() - 1; i >= 0; i--)
            {
                var pDevice = m_DevicePool.GetDevice(i);
                if (pDevice != null && pDevice.isRootDevice())
                {
                    m_DevicePool.DisconnectDevice(i);
                }
            }
            m_DevicePool.Dispose();
        }

        public int GetNumberOfDevices()
        {
            return m_DevicePool.GetSizeOfDevicePool();
        }

        #endregion

        #region device information

        public ReturnState GetDeviceType(int device, ref string type)
        {
            var pDevice = m_DevicePool.GetDevice(device);
            if (pDevice == null) return ReturnState.NotValidDeviceAddress;
            type = pDevice.GetDeviceType();
            return ReturnState.Ok;
        }

        public ReturnState GetDeviceType(int device, ref string type, int typeBufSize)
        {
            return typeBufSize < 1 ? ReturnState.ArgError : Sized(GetDeviceType(device, ref type), ref type, typeBufSize);
        }

        /// <summary>
        /// The serial number is the one the device gave when the pool was built.
        /// </summary>
        public ReturnState GetDeviceSerialNumber(int device, ref string serialNumber)
        {
            var pDevice = m_DevicePool.GetDevice(device);
            if (pDevice == null) return ReturnState.NotValidDeviceAddress;
            serialNumber = pDevice.GetDeviceSerialNumber();
            return ReturnState.Ok;
        }

        public ReturnState GetDeviceSerialNumber(int device, ref string serialNumber, int serialBufSize)
        {
            return serialBufSize < 1 ? ReturnState.ArgError : Sized(GetDeviceSerialNumber(device, ref serialNumber), ref serialNumber, serialBufSize);
        }

        public ReturnState GetProgramVersion(int device, ref string programVersion)
        {
            var value = programVersion;
            var state = Execute(device, FUNCTIONS.GET_PROGRAM_VERSION, (d, c) => d.runCommand(c, ref value));
            programVersion = value;
            return state;
        }

        public ReturnState GetProgramVersion(int device, ref string programVersion, int progVerBufSize)
        {
            return progVerBufSize < 1 ? ReturnState.ArgError : Sized(GetProgramVersion(device, ref programVersion), ref programVersion, progVerBufSize);
        }

        /// <summary>
        /// Sends qry as it is, e.g. "0.SYS.Info.Assembly.DeviceType=$Q", and gives the device's
        /// whole reply, "path=value\r\ncode".
        /// </summary>
        public ReturnState Query(int device, string qry, ref string response)
        {
            var pDevice = m_DevicePool.GetDevice(device);
            if (pDevice == null) return ReturnState.NotValidDeviceAddress;
            if (string.IsNullOrEmpty(qry)) return ReturnState.ArgError;

            var command = new CCommandQuery();
            command.setStringParameter(0, qry);
            // The reply is appended to the string given, so it starts empty.
            var reply = string.Empty;
            if (!pDevice.runCommand(command, ref reply)) return ReturnState.CommError;
            response = reply;
            return ReturnState.Ok;
        }

        /// <summary>
        /// Only the first querySize characters of query are sent, and query is cut to them.
        /// </summary>
        public ReturnState Query(int device, ref string query, int querySize, ref string response, int responseSize)
        {
            if (query == null || querySize < 1 || responseSize < 1) return ReturnState.ArgError;
            query = Cut(query, querySize);
            return Sized(Query(device, query, ref response), ref response, responseSize);
        }

        #endregion

        #region errors

        /// <summary>
        /// An entry without an error gives an empty string.
        /// </summary>
        public ReturnState GetGeneralError(int device, int errorNumber, ref string errorCode)
        {
            var value = string.Empty;
            var state = Execute(device, FUNCTIONS.GET_GENERAL_ERROR, (d, c) =>
            {
                c.setIntParameter(0, errorNumber);
                return d.runCommand(c, ref value);
            });
            if (state == ReturnState.Ok) errorCode = value;
            return state;
        }

        public ReturnState GetGeneralError(int device, int errorNumber, ref string errorCode, int errorBufSize)
        {
            return errorBufSize < 1 ? ReturnState.ArgError : Sized(GetGeneralError(device, errorNumber, ref errorCode), ref errorCode, errorBufSize);
        }

        /// <summary>
        /// Reads the error stack of the device's own process (buret, changer or measuring mode).
        /// </summary>
        public ReturnState GetSpecificError(int device, int errorNumber, ref string errorCode)
        {
            var pDevice = m_DevicePool.GetDevice(device);
            if (pDevice == null) return ReturnState.NotValidDeviceAddress;
            var service = pDevice.GetSpecificServiceName();
            if (service == SERVICE.NONE) return ReturnState.NvAction;

            var value = string.Empty;
            var state = Execute(pDevice, FUNCTIONS.GET_SPECIFIC_ERROR, (d, c) =>
            {
                c.setServiceID(service);
                c.setStringParameter(0, CCommand.getProcessNameInTree(service));
                c.setIntParameter(0, errorNumber);
                return d.runCommand(c, ref value);
            });
            if (state == ReturnState.Ok) errorCode = value;
            return state;
        }

        public ReturnState GetSpecificError(int device, int errorNumber, ref string errorCode, int errorBufSize)
        {
            return errorBufSize < 1 ? ReturnState.ArgError : Sized(GetSpecificError(device, errorNumber, ref errorCode), ref errorCode, errorBufSize);
        }

        /// <summary>
        /// Clears the general stack ("sys.Info.Error") and, where the device has a process of its
        /// own, that process's stack.
        /// </summary>
        public ReturnState ClearErrorStack(int device)
        {
            var pDevice = m_DevicePool.GetDevice(device);
            if (pDevice == null) return ReturnState.NotValidDeviceAddress;

            var steps = new[] { SERVICE.SYSTEM, pDevice.GetSpecificServiceName() }
                .Where(service => service != SERVICE.NONE)
                .Select(service => (FUNCTIONS.CLEAR_ERROR_STACK, (Action<CCommand>)(c =>
                {
                    c.setServiceID(service);
                    c.setStringParameter(0, CCommand.getProcessNameInTree(service) + ".Info.Error");
                })))
                .ToArray();
            return Run(device, steps);
        }

        #endregion

        #region state

        /// <summary>
        /// Dosinos give their buret state and changers their changer state; a measuring input gives
        /// the state of its current measuring mode.
        /// </summary>
        public ReturnState StateOfDevice(int device, ref DeviceState deviceState)
        {
            var pDevice = m_DevicePool.GetDevice(device);
            if (pDevice == null) return ReturnState.NotValidDeviceAddress;

            var function = pDevice.IsCommandPossible(FUNCTIONS.BURET_STATUS) ? FUNCTIONS.BURET_STATUS
                : pDevice.IsCommandPossible(FUNCTIONS.CHANGER_STATUS) ? FUNCTIONS.CHANGER_STATUS
                : MeasStatusFunction(pDevice.GetSpecificServiceName());
            // The commands leave the value as it is for a state they do not name.
            var value = -1;
            var state = Execute(pDevice, function, (d, c) => d.runCommand(c, ref value));
            if (state != ReturnState.Ok) return state;

            // The buret and changer commands give DeviceState values; the measuring status gives
            // an SCF2_RESULT.
            deviceState = value < 0 ? DeviceState.StatUndefined
                : function == FUNCTIONS.BURET_STATUS || function == FUNCTIONS.CHANGER_STATUS ? (DeviceState)value
                : MeasStates[value];
            return ReturnState.Ok;
        }

        /// <summary>
        /// state tells whether the device answers its status query, whatever it is doing.
        /// </summary>
        public ReturnState Status(int device, ref bool state)
        {
            var pDevice = m_DevicePool.GetDevice(device);
            if (pDevice == null) return ReturnState.NotValidDeviceAddress;
            CStatus status;
            state = pDevice.GetStatus(out status);
            return ReturnState.Ok;
        }

        public ReturnState StopDevice(int device)
        {
            return Control(device, FUNCTIONS.C_STOP);
        }

        public ReturnState Hold(int device)
        {
            return Control(device, FUNCTIONS.C_HOLD);
        }

        public ReturnState Continue(int device)
        {
            return Control(device, FUNCTIONS.C_CONTINUE);
        }

        /// <summary>
        /// Stop, hold and continue act on the device's own process; where the command picks the
        /// node from the running action, it gets the device's current state.
        /// </summary>
        private ReturnState Control(int device, FUNCTIONS function)
        {
            var pDevice = m_DevicePool.GetDevice(device);
            if (pDevice == null) return ReturnState.NotValidDeviceAddress;

            var deviceState = DeviceState.StatUndefined;
            StateOfDevice(device, ref deviceState);
            var service = pDevice.GetSpecificServiceName();
            return Execute(pDevice, function, (d, c) =>
            {
                c.setServiceID(service == SERVICE.NONE ? SERVICE.SYSTEM : service);
                c.setIntParameter(0, (int)deviceState);
                return d.runCommand(c);
            });
        }

        #endregion

        #region helpers

        /// <summary>
        /// Looks the device up, makes sure it offers the function, and runs start with the
        /// function's command.
        /// </summary>
        private ReturnState Execute(CDevice pDevice, FUNCTIONS function, Func<CDevice, CCommand, bool> start)
        {
            if (pDevice == null) return ReturnState.NotValidDeviceAddress;
            if (!pDevice.IsCommandPossible(function)) return ReturnState.NvAction;
            try
            {
                return start(pDevice, pDevice.getCommand(function)) ? ReturnState.Ok : ReturnState.CommError;
            }
            catch (CreateProcessException)
            {
                // A measuring input could not create the process of the requested mode.
                return ReturnState.CommError;
            }
        }

        private ReturnState Execute(int device, FUNCTIONS function, Func<CDevice, CCommand, bool> start)
        {
            return Execute(m_DevicePool.GetDevice(device), function, start);
        }

        /// <summary>
        /// Runs the steps one after the other on the device, each with the parameters its setup
        /// gives; nothing is sent unless the device offers every step, and the first failure ends
        /// the sequence.
        /// </summary>
        private ReturnState Run(CDevice pDevice, params (FUNCTIONS function, Action<CCommand> setup)[] steps)
        {
            if (pDevice == null) return ReturnState.NotValidDeviceAddress;
            if (!steps.All(step => pDevice.IsCommandPossible(step.function))) return ReturnState.NvAction;

            var state = ReturnState.Ok;
            foreach (var step in steps)
            {
                if (state != ReturnState.Ok) break;
                state = Execute(pDevice, step.function, (d, c) =>
                {
                    step.setup?.Invoke(c);
                    return d.runCommand(c);
                });
            }
            return state;
        }

        private ReturnState Run(int device, params (FUNCTIONS function, Action<CCommand> setup)[] steps)
        {
            return Run(m_DevicePool.GetDevice(device), steps);
        }

        /// <summary>
        /// A successful reply longer than the caller's buffer size is cut to it; the callers turn
        /// a size below 1, which can hold nothing, into ArgError before asking the device.
        /// </summary>
        private static ReturnState Sized(ReturnState state, ref string text, int size)
        {
            if (state == ReturnState.Ok) text = Cut(text, size);
            return state;
        }

        private static string Cut(string text, int size)
        {
            return text != null && text.Length > size ? text.Substring(0, size) : text;
        }

        private static bool In(float value, float min, float max)
        {
            return value >= min && value <= max;
        }

        /// <summary>
        /// Values below OFF_VAL_F_CHECK switch a parameter off.
        /// </summary>
        private static bool Off(float value)
        {
            return value < CVelvivelOEMInterfaceConst.OFF_VAL_F_CHECK;
        }

        #endregion
    }
}
