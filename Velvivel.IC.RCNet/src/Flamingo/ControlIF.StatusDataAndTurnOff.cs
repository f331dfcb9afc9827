/*
 * Turns device status events and turn-off requests into updates of the shared Flamingo status
 * data. Sample-processor events (UpdateStatusData) and Dosino/MSB events (UpdateDosinoStatusData)
 * are parsed by value type and written into SafeStatusDataObject by the event's index. When an
 * event matches the pending mStatusRequest, the handler clears that request and sets mWait, which
 * ends a caller's Wait early. TurnOffComponents acts only for the Flamingo status plug-in type: it
 * signals turnOffComponentsPerformed and can abort the run. GetAnalyticalResultData reports one
 * key/value entry for each configured MSB device.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Agilent.RapidControl.AnalyticalResults;
using Agilent.RapidControl.AutoConfigControlInterfaces;
using Agilent.RapidControl.ControlInterfaces;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.KeyValueInterfaces;
using Agilent.RapidControl.ResourceInterfaces;
using Agilent.RapidControl.SampleExtensionInterfaces;
using Agilent.RapidControl.Types;
using IC.SampleCenter;
using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.RCNet.Attributes;
using Velvivel.IC.RCNet.Communication;
using Velvivel.IC.RCNet.Flamingo.RunTimeEventsArgs;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.PlugIn;
using Velvivel.IC.RCNet.ResourceProvider;

namespace Velvivel.IC.RCNet.Flamingo
{
    /// <summary>
    ///     This control interface handles all flamingo module control and communication.
    /// </summary>
    public partial class ControlIF : IRCControlAutosampler, IRCControlDeviceStatus, IRCControlDeviceActivityState,
        IRCControlRun, IRCControlDeviceControl, IRCControlPreSequencePhase, IRCControlPostSequencePhase,
        IRCControlExtendRun, IRCControlPretreatUpload, IRCControlMethodUpload, IRCControlBasicStates,
        IRCControlInjectionInfo, IRCResourcesProvider,
        IRCControlDeviceGroupRuntime, IRCAutoConfigControlIF, IRCPostAutoConfigIF, IRCControlIFSampleExtension, ICustomControl, IRCControlAnalyticalResults
    {
        #region [private variables]

        private static readonly object DataObjectLock = new object();
        private static readonly double[] EmptyDoubleArray = new double[0];
        private static readonly object ThreadStateUpdateLock = new object();
        private static readonly object StatusDataObjectLock = new object();

        #endregion

        #region [public variables]

        /// <summary>
        /// Requests that should be handled with Get response and NOT Set together into commands
        /// </summary>
        public static readonly IList<string> ReqRespCmds = new List<string>(new[]{"GetStateOfPump"});

        #endregion

        #region [Private Classes]
        /// <summary>
        /// Resource provider whose only member is a fixed id that is set once in the constructor
        /// and never changed afterwards.
        /// </summary>
        private class ControllingWrapper : IResourceMethodProvider
        {
            public ControllingWrapper()
            {
                ResourceId = "controling";

            }

            /// <summary>
            /// Gets the unique provider id.
            /// </summary>
            [DriverResourceIgnore]
            public string ResourceId { get; private set; }
        }
        #endregion

        #region [private Enumerations]

        /// <summary>
        /// Declared in lifecycle order, from Unused through Initializing, Initialized and Starting
        /// to Completed.
        /// </summary>
        private enum SequencePhase
        {
            Unused,
            Initializing,
            Initialized,
            Starting,
            Completed
        }

        #endregion

        #region [public Methods]

        /// <summary>
        /// When aborting a run, stop all Dosinos.
        /// </summary>
        private void StopDosinos()
        {
            // Passed by ref so the device call can fill in the command text. If flamingoDevice is
            // null the call is skipped, and an empty string is still logged as an information
            // message.
            string command = string.Empty;
            flamingoDevice?.StopDosinos(LogHelpers.LogExecutionType.RunningEngine, ref command);
            RaiseLogError(ELogErrorCodes.eLogInformationMessage, command, command);
        }

        /// <summary>
        /// Does nothing unless the device is connected. StatusPluginType defaults to All, and only
        /// FlamingoStatusUI leads to any action.
        /// </summary>
        public void TurnOffComponents(bool abortRun, DirectCommand directCommand)
        {
            Debug.Log(1, string.Empty);
            BasicState basicState = BasicState;
            var statusPluginType = StatusPlugIn.StatusPluginType.All;
            if (basicState.ConnectionState == EDeviceConnectionStates.Connected)
            {
                // Scans every parameter, so if more than one carries the StatusPluginType id, the
                // last one wins.
                foreach (var commandParam in directCommand.Params)
                {
                    if (commandParam.ID == (int)FlamingoDevicePropertySet.StatusPluginType)
                    {
                        statusPluginType = (StatusPlugIn.StatusPluginType)commandParam.Value;
                    }
                }

                Debug.Log(1,
                    "statusPluginType=" + statusPluginType);

                // Every named plug-in type except FlamingoStatusUI is accepted and ignored. Only
                // an enum value outside the listed cases throws.
                switch (statusPluginType)
                {
                    case StatusPlugIn.StatusPluginType.All:
                        break;
                    case StatusPlugIn.StatusPluginType.PumpsAndInjectors:
                        break;
                    case StatusPlugIn.StatusPluginType.ColumnOvensAndColumns:
                        break;
                    case StatusPlugIn.StatusPluginType.Detectors:
                        break;
                    case StatusPlugIn.StatusPluginType.AllOtherModules:
                        break;
                    case StatusPlugIn.StatusPluginType.MsbDevices:
                        break;
                    case StatusPlugIn.StatusPluginType.AliasStatusUI:
                        break;
                    case StatusPlugIn.StatusPluginType.EluentPMStatusUI:
                        break;
                    case StatusPlugIn.StatusPluginType.UVVISStatusUI:
                        break;
                    case StatusPlugIn.StatusPluginType.FlamingoStatusUI:
                        // The turn-off event is signalled before AbortRun, so anything waiting on
                        // it is released even when the abort follows.
                        turnOffComponentsPerformed.Set();
                        if (abortRun)
                            AbortRun();

                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

            }
        }

        /// <summary>
        /// Only stores the new engine state and logs it. Nothing else reacts to the change here.
        /// </summary>
        public void SetTimeProgramEngineState(TimeProgramEngineState state)
        {
            Debug.Log(1, string.Format("state={0}", state));
            timeProgramEngineState = state;
        }

        #endregion
        #region [private Methods]

        /// <summary>
        /// Always writes to the first module status entry. Any exception, such as one from an empty
        /// status list, is logged and not rethrown.
        /// </summary>
        private void UpdateRackPositionStatus(string position)
        {
            try
            {
                var safeStatusDataObject = SafeStatusDataObject;
                safeStatusDataObject.FlamingoModuleStatusList[0].RackPosition = position;
            }
            catch (Exception ex)
            {
                Debug.LogError(1, ex.Message);
            }
        }

        /// <summary>
        /// Update NonSP status data items for connected Flamingo devices
        /// Updated status items are already defined in the StatusDataObject class
        /// </summary>
        private void UpdateDosinoStatusData(
            DosinoStatusChangedEventArgs e)
        {
            Debug.Log(1, string.Format("DeviceId={0}, Index={1}, ItemId={2}, Type={3}, Value={4}", e.DeviceId, e.Index, e.ItemId, e.Type, e.Value));
            try
            {
                // Defaults stay in place when parsing fails or the type does not match. For
                // example, a Float event leaves valueInt at 0, and an Enum event fills none of the
                // three.
                var valueInt = 0;
                var valueDouble = 0.0;
                var valueString = String.Empty;

                switch (e.Type)
                {
                    case ItemValueType.Integer:
                        // ReplaceDecimalPoint runs before parsing, for both the integer and the
                        // float value.
                        Int32.TryParse(e.Value.ToString().ReplaceDecimalPoint(), out valueInt);
                        break;
                    case ItemValueType.Float:
                        Double.TryParse(e.Value.ToString().ReplaceDecimalPoint(), out valueDouble);
                        break;
                    case ItemValueType.String:
                        valueString = e.Value.ToString();
                        break;
                    case ItemValueType.Enum:
                        break;
                }

                if (mStatusRequest != null)
                {
                    // The request must be a Dosino request (no SP property) with the same item id
                    // and index. Clearing mStatusRequest before mWait.Set means one event answers
                    // one request only.
                    if (mStatusRequest.DosinoProperty != DosinoPropertyEnum.Unknown && mStatusRequest.SPProperty == SPProperty.Unknown && mStatusRequest.DosinoProperty == e.ItemId &&
                        mStatusRequest.Index == e.Index)
                    {
                        Debug.Log(1, "Wait for Status ready - mWait.Set");
                        mStatusRequest = null;
                        mWait.Set();
                    }
                }

                // Item ids are compared as raw numbers, and each known id updates one field of the
                // MSB status entry at e.Index. Unknown ids are ignored.
                switch ((uint)e.ItemId)
                {
                    case 10001:
                        Debug.Log(3, String.Format("FlamingoMSBStatusList[{0}].CylinderVolume = {1}", e.Index, valueInt.ToString()));
                        SafeStatusDataObject.FlamingoMSBStatusList[e.Index].CylinderVolume = valueInt.ToString();
                        break;
                    case 10002:
                        SafeStatusDataObject.FlamingoMSBStatusList[e.Index].DosedVolume = valueDouble;
                        break;
                    case 10005:
                        SafeStatusDataObject.FlamingoMSBStatusList[e.Index].DosingRate = valueDouble;
                        break;

                    case 10004:
                        string cockPosition = string.Empty;
                        // A value of 0 or less is shown as an empty position. For example, 3
                        // becomes "3", while 0 becomes "".
                        if (valueInt > 0)
                        {
                            cockPosition = valueInt.ToString();
                        }
                        Debug.Log(3, String.Format("FlamingoMSBStatusList[{0}].CockPosition = {1}", e.Index, valueInt.ToString()));
                        SafeStatusDataObject.FlamingoMSBStatusList[e.Index].CockPosition = cockPosition;
                        break;
                    case 10006:
                        SafeStatusDataObject.FlamingoMSBStatusList[e.Index].PistonPosition = valueInt;
                        break;

                    case 10007:
                        SafeStatusDataObject.FlamingoMSBStatusList[e.Index].SerialNumber = valueString;
                        break;
                    case 10003:
                        // Uses an unboxing cast of the raw e.Value instead of valueInt, so e.Value
                        // must hold a boxed int here.
                        SafeStatusDataObject.FlamingoMSBStatusList[e.Index].DosinoStatus = (int)e.Value;
                        break;
                }

            }
            catch (Exception exc)
            {
                // Any failure, including a bad index into the MSB list, is wrapped in an
                // RCFatalException, logged and rethrown to the event's caller.
                var ex = new RCFatalException($"UpdateStatusData failed. Exception ({exc.GetType()}) {exc}", exc);
                Debug.LogError(1, ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Update SP status data items for connected Flamingo modules
        /// Updated status items are already defined in the StatusDataObject class
        /// </summary>
        private void UpdateStatusData(
            SpStatusChangedEventArgs e)
        {
            // Mirrors UpdateDosinoStatusData, but the values are keyed by SPProperty and errors
            // are not propagated.
            Debug.Log(1, string.Format("DeviceId={0}, Index={1}, SPProperty={2}, Type={3}, Value={4}", e.DeviceID, e.Index, e.SPProperty, e.Type, e.Value));
            try
            {
                var valueInt = 0;
                var valueDouble = 0.0;
                var valueString = String.Empty;

                switch (e.Type)
                {
                    case ItemValueType.Integer:
                        Int32.TryParse(e.Value.ToString().ReplaceDecimalPoint(), out valueInt);
                        break;
                    case ItemValueType.Float:
                        Double.TryParse(e.Value.ToString().ReplaceDecimalPoint(), out valueDouble);
                        break;
                    case ItemValueType.String:
                        valueString = e.Value.ToString();
                        break;
                    case ItemValueType.Enum:
                        break;
                }

                if (mStatusRequest != null)
                {
                    // The request must be an SP request (no Dosino property) with the same
                    // SPProperty and index before the waiting caller is released.
                    if (mStatusRequest.DosinoProperty == DosinoPropertyEnum.Unknown && mStatusRequest.SPProperty != SPProperty.Unknown &&
                        mStatusRequest.SPProperty == e.SPProperty && mStatusRequest.Index == e.Index)
                    {
                        Debug.Log(1, "Wait for Status ready - mWait.Set");
                        mStatusRequest = null;
                        mWait.Set();
                    }
                }

                // SP events also cover Dosino-style values and remote box signals. Those go into
                // FlamingoMSBStatusList at the same index rather than into the module list.
                switch (e.SPProperty)
                {
                    case SPProperty.ArmPosition:
                        // The arm angle is reported as a float.
                        SafeStatusDataObject.FlamingoModuleStatusList[e.Index].ArmPosition = (int)valueDouble;
                        break;
                    case SPProperty.Status:
                        SafeStatusDataObject.FlamingoModuleStatusList[e.Index].Status = valueInt;
                        break;
                    case SPProperty.LiftPosition:
                        SafeStatusDataObject.FlamingoModuleStatusList[e.Index].LiftPosition = valueInt;
                        break;
                    case SPProperty.PeristalticPumpRate:
                        SafeStatusDataObject.FlamingoModuleStatusList[e.Index].PeristalticPumpRate = (int)valueInt;
                        // The sign of the rate gives the state and direction. For example, -5
                        // gives "on" and "backward", and 0 gives "off" and "forward" because the
                        // direction test is >= 0.
                        SafeStatusDataObject.FlamingoModuleStatusList[e.Index].PeristalticPumpState = valueInt == 0 ? "off" : "on";
                        SafeStatusDataObject.FlamingoModuleStatusList[e.Index].PeristalticPumpDirection = valueInt >= 0 ? "forward" : "backward";
                        // peristalticPumpOnList must have an entry for every index that events can
                        // carry, or this assignment fails.
                        peristalticPumpOnList[e.Index] = (valueInt != 0);
                        break;
                    case SPProperty.RackName:
                        // The same reported value is stored as both the rack name and the rack
                        // type.
                        SafeStatusDataObject.FlamingoModuleStatusList[e.Index].RackName = e.Value.ToString();
                        SafeStatusDataObject.FlamingoModuleStatusList[e.Index].RackType = e.Value.ToString();
                        // Receiving the rack type marks the rack as initialised; rackIsInitialized
                        // is signalled before the device is set to no error.
                        rackIsInitialized.Set();
                        // Receiving a rack name clears the device error state each time one
                        // arrives.
                        RaiseSetDeviceErrorState(EDeviceErrorStates.NoError);
                        break;
                    case SPProperty.RackPosition:
                        // The numeric position is stored as text. For example, a reported 7
                        // becomes "7".
                        SafeStatusDataObject.FlamingoModuleStatusList[e.Index].RackPosition = valueInt.ToString();
                        break;
                    case SPProperty.RemoteBoxInputs:
                        SafeStatusDataObject.FlamingoMSBStatusList[e.Index].InputSignal = e.Value.ToString();
                        break;
                    case SPProperty.RemoteBoxOutputs:
                        SafeStatusDataObject.FlamingoMSBStatusList[e.Index].OutputSignal = e.Value.ToString();
                        break;
                    case SPProperty.TowerStirrerRate:
                        // Same derivation as the peristaltic pump: a rate of 0 is "off", and a
                        // negative rate means "backward".
                        SafeStatusDataObject.FlamingoModuleStatusList[e.Index].StirrerRate = (int)valueInt;
                        SafeStatusDataObject.FlamingoModuleStatusList[e.Index].StirrerState = valueInt == 0 ? "off" : "on";
                        SafeStatusDataObject.FlamingoModuleStatusList[e.Index].StirrerDirection = valueInt >= 0 ? "forward" : "backward";
                        // stirrerOnList must have an entry for every index that events can carry,
                        // or this assignment fails.
                        stirrerOnList[e.Index] = (valueInt != 0);
                        break;
                    case SPProperty.CylinderVolume:
                        SafeStatusDataObject.FlamingoMSBStatusList[e.Index].CylinderVolume = valueInt.ToString();
                        break;
                    case SPProperty.DosedVolume:
                        SafeStatusDataObject.FlamingoMSBStatusList[e.Index].DosedVolume = valueDouble;
                        break;
                    case SPProperty.DosingRate:
                        SafeStatusDataObject.FlamingoMSBStatusList[e.Index].DosingRate = valueDouble;
                        break;
                    case SPProperty.DosinoStatus:
                        SafeStatusDataObject.FlamingoMSBStatusList[e.Index].DosinoStatus = valueInt;
                        break;
                    case SPProperty.CockPosition:
                        SafeStatusDataObject.FlamingoMSBStatusList[e.Index].CockPosition = valueInt.ToString();
                        break;
                    case SPProperty.PistonPosition:
                        SafeStatusDataObject.FlamingoMSBStatusList[e.Index].PistonPosition = valueInt;
                        break;
                    case SPProperty.DosinoSerialNumber:
                        SafeStatusDataObject.FlamingoMSBStatusList[e.Index].SerialNumber = valueString;
                        break;
                }

            }
            catch (Exception exc)
            {
                // Unlike the Dosino handler, the wrapped exception is only logged, so a failed
                // update does not reach the event's caller.
                var ex = new RCFatalException($"UpdateStatusData failed. Exception ({exc.GetType()}) {exc}", exc);
                Debug.LogError(1, ex.Message);
            }
        }

        /// <summary>
        ///     Waits in a loop to enable check status flags resp. refresh status
        /// </summary>
        /// <param name="milliseconds">Time to wait (max.)</param>
        private void Wait(int milliseconds)
        {
            // Skipped entirely once aborted is set, so no caller blocks after an abort.
            if (aborted == false)
            {
                // Reset clears any earlier signal, so the wait ends only on a later Set from a
                // status handler or on timeout.
                mWait.Reset();
                mWait.WaitOne(milliseconds);
            }
        }

        /// <summary>
        /// resultNumber is only logged. The same device list is reported whatever number is asked
        /// for.
        /// </summary>
        public void
            GetAnalyticalResultData(int resultNumber, out IRCAnalyticalResultData[] resultData, out IRCAnalyticalResultDataInfo resultDataInfo)
        {
            Debug.Log(1, $"resultNumber={resultNumber}");
            /* Report as many entries as MSB devices we have. */
            IRCKeyValue[] customKeyValues = new IRCKeyValue[configDataObject.Instrument.MsbDevices.Count];
            for (int i = 0; i < configDataObject.Instrument.MsbDevices.Count; i++)
            {
                // A null description becomes an empty alias, which is then used as both the key
                // and the display name.
                string alias = configDataObject.Instrument.MsbDevices[i].Description ?? "";
                // Type "800" gives Dosino text with its dosing unit volume. For example, serial
                // 123 with volume 20 gives "Dosino 123; Dosing unit 20 ml". Any other type gives
                // "Remotebox " followed by the serial.
                string value = configDataObject.Instrument.MsbDevices[i].Type == "800" ?
                    "Dosino " + configDataObject.Instrument.MsbDevices[i].Serial + "; Dosing unit " + configDataObject.Instrument.MsbDevices[i].Volume + " ml" :
                    "Remotebox " + configDataObject.Instrument.MsbDevices[i].Serial;
                customKeyValues[i] = new KeyValueString(alias, alias, value);
            }

            // All device entries are packed into a single result data object.
            resultData = new[] {new AnalyticalResultData(customKeyValues)};
            resultDataInfo = new AnalyticalResultDataInfo(true);
       }
        #endregion
    }
}
