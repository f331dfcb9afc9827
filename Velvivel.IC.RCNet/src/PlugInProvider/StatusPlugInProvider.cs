/*
 * Turns each device's instrument configuration XML into status dashboard plugins and passes
 * traffic between the host and those plugins. The host calls BeginConfiguration, then
 * SetConfigSettings once per device id (and, if needed, UpdateConfigSettings), then
 * EndConfiguration. Only after that does SetDeviceStatus forward status XML. SetConfigSettings
 * reads the instrument's static data and, depending on the instrument type, creates one
 * PlugInWrapper per status panel through AddPlugin, storing them by device id in
 * pluginsDictionary. Each plugin's runtime and status-bar events come back through
 * OnSingleRunTimeChanged and OnSingleStatusChange, which aggregate across all devices' plugins and
 * raise the provider's own RuntimeChangedEvent and BasicStatesChangedEvent.
 */
using Agilent.RapidControl.ComponentProvider;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.KeyValueIdentificationInterfaces;
using Agilent.RapidControl.Types;
using Agilent.RapidControl.UI.DashboardPlugInInterfaces;
using Agilent.RapidControl.UI.PlugInProviderInterfaces;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.PlugIn;
using System;
using System.Collections.Generic;
using System.Windows;

namespace Velvivel.IC.RCNet.PlugInProvider
{
    /// <summary>
    /// Implements all the RapidControl status-dashboard provider interfaces in one object;
    /// AddPlugin passes this same instance to every plugin it creates as that plugin's
    /// IInternalPlugInProvider.
    /// </summary>
    public class StatusPlugInProvider : IRCStatusDashboardPlugInProviderBase, IRCStatusDashboardPlugInProviderPlugInAccess,
        IRCStatusDashboardPlugInProviderControl, IRCStatusDashboardPlugInsRuntimeChanged, IInternalPlugInProvider

