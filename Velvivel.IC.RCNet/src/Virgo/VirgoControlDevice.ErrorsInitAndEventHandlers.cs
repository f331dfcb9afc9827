/*
 * Turns device error stacks and state and status notifications from the instrument control layer
 * into events of this device, and sets up its dosino and suppressor bookkeeping. State handlers
 * run on the thread pool. On an ERROR state they gather general and specific error codes through
 * GetSpecifiedErrors; on a MODULE_ERROR state they walk the module error stack through
 * GetModuleErrors and GetNextError; the joined text goes into the event's Info before it is
 * raised. OnStatusChanged dispatches on value type and property, feeding the ready monitor, pump
 * pressure reporting and the pump monitors, and then forwards the event. InitMSMs fills
 * msmDictionary and renumbers suppressor modules with one counter shared across the main
 * instrument and its extension modules, and InitDosinos creates a DosinoControl per MSB device
 * named DosUnits and subscribes to its events.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Velvivel.IC.Configuration.Dictionary.Configuration;
using Velvivel.IC.Control.ErrorResource;
using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.Method.Instruments.MSBDevices;
using Velvivel.IC.RCNet;
using Velvivel.IC.RCNet.Communication;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.Virgo;
using Velvivel.IC.RCNet.Virgo.Control;
using Velvivel.IC.RCNet.Virgo.Gradient;
using IC.SampleCenter;
using System.Threading;
using System.Globalization;
using Velvivel.IC.Method.Instruments.Modules;

namespace Velvivel.IC.RCNet.Virgo
{
    public partial class VirgoControlDevice : IDisposable
    {
        #region public

        /// <summary>
        /// Collects the errors that the device's module error stack holds for the module at the
        /// given zero-based index and returns them joined by GetArrayList. It returns an empty
        /// string when none match, when MainControl is missing or when a call throws. Stack entries
        /// carry a one-based module index, so index 0 matches moduleIndex 1.
        /// </summary>
        private string GetModuleErrors(int deviceID, int index)
        {
            Debug.Log(Debug.CLASS_MEMBER_LEVEL, string.Empty);
            var returnValue = string.Empty;
            try
            {
                // Without MainControl the method returns an empty string and does not touch the
                // error stack.
                if (icControl?.MainControl != null)
                {
                    List<string> errorDescriptionList = null;
                    bool proceed;
                    // Position in the device's module error stack; it advances past every entry
                    // read, matched or not, so the next GetModuleError call reads the following
                    // entry.
                    var counter = 0;
                    do
                    {
                        DeviceProperty errorCode;
                        int moduleIndex;
                        var funcLevel = icControl.MainControl.GetModuleError(deviceID, counter, out moduleIndex, out errorCode);
                        // Any non-Ok reply ends the walk, and the entries gathered so far are
                        // still returned.
                        if (funcLevel != ReturnState.Ok)
                        {
                            Debug.LogWarning(Debug.CLASS_MEMBER_LEVEL, "returnValue=" + funcLevel);
                            proceed = false;
                        }
                        else
                        {
                            // Entries of other modules are skipped but still counted. Example:
                            // index 2 with entries for modules 1, 3, 3 skips entry 0 and reports
                            // entries 1 and 2.
                            if (index != moduleIndex - 1)
                            {
                                Debug.Log(Debug.CLASS_MEMBER_LEVEL, string.Format("moduleIndex={0}, index={1}", moduleIndex, index));
                                counter++;
                                proceed = true;
                            }
                            else
                            {
                                string message = string.Empty;
                                // GetNextError advances counter and returns true for a usable
                                // entry. A negative module index or an Unknown property returns
                                // false with message unchanged, which ends the loop.
                                proceed = GetNextError(moduleIndex, errorCode, ref message, ref counter);
                                // The list is created on the first match even if message stays
                                // empty; the Count check below keeps an empty list from producing
                                // text.
                                if (errorDescriptionList == null)
                                {
                                    errorDescriptionList = new List<string>();
                                }
                                if (!string.IsNullOrEmpty(message))
                                {
                                    errorDescriptionList.Add(message);
                                }
                            }
                        }
                    }
                    while (proceed);
                    if (errorDescriptionList != null && errorDescriptionList.Count > 0)
                    {
                        returnValue = GetArrayList(errorDescriptionList);
                    }
                    // The stack is cleared after every walk that did not throw, whether or not
                    // anything matched this module; an exception inside the loop skips the clear.
                    icControl.MainControl.ClearErrorStack(deviceID);
                }
            }
            catch(Exception ex)
            {
                Debug.LogError(Debug.CLASS_MEMBER_LEVEL, string.Format("{0}", ex));
            }
            return returnValue;
        }

        /// <summary>
        /// Turns one module error stack entry into a message and reports whether the walk should go
        /// on. The property picks a module type: listed properties give the short message, unlisted
        /// ones keep "an unknown" and add the property name, and LeakAlarm replaces both with the
        /// leak text. Example: moduleIndex 2 with PumpHeadState gives "An error occurred in the
        /// pump module of the IC (index 2)".
        /// </summary>
        private static bool GetNextError(int moduleIndex, DeviceProperty property, ref string message, ref int counter)
        {
            Debug.Log(Debug.CLASS_MEMBER_LEVEL, "");
            bool returnValue;
            // A negative module index or an Unknown property ends the walk. Message and counter
            // are left untouched, so the caller stops without recording anything.
            if (moduleIndex > -1 && property != DeviceProperty.Unknown)
            {
                string type = "an unknown";
                var hasProperty = true;
                switch (property)
                {
                    case DeviceProperty.DegasserState:
                    case DeviceProperty.DegasserIdentState:
                        type = "the degasser";
                        break;
                    case DeviceProperty.InjectorState:
                    case DeviceProperty.InjectorIdentState:
                        type = "the injector";
                        break;
                    case DeviceProperty.MCSState:
                    case DeviceProperty.MCSIdentState:
                        type = "the MCS";
                        break;
                    case DeviceProperty.MSMState:
                    case DeviceProperty.MSMIdentState:
                        type = "the MSM";
                        break;
                    case DeviceProperty.PeristalticMSMState:
                    case DeviceProperty.PeristalticMSMIdentState:
                        type = "the peristaltic pump";
                        break;
                    case DeviceProperty.PumpState:
                    case DeviceProperty.PumpPressureLimits:
                    case DeviceProperty.PumpHeadState:
                        type = "the pump";
                        break;
                    case DeviceProperty.PumpGradientHighVT:
                    case DeviceProperty.PumpGradientHighK:
                    case DeviceProperty.PumpGradientInfoState:
                    case DeviceProperty.PumpGradientInfoFlow:
                        type = "the gradient pump";
                        break;
                    case DeviceProperty.ConductivityDetectorState:
                    case DeviceProperty.ConductivityDetectorState1:
                        type = "the conductivity detector";
                        break;
                    case DeviceProperty.VaDetectorInfoCurrent:
                    case DeviceProperty.VaDetectorInfoRaw:
                    case DeviceProperty.VaDetectorErrorValue:
                    case DeviceProperty.VaDetectorInfoTemp:
                    case DeviceProperty.VaDetectorInfoStatus:
                    case DeviceProperty.VaDetectorInfoPotential:
                    case DeviceProperty.VaDetectorDiagActStatus:
                        type = "the amperometric detector";
                        break;
                    default:
                        hasProperty = false;
                        break;
                }

                string shortMessage = string.Format("An error occurred in {0} module of the IC (index {1})", type, moduleIndex);
                string messageWithProperty = string.Format("An error occurred in {0} module of the IC (index: {1}, property: {2})", type, moduleIndex, property);
                // LeakAlarm is not in the switch, so it takes the default branch, but its fixed
                // text wins over both formatted messages.
                message = property == DeviceProperty.LeakAlarm ? "A leak was detected" : hasProperty ? shortMessage : messageWithProperty;
                Debug.LogErrorFormat(Debug.CLASS_MEMBER_LEVEL, message);
                returnValue = true;
                // Advancing here moves the caller's stack position past the entry just consumed.
                counter++;
            }
            else
            {
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// Gets specified error description.
        /// </summary>
        /// <returns></returns>
        private string GetSpecifiedErrors(int deviceID)
        {
            // Reads up to ten general error codes and then up to ten specific error codes for the
            // device. Each nonempty code is turned into a description through GetErrorDescription,
            // and all descriptions are joined by GetArrayList, general ones first. Codes without a
            // description are logged but left out. An empty string comes back when nothing is
            // found, when MainControl is missing or when a call throws.
            var returnValue = string.Empty;
            try
            {
                if (icControl?.MainControl != null)
                {
                    List<string> errorDescriptionList = null;
                    for (var i = 0; i < 10; i++) // 10 is the length of the array error
                    {
                        string errorCode;
                        // A non-Ok reply ends only this pass; the specific-error pass below still
                        // runs.
                        if (icControl.MainControl.GetGeneralError(deviceID, i, out errorCode) != ReturnState.Ok)
                        {
                            break;
                        }
                        // Empty slots are skipped without ending the pass, so a code in a later
                        // slot is still read.
                        if (errorCode.Length > 0)
                        {
                            var description = GetErrorDescription(errorCode);
                            var debugLog = "General error: [Error Code = " + errorCode + "] [Error Description = " + description + "]";
                            Debug.Log(Debug.CLASS_MEMBER_LEVEL, debugLog);

                            if (!string.IsNullOrEmpty(description))
                            {
                                if (errorDescriptionList == null)
                                {
                                    errorDescriptionList = new List<string>();
                                }
                                // Each entry is prefixed with the device ID, so device 3 gives
                                // "DeviceID: 3, Error description: ..." before GetArrayList
                                // appends its period.
                                errorDescriptionList.Add(string.Format("DeviceID: {0}, Error description: {1}", deviceID, description));
                            }
                        }
                    }

                    // Same walk over the specific error slots; results are appended after the
                    // general ones in the same list.
                    for (var i = 0; i < 10; i++) // 10 is the length of the array error
                    {
                        string errorCode;
                        if (icControl.MainControl.GetSpecificError(deviceID, i, out errorCode) != ReturnState.Ok)
                        {
                            break;
                        }
                        if (errorCode.Length > 0)
                        {
                            var description = GetErrorDescription(errorCode);
                            Debug.Log(Debug.CLASS_MEMBER_LEVEL, "Specific error: [Error Code = " + errorCode + "] [Error Description = " + description + "]");

                            if (!string.IsNullOrEmpty(description))
                            {
                                if (errorDescriptionList == null)
                                {
                                    errorDescriptionList = new List<string>();
                                }
                                errorDescriptionList.Add(string.Format("DeviceID: {0}, Error description: {1}", deviceID, description));
                            }
                        }
                    }

                    if (errorDescriptionList != null && errorDescriptionList.Count > 0)
                    {
                        returnValue = GetArrayList(errorDescriptionList);
                    }
                }
            }
            catch(Exception ex)
            {
                Debug.LogError(Debug.CLASS_MEMBER_LEVEL, string.Format("{0}", ex));
            }
            return returnValue;
        }

        /// <summary>
        /// Concatenates the items with a period after each one and no other separator, so ["A",
        /// "B"] becomes "A.B." and an empty sequence becomes an empty string.
        /// </summary>
        private string GetArrayList(IEnumerable<string> list)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string s in list)
            {
                sb.Append(s).Append(".");
            }
            return sb.ToString();
        }


        /// <summary>
        /// Gets the description of the input device error code.
        /// </summary>
        /// <param name="errorCode">The string that describes the device error.</param>
        /// <returns>The description of the specified warning error code.</returns>
        private static string GetErrorDescription(string errorCode)
        {
            // Prefers the description from CMain.GetErrorDescription and falls back to the
            // primary-language description from its out parameter when the first is null or empty.
            // An exception is logged and yields an empty string.
            string returnValue = string.Empty;
            try
            {
                string primaryLanguagesDescription;
                returnValue = CMain.GetErrorDescription(errorCode, out primaryLanguagesDescription);
                if (string.IsNullOrEmpty(returnValue))
                {
                    returnValue = primaryLanguagesDescription;
                }
            }
            catch(Exception e)
            {
                Debug.LogErrorFormat(Debug.CLASS_MEMBER_LEVEL, "{0}", e);
            }
            return returnValue;
        }

        /// <summary>
        /// A device must match both its index and its device ID; without a match the serial is an
        /// empty string.
        /// </summary>
        internal string GetMSBDeviceSerial(int deviceId, int index)
        {
            var msbdevice = icControl.MSBDevicesDictionary.Find(dev => dev.Index == index && dev.DeviceID == deviceId);
            if (msbdevice == null)
            {
                return string.Empty;
            }
            return msbdevice.Serial;
        }


        #endregion


        /// <summary>
        /// Builds a new Gradient carrying the listed properties of the input; properties not in
        /// this list keep the defaults of a fresh Gradient. A null input throws
        /// NullReferenceException on the first property read.
        /// </summary>
        private Velvivel.IC.Method.Instruments.Modules.Gradient GetICGradientData(Velvivel.IC.Method.Instruments.Modules.Gradient gradient)
        {
            return new Velvivel.IC.Method.Instruments.Modules.Gradient()
            {
                Active = gradient.Active,
                AllPumps = gradient.AllPumps,
                Description = gradient.Description,
                DeviceID = gradient.DeviceID,
                EluentA = gradient.EluentA,
                EluentB = gradient.EluentB,
                EluentC = gradient.EluentC,
                EluentD = gradient.EluentD,
                EluentAStartPercentage = gradient.EluentAStartPercentage,
                EluentBStartPercentage = gradient.EluentBStartPercentage,
                EluentCStartPercentage = gradient.EluentCStartPercentage,
                EluentDStartPercentage = gradient.EluentDStartPercentage,
                Flow = gradient.Flow,
                Index = gradient.Index,
                InstrumentID = gradient.InstrumentID,
                Name = gradient.Name,
                NumberOfPumps = gradient.NumberOfPumps,
                Pmax = gradient.Pmax,
                Pmin = gradient.Pmin,
                PumpA = gradient.PumpA,
                PumpB = gradient.PumpB,
                PumpC = gradient.PumpC,
                PumpD = gradient.PumpD,
                StartUpTime = gradient.StartUpTime,
                Type = gradient.Type,
                UseStartUpTime = gradient.UseStartUpTime
            };
        }

        /// <summary>
        /// Gets the number of pumps programmed for the input gradient.
        /// </summary>
        /// <param name="gradient"></param>
        /// <returns></returns>
        private int GradientPumpsCount(Velvivel.IC.Method.Instruments.Modules.Gradient gradient)
        {
            // Counts the pumps in AllPumps whose IsPartOfGradient flag is set; a null gradient
            // counts as zero. Example: four pumps with two flagged gives 2.
            if (gradient==null)
            {
                return 0;
            }
            var howmany = 0;
            foreach (var pump in gradient.AllPumps)
            {
                if (pump.IsPartOfGradient)
                {
                    howmany++;
                }
            }
            return howmany;
        }

        /// <summary>
        /// Creates a DosinoControl for each MSB device named "DosUnits", attaches the configured
        /// dosino of the same index, adds it to dosinoList and subscribes the handlers that forward
        /// its state and status events.
        /// </summary>
        private void InitDosinos(InstrumentControl instrumentControl, ConfigurationObject configurationObject)
        {
            Debug.Log(Debug.CLASS_MEMBER_LEVEL, string.Empty);
            if (instrumentControl?.MSBDevicesDictionary != null)
            {
                // With no dosinos in the configuration but MSB devices present, the collection is
                // built from the devices first so that the index lookups below have entries to
                // find. The ref parameter lets the update hand back a different object.
                if (configurationObject.Dosinos.Count == 0 && instrumentControl.MSBDevicesDictionary.Count > 0)
                {
                    //Update the dosino collection of the config file.
                    UpdateDosinoCollection(instrumentControl, ref configurationObject);
                }
                
                foreach (var msbDevice in instrumentControl.MSBDevicesDictionary)
                {
                    // Only devices named exactly "DosUnits" get a control; all others are ignored.
                    if (msbDevice.Name != "DosUnits")
                    {
                        continue;
                    }
                    // The dosino configuration matched by index is used both as DosinoConfig and
                    // as the single element of Dosinos.
                    var configDosino = configurationObject.Dosinos.Find(dos => dos.Index == msbDevice.Index);

                    var d = new DosinoControl(this.configDataObject)
                    {
                        InstrumentControl = instrumentControl,
                        DosinoConfig = configurationObject.Dosinos.Find(dos => dos.Index == msbDevice.Index),
                        Index = msbDevice.Index,
                        DeviceId = msbDevice.DeviceID,
                        Dosinos = new List<Velvivel.IC.Method.Instruments.MSBDevices.Dosino>()
                        {
                            configDosino
                        }
                    };

                    // Each call appends, so controls from earlier calls stay in dosinoList.
                    dosinoList.Add(d);
                    // Status events are forwarded on the caller's thread, while
                    // OnDosinoStateChanged hands state events to the thread pool.
                    d.DosinoStatusChanged += OnDosinoStatusChanged;
                    d.DosinoStateChanged += OnDosinoStateChanged;
                }
            }
            else
            {
                 // Reached when either instrumentControl or its MSB device collection is null; no
                 // controls are created then.
                 Debug.LogErrorFormat(Debug.CLASS_MEMBER_LEVEL, "instrumentControl == null");
            }
        }

        /// <summary>
        /// For every module named "Suppressor" in the given configuration, records its current
        /// index in msmDictionary with the value false and then renumbers the module from the
        /// shared running counter in offsets. Example: with offsets.Suppressor at 0, two
        /// suppressors receive indices 0 and 1 and the counter ends at 2, so the first suppressor
        /// of the next configuration becomes 2.
        /// </summary>
        private void InitializeMSMDictionary(InstrumentsInstrument staticInstrumentConfiguration, ref Offsets offsets)
        {
            if (staticInstrumentConfiguration.Modules.Module.Exists(mod => mod.Name == "Suppressor"))
            {
                var suppressors = staticInstrumentConfiguration.Modules.Module.FindAll(mod => mod.Name == "Suppressor");
                foreach (var suppressor in suppressors)
                {
                    // The key is the index before renumbering; a key already present keeps its
                    // existing value.
                    if (!msmDictionary.ContainsKey(suppressor.Index))
                    {
                        msmDictionary.Add(suppressor.Index, false);
                    }
                    // This rewrites Index on the module object returned by the helper, so later
                    // reads of that same object see the running number.
                    suppressor.Index = offsets.Suppressor;
                    offsets.Suppressor++;
                }
            }
        }

        /// <summary>
        /// Rebuilds msmDictionary from the static configuration of the main instrument and then of
        /// each extension module, each chosen by firmware reply type. A single Offsets value is
        /// threaded through every call, so suppressor numbering continues across modules in that
        /// order.
        /// </summary>
        private void InitMSMs(ConfigurationObject configurationObject)
        {
            var staticInstrumentConfiguration = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(configurationObject.Instrument.FirmwareReplyType);
            var offsets = new Offsets();
            // Clearing first means keys from an earlier configuration do not survive a reinit.
            msmDictionary.Clear();
            InitializeMSMDictionary(staticInstrumentConfiguration, ref offsets);

            foreach (var extensionModule in configurationObject.Instrument.ExtensionModules)
            {
                var staticExtModuleConfiguration = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(extensionModule.FirmwareReplyType);
                InitializeMSMDictionary(staticExtModuleConfiguration, ref offsets);
            }
        }

        /// <summary>
        /// Reacts to an MSM state value. When the value parses as the integer 0 under the invariant
        /// culture and icControl exists, it notifies MainControl.MsmStateChanged with the MSM
        /// index. Any other value, an unparsable one or a missing icControl returns without further
        /// action or logging. A null value skips the notification but still reaches the log line.
        /// </summary>
        private void MsmStateChanged(int index, object value)
        {
            var msg = string.Empty;
            if (value != null)
            {
                int msmState;
                if (!int.TryParse(value.ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out msmState))
                {
                    return;
                }
                if (msmState != 0)
                {
                    return;
                }

                if (icControl == null)
                {
                    return;
                }
                icControl.MainControl.MsmStateChanged(1, 0, index);
            }
            Debug.Log(Debug.METHOD_LEVEL, string.Format("start: index={0}, value={1}", index, msg));
        }

        /// <summary>
        /// Counts modules with the given name. Detector and VADetector are counted from the
        /// configured detector list; any other name is counted in the static module lists of the
        /// main instrument and each extension module. Example: a main instrument with two "Pump"
        /// modules plus one extension with one gives 3.
        /// </summary>
        private static int NumberOfModules(ConfigurationObject configDataObject, string moduleName)
        {
            if (moduleName == "Detector" || moduleName == "VADetector")
            {
                var counter = 0;
                foreach (var model in configDataObject.Instrument.Detectors)
                {
                    if (model.Name == moduleName)
                    {
                        counter++;
                    }
                }
                return counter;
            }
            else
            {
                var mainInstrument = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(configDataObject.Instrument.FirmwareReplyType);
                var number = mainInstrument.Modules.Module.FindAll(mod => mod.Name == moduleName).Count;
                foreach (var extensionModule in configDataObject.Instrument.ExtensionModules)
                {
                    number += InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(extensionModule.FirmwareReplyType).Modules.Module.FindAll(mod => mod.Name == moduleName).Count;
                }
                return number;
            }
        }

        /// <summary>
        /// Forwards channel data only for nonnegative device IDs; other events are just logged. The
        /// time is read as milliseconds for the minutes figure, so 90000 gives 1.5. Exceptions from
        /// logging or subscribers are caught and logged and do not reach the sender.
        /// </summary>
        private void OnChannelDataChanged(object sender, Velvivel.IC.Method.ChannelData.ChannelDataChangedEventArgs e)
        {
            Debug.Log(Debug.METHOD_LEVEL, "start");
            try
            {
                Debug.LogFormat(Debug.METHOD_LEVEL, "start instrumentID={0}, deviceID={1}, index={2}, time={3}, time[min]={4}, value={5}, type={6}", e.InstrumentId, e.DeviceId, e.Index, e.DataPoint.Time, TimeSpan.FromMilliseconds(e.DataPoint.Time).TotalMinutes, e.DataPoint.Value, e.DataPoint.MeasurementType);
                if (e.DeviceId >= 0)
                {
                    RaiseChannelDataChanged(e);
                }
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(Debug.CLASS_MEMBER_LEVEL, "{0}", ex);
            }
            Debug.Log(Debug.METHOD_LEVEL, "end");
        }

        /// <summary>
        /// Re-raises the connection change with this device as sender. With no subscribers the
        /// null-conditional call does nothing, and subscriber exceptions are logged.
        /// </summary>
        private void OnConnectionChanged(object sender, Velvivel.IC.Method.ConnectionChangedEventArgs e)
        {
            Debug.Log(Debug.CLASS_MEMBER_LEVEL, string.Format("start DeviceNum={0}", DeviceNum));
            try
            {
                Debug.Log(Debug.CLASS_MEMBER_LEVEL, string.Format("error: {0}", e.Error));
                ConnectionChangedEvent?.Invoke(this, e);
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(Debug.CLASS_MEMBER_LEVEL, "{0}", ex);
            }
            Debug.Log(Debug.CLASS_MEMBER_LEVEL, "end");
        }

        /// <summary>
        /// Copies the dosino status into DosinoStatusChangedEventArgs, mapping Property to ItemId,
        /// and raises it synchronously on the caller's thread.
        /// </summary>
        private void OnDosinoStatusChanged(DosinoStatus info)
        {
            Debug.Log(Debug.CLASS_MEMBER_LEVEL, "start");
            try
            {
                var e = new DosinoStatusChangedEventArgs()
                {
                    InstrumentId = info.InstrumentID,
                    ConnectionType = info.ConnectionType,
                    Index = info.Index,
                    Type = info.Type,
                    DeviceId = info.DeviceID,
                    Value = info.Value,
                    ItemId = info.Property
                };

                RaiseDosinoStatusChanged(e);
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(Debug.CLASS_MEMBER_LEVEL, "{0}", ex);
            }
            Debug.Log(Debug.CLASS_MEMBER_LEVEL, "end");
        }

        private void OnDosinoStateChanged(object sender, IcStateChangedEventArgs e)
        {
            Debug.Log(Debug.METHOD_LEVEL, "start");
            // The handler returns at once and the work runs on a pool thread, so the caller is not
            // held while Info is filled from the device's error stacks; the end log is written
            // before that work runs.
            ThreadPool.QueueUserWorkItem(c =>
            {
                // Pool threads are reused, so the name is set only on a thread that has none yet;
                // a reused thread keeps whichever name it got first.
                if (Thread.CurrentThread.Name == null) Thread.CurrentThread.Name = string.Format("OnDosinoStateChanged DeviceNum={0}", DeviceNum);
                try
                {
                    Debug.LogFormat(Debug.CLASS_MEMBER_LEVEL, "instrumentID={0}, deviceID={1}, index={2} state={3}", e.InstrumentId, e.DeviceId, e.Index, e.State);
                    // Events with a negative device ID are dropped without being raised.
                    if (e.DeviceId >= 0)
                    {
                        // ERROR gathers general and specific errors and MODULE_ERROR gathers the
                        // module's stack entries; other states are raised with Info unchanged.
                        if (e.State == DeviceState.ERROR)
                        {
                            e.Info = GetSpecifiedErrors(e.DeviceId);
                        }
                        if (e.State == DeviceState.MODULE_ERROR)
                        {
                            e.Info = GetModuleErrors(e.DeviceId, e.Index);
                        }
                        RaiseDosinoStateChanged(e);
                    }
                }
                catch (Exception ex)
                {
                    Debug.LogErrorFormat(Debug.CLASS_MEMBER_LEVEL, "{0}", ex);
                }
            });
            Debug.Log(Debug.METHOD_LEVEL, "end");
        }

        /// <summary>
        /// Only logs the reason and the device number; nothing is forwarded.
        /// </summary>
        private void OnScConnectionChangedEvent(ScConnectionChangedEventArgs e)
        {
            Debug.Log(Debug.CLASS_MEMBER_LEVEL, string.Format("Start. error={0} DeviceNum={1}", e.Reason.ToString(), DeviceNum));
            Debug.Log(Debug.CLASS_MEMBER_LEVEL, "end");
        }

        /// <summary>
        /// Same thread-pool flow as OnDosinoStateChanged, but the result is raised through
        /// RaiseStateChanged. A negative device ID drops the event, ERROR and MODULE_ERROR fill
        /// Info before raising, and exceptions are logged on the pool thread.
        /// </summary>
        private void OnStateChanged(object sender, IcStateChangedEventArgs e)
        {
            Debug.Log(Debug.METHOD_LEVEL, "start");
            ThreadPool.QueueUserWorkItem(c =>
            {
                if (Thread.CurrentThread.Name == null) Thread.CurrentThread.Name = string.Format("OnStateChanged DeviceNum={0}", DeviceNum);
                try
                {
                    Debug.LogFormat(Debug.CLASS_MEMBER_LEVEL, "instrumentID={0}, deviceID={1}, index={2} state={3}", e.InstrumentId, e.DeviceId, e.Index, e.State);
                    if (e.DeviceId < 0)
                    {
                        return;
                    }
                    if (e.State == DeviceState.ERROR)
                    {
                        e.Info = GetSpecifiedErrors(e.DeviceId);
                    }
                    if (e.State == DeviceState.MODULE_ERROR)
                    {
                        e.Info = GetModuleErrors(e.DeviceId, e.Index);
                    }
                    RaiseStateChanged(e);
                }
                catch (Exception ex)
                {
                    Debug.LogErrorFormat(Debug.CLASS_MEMBER_LEVEL, "{0}", ex);
                }
            });
            Debug.Log(Debug.METHOD_LEVEL, "end");
        }

        /// <summary>
        /// Handles a status item on a pool thread. The value type and property pick side effects on
        /// pump monitoring, ready monitoring and alarm reporting, and the event is then re-raised
        /// through RaiseStatusChanged. Any exception in between, including the out-of-range throws
        /// below, is caught and logged, and the event is then not raised.
        /// </summary>
        private void OnStatusChanged(object sender, IcStatusChangedEventArgs e)
        {
            Debug.Log(Debug.METHOD_LEVEL, "start");
            ThreadPool.QueueUserWorkItem(c =>
            {
                if (Thread.CurrentThread.Name == null) Thread.CurrentThread.Name = string.Format("OnStatusChanged DeviceNum={0}, index={1}, itemId={2}, type={3}", DeviceNum, e.Index, e.ItemId, e.Type);
                try
                {
                    // MSM_PROPERTY_UNIT_CURRENT items are left out of the debug log; all others
                    // are logged with their value type.
                    if (e.ItemId != DeviceProperty.MSM_PROPERTY_UNIT_CURRENT)
                    {
                        Debug.LogFormat(Debug.METHOD_LEVEL, string.Format("index={0}, itemId={1}, type={2}, value={3}, value.GetType{4}", e.Index, e.ItemId, e.Type, e.Value, e.Value.GetType()));
                    }
                    var value = 0;
                    switch (e.Type)
                    {
                        case ItemValueType.Integer:
                        case ItemValueType.Enum: // the states below come as Enum (004 CommonDecl)
                            // Integer and enum values are unboxed to int before the property
                            // switch; this value is what the ready monitor receives.
                            value = (int)e.Value;
                            switch (e.ItemId)
                            {
                                case DeviceProperty.MSMState: //  501 // MSMs don't automatically activate and connect to the MSB after connecting the IC. To force the activation the connection state of every cable in the IC must be updated.                        
                                    // Passes the raw boxed value, which MsmStateChanged parses
                                    // itself.
                                    MsmStateChanged(e.Index, e.Value);
                                    break;

                                case DeviceProperty.VaDetectorHeaterInfoTolerance: //11573
                                    ReadyMonitorUpdate(e.Index, e.ItemId, value);
                                    break;
                                case DeviceProperty.PumpState:     // 113 A method can not go to Ready if the current flow is wrong.
                                    // The flow increment is corrected before the ready monitor
                                    // sees the new pump state.
                                    CorrectPumpFlowIncrement(e);
                                    ReadyMonitorUpdate(e.Index, e.ItemId, value);
                                    break;
                                case DeviceProperty.PumpGradientInfoState: // 11147 
                                    ReadyMonitorUpdate(e.Index, e.ItemId, value);
                                    break;
                                case DeviceProperty.ColumnHeaterTolerance: // 705
                                    ReadyMonitorUpdate(e.Index, e.ItemId, value);
                                    break;
                                case DeviceProperty.PumpOverPressure:
                                    // Only No and Yes are handled; any other value throws, which
                                    // skips RaiseStatusChanged for this event.
                                    switch ((YesNo)e.Value)
                                    {
                                        case YesNo.No:
                                            PumpOverPressureResetToIdle("Pump", e.Index);
                                            break;
                                        case YesNo.Yes:
                                            // Maximum flow and pressure are written before the
                                            // report. The reported figure is pumpPMaxBar for this
                                            // index times 0.1 in invariant format, so 400 gives
                                            // "40".
                                            WritePumpMaxFlow(e.DeviceId, e.Index);
                                            WritePumpMaxPressure(e.DeviceId, e.Index);
                                            ReportOverPressure("Pump", e.Index, (pumpPMaxBar[e.Index] * .1).ToString(CultureInfo.InvariantCulture));
                                            break;

                                        default:
                                            throw new ArgumentOutOfRangeException("over");
                                    }
                                    break;
                                case DeviceProperty.PumpUnderPressure:
                                    switch ((YesNo)e.Value)
                                    {
                                        case YesNo.No:
                                            PumpUnderPressureResetToIdle("Pump", e.Index);
                                            break;
                                        case YesNo.Yes:
                                            // The reported figure is pumpPMinBar for this index
                                            // times 0.1, so 15 gives "1.5".
                                            ReportUnderPressure("Pump", e.Index, (pumpPMinBar[e.Index] * .1).ToString(CultureInfo.InvariantCulture));
                                            break;

                                        default:
                                            throw new ArgumentOutOfRangeException("under");
                                    }
                                    break;
                                case DeviceProperty.LeakAlarm:
                                    // Off needs no action, On reports the leak alarm, and any
                                    // other value throws.
                                    switch ((LeakAlarmValue)e.Value)
                                    {
                                        case LeakAlarmValue.Off:
                                            break;
                                        case LeakAlarmValue.On:
                                            ReportLeakAlarm();
                                            break;

                                        default:
                                            throw new ArgumentOutOfRangeException("alarm");
                                    }
                                    break;
                            }
                            break;
                        case ItemValueType.Float:
                            switch (e.ItemId)
                            {
                                case DeviceProperty.PumpFlowActual: // 109
                                    double actualFlow;
                                    // The value text passes through Misc.ReplaceDecimalPoint
                                    // before double.TryParse, which uses the current culture here.
                                    // The parsed actual flow is stored as the pump monitor's
                                    // MaxFlow for this index.
                                    if (double.TryParse(Misc.ReplaceDecimalPoint(e.Value.ToString()), out actualFlow))
                                    {
                                        pumpMonitors[e.Index].MaxFlow = actualFlow;
                                    }
                                    else
                                    {
                                        // A parse failure is only logged; the event is still
                                        // raised below.
                                        Debug.LogError(Debug.CLASS_MEMBER_LEVEL, string.Format("Unable to parse {0}={1} to a double", e.ItemId, e.Value));
                                    }
                                    break;

                                case DeviceProperty.PumpPressureActual: // 110
                                    double actualPressure;
                                    if (double.TryParse(Misc.ReplaceDecimalPoint(e.Value.ToString()), out actualPressure))
                                    {
                                        // The parsed actual pressure is stored as the pump
                                        // monitor's MaxPressure for this index.
                                        pumpMonitors[e.Index].MaxPressure = actualPressure;
                                    }
                                    else
                                    {
                                        Debug.LogError(Debug.CLASS_MEMBER_LEVEL, string.Format("Unable to parse {0}={1} to a double", e.ItemId, e.Value));
                                    }
                                    break;
                            }
                            break;
                        case ItemValueType.String:
                            // String items cause no side effects but are still forwarded.
                            break;
                        case ItemValueType.Action:
                            switch (e.ItemId)
                            {
                                case DeviceProperty.DEVICE_PROPERTY_RESET_INSTR:
                                    // An instrument reset action is reported as an instrument
                                    // failure.
                                    RaiseInstrumentFailed();
                                    break;
                            }
                            break;
                        default:
                            // Unknown types are logged but still forwarded below.
                            Debug.LogErrorFormat(Debug.CLASS_MEMBER_LEVEL, string.Format("Unknown type: {0}", e.Type));
                            break;
                    }

                    // Reached for every value type, including unknown ones, unless something above
                    // threw.
                    RaiseStatusChanged(e);
                }
                catch (Exception ex)
                {
                    Debug.LogErrorFormat(Debug.CLASS_MEMBER_LEVEL, "{0}", ex);
                }
            });
            Debug.Log(Debug.METHOD_LEVEL, "end");
        }

    }
}
