/*
 * Connects one instrument over TCP/IP, checks that its reported hardware matches the stored
 * configuration, and reads typed device properties from it. Connect creates a new
 * InstrumentControl and hands it to ConnectIc, which subscribes the event handlers, connects by
 * serial number and runs CompareConfiguration. Only after all that succeeds are dosinos, MSMs and
 * the VA detector initialised. The static CompareModules overloads turn one kind of IC module
 * array into ICModule entries, collect extension modules, compare read and configured counts, and
 * append error text. The GetIcProperty helpers catch every failure themselves, so callers receive
 * 0, an empty string or default(T) instead of an exception.
 */
using Agilent.RapidControl.Types;
using Velvivel.IC.Configuration.Dictionary;
using Velvivel.IC.Configuration.Dictionary.IC;
using Velvivel.IC.Configuration.Dictionary.SYS;
using Velvivel.IC.Configuration.Dictionary.SYS.InfoObjects.AssemblyObjects;
using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.Method.Instruments;
using Velvivel.IC.Method.Instruments.MSBDevices;
using Velvivel.IC.RCNet.Communication;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.LogHelpers;
using Velvivel.IC.RCNet.Virgo.Control;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Debug = Velvivel.IC.RCNet.Helper.Debug;

namespace Velvivel.IC.RCNet.Virgo
{
    /// <summary>
    /// Encapsulates the communication and acess the virgo devicew
    /// </summary>
    public partial class VirgoControlDevice : IDisposable
    {
        #region Public functions

        /// <summary>
        /// Compares the modules.
        /// </summary>
        /// <param name="moduleName">Name of the module.</param>
        /// <param name="configurationObject">The configuraionobject.</param>
        /// <param name="icObject">The IC object.</param>
        /// <param name="errorMessages">The error messages.</param>
        /// <returns>true if modules match; otherwise false</returns>
        private static bool CompareModules(string moduleName, ConfigurationObject configurationObject, object icObject, ref List<string> errorMessages, ref List<ICModule> extensionModules)
        {
            // Builds ICModule entries from the IC array named by moduleName, adds qualifying
            // extension modules to the caller's list, then compares counts. A moduleName outside
            // the switch leaves the list empty, so the result stays true. A failed cast of
            // icObject, or a null array (Select throws ArgumentNullException), is caught below and
            // the method still returns true.
            Debug.Log(Debug.ControlLevel, "moduleName=" + moduleName);
            bool result = true;

            try
            {
                List<ICModule> modules = new List<ICModule>();

                switch (moduleName)
                {
                    // Co2Suppressor entries get the placeholder type "xxxx.xxxx" and serial "-1".
                    // Both UpdateExtensionModules and GetExtensionModulesCount reject those
                    // values, so these entries never count as extension modules, although they are
                    // still counted by BaugruppenNr.
                    case "Co2Suppressor":
                        Co2Suppressor[] co2Suppressors = ((Velvivel.IC.Configuration.Dictionary.IC.IC)icObject).Co2Suppressor;
                        modules.AddRange(co2Suppressors.Select(module => new ICModule() { BaugruppenNr = module.Ident.BaugruppenNr, ExtensionModuleType = "xxxx.xxxx", ExtensionModuleSerial = "-1" }));
                        break;

                    case "Degasser":
                        Degasser[] degassers = ((Velvivel.IC.Configuration.Dictionary.IC.IC)icObject).Degasser;
                        modules.AddRange(degassers.Select(module => new ICModule() { BaugruppenNr = module.Ident.BaugruppenNr, ExtensionModuleType = module.Ident.ExtensionModul.DeviceType, ExtensionModuleSerial = module.Ident.ExtensionModul.Serial }));
                        break;

                    case "Injector":
                        Injector[] injectors = ((Velvivel.IC.Configuration.Dictionary.IC.IC)icObject).Injector;
                        modules.AddRange(injectors.Select(module => new ICModule() { BaugruppenNr = module.Ident.BaugruppenNr, ExtensionModuleType = module.Ident.ExtensionModul.DeviceType, ExtensionModuleSerial = module.Ident.ExtensionModul.Serial }));
                        break;

                    case "PerPump":
                        PerPump[] perPumps = ((Velvivel.IC.Configuration.Dictionary.IC.IC)icObject).PerPump;
                        modules.AddRange(perPumps.Select(module => new ICModule() { BaugruppenNr = module.Ident.BaugruppenNr, ExtensionModuleType = module.Ident.ExtensionModul.DeviceType, ExtensionModuleSerial = module.Ident.ExtensionModul.Serial }));
                        break;

                    case "Pump":
                        Pump[] pumps = ((Velvivel.IC.Configuration.Dictionary.IC.IC)icObject).Pump;
                        modules.AddRange(pumps.Select(module => new ICModule() { BaugruppenNr = module.Ident.BaugruppenNr, ExtensionModuleType = module.Ident.ExtensionModul.DeviceType, ExtensionModuleSerial = module.Ident.ExtensionModul.Serial }));
                        break;
                    case "Suppressor":
                        Velvivel.IC.Configuration.Dictionary.IC.Suppressor[] suppressors = ((Velvivel.IC.Configuration.Dictionary.IC.IC)icObject).Suppressor;
                        modules.AddRange(suppressors.Select(module => new ICModule() { BaugruppenNr = module.Ident.BaugruppenNr, ExtensionModuleType = module.Ident.ExtensionModul.DeviceType, ExtensionModuleSerial = module.Ident.ExtensionModul.Serial }));
                        break;
                }

                // The caller's extensionModules list is changed in place and builds up across
                // calls for different module names. Additions made here stay in the list even if
                // the comparison below fails.
                UpdateExtensionModules(extensionModules, modules);
                // An empty list skips the comparison completely and keeps result true, even if the
                // configuration expects modules of this kind.
                if (modules.Count > 0)
                {
                    result = CompareModules(moduleName, modules, configurationObject, ref errorMessages);
                }
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(Debug.ControlLevel, "{0}", ex);
            }

            return result;
        }

