/*
 * Turns device events into the shared status data and into chromatogram trace channels. Both
 * status handlers follow the same path. They parse e.Value by its declared type. If the event
 * answers the pending mStatusRequest, they release the thread blocked on mWait. Then they switch
 * on the item id to write a field in SafeStatusDataObject, flip a pump flag, or raise an alarm or
 * end-of-step report. Any exception in that path is logged and rethrown as RCFatalException. The
 * channel-data handler runs under virgoDataValuesLock and routes each data point to the matching
 * trace channel by detector index and measurement type.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Agilent.RapidControl.ControlInterfaces;
using Agilent.RapidControl.SampleExtensionInterfaces;
using Agilent.RapidControl.Types;
using Velvivel.IC.Method;
using Velvivel.IC.Method.ChannelData;
using Velvivel.IC.RCNet.Communication;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.Virgo.Method;
using Channel = Velvivel.IC.RCNet.Helper.Channel;
using Timer = System.Timers.Timer;
using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.RCNet.SignalDataProvider;
using Velvivel.IC.RCNet.LogHelpers;
using Velvivel.IC.RCNet.PlugIn;

namespace Velvivel.IC.RCNet.Virgo
{
    public partial class ControlIF : ICustomControl
    {
        /// <summary>
        /// Handles dosino status events. It parses the value by e.Type, wakes a waiter whose
        /// pending request asks for this dosino item and index, and then writes the value into the
        /// ICMSBStatusList entry selected by e.Index.
        /// </summary>
        private void UpdateDosinoStatusData(DosinoStatusChangedEventArgs e)
        {
            Debug.Log(1, string.Format("DeviceId={0}, Index={1}, ItemId={2}, Type={3}, Value={4}",
                                       e.DeviceId, e.Index, e.ItemId, e.Type, e.Value));
            try
            {
                // These start at zero. A failed TryParse also sets its out value to zero, so a
                // value the parser rejects is stored as 0 or "0" rather than skipped.
                int intVal = 0;
                var doubleVal = 0.0d;
                string txt = String.Empty;

                switch (e.Type)
                {
                    case ItemValueType.Integer:
                        // The text goes through ReplaceDecimalPoint and is then parsed with
                        // current-culture defaults. The TryParse result is ignored and only the
                        // out value is used.
                        int.TryParse(e.Value.ToString().ReplaceDecimalPoint(), out intVal);
                        break;
                    case ItemValueType.Float:
                        double.TryParse(e.Value.ToString().ReplaceDecimalPoint(), out doubleVal);
                        break;
                    case ItemValueType.String:
                        txt = e.Value.ToString();
                        break;
                    // Enum items are not converted here; the Status case below casts e.Value
                    // directly instead.
                    case ItemValueType.Enum:
                        break;
                }

                // Matches only dosino requests: DosinoProperty must be set and DeviceProperty must
                // be Unknown, with the same item id and index. This method sets mWait but does not
                // clear mStatusRequest.
                if (mStatusRequest != null &&
                    mStatusRequest.DosinoProperty != Communication.DosinoPropertyEnum.Unknown && mStatusRequest.DeviceProperty == DeviceProperty.Unknown &&
                    mStatusRequest.DosinoProperty == e.ItemId && mStatusRequest.Index == e.Index)
                {
                    Debug.Log(1, "Wait for Status ready - mWait.Set");
                    mWait.Set();
                }

                // Every case indexes ICMSBStatusList by e.Index. An index outside the list throws,
                // and the catch below turns that into a fatal exception. Item ids with no case
                // only take part in the wait check above.
                switch (e.ItemId)
                {
                    case Communication.DosinoPropertyEnum.CylinderVolume:
                        // The volume is stored as the text of the parsed integer, for example 20
                        // becomes "20". A value that int.TryParse rejects becomes "0".
                        SafeStatusDataObject.ICMSBStatusList[e.Index].CylinderVolume = intVal.ToString();
                        break;
                    case Communication.DosinoPropertyEnum.Volume:
                        // doubleVal is filled only for Float items, so a Volume or DosingRate
                        // event of another type stores 0.0.
                        SafeStatusDataObject.ICMSBStatusList[e.Index].DosedVolume = doubleVal;
                        break;
                    case Communication.DosinoPropertyEnum.DosingRate:
                        SafeStatusDataObject.ICMSBStatusList[e.Index].DosingRate = doubleVal;
                        break;
                    case Communication.DosinoPropertyEnum.CockPosition:
                        var intCurPos = String.Empty;
                        // Only positive positions are shown. For example, 3 is stored as "3",
                        // while 0 or a negative value is stored as an empty string.
                        if (intVal > 0)
                        {
                            intCurPos = intVal.ToString();
                        }
                        SafeStatusDataObject.ICMSBStatusList[e.Index].CockPosition = intCurPos;
                        break;
                    case Communication.DosinoPropertyEnum.PistonPosition:
                        // intVal is filled only for Integer items, so a piston position sent as
                        // any other type is stored as 0.
                        SafeStatusDataObject.ICMSBStatusList[e.Index].PistonPosition = intVal;
                        break;
                    case Communication.DosinoPropertyEnum.SerialNumber:
                        SafeStatusDataObject.ICMSBStatusList[e.Index].SerialNumber = txt;
                        break;
                    case Communication.DosinoPropertyEnum.Status:
                        // This is a direct unboxing cast. If e.Value is not a boxed int, it throws
                        // InvalidCastException and ends in the fatal path below.
                        SafeStatusDataObject.ICMSBStatusList[e.Index].DosinoStatus = (int)e.Value;
                        break;
                }
            }
            catch (Exception ex)
            {
                // Wraps any failure, such as a bad index or cast, with the original as the inner
                // exception, logs it, and rethrows it to the caller of this handler.
                var fatalEx = new RCFatalException(string.Format("UpdateStatusData failed. Exception ({0}) {1}", ex.GetType(), ex), ex);
                Debug.LogError(Debug.Errors, fatalEx.Message);
                throw fatalEx;
            }
        }

        /// <summary>
        /// Update statusdata of given device on ControlIF.
        /// </summary>
        /// <param name="e"></param>
		private void UpdateStatusData(IcStatusChangedEventArgs e)
        {
            // Logs every field of the event before any parsing, so the raw value is on record even
            // when the handling below throws.
            Debug.Log(Debug.Information, string.Format("Index={0},ConnectionType={1},DeviceId={2},InstrumentId={3},ItemId={4},Type={5},Value={6}",
                                       e.Index, e.ConnectionType, e.DeviceId, e.InstrumentId,
                                       e.ItemId, e.Type, e.Value));
            try
            {
                // For Enum items, enumValue holds the name from Misc.GetDevicePropertyEnumType.
                // For String items it holds the text itself. Comparisons such as "Yes" or
                // PumpStateValue.STOP below depend on this.
                string enumValue = string.Empty;
                // intValue and doubleValue stay at zero unless the item's Type matches.
                // DosinoGradientPort, BuretPistonPos and the dosino volume cases store these
                // defaults as is.
                int intValue = 0;
                var doubleValue = 0.0d;

                switch (e.Type)
                {
                    case ItemValueType.Enum:
                        enumValue = Misc.GetDevicePropertyEnumType(e.ItemId, e.Value);
                        break;
                    case ItemValueType.Integer:
                        int.TryParse(e.Value.ToString().ReplaceDecimalPoint(), out intValue);
                        break;
                    case ItemValueType.Float:
                        double.TryParse(e.Value.ToString().ReplaceDecimalPoint(), out doubleValue);
                        break;
                    case ItemValueType.String:
                        enumValue = e.Value.ToString();
                        break;
                }

                // The device-property counterpart of the dosino check. It clears mStatusRequest
                // before calling mWait.Set, so no later event matches again until a new request is
                // assigned.
                if (mStatusRequest != null && mStatusRequest.DosinoProperty == Communication.DosinoPropertyEnum.Unknown && mStatusRequest.DeviceProperty != DeviceProperty.Unknown &&
                    mStatusRequest.DeviceProperty == e.ItemId && mStatusRequest.Index == e.Index)
                {
                    Debug.Log(1, "Wait for Status ready - mWait.Set");
                    mStatusRequest = null;
                    mWait.Set();
                }

                switch (e.ItemId)
                {
                    case DeviceProperty.LeakAlarm:
                        // The value is cast straight to LeakAlarmValue. On reports the alarm and
                        // Off resets to idle. Any other value throws ArgumentOutOfRangeException,
                        // which becomes an RCFatalException below.
                        switch ((LeakAlarmValue)e.Value)
                        {
                            case LeakAlarmValue.On:
                                ReportLeakAlarm();
                                break;
                            case LeakAlarmValue.Off:
                                ReportLeakAlarmResetToIdle();
                                break;
                            default:
                                throw new ArgumentOutOfRangeException("alarm");
                        }
                        break;
                    case DeviceProperty.PumpState:
                        // Only the exact name of PumpStateValue.STOP counts as stopped. Any other
                        // text, including an empty enumValue, marks the pump at e.Index as
                        // running.
                        if (enumValue ==PumpStateValue.STOP.ToString())
                        {
                            pumpOnList[e.Index] = false;
                        }
                        else
                        {
                            pumpOnList[e.Index] = true;
                        }
                        break;
                    case DeviceProperty.PumpPressureMin:
                        // The pressure and flow cases unbox e.Value as double, so they require the
                        // value to arrive as a boxed double.
                        SafeStatusDataObject.ICModuleStatusList[e.Index].PumpPMinBar = (double)e.Value;
                        break;
                    case DeviceProperty.PumpPressureMax:
                        SafeStatusDataObject.ICModuleStatusList[e.Index].PumpPMaxBar = (double)e.Value;
                        break;
                    case DeviceProperty.PumpFlowSet:
                        SafeStatusDataObject.ICModuleStatusList[e.Index].PumpFlow = (double)e.Value;
                        // A flow change at any index recomputes the gradient flow, which is always
                        // written to module entry 0.
                        SafeStatusDataObject.ICModuleStatusList[0].PumpGradientInfoFlow = GetGradientFlow();
                        break;
                    case DeviceProperty.PumpPressureActual:
                        SafeStatusDataObject.ICModuleStatusList[e.Index].PumpPressureBar = (double)e.Value;
                        break;
                    case DeviceProperty.PumpOverPressure:
                        // Reporting is edge-triggered against the PumpOverPressure flag. The first
                        // "Yes" reports, repeated "Yes" events do nothing, and any other text
                        // resets only if the flag is still set.
                        if( enumValue == "Yes" && !PumpOverPressure)
                        {
                            ReportOverPressure();                        }
                        else if(enumValue != "Yes" && PumpOverPressure)
                        {
                            PumpOverPressureResetToIdle();
                        }
                        break;
                    case DeviceProperty.PumpUnderPressure:
                        // Uses the same transition logic as overpressure, driven by the
                        // PumpUnderPressure flag.
                        if (enumValue == "Yes" && !PumpUnderPressure)
                        {
                            ReportUnderPressure();
                         }
                        else if(enumValue != "Yes" && PumpUnderPressure)
                        {
                            PumpUnderPressureResetToIdle();
                        }
                        break;
                    case DeviceProperty.InjectorState:
                        // A value of 1 means "inject"; every other value, including 0, means
                        // "fill".
                        var injectorState = "fill";
                        if ((int)e.Value == 1)
                        {
                            injectorState = "inject";
                        }
                        int numInjectors = InjectorsCount();
                        int tempIndex = e.Index;

                        // map the correct information to the correct loop
                        if (numInjectors > 1)
                        {
                            // With more than one injector, event indexes 0 and 1 are swapped. For
                            // example, an event for index 0 writes to module entry 1, while index
                            // 2 maps to itself. With a single injector, e.Index is used unchanged.
                            switch (e.Index)
                            {
                                case 0:
                                    tempIndex = 1;
                                    break;
                                case 1:
                                    tempIndex = 0;
                                    break;
                            }
                        }

                        SafeStatusDataObject.ICModuleStatusList[tempIndex].InjectorState = injectorState;
                        break;
                    case DeviceProperty.MSMAutoStepState:
                        // A value of 1 gives "on" and anything else gives "off". The same enabled
                        // variable is reused by the MSMState and MCSState cases.
                        var enabled = "off";
                        if ((int)e.Value == 1)
                        {
                            enabled = "on";
                        }
                        SafeStatusDataObject.ICModuleStatusList[e.Index].MSMAutoStepState = enabled;
                        break;
                    case DeviceProperty.MSMState:
                        enabled = "off";
                        if ((int)e.Value == 1)
                        {
                            enabled = "on";
                        }
                        SafeStatusDataObject.ICModuleStatusList[e.Index].MSMState = enabled;
                        break;
                    case DeviceProperty.DegasserState:
                        var switchState = "off";
                        // Values other than 0, 1 and 2 keep the initial "off".
                        switch ((int)e.Value)
                        {
                            case 0:
                                switchState = "off";
                                break;
                            case 1:
                                switchState = "on";
                                break;
                            case 2:
                                switchState = "error";
                                break;
                        }
                        SafeStatusDataObject.ICModuleStatusList[e.Index].DegasserState = switchState;
                        break;
                    case DeviceProperty.MCSState:
                        enabled = "off";
                        if ((int)e.Value == 1)
                        {
                            enabled = "on";
                        }
                        SafeStatusDataObject.ICModuleStatusList[e.Index].MCSState = enabled;
                        break;
                    case DeviceProperty.ColumnHeaterTolerance:
                        // Column heater tolerance, state and temperature are single fields on
                        // SafeStatusDataObject, not per-module entries, so e.Index is ignored for
                        // them.
                        SafeStatusDataObject.ColumnHeaterTolerance = (int)e.Value;
                        break;
                    case DeviceProperty.ColumnHeaterState:
                        var cHeaterStateValue = (ColumnHeaterStateValue)e.Value;
                        var cHeaterState = "off";
                        // Standby counts as off. An enum value outside On, Off and Standby still
                        // writes "off" but leaves columnHeaterIsOn unchanged.
                        switch (cHeaterStateValue)
                        {
                            case ColumnHeaterStateValue.On:
                                columnHeaterIsOn = true;
                                cHeaterState = "on";
                                break;
                            case ColumnHeaterStateValue.Off:
                                columnHeaterIsOn = false;
                                cHeaterState = "off";
                                break;
                            case ColumnHeaterStateValue.Standby:
                                cHeaterState = "off";
                                columnHeaterIsOn = false;
                                break;
                        }
                        SafeStatusDataObject.ColumnHeaterState = cHeaterState;
                        break;
                    case DeviceProperty.ColumnHeaterTemperatureActual:
                        var cHeaterTemp = 0.0d;
                        // If parsing fails, the previous temperature stays in place rather than
                        // being reset to zero.
                        if (double.TryParse(e.Value.ToString().ReplaceDecimalPoint(), out cHeaterTemp))
                        {
                            SafeStatusDataObject.ColumnHeaterTemperature = cHeaterTemp;
                        }
                        break;
                    case DeviceProperty.ColumnIDName:
                        // The column chip text fields all pass through ReplaceAllWithChar("ÿ",
                        // "-"), the same call CheckColumnChipData uses when it stores a serial.
                        SafeStatusDataObject.ICModuleStatusList[e.Index].ColumnIDName = e.Value.ToString().ReplaceAllWithChar("ÿ", "-");
                        break;
                    case DeviceProperty.ColumnIDComment:
                        SafeStatusDataObject.ICModuleStatusList[e.Index].ColumnIDComment = e.Value.ToString().ReplaceAllWithChar("ÿ", "-");
                        break;
                    case DeviceProperty.ColumnIDType:
                        SafeStatusDataObject.ICModuleStatusList[e.Index].ColumnIDType = e.Value.ToString().ReplaceAllWithChar("ÿ", "-");
                        break;
                    case DeviceProperty.ColumnIDCatNo:
                        SafeStatusDataObject.ICModuleStatusList[e.Index].ColumnIDCatNo = e.Value.ToString().ReplaceAllWithChar("ÿ", "-");
                        break;
                    case DeviceProperty.ColumnIDSerial:
                        // This runs before the serial is overwritten, because CheckColumnChipData
                        // compares the incoming value with the serial already stored for this
                        // module.
                        CheckColumnChipData(e);
                        SafeStatusDataObject.ICModuleStatusList[e.Index].ColumnIDSerial = e.Value.ToString().ReplaceAllWithChar("ÿ", "-");
                        break;
                    case DeviceProperty.ColumnIDInnerDiameter:
                        SafeStatusDataObject.ICModuleStatusList[e.Index].ColumnIDInnenDM = e.Value.ToString().ReplaceAllWithChar("ÿ", "-");
                        break;
                    case DeviceProperty.ColumnIDLength:
                        SafeStatusDataObject.ICModuleStatusList[e.Index].ColumnIDLength = e.Value.ToString().ReplaceAllWithChar("ÿ", "-");
                        break;
                    case DeviceProperty.ColumnIDMaximumPressure:
                        double columnIDMaximumPressureBar;
                        // A value that does not parse leaves the previous maximum pressure
                        // untouched.
                        if (double.TryParse(e.Value.ToString().ReplaceDecimalPoint(), out columnIDMaximumPressureBar))
                        {
                            SafeStatusDataObject.ICModuleStatusList[e.Index].ColumnIDMaximumPressureBar = columnIDMaximumPressureBar;
                        }
                        // The column status is re-requested only after StatusInitialized is set;
                        // before that, this event only stores the value.
                        if (StatusInitialized)
                        {
                            //not at startup
                            GetColumnIDStatus(e.Index);
                        }                                    
                        break;
                    case DeviceProperty.ColumnIDMonitoringInjectCount:
                        SafeStatusDataObject.ICModuleStatusList[e.Index].ColumnIDInjectCount = e.Value.ToString().ReplaceAllWithChar("ÿ", "-");
                        break;
                    case DeviceProperty.ColumnIDMonitoringOperationTime:
                        double columnIDOperationTime;
                        if (double.TryParse(e.Value.ToString().ReplaceDecimalPoint(), out columnIDOperationTime))
                        {
                            // The time is rounded to whole units and formatted
                            // culture-independently. For example, 123.6 becomes "124"; with
                            // default midpoint rounding, 122.5 becomes "122".
                            columnIDOperationTime = Math.Round(columnIDOperationTime, 0);
                            SafeStatusDataObject.ICModuleStatusList[e.Index].ColumnIDOperationTime = columnIDOperationTime.ToString(CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            Debug.LogWarning(1, $"Unable to parse {e.ItemId}. Value = {e.Value}");
                        }
                        break;
                    case DeviceProperty.ColumnIDParticleSize:
                        SafeStatusDataObject.ICModuleStatusList[e.Index].ColumnIDParticel = e.Value.ToString().ReplaceAllWithChar("ÿ", "-");
                        break;
                    case DeviceProperty.ConductivityDetectorConductivity:
                        {
                            // The raw integer is scaled so that the full positive int range maps
                            // to 10000. For example, a raw value of 214748365 gives about 1000.0,
                            // and 2147483647 gives 10000.0.
                            var cond = ((double)intValue) / ((Math.Pow(2, 31) - 1) / 10000.0); //2147483647.0
                            var pol = 1;
                            try
                            {
                                // Polarity 1 inverts the sign. If the detector lookup throws, for
                                // example because the index is missing, the exception is swallowed
                                // and the sign stays positive.
                                if (MethodDataObject.ConductivityDetectors[e.Index].Polarity == 1)
                                {
                                    pol = -1;
                                }
                            }
                            catch
                            { }
                            SafeStatusDataObject.ICModuleStatusList[e.Index].ConductivityDetectorConductivity = cond * pol;
                            break;
                        }
                    case DeviceProperty.PeristalticMSMRate:
                        // This is a direct int unboxing cast, so a value of any other boxed type
                        // throws.
                        SafeStatusDataObject.ICModuleStatusList[e.Index].PeristalticMSMRate = (int) e.Value;
                        break;
                    case DeviceProperty.PeristalticMSMDirection:
                        var direction = (Direction) e.Value;
                        var dirVal = "backward";
                        // Only FORWARD gives "forward"; every other direction value is stored as
                        // "backward".
                        switch (direction)
                        {
                            case Direction.BACKWARD:
                                {
                                    dirVal = "backward";
                                    break;
                                }
                            case Direction.FORWARD:
                                {
                                    dirVal = "forward";
                                    break;
                                }
                        }
                        SafeStatusDataObject.ICModuleStatusList[e.Index].PeristalticMSMDirection = dirVal;
                        break;
                    case DeviceProperty.PeristalticMSMState:
                        var peristalticMSMState = (PeristalticMSMStateValue)e.Value;
                        var state = "off";
                        // Only On marks the peristaltic pump as running. StandBy, Off and Error
                        // clear the flag and show "off". Any other enum value leaves the flag as
                        // it was but still stores "off".
                        switch (peristalticMSMState)
                        {
                            case PeristalticMSMStateValue.On:
                                {
                                    peristalticPumpOnList[e.Index] = true;
                                    state = "on";
                                    break;
                                }
                            case PeristalticMSMStateValue.StandBy:
                                {
                                    peristalticPumpOnList[e.Index] = false;
                                    state = "off";
                                    break;
                                }
                            case PeristalticMSMStateValue.Off:
                                {
                                    peristalticPumpOnList[e.Index] = false;
                                    state = "off";
                                    break;
                                }
                            case PeristalticMSMStateValue.Error:
                                {
                                    peristalticPumpOnList[e.Index] = false;
                                    state = "off";
                                    break;
                                }
                        }
                        SafeStatusDataObject.ICModuleStatusList[e.Index].PeristalticMSMState = state;
                        break;
                    case DeviceProperty.MSMLastStepping:
                        // The value is unboxed as int and handed to SecToMin, and the result is
                        // stored as the last stepping time.
                        double lastSteppingInMin = SecToMin((int)e.Value);
                        SafeStatusDataObject.ICModuleStatusList[e.Index].MSMLastStepping = lastSteppingInMin;
                        break;
                    case DeviceProperty.VaDetectorCellState:
                        // Enum.Parse accepts a member name or a numeric string. An unknown name
                        // throws ArgumentException and ends in the fatal path. A numeric string
                        // for an undefined member parses and then falls through as "off".
                        OnOff onOff = (OnOff) Enum.Parse(typeof (OnOff), e.Value.ToString());
                        var vaCellState = "off";
                        switch (onOff)
                        {
                            case OnOff.Off:
                                vaCellState = "off";
                                break;
                            case OnOff.On:
                                vaCellState = "on";
                                break;
                        }
                        SafeStatusDataObject.ICModuleStatusList[e.Index].VaDetectorCellState = vaCellState;
                        // The text state and the boolean are set together, so both always agree
                        // for the same event.
                        SafeStatusDataObject.ICModuleStatusList[e.Index].VaDetectorCellIsOn = onOff == OnOff.On;
                        break;
                    case DeviceProperty.VaDetectorInfoCharge:
                        // The VA detector info values unbox e.Value as double, just like the pump
                        // pressures.
                        SafeStatusDataObject.ICModuleStatusList[e.Index].VaDetectorInfoCharge = (double)e.Value;
                        break;
                    case DeviceProperty.VaDetectorInfoCurrent:
                        SafeStatusDataObject.ICModuleStatusList[e.Index].VaDetectorInfoCurrent = (double)e.Value;
                        break;
                    case DeviceProperty.VaDetectorInfoPotential:
                        SafeStatusDataObject.ICModuleStatusList[e.Index].VaDetectorInfoPotential = (double)e.Value;
                        break;
                    case DeviceProperty.VaDetectorInfoTemp:
                        SafeStatusDataObject.ICModuleStatusList[e.Index].VaDetectorInfoTemp = (double)e.Value;
                        break;
                    case DeviceProperty.RemoteBoxInputs:
                        // Remote box inputs and outputs are kept as the value's ToString text in
                        // the ICMSBStatusList entry, not in the module list.
                        SafeStatusDataObject.ICMSBStatusList[e.Index].InputSignal= e.Value.ToString();
                        break;
                    case DeviceProperty.RemoteBoxOutputs:
                        SafeStatusDataObject.ICMSBStatusList[e.Index].OutputSignal = e.Value.ToString();
                        break;
                    case DeviceProperty.DosinoGradientPort:
                        // Unlike BuretCockPos, this writes even zero, so a failed parse or a
                        // non-Integer item shows "0".
                        SafeStatusDataObject.ICMSBStatusList[e.Index].CockPosition = intValue.ToString();
                        break;
                    case DeviceProperty.BuretActualVolume:
                        SafeStatusDataObject.ICMSBStatusList[e.Index].DosedVolume = doubleValue;
                        break;
                    case DeviceProperty.BuretPistonPos:
                        SafeStatusDataObject.ICMSBStatusList[e.Index].PistonPosition = intValue;
                        break;
                    case DeviceProperty.DosinoDosingMode:
                        // Only the Regeneration dosing mode triggers a report; all other modes are
                        // ignored.
                        if (enumValue == DosinoDosingMode.Regeneration.ToString())
                        {
                            ReportStartOfRegeneration(e.Index);
                        }
                        break;
                    case DeviceProperty.DosinoGradientVolume:
                        double curNextVolume = doubleValue;
                        // the first reading of NextVolume is the ActualVolume !
                        if (curNextVolume >= 0)
                        {
                            SafeStatusDataObject.ICMSBStatusList[e.Index].DosedVolume = curNextVolume;

                            // Both volumes are rounded to three decimals before comparing. For
                            // example, 9.9996 rounds to 10.000 and reaches a total of 10.0. The
                            // idle check makes the end report fire once per dose, until
                            // DosinoGradientRatio sets the status to busy again.
                            if (Math.Round(curNextVolume,3) >= Math.Round(DoseInGradientTotalVolume[e.Index],3) &&  
                                SafeStatusDataObject.ICMSBStatusList[e.Index].DosinoDoseInGradientStatus != (int)DeviceState.DOS_STAT_IDLE)
                            {
                                SafeStatusDataObject.ICMSBStatusList[e.Index].DosinoDoseInGradientStatus = (int)DeviceState.DOS_STAT_IDLE;
                                // The dosing rate is zeroed here because later DosinoGradientFlow
                                // events only write it while a regeneration or dose-in-gradient is
                                // active.
                                SafeStatusDataObject.ICMSBStatusList[e.Index].DosingRate = 0.0;
                                ReportEndOfDoseInGradient(e.Index);
                            }
                        }
                        break;
                    case DeviceProperty.BuretCockPos:
                        // Zero or negative positions are ignored, so the last positive cock
                        // position stays shown.
                        if (intValue > 0)
                        {
                            SafeStatusDataObject.ICMSBStatusList[e.Index].CockPosition = intValue.ToString();
                        }
                        break;
                    case DeviceProperty.DosinoGradientFlow:
                        //DosingRate is not reseted to 0 after last dosing.
                        //DosinoRegenerationStatus acts as a write lock for the DosingRate
                        if (IsPartOfRegeneration(e.Index) || IsPartOfDoseInGradient(e.Index))
                        {
                            SafeStatusDataObject.ICMSBStatusList[e.Index].DosingRate = doubleValue;
                        }
                        break;
                    case DeviceProperty.DosinoGradientRatio:
                        // A ratio event marks dose-in-gradient as busy. The DosinoGradientVolume
                        // case later sets it back to idle once the total volume is reached.
                        SafeStatusDataObject.ICMSBStatusList[e.Index].DosinoDoseInGradientStatus = (int)DeviceState.DOS_STAT_BUSY;
                        break;
                    case DeviceProperty.DosinoRegenerationVolume:
                        // The regeneration volume both marks the regeneration as busy and updates
                        // the dosed volume from the Float value.
                        SafeStatusDataObject.ICMSBStatusList[e.Index].DosinoRegenerationStatus = (int)DeviceState.DOS_STAT_BUSY;
                        SafeStatusDataObject.ICMSBStatusList[e.Index].DosedVolume = doubleValue;
                        break;
                    case DeviceProperty.DosinoRegenerationIdle:
                        // The idle and stop-dosing events both end the regeneration by setting it
                        // to idle.
                        SafeStatusDataObject.ICMSBStatusList[e.Index].DosinoRegenerationStatus = (int)DeviceState.DOS_STAT_IDLE;
                        break;
                    case DeviceProperty.DosinoRegenerationStopDosing:
                        SafeStatusDataObject.ICMSBStatusList[e.Index].DosinoRegenerationStatus = (int)DeviceState.DOS_STAT_IDLE;
                        break;
                    case DeviceProperty.DosinoRegenerationError:
                        // This status code is set as a raw number rather than a
                        // DeviceState member.
                        SafeStatusDataObject.ICMSBStatusList[e.Index].DosinoRegenerationStatus = 35;
                        break;
                    case DeviceProperty.DosinoRegenerationMoveToEndVol:
                    case DeviceProperty.DosinoRegenerationMoveToSolutionPos:
                    case DeviceProperty.DosinoRegenerationAspirateSolution:
                    case DeviceProperty.DosinoRegenerationMoveToDosePos:
                    case DeviceProperty.DosinoRegenerationDoseSolution:
                    case DeviceProperty.DosinoRegenerationStopGoPos:
                    case DeviceProperty.DosinoRegenerationStopMakeStep:
                        // Each intermediate regeneration step keeps the status at busy; the idle,
                        // stop or error events are what end it.
                        SafeStatusDataObject.ICMSBStatusList[e.Index].DosinoRegenerationStatus = (int)DeviceState.DOS_STAT_BUSY;
                        break;
                    case DeviceProperty.DosinoGradientStateError:
                        //Unbekannt. Kommt bei der Wartung der Pumpe vor.
                        break;
                }              
            }
            catch (Exception ex)
            {
                var fatalEx = new RCFatalException(string.Format("UpdateStatusData failed. Exception ({0}) {1}", ex.GetType(), ex), ex);
                Debug.LogError(Debug.Errors, fatalEx.Message);
                // Logs the full event arguments on a separate line, so the failing input is
                // recorded next to the wrapped exception.
                Debug.LogError(Debug.Errors, $"Arguments: Index={e.Index},ConnectionType={e.ConnectionType},DeviceId={e.DeviceId},InstrumentId={e.InstrumentId},ItemId={e.ItemId},Type={e.Type},Value={e.Value}");
                throw fatalEx;
            }
        }

        /// <summary>
        /// Acts only when the incoming serial contains "ÿÿ" and the stored serial is empty or
        /// "N/A". In that case it stores the converted serial and raises a log error that aborts
        /// the current run only. Otherwise it does nothing, and the caller writes the serial
        /// itself.
        /// </summary>
        private void CheckColumnChipData(IcStatusChangedEventArgs e)
        {
            //check if chip is OK, not corrupted
            if (!string.IsNullOrEmpty(e.Value.ToString()) && e.Value.ToString().Contains("ÿÿ"))
            {
                if (string.IsNullOrEmpty(SafeStatusDataObject.ICModuleStatusList[e.Index].ColumnIDSerial) ||
                    SafeStatusDataObject.ICModuleStatusList[e.Index].ColumnIDSerial == "N/A")
                {
                    //chip is now corrupted but was not corrupted before
                    //check if this happened while a connection between instrument and plugin was already established
                    //--> at the beginning there are no columnchipdata available -> ICModuleStatusList[e.index].ColumnIDSerial is empty too
                    //--> so we use this as safety

                    //there is a mistake in 1.1.2.137 so that the ChipStatus is updated independant from want is written here
                    SafeStatusDataObject.ICModuleStatusList[e.Index].ColumnIDSerial = e.Value.ToString().ReplaceAllWithChar("ÿ", "-");

                    //user log
                    IList<IList<string>> executionParamList = LogHelper.Instance.GetParamList(null, (e.Index + 1).ToString(), "", "", "", "", "", "", configDataObject.DeviceName, "");
                    IList<IList<string>> instrumentParamList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                    string msg = LogHelper.Instance.GetErrorMessage(LogExecutionType.UpdateState, LogActionType.ColumnChipDataCorrupt, ExecutionState.failed, executionParamList, instrumentParamList);
                    // The same message is passed as both text arguments.
                    RaiseLogError(ELogErrorCodes.eLogAndAbortCurrentRunOnly, msg, msg, false);
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="traceValues"></param>
        /// <param name="time"></param>
        /// <param name="data"></param>
        private void UpdateTraceValues(LastTraceValues traceValues, double[] time, double[] data)
        {
            Debug.Log(1, string.Empty);
            // Replaces the contents completely: the trace is cleared and then refilled by position
            // from time and data. The loop length comes from data, so time needs at least as many
            // entries. Empty data leaves the trace empty.
            traceValues.Clear();
            for (int ii = 0; ii < data.Length; ii++)
            {
                traceValues.Add(time[ii], new DoubleTraceValue(data[ii]));
            }
        }

        /// <summary>
        /// collects the datapoint in the collections traceTimes and traceValues.
        /// The interval for raising the signals in signalraising()-method is the corresponding 
        /// position varable
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VirgoControlDevice_ChannelDataChangedEvent(object sender, ChannelDataChangedEventArgs e)
        {
            // Logs each incoming point at Information level before it is routed.
            Debug.Log(Debug.Information, string.Format("Index={0}, DeviceId={1}, InstrumentId={2}, MeasurementType={3}, Time={4}, Value={5}",
                                        e.Index, e.DeviceId, e.InstrumentId, e.DataPoint.MeasurementType, e.DataPoint.Time, e.DataPoint.Value));
            // The channel search and AddDataPoint run under virgoDataValuesLock, so they do not
            // interleave with other code holding that lock.
            lock (virgoDataValuesLock)
            {
                Channel currentChannel;
                switch (e.DataPoint.MeasurementType)
                {
                    case Velvivel.IC.Method.MeasurementType.Conductivity:
                    case Velvivel.IC.Method.MeasurementType.BackPressure:
                    case Velvivel.IC.Method.MeasurementType.PeristalticPumpPressure:
                    case Velvivel.IC.Method.MeasurementType.ColumnHeaterRuntime:
                    case Velvivel.IC.Method.MeasurementType.ColumnHeaterTemperature:
                    case Velvivel.IC.Method.MeasurementType.HPGP1:
                        // Find returns the first channel with the same detector index and
                        // measurement type, or null if none is configured.
                        currentChannel = chromTraceChannels.Find(chan => chan.DetectorIndex == e.Index && chan.MeasurementType == e.DataPoint.MeasurementType);
                        break;
                    case Velvivel.IC.Method.MeasurementType.VAPotentialU:
                        // The potential is divided by 10 before it is stored, for example a raw
                        // 250 becomes 25. The division writes back into e.DataPoint, so the event
                        // arguments also hold the scaled value afterwards.
                        e.DataPoint.Value = (e.DataPoint.Value) / 10f;
                        currentChannel = chromTraceChannels.Find(chan => chan.DetectorIndex == e.Index && chan.MeasurementType == e.DataPoint.MeasurementType);
                        break;
                    case Velvivel.IC.Method.MeasurementType.VACurrent:
                        currentChannel = chromTraceChannels.Find(chan => chan.DetectorIndex == e.Index && chan.MeasurementType == e.DataPoint.MeasurementType);
                        break;
                    case Velvivel.IC.Method.MeasurementType.PressurePump1:
                        currentChannel = chromTraceChannels.Find(chan => chan.DetectorIndex == e.Index && chan.MeasurementType == e.DataPoint.MeasurementType);
                        break;
                    // 004's names for what the channels hold: VA current (nA) in the Charge channel,
                    // VA charge (nC) in the Integrated channel, pump pressure in the Pressure channel.
                    case Velvivel.IC.Method.MeasurementType.Current:
                    case Velvivel.IC.Method.MeasurementType.Charge:
                    case Velvivel.IC.Method.MeasurementType.Temperature:
                        // Maps point types to channel types: a Current point goes to the Charge
                        // channel, a Charge point to the Integrated channel, and a Temperature
                        // point to the Pressure channel.
                        var channelType = e.DataPoint.MeasurementType == Velvivel.IC.Method.MeasurementType.Current ? Velvivel.IC.Method.MeasurementType.Charge
                            : e.DataPoint.MeasurementType == Velvivel.IC.Method.MeasurementType.Charge ? Velvivel.IC.Method.MeasurementType.Integrated : Velvivel.IC.Method.MeasurementType.Pressure;
                        currentChannel = chromTraceChannels.Find(chan => chan.DetectorIndex == e.Index && chan.MeasurementType == channelType);
                        break;
                    default:
                        // Any other measurement type throws here. There is no catch in this
                        // handler, so the exception reaches whoever raised the event.
                        throw new ArgumentOutOfRangeException();
                }

                // A point for a channel that is not configured is dropped silently.
                if (currentChannel == null)
                {
                    return;
                }
                currentChannel.AddDataPoint(e.DataPoint);
            }
        }
    }
}
