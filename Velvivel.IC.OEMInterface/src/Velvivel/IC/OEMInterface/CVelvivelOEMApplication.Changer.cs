/*
 * Turns changer, rack, tower, pump, valve and remote box calls into device commands and returns a
 * ReturnState. Configuration transfers go through Config, which looks up the device and checks
 * that it offers the function before a CXml transfer runs. Commands are built as (function,
 * parameter setup) steps and passed to Run. Reads go through Execute with a lambda that fills the
 * command and runs it on the device. Range checks against CVelvivelOEMInterfaceConst come before
 * any command is built, so an out-of-range argument gives ArgError. Remote box calls first pick
 * their device through RemoteBox.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using Velvivel.IC.OEMInterface.SourceFiles;

namespace Velvivel.IC.OEMInterface
{
    /// <summary>
    /// Sample changer calls: configuration and rack files, tower movements, pumps and valves, and
    /// the digital lines of the remote boxes.
    /// </summary>
    public partial class CVelvivelOEMApplication
    {
        #region configuration and rack

        /// <summary>
        /// Reads the configuration from the device and writes it back, which commits it.
        /// </summary>
        public ReturnState ConfigReadWrite(int device)
        {
            // CONFIG_WRITE_GO is the function whose availability is checked. The write runs only
            // when the read returns Ok; otherwise the read's state is returned as it is.
            return Config(device, FUNCTIONS.CONFIG_WRITE_GO, pDevice =>
            {
                var configXML = string.Empty;
                var state = CXml.readConfigXML(pDevice, ref configXML);
                return state == ReturnState.Ok ? CXml.writeConfigXML(pDevice, ref configXML) : state;
            });
        }

        public ReturnState ConfigWrite(int device, ref string configFullPath)
        {
            // A lambda cannot capture a ref parameter, so the path is first copied to a local. The
            // same pattern appears in each ref method here.
            var path = configFullPath;
            // These checks run inside the transfer, after Config has found the device and the
            // function, so an unknown device gives NotValidDeviceAddress even for an empty path.
            // After that, an empty path gives ArgError, a missing file FileNotFound, and a file
            // that does not parse as XML CorruptConfigData.
            return Config(device, FUNCTIONS.CONFIG_WRITE, pDevice =>
                string.IsNullOrEmpty(path) ? ReturnState.ArgError
                : !File.Exists(path) ? ReturnState.FileNotFound
                : !IsXml(document => document.Load(path)) ? ReturnState.CorruptConfigData
                : CXml.writeConfigFile(pDevice, ref path));
        }

        public ReturnState ConfigXMLWrite(int device, ref string configXML)
        {
            var xml = configXML;
            // The checks follow the same order as ConfigWrite, but LoadXml parses the text itself
            // instead of loading a file.
            return Config(device, FUNCTIONS.CONFIG_WRITE, pDevice =>
                string.IsNullOrEmpty(xml) ? ReturnState.ArgError
                : !IsXml(document => document.LoadXml(xml)) ? ReturnState.CorruptConfigData
                : CXml.writeConfigXML(pDevice, ref xml));
        }

        /// <summary>
        /// Writes the configuration read from the device into the file; its folder must exist.
        /// </summary>
        public ReturnState ConfigRead(int device, ref string configFullPath)
        {
            var path = configFullPath;
            // Path.GetFullPath resolves a relative path against the current directory, so for
            // "out.xml" that directory is the one tested. Only the folder has to exist, not the
            // file.
            return Config(device, FUNCTIONS.CONFIG_READ, pDevice =>
                string.IsNullOrEmpty(path) ? ReturnState.ArgError
                : !Directory.Exists(Path.GetDirectoryName(Path.GetFullPath(path))) ? ReturnState.FileNotFound
                : CXml.readConfigFile(pDevice, ref path));
        }

        public ReturnState ConfigXMLRead(int device, ref string configXML)
        {
            var xml = configXML;
            var state = Config(device, FUNCTIONS.CONFIG_READ, pDevice => CXml.readConfigXML(pDevice, ref xml));
            // The XML from the device is copied back to the caller whatever state the read
            // returned.
            configXML = xml;
            return state;
        }

        public ReturnState ConfigLog(int device, ref string configFullPath)
        {
            var path = configFullPath;
            // readConfigLogFile receives the path together with its length; a null path gives
            // length 0 instead of dereferencing null.
            return Config(device, FUNCTIONS.CONFIG_READ_LOG, pDevice => CXml.readConfigLogFile(pDevice, ref path, path == null ? 0 : path.Length));
        }

        /// <summary>
        /// Sends every "&amp;co.ra.re.key"value"" tag of the rack file, then commits the rack.
        /// </summary>
        public ReturnState RackWrite(int device, ref string rackFullPath)
        {
            // These checks run in order, so an unknown device is reported before an empty path,
            // and an empty path before a missing file.
            if (m_DevicePool.GetDevice(device) == null) return ReturnState.NotValidDeviceAddress;
            if (string.IsNullOrEmpty(rackFullPath)) return ReturnState.ArgError;
            if (!File.Exists(rackFullPath)) return ReturnState.FileNotFound;

            // Splitting on the tag marker and skipping the first piece drops any text before the
            // first marker, and the marker is then put back on each piece. With marker M, the text
            // headM1"a"M2"b" gives the tags M1"a" and M2"b". A file without the marker yields no
            // tags.
            var tags = File.ReadAllText(rackFullPath)
                .Split(new[] { CVelvivelOEMInterfaceConst.RACKBASICSTRING }, StringSplitOptions.None)
                .Skip(1)
                .Select(tag => CVelvivelOEMInterfaceConst.RACKBASICSTRING + tag)
                .ToArray();
            // A tag without its quoted value cannot be sent.
            if (tags.Length == 0 || tags.Any(tag => tag.IndexOf('"') < 0)) return ReturnState.CorruptConfigData;

            // Each tag becomes its own RACK_WRITE step, carrying the tag as string parameter 0. A
            // single RACK_WRITE_GO without parameters closes the list, so two tags give three
            // steps. The casts give the lambdas and the null one delegate type, so every step fits
            // the same tuple type.
            var steps = tags
                .Select(tag => (FUNCTIONS.RACK_WRITE, (Action<CCommand>)(c => c.setStringParameter(0, tag))))
                .Concat(new[] { (FUNCTIONS.RACK_WRITE_GO, (Action<CCommand>)null) })
                .ToArray();
            return Run(device, steps);
        }

        public ReturnState RackReset(int device)
        {
            return Run(device, (FUNCTIONS.RACK_RESET, null));
        }

        #endregion

        #region tower

        public ReturnState Lift(int device, int tower, float position, int liftrate)
        {
            // Position and lift rate are tested with In against their constants; tower is passed
            // on as given.
            if (!In(position, 0, CVelvivelOEMInterfaceConst.MAX_LIFT_POSITION) || !In(liftrate, CVelvivelOEMInterfaceConst.MIN_LIFT_RATE, CVelvivelOEMInterfaceConst.MAX_LIFT_RATE))
                return ReturnState.ArgError;
            // tower and liftrate go in as int parameters 0 and 2, and position as float parameter
            // 1.
            return Run(device, (FUNCTIONS.LIFT, c =>
            {
                c.setIntParameter(0, tower);
                c.setFloatParameter(1, position);
                c.setIntParameter(2, liftrate);
            }));
        }

        public ReturnState InitPos(int device)
        {
            return Run(device, (FUNCTIONS.INIT_POS, null));
        }

        public ReturnState Move(int device, int tower, int position, int shiftrate, int direction, int swingrate)
        {
            // Only position, shift rate and swing rate are range-checked; tower and direction are
            // passed on as given.
            if (!In(position, 0, CVelvivelOEMInterfaceConst.MAX_MOVE_POSITION)
                || !In(shiftrate, CVelvivelOEMInterfaceConst.MIN_SHIFT_RATE, CVelvivelOEMInterfaceConst.MAX_SHIFT_RATE)
                || !In(swingrate, CVelvivelOEMInterfaceConst.MIN_SWING_RATE, CVelvivelOEMInterfaceConst.MAX_SWING_RATE))
                return ReturnState.ArgError;
            return Run(device, (FUNCTIONS.MOVE, c =>
            {
                c.setIntParameter(0, tower);
                c.setIntParameter(1, position);
                c.setIntParameter(2, shiftrate);
                c.setIntParameter(3, direction);
                c.setIntParameter(4, swingrate);
            }));
        }

        /// <summary>
        /// The swing command moves by the difference to the present angle, so that angle is read
        /// first.
        /// </summary>
        public ReturnState Swing(int device, int tower, float angle, int swingrate)
        {
            if (!In(angle, CVelvivelOEMInterfaceConst.MIN_SWING_ANGLE_RATE, CVelvivelOEMInterfaceConst.MAX_SWING_ANGLE_RATE)
                || !In(swingrate, CVelvivelOEMInterfaceConst.MIN_SWING_SHIFT_RATE, CVelvivelOEMInterfaceConst.MAX_SWING_SHIFT_RATE))
                return ReturnState.ArgError;

            var startAngle = 0f;
            // If reading the present angle fails, that state is returned and no swing command is
            // sent.
            var state = SwingAngle(device, tower, ref startAngle);
            if (state != ReturnState.Ok) return state;
            // The present angle goes in as float parameter 1 and the target angle as float
            // parameter 4.
            return Run(device, (FUNCTIONS.SWING, c =>
            {
                c.setIntParameter(0, tower);
                c.setFloatParameter(1, startAngle);
                c.setIntParameter(2, swingrate);
                c.setFloatParameter(4, angle);
            }));
        }

        public ReturnState LiftPos(int device, int tower, ref float position)
        {
            var value = position;
            // The lambda receives a device and the command. It selects the tower as int parameter
            // 0 and runs the command, so that the float reply lands in the local value.
            var state = Execute(device, FUNCTIONS.LIFT_INFO, (d, c) =>
            {
                c.setIntParameter(0, tower);
                return d.runCommand(c, ref value);
            });
            position = value;
            return state;
        }

        public ReturnState SwingAngle(int device, int tower, ref float angle)
        {
            var value = angle;
            var state = Execute(device, FUNCTIONS.SWINGHEAD_INFO, (d, c) =>
            {
                c.setIntParameter(0, tower);
                return d.runCommand(c, ref value);
            });
            angle = value;
            return state;
        }

        public ReturnState RackPos(int device, int tower, ref int position)
        {
            var value = position;
            var state = Execute(device, FUNCTIONS.RACK_INFO, (d, c) =>
            {
                c.setIntParameter(0, tower);
                return d.runCommand(c, ref value);
            });
            position = value;
            return state;
        }

        public ReturnState RackCode(int device, ref int code)
        {
            var value = code;
            // The rack code is read without choosing a tower.
            var state = Execute(device, FUNCTIONS.RACK_CODE, (d, c) => d.runCommand(c, ref value));
            code = value;
            return state;
        }

        public ReturnState StirTower(int device, int tower, int stirringrate)
        {
            // The bounds are compared directly, so MIN_STIRRERSPEED and MAX_STIRRERSPEED
            // themselves are accepted.
            if (stirringrate < CVelvivelOEMInterfaceConst.MIN_STIRRERSPEED || stirringrate > CVelvivelOEMInterfaceConst.MAX_STIRRERSPEED)
                return ReturnState.ArgError;
            return TowerPair(device, FUNCTIONS.CHANGER_STIRRER, tower, stirringrate);
        }

        /// <summary>
        /// pump is a bit mask over the two pumps of the tower.
        /// </summary>
        public ReturnState Pump(int device, int tower, int pump)
        {
            return TowerPair(device, FUNCTIONS.PUMP, tower, pump);
        }

        /// <summary>
        /// valve is a bit mask over the two valves of the tower.
        /// </summary>
        public ReturnState Valve(int device, int tower, int valve)
        {
            return TowerPair(device, FUNCTIONS.VALVE, tower, valve);
        }

        public ReturnState PerPump(int device, int speed)
        {
            return Run(device, (FUNCTIONS.PER_PUMP, c => c.setIntParameter(0, speed)));
        }

        public ReturnState Inject(int device, int state)
        {
            return Run(device, (FUNCTIONS.INJECT, c => c.setIntParameter(0, state)));
        }

        /// <summary>
        /// Shared by the stirrer, pump and valve calls: the tower goes to int parameter 0, and the
        /// rate or bit mask to int parameter 1.
        /// </summary>
        private ReturnState TowerPair(int device, FUNCTIONS function, int tower, int value)
        {
            return Run(device, (function, c =>
            {
                c.setIntParameter(0, tower);
                c.setIntParameter(1, value);
            }));
        }

        #endregion

        #region remote box

        public ReturnState SetDigitalOutputs(int device, int mask, int level)
        {
            // Outputs are set through RemoteBox with index -1, that is, on the first remote box of
            // a root device. Mask and level go to int parameters 0 and 1.
            return Run(RemoteBox(device, -1), (FUNCTIONS.REMOTEBOX_OUTPUT, c =>
            {
                c.setIntParameter(0, mask);
                c.setIntParameter(1, level);
            }));
        }

        public ReturnState GetDigitalInputs(int device, ref string bitMapString)
        {
            // Without an index, RemoteBox picks the first remote box.
            return GetDigitalInputs(device, -1, ref bitMapString);
        }

        public ReturnState GetDigitalInputs(int device, int index, ref string bitMapString)
        {
            var value = bitMapString;
            var state = Execute(RemoteBox(device, index), FUNCTIONS.REMOTEBOX_INPUT, (d, c) => d.runCommand(c, ref value));
            bitMapString = value;
            return state;
        }

        public ReturnState GetDigitalInputs(int device, ref string bitMapString, int bitMapStringSize)
        {
            // A size below 1 gives ArgError before the device is asked. Otherwise the read runs,
            // and its state and string are passed to Sized together with the size.
            return bitMapStringSize < 1 ? ReturnState.ArgError : Sized(GetDigitalInputs(device, ref bitMapString), ref bitMapString, bitMapStringSize);
        }

        public ReturnState GetDigitalOutputs(int device, int index, ref string bitMapString)
        {
            var value = bitMapString;
            // Reading the outputs uses the same REMOTEBOX_OUTPUT function as setting them, but
            // runs it with a string reply instead of mask and level.
            var state = Execute(RemoteBox(device, index), FUNCTIONS.REMOTEBOX_OUTPUT, (d, c) => d.runCommand(c, ref value));
            bitMapString = value;
            return state;
        }

        #endregion

        #region helpers

        /// <summary>
        /// Runs one of the CXml transfers once the device is known to offer the function.
        /// </summary>
        private ReturnState Config(int device, FUNCTIONS function, Func<CDevice, ReturnState> transfer)
        {
            var pDevice = m_DevicePool.GetDevice(device);
            if (pDevice == null) return ReturnState.NotValidDeviceAddress;
            // transfer runs only for a known device offering the function; otherwise the result is
            // NotValidDeviceAddress or NvAction.
            return pDevice.IsCommandPossible(function) ? transfer(pDevice) : ReturnState.NvAction;
        }

        private static bool IsXml(Action<XmlDocument> load)
        {
            try
            {
                // With XmlResolver set to null, loading does not fetch external DTDs or entities.
                // Only an XmlException counts as bad XML, so other exceptions raised while loading
                // a file are not caught here.
                load(new XmlDocument { XmlResolver = null });
                return true;
            }
            catch (XmlException)
            {
                return false;
            }
        }

        /// <summary>
        /// A root device answers through its remote box of the given number (the box the index
        /// names, its first box where the index is -1); any other device, or a root without that box,
        /// answers for itself.
        /// </summary>
        private CDevice RemoteBox(int device, int index)
        {
            var pDevice = m_DevicePool.GetDevice(device);
            if (pDevice == null || !pDevice.isRootDevice()) return pDevice;
            // Example: for a root with boxes numbered 1 and 2, index -1 takes the first box in
            // list order, index 2 takes box 2, and index 5 falls back to the root itself. A device
            // that is not found comes back as null.
            return pDevice.getSubDeviceList().OfType<CDeviceRemoteBox>().FirstOrDefault(box => index < 0 || box.m_RemoteBoxNr == index) ?? pDevice;
        }

        #endregion
    }
}