        /// <summary>
        /// Reacts to a pump status change. It writes PumpStartIncFlow 0.1 and PumpPressLowDelay 120
        /// for e.Index only when all of these hold: the index is part of the gradient, a
        /// start-params entry exists for it, the value is non-zero, the ready monitor is active for
        /// PumpState, and StartUpTime is positive. Each guard that fails returns without logging.
        /// </summary>
        private void CorrectPumpFlowIncrement(IcStatusChangedEventArgs e)
        {
            if (!IsPartOfGradient(e.Index))
                return;

            // no pump connected
            if (pumpStartParamsList.Length <= e.Index || (int)e.Value == 0)
                return;

            if (!ReadyMonitorActive(e.Index, DeviceProperty.PumpState))
                return;

            // method finished
            if (pumpStartParamsList[e.Index].StartUpTime <= 0)
                return;

            // Both log lines show the incoming status value e.Value, not the values being written.
            Debug.LogFormat(Debug.ControlLevel, string.Format("SetDeviceProperty(PumpStartIncFlow, 0.1): index={0}, value={1}", e.Index, e.Value));
            Debug.LogFormat(Debug.ControlLevel, string.Format("SetDeviceProperty(PumpPressLowDelay, 120): index={0}, value={1}", e.Index, e.Value));
            SetDeviceProperty(e.Index, DeviceProperty.PumpStartIncFlow, 0.1f, ItemValueType.Float);
            SetDeviceProperty(e.Index, DeviceProperty.PumpPressLowDelay, 120, ItemValueType.Float);
        }