    {
        /// <summary>
        /// OnSingleStatusChange hands every device's plugin list to this aggregate, and it backs
        /// the BasicStates property.
        /// </summary>
        private readonly AggregatedStatusInformation aggregatedStatusInformation = new AggregatedStatusInformation();

        /// <summary>
        /// Maps a device id to the plugins created for it, in creation order. A key exists only
        /// once SetConfigSettings has passed the firmware reply type check. Its presence blocks a
        /// second SetConfigSettings for that id and is required by UpdateConfigSettings.
        /// </summary>
        private readonly Dictionary<int, List<PlugInWrapper>> pluginsDictionary = new Dictionary<int, List<PlugInWrapper>>();

        /// <summary>
        /// EndConfiguration sets this and BeginConfiguration clears it. While true it rejects
        /// SetConfigSettings and UpdateConfigSettings, and SetDeviceStatus requires it.
        /// </summary>
        private bool isConfigurationFinalized;
        /// <summary>
        /// True only between BeginConfiguration and EndConfiguration; SetConfigSettings refuses to
        /// run unless it is set.
        /// </summary>
        private bool isConfigurationStarted;

        #region RapidControl interface implementations

        /// <summary>IRCStatusDashboardPlugInProviderPlugInAccess</summary>
        public IRCStatusDashboardPlugInProviderBasicStates BasicStates { get { return aggregatedStatusInformation.BasicStates; } }

        /// <summary>called before any updatecall and before any driver call</summary>
        public void BeginConfiguration()
        {
            // Resetting both flags lets a new configuration cycle start after an earlier
            // EndConfiguration. The dictionary is not cleared, so device ids configured earlier
            // still count as duplicates.
            isConfigurationFinalized = false;
            isConfigurationStarted = true;
        }

        /// <summary>
        /// Serializes the command to XML and raises UnifiedDirectControl with the device number and
        /// that XML; returns without doing anything when the event has no handler.
        /// </summary>
        public void DoDirectControl(int deviceNumber, DirectCommand directControlCmd)
        {
            if (UnifiedDirectControl == null) return;
            string directControlString;
            SerializableHelper.GetXml(directControlCmd, out directControlString);
            UnifiedDirectControl(deviceNumber, directControlString);
        }

        /// <summary>called after all updates and driver calls preceeding the last run defining instrument configuration</summary>
        public void EndConfiguration()
        {
            isConfigurationFinalized = true;
            isConfigurationStarted = false;
        }

        /// <summary>IRCStatusDashboardPlugInProviderControl</summary>
        public IRCStatusDashboardPlugIn[] GetPlugIns()
        {
            // Flattens every device's plugin list into one array, device by device in the
            // dictionary's enumeration order.
            List<IRCStatusDashboardPlugIn> list = new List<IRCStatusDashboardPlugIn>(pluginsDictionary.Values.Count);
            foreach (KeyValuePair<int, List<PlugInWrapper>> deviceDic in pluginsDictionary)
            {
                foreach (var plugInWrapper in deviceDic.Value)
                {
                    // The wrapper exposes the plugin as IInternalPlugIn, so it is cast back to the
                    // dashboard interface the host's array expects.
                    var plugin = (IRCStatusDashboardPlugIn)plugInWrapper.Plugin;
                    list.Add(plugin);
                }
            }
            return list.ToArray();
        }

        /// <summary>IRCStatusDashboardPlugInProviderEvents return value of any direct control command</summary>
        public void ReturnedRequestResponse(int deviceNum, string xmlResponse)
        {
            // not used
        }

        /// <summary>called before all updates and driver calls  for creation (call once for each device)</summary>
        public void SetConfigSettings(int deviceId, string xmlConfigSettings)
        {
            Debug.Log(1, $"deviceId={deviceId}, xmlConfigSettings={xmlConfigSettings}");

            // Driver requests are queried and logged on every call, before the order checks below
            // run.
            ListDriverRequests();

            // These order checks sit outside the try block, so a call outside the
            // Begin/EndConfiguration window reaches the caller as a plain RCFatalException rather
            // than being wrapped.
            if (isConfigurationFinalized)
                throw new RCFatalException(
                    new InvalidOperationException(
                        "SetConfigSettingsCall is not allowed after the EndConfiguration call"));
            if (!isConfigurationStarted)
                throw new RCFatalException(
                    new InvalidOperationException(
                        "SetConfigSettingsCall is not allowed before the BeginConfiguration call"));
            // Holds the name of the panel currently being built so the catch block can report it;
            // it stays empty if the failure happens before any panel is chosen.
            var statusPanel = string.Empty;
            try
            {
                // This check is inside the try block, so a duplicate device id reaches the caller
                // wrapped in an RCControlException, not as the RCFatalException thrown here.
                if (pluginsDictionary.ContainsKey(deviceId))
                    throw new RCFatalException(
                        new InvalidOperationException(
                            $"2nd call with existing device number {deviceId} is not allowed. To update an existing configuration call UpdateConfigSettings"));

                ConfigurationObject configurationObject;
                // A deserialization failure is turned into an exception, which the catch block
                // below also wraps in an RCControlException.
                if (!SerializableHelper.SetXml(out configurationObject, xmlConfigSettings))
                    throw new RCFatalException("configuration settings couldn't be applied");

                // Without a firmware reply type no dictionary entry is created. The device then
                // gets no plugins, a later SetConfigSettings with the same id is not treated as a
                // duplicate, and UpdateConfigSettings for that id is rejected.
                if (configurationObject.Instrument.FirmwareReplyType == null) return;

                // The empty list must exist before AddPlugin runs, because AddPlugin appends to
                // it. An instrument type that matches no case below keeps this empty list.
                pluginsDictionary[deviceId] = new List<PlugInWrapper>();

                // The static data for the instrument type decides which panels get built.
                var deviceInstrumentTypeStaticData = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(configurationObject.Instrument.FirmwareReplyType);
                var deviceType = deviceInstrumentTypeStaticData.InstrumentType;
                switch (deviceType)
                {
                    case "930":
                    case "940":
                    case "945":
                        // Panels 2 to 6 are considered in turn, and the loop index also serves as
                        // the plugin's columnID. Example: an instrument whose static modules
                        // include a Pump, with no column heater, MaxColumn 0, one configured
                        // Detector, none of the other-module names in its base or extension
                        // modules, and no MSB devices, gets plugins with columnID 2 and 4 only.
                        for (int i = 2; i <= 6; i++)
                        {
                            var addPlugin = false;
                            switch (i)
                            {
                                case 2:
                                    statusPanel = "Pumps and injectors";
                                    // The base instrument's modules are checked first. Extension
                                    // modules are consulted only when neither a Pump nor an
                                    // Injector is found there.
                                    if (deviceInstrumentTypeStaticData.Modules.Module.FindAll(mod => mod.Name == "Pump").Count > 0 ||
                                        deviceInstrumentTypeStaticData.Modules.Module.FindAll(mod => mod.Name == "Injector").Count > 0)
                                    {
                                        addPlugin = true;
                                    }
                                    else
                                    {
                                        // Each extension's static data is looked up by its own
                                        // firmware reply type, and the first extension holding a
                                        // Pump or an Injector ends the search.
                                        foreach (var extensionModule in configurationObject.Instrument.ExtensionModules)
                                        {
                                            var extensionModuleStaticData = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(extensionModule.FirmwareReplyType);
                                            if (extensionModuleStaticData.Modules.Module.FindAll(mod => mod.Name == "Pump").Count > 0)
                                            {
                                                addPlugin = true;
                                                break;
                                            }
                                            if (extensionModuleStaticData.Modules.Module.FindAll(mod => mod.Name == "Injector").Count > 0)
                                            {
                                                addPlugin = true;
                                                break;
                                            }
                                        }
                                    }
                                    break;
                                case 3:
                                    statusPanel = "Column ovens and columns";
                                    // Added when the instrument has a column heater or supports at
                                    // least one column.
                                    addPlugin = deviceInstrumentTypeStaticData.ColumnHeater || deviceInstrumentTypeStaticData.MaxColumn > 0;
                                    break;
                                case 4:
                                    statusPanel = "Detectors";
                                    // Unlike the other panels, this one looks at the configured
                                    // detectors rather than at the static module list.
                                    if (configurationObject.Instrument.Detectors.FindAll(mod => mod.Name == "Detector").Count > 0 ||
                                        configurationObject.Instrument.Detectors.FindAll(mod => mod.Name == "VADetector").Count > 0)
                                    {
                                        addPlugin = true;
                                    }
                                    break;
                                case 5:
                                    statusPanel = "All other modules";
                                    // Uses the same two-stage search as panel 2, over the PerPump,
                                    // Suppressor, Degasser and Co2Suppressor module names.
                                    if (deviceInstrumentTypeStaticData.Modules.Module.FindAll(mod => mod.Name == "PerPump").Count > 0 ||
                                        deviceInstrumentTypeStaticData.Modules.Module.FindAll(mod => mod.Name == "Suppressor").Count > 0 ||
                                        deviceInstrumentTypeStaticData.Modules.Module.FindAll(mod => mod.Name == "Degasser").Count > 0 ||
                                        deviceInstrumentTypeStaticData.Modules.Module.FindAll(mod => mod.Name == "Co2Suppressor").Count > 0)
                                    {
                                        addPlugin = true;
                                    }
                                    else
                                    {
                                        foreach (var extensionModule in configurationObject.Instrument.ExtensionModules)
                                        {
                                            var extensionModuleStaticData = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(extensionModule.FirmwareReplyType);
                                            if (extensionModuleStaticData.Modules.Module.FindAll(mod => mod.Name == "PerPump").Count > 0)
                                            {
                                                addPlugin = true;
                                                break;
                                            }
                                            if (extensionModuleStaticData.Modules.Module.FindAll(mod => mod.Name == "Suppressor").Count > 0)
                                            {
                                                addPlugin = true;
                                                break;
                                            }
                                            if (extensionModuleStaticData.Modules.Module.FindAll(mod => mod.Name == "Degasser").Count > 0)
                                            {
                                                addPlugin = true;
                                                break;
                                            }
                                            if (extensionModuleStaticData.Modules.Module.FindAll(mod => mod.Name == "Co2Suppressor").Count > 0)
                                            {
                                                addPlugin = true;
                                                break;
                                            }
                                        }
                                    }
                                    break;
                                case 6:
                                    statusPanel = "MSB devices";
                                    // Depends only on whether any MSB devices are configured.
                                    if (configurationObject.Instrument.MsbDevices.Count > 0)
                                    {
                                        addPlugin = true;
                                    }
                                    break;
                            }

                            if (addPlugin)
                            {
                                // Every panel of this family uses DeviceTypeEnum.Virgo and the
                                // same module name; only statusPanel and columnID differ between
                                // them.
                                AddPlugin(DeviceControl.DeviceTypeEnum.Virgo, deviceId, xmlConfigSettings, i, "Status panel", statusPanel, deviceInstrumentTypeStaticData);
                            }
                        }
                        break;
                    // The remaining instrument types get fixed panels without any module checks,
                    // each case with its own device type enum and columnID.
                    case "941":
                        statusPanel = "Eluent Production Module status";
                        AddPlugin(DeviceControl.DeviceTypeEnum.EluentPM, deviceId, xmlConfigSettings, 8, "Status panel", statusPanel, deviceInstrumentTypeStaticData);
                        break;
                    case "858":
                        statusPanel = "Sample Processor status";
                        AddPlugin(DeviceControl.DeviceTypeEnum.Flamingo, deviceId, xmlConfigSettings, 1, "Status panel", statusPanel, deviceInstrumentTypeStaticData);

                        // Type 858 always gets its sample processor panel and, when MSB devices
                        // are configured, an extra MSB panel with columnID 6, the same columnID
                        // the looped family uses for its MSB panel.
                        if (configurationObject.Instrument.MsbDevices.Count > 0)
                        {
                            statusPanel = "MSB devices";
                            AddPlugin(DeviceControl.DeviceTypeEnum.Flamingo, deviceId, xmlConfigSettings, 6, "Status panel", statusPanel, deviceInstrumentTypeStaticData);
                        }
                        break;

                    case "944":
                    case "947":
                        statusPanel = "UV/VIS Detector status";
                        AddPlugin(DeviceControl.DeviceTypeEnum.Lumen, deviceId, xmlConfigSettings, 9, "Status panel", statusPanel, deviceInstrumentTypeStaticData);
                        break;

                    case "889":
                        statusPanel = "Sample Center status";
                        AddPlugin(DeviceControl.DeviceTypeEnum.Alias, deviceId, xmlConfigSettings, 7, "Status panel", statusPanel, deviceInstrumentTypeStaticData);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Every failure inside the try block, including the RCFatalExceptions thrown
                // above, is rethrown as an error-notification RCControlException naming the last
                // panel chosen. Plugins already added for this device stay in the dictionary.
                string description = $"Failed to load plugin {"Status panel"}: {statusPanel}";
                throw new RCControlException(RCControlException.RCActions.errorNotification, description, ex);
            }
        }

        /// <summary>
        /// Creates one plugin for a panel, wires its events into the provider and appends it to the
        /// device's list, which SetConfigSettings must already have created. The
        /// DirectControlAllowedOutsideRun driver value is requested afresh for every plugin and
        /// passed into its constructor.
        /// </summary>
        private void AddPlugin(DeviceControl.DeviceTypeEnum deviceType, int deviceId, string xmlConfigSettings, int columnID, string moduleName, string moduleType, InstrumentsInstrument instrumentsInstrument)
        {
            var directControlAllowedOutsideRun = RequestDriver(DriverRequestIdentifier.DirectControlAllowedOutsideRun);
            var plugInWrapper = new PlugInWrapper(
                deviceType, deviceId, columnID, moduleName, moduleType, xmlConfigSettings, this, instrumentsInstrument, directControlAllowedOutsideRun);
            // Subscribing here routes each plugin's runtime and status-bar changes into the
            // aggregate handlers; without these subscriptions the provider's RuntimeChangedEvent
            // and BasicStatesChangedEvent would never be raised.
            plugInWrapper.Plugin.RuntimeChangedEvent += PlugInRuntimeChangedEvent;
            var iRunStatusPlugin = (IRCStatusDashboardPlugIn)plugInWrapper.Plugin;
            iRunStatusPlugin.StatusBarInformationChangedEvent += PlugInStatusChangedEvent;
            pluginsDictionary[deviceId].Add(plugInWrapper);
        }

        /// <summary>
        /// Forwards one status XML to every plugin of a device, and only after EndConfiguration. A
        /// null or empty status is ignored. An unknown device id makes the dictionary indexer throw
        /// KeyNotFoundException; that exception, like any plugin failure, is only logged and never
        /// rethrown.
        /// </summary>
        public void SetDeviceStatus(int deviceId, string xmlStatus)
        {
            if (!isConfigurationFinalized)
                throw new RCFatalException(
                    new InvalidOperationException("SetDeviceStatus is not allowed before the EndConfiguration call"));
            try
            {
                if (string.IsNullOrEmpty(xmlStatus))
                    return;
                foreach (var wrapper in pluginsDictionary[deviceId])
                {
                    wrapper.Plugin?.UpdateStatus(xmlStatus);
                }
            }
            catch (Exception exception)
            {
                Debug.LogError(1, exception.Message);
            }
        }

        /// <summary>must be called after scheduler, if scheduler is used (started)</summary>
        public void UpdateConfigSettings(int deviceId, string xmlConfigSettings)
        {
            // Only the finalized flag is checked here; unlike SetConfigSettings, this method does
            // not require isConfigurationStarted.
            if (isConfigurationFinalized)
                throw new RCFatalException(
                    new InvalidOperationException(
                        "SetConfigSettingsCall is not allowed after the EndConfiguration call"));

            try
            {
                // The device must already have a dictionary entry from SetConfigSettings. This
                // exception, like any plugin failure, is wrapped in an RCControlException by the
                // catch block.
                if (!pluginsDictionary.ContainsKey(deviceId))
                    throw new RCFatalException(
                        new InvalidOperationException(
                            $"Device number {deviceId} does not exist. Before calling UpdateConfigSettings with this device number, call SetConfigSettings"));

                foreach (var wrapper in pluginsDictionary[deviceId])
                {
                    // Each existing plugin is reconfigured in place; the set of panels is not
                    // recalculated.
                    wrapper.Plugin?.UpdateConfiguration( xmlConfigSettings);
                }
            }
            catch (Exception exception)
            {
                string description = $"Exception in UpdateConfig with deviceId {deviceId}, config xml: {xmlConfigSettings}";
                throw new RCControlException(RCControlException.RCActions.errorNotification, description, exception);
            }
        }
#endregion

        #region eventhandling
        /// <summary>IRCStatusDashboardPlugInsRuntimeChanged</summary>
        #pragma warning disable CS0067
        public event EventHandler<EventArgs> BasicStatesChangedEvent = delegate { };
        #pragma warning restore CS0067

        /// <summary>IRCStatusDashboardPlugInProviderEvents. called when PlugIn wants to request any drivers, which is  preselected by the configuration editor.</summary>
        public event UnifiedDriverRequestEventHandler DriverRequest = delegate { };

        /// <summary>IRCStatusDashboardPlugInProviderEvents</summary>
        #pragma warning disable CS0067
        public event UnifiedLogEntryEventHandler LogEntry = delegate {};
        #pragma warning restore CS0067

        /// <summary>IRCStatusDashboardPlugInsRuntimeChanged</summary>
        public event EventHandler<RuntimeChangedEventArgs> RuntimeChangedEvent = delegate { };

        /// <summary>IRCStatusDashboardPlugInProviderControl DoDirectControl</summary>
        public event UnifiedDirectControlEventHandler UnifiedDirectControl = delegate { };

        /// <summary>IRCStatusDashboardPlugInProviderEvents</summary>
        #pragma warning disable CS0067
        public event UnifiedRequestResponseEventHandler UnifiedRequestResponse = delegate { };
        #pragma warning restore CS0067


        /* invoked when driver wants to request given drivers */
        private void ListDriverRequests()
        {
            // Asks DriverRequest subscribers to fill in results for the driver names "1" to "8"
            // and only logs what comes back; nothing is stored. Each returned entry is read
            // through IRCDriverRequestBoolean.
            var driverNames = new string[8] { "1", "2", "3", "4", "5", "6", "7", "8" };
            IRCDriverRequest[] driverRequestList = null;
            if (DriverRequest != null)
            {
                // The handler fills driverRequestList through the ref parameter; the list stays
                // null if no handler assigns it.
                DriverRequest(driverNames, ref driverRequestList);
            }
            else
            {
                Debug.LogWarning(1, "DriverRequest: no subscribers");
            }
            if (driverRequestList != null)
            {
                for (int i = 0; i < driverRequestList.Length; i++)
                {
                    Debug.Log(1, $"driverRequestList[{i}].Identifier={driverRequestList[i].Identifier}");
                    Debug.Log(1, $"driverRequestList[{i}].ReturnValue={driverRequestList[i].ReturnValue}");
                    Debug.Log(1, $"driverRequestList[{i}].RequestValue={((IRCDriverRequestBoolean)driverRequestList[i]).RequestValue}");
                }
            }
            else
            {
                Debug.LogWarning(1, "driverRequestList == null");
            }
        }

        /* invoked when driver wants to request given driver */
        private bool RequestDriver(DriverRequestIdentifier identifier)
        {
            // The result defaults to false and changes only when exactly one response comes back.
            // Exceptions from the handler or from the cast are logged and also yield false.
            Debug.Log(1,$"identifier={identifier}");
            bool directControlAllowedOutsideRun = false;
            try
            {
                // The single driver name requested is the identifier's integer value written as
                // text.
                string[] driverNames = new string[1] { ((int)identifier).ToString() };
                IRCDriverRequest[] driverRequestList = null;
                if (DriverRequest != null)
                {
                    DriverRequest(driverNames, ref driverRequestList);
                    if (driverRequestList != null)
                    {
                        if (driverRequestList.Length == 1)
                        {
                            directControlAllowedOutsideRun = ((IRCDriverRequestBoolean)driverRequestList[0]).RequestValue;
                        }
                        else
                        {
                            Debug.LogWarning(1, $"driverRequestList.Length == {driverRequestList.Length}");
                        }
                    }
                    else
                    {
                        Debug.LogWarning(1, "driverRequestList == null");
                    }
                }
                else
                {
                    Debug.LogWarning(1, "DriverRequest: no subscribers");
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(1,ex.Message);
            }
            return directControlAllowedOutsideRun;
        }

        /// <summary>
        /// Folds the runtime helpers of all plugins of all devices into one
        /// RuntimeChangedEventArgs. A plain helper forces the state to ready and the mode to
        /// inaccurate, and adds its Runtime and ElapsedRuntime to the maxima. An IRuntimeHelperEx
        /// adds to the maxima only when it is itself ready and inaccurate. Example: a plain helper
        /// with 300 and 100 plus a ready, inaccurate extended helper with 500 and 50 give ready,
        /// inaccurate, 500 and 100.
        /// </summary>
        private void OnSingleRunTimeChanged(string tooltip)
        {
            var runtimeStateEnum = RuntimeStateEnum.notApplicable;
            var timeToCompleteModeEnum = TimeToCompleteModeEnum.unknown;
            var runtimeSeconds = 0.0;
            var elapsedRuntimeSeconds = 0.0;

            foreach (var deviceDic in pluginsDictionary)
            {
                foreach (var plugInWrapper in deviceDic.Value)
                {
                    var plugIn = plugInWrapper.Plugin;
                    var runtimeHelperEx = plugIn.RuntimeHelper as IRuntimeHelperEx;
                    if (runtimeHelperEx == null)
                    {
                        runtimeStateEnum = RuntimeStateEnum.ready;
                        timeToCompleteModeEnum = TimeToCompleteModeEnum.inaccurate;
                        runtimeSeconds = Math.Max(runtimeSeconds, plugIn.RuntimeHelper.Runtime);
                        elapsedRuntimeSeconds = Math.Max(elapsedRuntimeSeconds, plugIn.RuntimeHelper.ElapsedRuntime);
                    }
                    else
                    {
                        if (runtimeHelperEx.RuntimeStateEnum == RuntimeStateEnum.ready && runtimeHelperEx.TimeToCompleteModeEnum == TimeToCompleteModeEnum.inaccurate)
                        {
                            runtimeSeconds = Math.Max(runtimeSeconds, runtimeHelperEx.Runtime);
                            elapsedRuntimeSeconds = Math.Max(elapsedRuntimeSeconds, runtimeHelperEx.ElapsedRuntime);
                        }
                        // The first extended helper encountered sets the state and mode, but a
                        // plain helper met later still overwrites them with ready and inaccurate.
                        if (runtimeStateEnum == RuntimeStateEnum.notApplicable)
                        {
                            runtimeStateEnum = runtimeHelperEx.RuntimeStateEnum;
                        }
                        if (timeToCompleteModeEnum == TimeToCompleteModeEnum.unknown)
                        {
                            timeToCompleteModeEnum = runtimeHelperEx.TimeToCompleteModeEnum;
                        }
                    }
                }
            }
            var singleRunHasRun = new RuntimeChangedEventArgs(runtimeStateEnum, timeToCompleteModeEnum, runtimeSeconds, elapsedRuntimeSeconds, tooltip);
            RuntimeChangedEvent(this, singleRunHasRun);
        }

        /// <summary>
        /// A status-bar change in any single plugin triggers a pass over every device's list, each
        /// handed to aggregatedStatusInformation.Update in dictionary order, before
        /// BasicStatesChangedEvent is raised. BasicStates reads from this same aggregate.
        /// </summary>
        private void OnSingleStatusChange()
        {
            foreach (var singlePlugInWrappers in pluginsDictionary.Values)
            {
                aggregatedStatusInformation.Update(singlePlugInWrappers);
            }
            BasicStatesChangedEvent(this, EventArgs.Empty);
        }

        /// <summary>
        /// The sender is ignored; only the changed helper's tooltip is carried into the recomputed
        /// aggregate.
        /// </summary>
        private void PlugInRuntimeChangedEvent(object sender, StatusRuntimeChangedEventArgs e)
        {
            OnSingleRunTimeChanged(e.RuntimeHelper.Tooltip);
        }

        private void PlugInStatusChangedEvent(object sender, EventArgs e)
        {
            OnSingleStatusChange();
        }
        #endregion eventhandling
    }

    /// <summary>
    /// Holds one status plugin together with its device id; the provider keeps these wrappers per
    /// device and reaches the plugin through Plugin.
    /// </summary>
    internal class PlugInWrapper
    {
        private readonly IRCStatusDashboardPlugIn plugin;

        internal PlugInWrapper(
            DeviceControl.DeviceTypeEnum deviceType, int deviceId, int columnID, string moduleName, 
            string moduleType, string instrumentConfigurationXml, 
            IInternalPlugInProvider providerEvents, InstrumentsInstrument instrumentsInstrument, bool directControlAllowedOutsideRun)
        {
            DeviceId = deviceId;
            // After construction the plugin's device number is set to the same id the wrapper
            // stores.
            plugin = InstantiatePlugIn(deviceType, deviceId, columnID, moduleName, moduleType, instrumentConfigurationXml, providerEvents, instrumentsInstrument, directControlAllowedOutsideRun);

            plugin.DeviceNumber = deviceId;
        }

        internal int DeviceId { get; }

        /// <summary>
        /// Exposes the plugin through IInternalPlugIn, which supplies the RuntimeChangedEvent,
        /// RuntimeHelper, UpdateStatus and UpdateConfiguration members the provider uses; the cast
        /// is performed on every access.
        /// </summary>
        internal IInternalPlugIn Plugin => (IInternalPlugIn) plugin;

        private static IRCStatusDashboardPlugIn InstantiatePlugIn(DeviceControl.DeviceTypeEnum deviceType, int deviceId, int columnID, 
            string moduleName, string moduleType, string instrumentConfigurationXml, 
            IInternalPlugInProvider providerEvents, InstrumentsInstrument instrumentsInstrument, 
            bool directControlAllowedOutsideRun)
        {
            // A null or empty module type yields no plugin. Every call from AddPlugin passes a
            // non-empty panel name here.
            if (string.IsNullOrEmpty(moduleType))
                return null;
            return new StatusPlugIn(deviceType, deviceId, columnID, moduleName, moduleType, 
                instrumentConfigurationXml, providerEvents, instrumentsInstrument, directControlAllowedOutsideRun);
        }
    }
}