        /// <summary>
        /// Updates the extension modules.
        /// </summary>
        /// <param name="extensionModules">The extension modules.</param>
        /// <param name="icModules">The ic modules.</param>
        private static void UpdateExtensionModules(List<ICModule> extensionModules, List<ICModule> icModules)
        {
            // Adds each qualifying module to extensionModules unless an entry with the same type
            // and serial is already there. Entries added earlier in this loop are checked too, so
            // duplicates inside icModules are added once. Example: two modules with type "A0942"
            // and serial "5" give one added entry. A null ExtensionModuleType makes Contains
            // throw; the exception is caught, the loop stops, and earlier additions remain.
            Debug.Log(Debug.ControlLevel, string.Empty);

            try
            {
                foreach (ICModule icModule in icModules)
                {
                    // This filter must stay identical to the one in GetExtensionModulesCount,
                    // otherwise the collected list and the count will disagree.
                    if (icModule.ExtensionModuleType != "xxxx.xxxx" && icModule.ExtensionModuleType != "UnDefined" && icModule.ExtensionModuleSerial != "-1" && icModule.ExtensionModuleType.Contains("0942"))
                    {
                        bool isExist = false;
                        foreach (ICModule extensionModule in extensionModules)
                        {
                            if (icModule.ExtensionModuleType == extensionModule.ExtensionModuleType && icModule.ExtensionModuleSerial == extensionModule.ExtensionModuleSerial)
                            {
                                isExist = true;
                                break;
                            }
                        }
                        if (!isExist)
                        {
                            extensionModules.Add(icModule);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(Debug.ControlLevel, "{0}", ex);
            }
        }

        /// <summary>
        /// Gets extension modules count.
        /// </summary>
        /// <param name="modules">The modules.</param>
        /// <returns></returns>
        private static int GetExtensionModulesCount(List<ICModule> modules)
        {
            // Counts modules using the same filter as UpdateExtensionModules but does not remove
            // duplicates, so two identical entries count twice. There is no try/catch, so a null
            // ExtensionModuleType throws to the caller. Example: types "B0942" and "UnDefined",
            // both with serial "1", give 1.
            Debug.Log(Debug.ControlLevel, string.Empty);

            int extModuleCount = 0;
            foreach (ICModule module in modules)
            {
                if (module.ExtensionModuleType != "xxxx.xxxx" && module.ExtensionModuleType != "UnDefined" && module.ExtensionModuleSerial != "-1" && module.ExtensionModuleType.Contains("0942"))
                {
                    extModuleCount++;
                }
            }

            return extModuleCount;
        }

        /// <summary>
        /// Compares the modules.
        /// </summary>
        /// <param name="moduleName">Name of the module.</param>
        /// <param name="modules">The modules.</param>
        /// <param name="configurationObject">The configuration object.</param>
        /// <param name="errorMessages">The error messages.</param>
        /// <returns></returns>
        private static bool CompareModules(string moduleName, List<ICModule> modules, ConfigurationObject configurationObject, ref List<string> errorMessages)
        {
            // Counts the modules whose BaugruppenNr is not "UnDefined" and compares that number
            // with NumberOfModules for this name. Fewer than configured always fails. More than
            // configured fails except for "Detector" and "VADetector". Example: 3 read, 2
            // configured, name "Pump" gives "higher" and false; the same counts for "Detector"
            // give true.
            Debug.Log(Debug.ControlLevel, "moduleName=" + moduleName);

            int numberOfReadModules = 0;
            bool result = true;
            string compareType = string.Empty;

            int numberOfModulesConfig = NumberOfModules(configurationObject, moduleName);

            foreach (ICModule module in modules)
            {
                if (module.BaugruppenNr != "UnDefined")
                {
                    numberOfReadModules++;
                }
            }

            if (numberOfReadModules > numberOfModulesConfig)
            {
                if (moduleName != "Detector" && moduleName != "VADetector")
                {
                    compareType = "higher";
                    result = false;
                }
            }
            else if (numberOfReadModules < numberOfModulesConfig)
            {
                compareType = "lower";
                result = false;
            }

            if (!result)
            {
                // The values sit at fixed positions among the nine string arguments: module name,
                // read count, "higher" or "lower", configured count, and the device name in eighth
                // place. Keep this order when editing.
                IList<IList<string>> logParams = LogHelper.Instance.GetParamList(null,
                                                           moduleName,
                                                           numberOfReadModules.ToString(),
                                                           compareType,
                                                           numberOfModulesConfig.ToString(),
                                                           string.Empty,
                                                           string.Empty,
                                                           string.Empty,
                                                           configurationObject.DeviceName,
                                                           string.Empty);

                IList<IList<string>> logStaticParams = LogHelper.Instance.GetParamList(null,
                                                                                       string.Empty,
                                                                                       string.Empty,
                                                                                       string.Empty,
                                                                                       string.Empty,
                                                                                       string.Empty,
                                                                                       string.Empty,
                                                                                       string.Empty,
                                                                                       string.Empty,
                                                                                       string.Empty);

                // Each failing call appends exactly one message to the caller's list. Nothing is
                // added when the counts match.
                errorMessages.Add(LogHelper.Instance.GetErrorMessage(LogExecutionType.InstrumentInitialization,
                                                            LogActionType.CompareConfigurationModules,
                                                            ExecutionState.failed,
                                                            logParams,
                                                            logStaticParams));
            }

            return result;
        }

        #endregion Public functions

        #region Internal functions

        /// <summary>
        /// For each configured MSB device, looks up the rem box at the device's Index in the SYS
        /// assembly info. A box of type "0" where the device type is "770" gives a not-connected
        /// error. A non-"0" box whose type differs from the device type gives a type-mismatch
        /// error. An Index outside the RemBox array throws; the exception is caught, the remaining
        /// devices are not checked, and any false already set is kept.
        /// </summary>
        private bool CompareRemBoxes(ConfigurationObject configurationObject, object sysObject, ref List<string> errorMessages)
        {
            Debug.Log(Debug.ControlLevel, string.Empty);
            bool result = true;

            try
            {
                RemBox[] remBoxes = ((Velvivel.IC.Configuration.Dictionary.SYS.SYS)sysObject).Info.Assembly.RemBox;

                // The not-connected message reports the 1-based position in the configured list
                // (msbArraySecPosition+1). The mismatch message reports the 1-based box index
                // instead.
                for (int msbArraySecPosition = 0; msbArraySecPosition < configurationObject.Instrument.MsbDevices.Count; msbArraySecPosition++)
                {
                    InstrumentMsbDevice msbDevice = configurationObject.Instrument.MsbDevices[msbArraySecPosition];
                    RemBox remBox = ((Velvivel.IC.Configuration.Dictionary.SYS.SYS)sysObject).Info.Assembly.RemBox[msbDevice.Index];

                    // Example: the device at list position 0 has Index 2 and type "770", and box 2
                    // has type "0". The message then carries "1" and "770", and the inner loop
                    // adds nothing because the box type is "0".
                    if (remBox.Type == "0" && msbDevice.Type == "770")
                    {
                        IList<IList<string>> logParams = LogHelper.Instance.GetParamList(null,
                                                                                         (msbArraySecPosition+1).ToString(),
                                                                                         msbDevice.Type,
                                                                                         string.Empty,
                                                                                         string.Empty,
                                                                                         string.Empty,
                                                                                         string.Empty,
                                                                                         string.Empty,
                                                                                         configDataObject.DeviceName,
                                                                                         string.Empty);

                        IList<IList<string>> logStaticParams = LogHelper.Instance.GetParamList(null,
                                                                                               string.Empty,
                                                                                               string.Empty,
                                                                                               string.Empty,
                                                                                               string.Empty,
                                                                                               string.Empty,
                                                                                               string.Empty,
                                                                                               string.Empty,
                                                                                               string.Empty,
                                                                                               string.Empty);


                        errorMessages.Add(LogHelper.Instance.GetErrorMessage(LogExecutionType.InstrumentInitialization,
                                                                       LogActionType.CompareConfigurationMSBDeviceNotConnected,
                                                                       ExecutionState.failed,
                                                                       logParams,
                                                                       logStaticParams));
                        result = false;
                    }
                    // The inner loop only acts where msbArrarPrimPosition equals msbDevice.Index,
                    // so each configured device can give at most one mismatch message. For
                    // example, box type "A" against device type "B" adds one.
                    for (int msbArrarPrimPosition = 0; msbArrarPrimPosition < remBoxes.Length; msbArrarPrimPosition++)
                    { 
                        remBox = ((Velvivel.IC.Configuration.Dictionary.SYS.SYS)sysObject).Info.Assembly.RemBox[msbArrarPrimPosition];
                        if (remBox.Type != "0" && msbArrarPrimPosition == msbDevice.Index && remBox.Type != msbDevice.Type)
                        {
                            IList<IList<string>> logParams = LogHelper.Instance.GetParamList(null,
                                                                                             (msbArrarPrimPosition+1).ToString(),
                                                                                             remBox.Type,
                                                                                             msbDevice.Type,
                                                                                             string.Empty,
                                                                                             string.Empty,
                                                                                             string.Empty,
                                                                                             string.Empty,
                                                                                             configDataObject.DeviceName,
                                                                                             string.Empty);

                            IList<IList<string>> logStaticParams = LogHelper.Instance.GetParamList(null,
                                                                                                    string.Empty,
                                                                                                    string.Empty,
                                                                                                    string.Empty,
                                                                                                    string.Empty,
                                                                                                    string.Empty,
                                                                                                    string.Empty,
                                                                                                    string.Empty,
                                                                                                    string.Empty,
                                                                                                    string.Empty);

                            errorMessages.Add(LogHelper.Instance.GetErrorMessage(LogExecutionType.InstrumentInitialization,
                                                                               LogActionType.CompareConfigurationMSBDeviceTypeDoesNotMatch,
                                                                               ExecutionState.failed,
                                                                               logParams,
                                                                               logStaticParams));

                            result = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(Debug.ControlLevel, "{0}", ex);
            }

            return result;
        }

        /// <summary>
        /// Connects and checks the config.
        /// </summary>
        /// <param name="errorMessages">The error messages.</param>
        /// <returns></returns>
        private bool Connect(out List<string> errorMessages)
        {
            // errorMessages is never null on return: it is set here before the try block and set
            // again by ConnectIc. If one of the Init calls throws after a successful ConnectIc,
            // the exception is caught and true is still returned.
            Debug.Log(Debug.ControlLevel, string.Format("start DeviceNum={0}", DeviceNum));

            bool initIC = false;
            errorMessages = new List<string>();

            try
            {
                Debug.Log(Debug.ControlLevel, "Create new instance of icControl");
                // ConnectIc does nothing and returns false when icControl is null, so this
                // assignment must come before the ConnectIc call.
                icControl = new Communication.InstrumentControl
                {
                    ConnectionType = Velvivel.IC.Configuration.Dictionary.Configuration.ConnectionType.TCPIP_LAN
                };

                initIC = ConnectIc(configDataObject, out errorMessages);

                if (initIC)
                {
                    // These initialisations run only after the connection and configuration
                    // comparison have passed, in the order dosinos, MSMs, VA detector.
                    InitDosinos(icControl, configDataObject);
                    InitMSMs(configDataObject);
                    InitVADetector();
                }
                else
                {
                    foreach (string errorMessage in errorMessages)
                    {
                        Debug.LogError(Debug.ControlLevel, "Connection failed: " + errorMessage);
                    }
                }

                Debug.LogFormat(Debug.ControlLevel, "initIC: {0}", initIC);
                Debug.Log(Debug.ControlLevel, initIC ? "Connected" : " NOT Connected");
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(Debug.ControlLevel, "{0}", ex);
            }

            Debug.Log(Debug.ControlLevel, "end");

            return initIC;
        }

        private void InitVADetector()
        {
            // The cell state is set only when MainControl reports a VA detector. A null
            // MainControl throws here, and Connect's catch handles it.
            if (icControl.MainControl.HasVADetector)
            {
                GetELCDetectorModeParamsStmtCtrl().setInitialCellState();
            }
        }

        /// <summary>
        /// Connects the ic.
        /// </summary>
        /// <param name="configurationObject">The configuration object.</param>
        /// <param name="errorMessages">The error messages.</param>
        private bool ConnectIc(ConfigurationObject configurationObject, out List<string> errorMessages)
        {
            // Connects by serial number and then compares configuration. If icControl is null, the
            // result is false with an empty error list. If the connect call fails, the result is
            // false and the list stays empty, because only CompareConfiguration fills it.
            Debug.Log(Debug.ControlLevel, string.Format("start serial={0} DeviceNum={1}", configurationObject.SerialNumber, DeviceNum));

            bool connectedOk = false;

            errorMessages = new List<string>();

            if (icControl != null)
            {
                // make sure it is not registered twice
                icControl.IcConnectionChangedEvent -= OnConnectionChanged;
                // Removing a handler that is not subscribed has no effect, so removing each one
                // before adding it leaves every handler attached exactly once however often this
                // runs.
                icControl.ChannelDataChangedEvent -= OnChannelDataChanged;
                icControl.IcStateChangedEvent -= OnStateChanged;
                icControl.IcStatusChangedEvent -= OnStatusChanged;

                icControl.IcConnectionChangedEvent += OnConnectionChanged;
                icControl.ChannelDataChangedEvent += OnChannelDataChanged;
                icControl.IcStateChangedEvent += OnStateChanged;
                icControl.IcStatusChangedEvent += OnStatusChanged;

                // CompareConfiguration runs only after a successful connect, and its out list
                // replaces the empty one created above.
                connectedOk = icControl.Connect(Configuration.Dictionary.Configuration.ConnectionType.TCPIP_LAN, configurationObject.SerialNumber, 0);
                if (connectedOk)
                    connectedOk = CompareConfiguration(configurationObject, out errorMessages);
            }
            Debug.LogFormat(Debug.ControlLevel, "connectedOk: {0}", connectedOk);
            Debug.Log(Debug.ControlLevel, "end");

            return connectedOk;
        }

        /// <summary>
        /// Disposes the device.
        /// </summary>
        private void DisposeDevice()
        {
            // unblock start of GradientBuild
            for (int i = 0; i < 4; ++i)
                doseInGradientResetEvent[i].Set();
            // All events are set before StopDosinos and before they are disposed below. Calling
            // Set after Dispose would throw ObjectDisposedException.
            gradientResetEvent.Set();

            string receivedData = string.Empty;
            // StopDosinos runs while dosinoList and icControl still exist. receivedData is only a
            // ref buffer whose contents are ignored.
            StopDosinos(LogExecutionType.RunningEngine, ref receivedData);

            for (int i = 0; i < 4; ++i)
                doseInGradientResetEvent[i].Dispose();

            gradientResetEvent?.Dispose();

            // Once dosinoList is null, GetDosinoControl's Find throws. That exception is caught
            // there, and both of its results come back null.
            if (dosinoList != null)
            {
                dosinoList.Clear();
                dosinoList = null;
            }

            if (icControl != null)
            {
                // The handlers are removed before MainControl and icControl are disposed and the
                // field is cleared.
                icControl.IcConnectionChangedEvent -= OnConnectionChanged;
                icControl.ChannelDataChangedEvent -= OnChannelDataChanged;
                icControl.IcStateChangedEvent -= OnStateChanged;
                icControl.IcStatusChangedEvent -= OnStatusChanged;

                icControl.MainControl?.Dispose();
                icControl.Dispose();
                icControl = null;
            }

            // Forces a full collection and blocks until pending finalizers have run before
            // DisposeDevice returns.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        /// <summary>
        /// Checks column slots 0 to 3. A slot is included only when its ColumnIDType string is
        /// non-empty, and because GetIcPropertyString returns empty on any failure, a failed read
        /// also skips the slot. Each other field is a separate read that falls back to 0 or an
        /// empty string.
        /// </summary>
        internal List<Column> GetColumns()
        {
            var result = new List<Column>();

            for (int i = 0; i < 4; ++i)
            {
                string type = GetIcPropertyString(i, DeviceProperty.ColumnIDType);
                if(!string.IsNullOrEmpty(type))
                {
                    var column = new Column
                    {
                        Type = type,
                        SerialNumber = GetIcPropertyString(i, DeviceProperty.ColumnIDSerial),
                        OrderNumber = GetIcPropertyString(i, DeviceProperty.ColumnIDCatNo),
                        ParticleSize = GetIcPropertyFloat(i, DeviceProperty.ColumnIDParticleSize),
                        Length = GetIcPropertyInt(i, DeviceProperty.ColumnIDLength),
                        InnerDiameter = GetIcPropertyFloat(i, DeviceProperty.ColumnIDInnerDiameter),
                    };

                    result.Add(column);
                }
            }
            return result;
        }

        internal string GetCellType(int index)
        {
            // Returns an empty string when the read fails or the property is not a string.
            return GetIcPropertyString(index, DeviceProperty.VaDetectorCellIdIdentType);
        }

        internal bool GetCellState()
        {
            // Reads the cell flag from the ELC detector mode controller without checking
            // HasVADetector, unlike InitVADetector.
            return GetELCDetectorModeParamsStmtCtrl().isCellOn;
        }

        internal double GetVoltage()
        {
            // Like GetCellState, this goes straight to the ELC detector mode controller for the
            // voltage.
            return GetELCDetectorModeParamsStmtCtrl().getVoltage();
        }

        /// <summary>
        /// Gets the dosino control.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="dosino">The dosino.</param>
        /// <returns></returns>
        private DosinoControl GetDosinoControl(int index, out Dosino dosino)
        {
            // Finds the first DosinoControl with this Index, then the first Dosino inside it with
            // the same Index. If either is missing, the corresponding result is null; when the
            // control is missing, dosino is null as well.
            Debug.Log(Debug.ControlLevel, string.Format("index={0}", index));

            DosinoControl result = null;
            dosino = null;

            try
            {
                result = dosinoList.Find(dos => dos.Index == index);
                dosino = result?.Dosinos.Find(dos => dos.Index == index);

            }
            catch (Exception ex)
            {
                Debug.LogError(Debug.ControlLevel, ex.Message);
            }

            return result;
        }

        /// <summary>
        /// Gets the dosino time program entry parameters.
        /// </summary>
        /// <param name="directCommand">The direct command.</param>
        /// <returns>Returns a TimePrgEntry object.</returns>
        private List<TimeProgramEntryParameter> GetDosinoTimeProgramEntryParameters(DirectCommand directCommand)
        {
            // Maps each command parameter to a name/value pair. Rates are called "DosingRate" for
            // the "DosinoDose" command and "Rate" for any other. Doubles use the invariant
            // culture, so 2.5 always becomes "2.5", never "2,5". An unknown ID still adds an entry
            // with default Name and Value, so the result has one entry per parameter.
            List<TimeProgramEntryParameter> timeProgramEntryParameterList = new List<TimeProgramEntryParameter>();
            foreach (CommandParam commandParam in directCommand.Params)
            {
                TimeProgramEntryParameter entryParameter = new TimeProgramEntryParameter();
                switch (commandParam.ID)
                {
                    case (int)VirgoDevicePropertySet.DosinoPort:
                        entryParameter.Name = "Port";
                        // Each cast is an unboxing cast, so the boxed Value must be exactly an int
                        // here (and a double for the rate and volume cases); any other type throws
                        // InvalidCastException to the caller.
                        entryParameter.Value = ((int)commandParam.Value).ToString();
                        break;
                    case (int)VirgoDevicePropertySet.DosinoRate:
                        entryParameter.Name = (directCommand.Command == "DosinoDose") ? "DosingRate" : "Rate";
                        entryParameter.Value = ((double)commandParam.Value).ToString(CultureInfo.InvariantCulture);
                        break;
                    case (int)VirgoDevicePropertySet.DosinoFillingRate:
                        entryParameter.Name = "FillingRate";
                        entryParameter.Value = ((double)commandParam.Value).ToString(CultureInfo.InvariantCulture);
                        break;
                    case (int)VirgoDevicePropertySet.DosinoVolumeInput:
                        entryParameter.Name = "VolumeSelection";
                        entryParameter.Value = ((int)commandParam.Value).ToString();
                        break;
                    case (int)VirgoDevicePropertySet.DosinoVolume:
                        entryParameter.Name = "Volume";
                        entryParameter.Value = ((double)commandParam.Value).ToString(CultureInfo.InvariantCulture);
                        break;
                    default:
                        break;
                }
                timeProgramEntryParameterList.Add(entryParameter);
            }//foreach

            return timeProgramEntryParameterList;
        }

        /// <summary>
        /// Reads property on the given index, always passing 0 as the first argument. A non-Ok
        /// state throws RCFatalException, which the catch below logs, so the caller gets
        /// default(T). Every type case performs the same unboxing cast, so a T that does not match
        /// the boxed value also ends in default(T). An unknown valueType leaves default(T) as well.
        /// </summary>
        private T GetIcProperty<T>(int index, DeviceProperty property)
        {
            Debug.Log(Debug.ControlLevel, string.Format("type={0}, index={1}, property={2}", nameof(T), index, property));

            T result;

            result = default(T);

            try
            {
                if (icControl.MainControl != null)
                {
                    object value = null;
                    ItemValueType valueType = default(ItemValueType);
                    // If MainControl becomes null between the check and this call, state is null,
                    // it compares unequal to Ok, and the method throws.
                    var state = icControl?.MainControl?.GetPropertyValue(0, index, property, out value, out valueType);
                    if (state != ReturnState.Ok)
                    {
                        string text = string.Format("{0} = {1} : {2}", property, value, state);
                        Debug.LogError(Debug.ControlLevel, text);
                        throw new RCFatalException(text);
                    }

                    switch (valueType)
                    {
                        case ItemValueType.Enum:
                            result = (T)value;
                            break;
                        case ItemValueType.Float:
                        case ItemValueType.Integer:
                            result = (T)value;
                            break;
                        case ItemValueType.String:
                            result = (T)value;
                            break;
                        default:
                            Debug.LogError(Debug.ControlLevel, string.Format("Unknown type: {0}", valueType));
                            break;
                    }
                    Debug.Log(Debug.ControlLevel, string.Format("{0} = {1} : {2}", property, value, state));
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(Debug.ControlLevel, ex.Message);
            }

            return result;
        }

        /// <summary>
        /// Gets the ic property float.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="property">The property.</param>
        /// <returns></returns>
        private float GetIcPropertyFloat(int index, DeviceProperty property)
        {
            // Converts the value only when the device reports the Float type; any other type, a
            // failed parse or any exception returns 0. A null icControl or MainControl makes state
            // null, which counts as a failure.
            Debug.Log(Debug.ControlLevel, string.Format("property={0}", property));

            float result = 0;

            try
            {
                object value = null;
                ItemValueType valueType = default(ItemValueType);
                var state = icControl?.MainControl?.GetPropertyValue(0, index, property, out value, out valueType);
                if (state != ReturnState.Ok)
                {
                    string text = string.Format("{0} = {1} : {2}", property, value, state);
                    Debug.LogError(Debug.ControlLevel, text);
                    throw new RCFatalException(text);
                }

                if (valueType == ItemValueType.Float)
                {
                    float parsedValue;
                    // Commas are first turned into '.', then Misc.ReplaceDecimalPoint is applied
                    // before the current-culture float.TryParse.
                    if (float.TryParse(Misc.ReplaceDecimalPoint(value.ToString().Replace(',', '.')), out parsedValue))
                    {
                        result = parsedValue;
                    }
                    else
                    {
                        Debug.LogError(Debug.ControlLevel, "float.TryParse failed");
                    }
                }
                else
                {
                    Debug.LogErrorFormat(Debug.ControlLevel, string.Format("Property {0} is of type {1} (not float)", property, valueType));
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(Debug.ControlLevel, string.Format("{0}", ex));
            }

            Debug.Log(Debug.ControlLevel, "end");

            return result;
        }

        /// <summary>
        /// Gets the ic property int.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="property">The property.</param>
        /// <returns></returns>
        private int GetIcPropertyInt(int index, DeviceProperty property)
        {
            // Accepts only the Integer type. The cast unboxes, so it works only if the boxed value
            // is an int; otherwise the exception is caught and 0 is returned. Any failure returns
            // 0.
            Debug.LogFormat(Debug.ControlLevel, "property: {0}", property);

            int result = 0;

            try
            {
                object value = null;
                ItemValueType valueType = default(ItemValueType);
                var state = icControl?.MainControl?.GetPropertyValue(0, index, property, out value, out valueType);
                if (state != ReturnState.Ok)
                {
                    string text = string.Format("{0} = {1} : {2}", property, value, state);
                    Debug.LogError(Debug.ControlLevel, text);
                    throw new RCFatalException(text);
                }

                if (valueType == ItemValueType.Integer)
                {
                    result = (int)value;
                }
                else
                {
                    Debug.LogErrorFormat(Debug.ControlLevel, "Property {0} is of type {1} (not int)", property, valueType);
                }
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(Debug.ControlLevel, "{0}", ex);
            }
            Debug.Log(Debug.ControlLevel, "end");

            return result;
        }

        /// <summary>
        /// Gets the ic property string.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="property">The property.</param>
        /// <returns></returns>
        private string GetIcPropertyString(int index, DeviceProperty property)
        {
            // Accepts only the String type, and any failure returns an empty string. GetColumns
            // relies on this empty result to skip unused column slots.
            Debug.Log(Debug.ControlLevel, string.Format("property: {0}", property));

            string result = string.Empty;

            try
            {
                object value = null;
                ItemValueType valueType = default(ItemValueType);
                var state = icControl?.MainControl?.GetPropertyValue(0, index, property, out value, out valueType);
                if (state != ReturnState.Ok)
                {
                    string text = string.Format("{0} = {1} : {2}", property, value, state);
                    Debug.LogError(Debug.ControlLevel, text);
                    throw new RCFatalException(text);
                }

                if (valueType == ItemValueType.String)
                {
                    result = value.ToString();
                }
                else
                {
                    Debug.LogErrorFormat(Debug.ControlLevel, "Property {0} is of type {1} (not string)", property, valueType);
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(Debug.ControlLevel, string.Format("{0}", ex));
            }
            Debug.Log(Debug.ControlLevel, "end");

            return result;
        }

        #endregion Internal functions
    }
}
