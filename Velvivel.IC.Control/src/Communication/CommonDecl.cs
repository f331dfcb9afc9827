/*
 * Holds the shared command-list types and a set of static lookups that connect device parameter
 * numbers, named device properties, device type codes and value types. GetDevicePropertyItemID
 * turns a DeviceProperty into an item number plus set and get type codes. GetDevicePropertyID runs
 * the other way, from a number back to a property, and the two tables do not match entry for
 * entry. GetItemValueType and GetDevicePropertyItemValueType each pick an ItemValueType, which
 * GetItemValue then uses to turn answer text into an int, a double or the text itself.
 * CreateCommand builds a Command with fixed starting values, AddPacketToMainArray hands a packet
 * to a MainThread, and IsValidData checks an answer against its query type. The class has no
 * fields, so calls share no state.
 */
#region Using Directives

using System;
using System.Collections.Generic;

using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.Control.Common;
using Velvivel.IC.Control.Utility;

#endregion

namespace Velvivel.IC.Control.Communication
{
    /// <summary>
    /// Shared types and lookup tables between device parameter numbers, named properties and value
    /// types. Every lookup catches its own exceptions and falls back to a default value instead of
    /// throwing.
    /// </summary>
    internal static class CommonDecl
    {
        /// <summary>
        /// Item für die Befehlsliste
        /// </summary>
        internal struct Condition
        {
            /// <summary>
            /// A Condition is a value type. Reading one out of a List&lt;Condition&gt; by index
            /// yields a copy, so changing State or StartTime on that copy leaves the entry stored
            /// in the list unchanged until the copy is written back at the same index.
            /// </summary>
            public int ServiceID;
            public int ItemID;
            public int Index;
            public CompareOperator CompareOperator;
            /// <summary>
            /// DesiredValue is always held as text. ValueType says whether that text stands for a
            /// long, a double or a string, as the Valuetype member notes show.
            /// </summary>
            public Valuetype ValueType;
            public string DesiredValue;
            /// <summary>
            /// On a Condition created with new Condition() or default, TimeOut is 0 and StartTime
            /// is DateTime.MinValue. Both must be filled in before either means anything.
            /// </summary>
            public int TimeOut;
            public System.DateTime StartTime;
            public ConditionState State;
        }

        internal enum ConditionState
        {
            /// <summary>
            /// Because Unknown is 0, new Condition() and default(Condition) both begin in this
            /// state without any assignment.
            /// </summary>
            Unknown = 0,
            Completed = 1,
            WaitingForReturnValue = 2
        }

        /// <summary>
        /// The numbers 1 to 3 are fixed values. Zero is left unused, so a default-initialised
        /// Condition has no valid value type.
        /// </summary>
        internal enum Valuetype
        {                             // Values 
            Integer = 1,              // long
            Float = 2,                // double
            String = 3                // string
        }

        /// <summary>
        /// As with Valuetype, zero is not a member, so a Condition created with default values
        /// holds no valid operator.
        /// </summary>
        internal enum CompareOperator
        {
            Equal = 1,
            NotEqual = 2,
            Less = 3,
            Greater = 4
        }

        /// <summary>
        /// Tells whether an answer string fits the query type it came with. Only select answers
        /// (int) and float answers (double) are actually parsed. The other listed types are always
        /// accepted. A type number outside the enum falls through the switch, returns false and
        /// logs a warning.
        /// </summary>
        public static bool IsValidData(string value, int type)
        {
            bool returnValue = false;

            // The int is cast to QUERY_TYPE without a range check. C# allows any int in that cast,
            // and a value that names no member simply matches no case below.
            switch ((Common.COMMONid.QUERY_TYPE)type)
            {
                // These types accept any string without looking at it, including null and empty.
                case Common.COMMONid.QUERY_TYPE.QUERY_STRING: returnValue = true; break;
                case Common.COMMONid.QUERY_TYPE.QUERY: returnValue = true; break;
                case Common.COMMONid.QUERY_TYPE.QUERY_MEANING: returnValue = true; break;
                // Select answers must be whole numbers in int range. "3" passes, while "3.0", "",
                // null and "4000000000" all fail int.TryParse and lead to the warning below.
                case Common.COMMONid.QUERY_TYPE.QUERY_SELECT_ANSWER: int tmpSelectValue; returnValue = int.TryParse(value, out tmpSelectValue); break;
                // double.TryParse here uses the current culture. GetItemValue first normalises the
                // decimal point before parsing, so a value accepted in one place can still be
                // rejected in the other.
                case Common.COMMONid.QUERY_TYPE.QUERY_FLOAT_ANSWER: double tmpFloatValue; returnValue = double.TryParse(value, out tmpFloatValue); break;
                // The STRING, USTRING and BIN answer types are likewise accepted without reading
                // value.
                case Common.COMMONid.QUERY_TYPE.QUERY_STRING_ANSWER: returnValue = true; break;
                case Common.COMMONid.QUERY_TYPE.QUERY_USTRING_ANSWER: returnValue = true; break;
                case Common.COMMONid.QUERY_TYPE.QUERY_BIN_ANSWER: returnValue = true; break;
            }

            if (!returnValue)
            {
                // A warning is written for each rejected answer. When type is not a QUERY_TYPE
                // member, the enum formats as its plain number in the message.
                Debug.GetInstance().LogFormat(LogLevel.WARN, "Invalid data: value={0}, type={1}", value, (Common.COMMONid.QUERY_TYPE)type);
            }

            return returnValue;
        }

        /// <summary>
        /// Exceptions from AddPacket are logged and swallowed, so the caller never learns that a
        /// packet was not queued.
        /// </summary>
        internal static void AddPacketToMainArray(MainThread mainThread, Packet packet)
        {
            try
            {
                // With no main thread the packet is simply dropped, and nothing is logged.
                if (mainThread == null) return;
                mainThread.AddPacket(packet);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(LogLevel.WARN, "{0}", ex);
            }
            finally
            {
            }
        }

        /// <summary>
        /// Shortest overload. It is chosen when three ints come before the condition lists, and it
        /// sends both sid and pid as -1 to the full overload. The three overloads differ only in
        /// how many leading ints they take, so adding or dropping one int argument quietly switches
        /// the overload and shifts every number into a different parameter.
        /// </summary>
        internal static Command CreateCommand(int device, int index, int nid, List<Condition> preConditions, List<Condition> postConditions, int setType, Command.COMMAND_TYPE commandType, Command.ITEM_TYPE itemType, string value, string meaningValue = "")
        {
            return CreateCommand(-1, -1, device, index, nid, preConditions, postConditions, setType, commandType, itemType, value, meaningValue);
        }

        /// <summary>
        /// Passes the caller's sid through unchanged and only pid as -1. Of the two shorter
        /// overloads, this is the one through which SID can be set.
        /// </summary>
        internal static Command CreateCommand(int sid, int device, int index, int nid, List<Condition> preConditions, List<Condition> postConditions, int setType, Command.COMMAND_TYPE commandType, Command.ITEM_TYPE itemType, string value, string meaningValue = "")
        {
            return CreateCommand(sid, -1, device, index, nid, preConditions, postConditions, setType, commandType, itemType, value, meaningValue);
        }

        /// <summary>
        /// Every command starts as READY_TO_SEND with a 60 timeout, a new Guid, and a UTC send time
        /// taken now. The shorter overloads pass -1 for sid and pid. The condition lists are stored
        /// as given, not copied, and a null is returned only when the initializer throws.
        /// </summary>
        internal static Command CreateCommand(int sid, int pid, int device, int index, int nid, List<Condition> preConditions, List<Condition> postConditions, int setType, Command.COMMAND_TYPE commandType, Command.ITEM_TYPE itemType, string value, string meaningValue = "")
        {
            // Declared outside the try so that the catch can fall through to the return. If the
            // initializer throws, the assignment never happens and the null from here is what the
            // caller gets.
            Command command = null;

            try
            {
                // C# builds the object in a temporary and stores it in command only after every
                // property assignment has finished. A throwing setter therefore never leaves a
                // half-built Command in command. SendTime from DateTime.Now.ToUniversalTime() is
                // the same instant as DateTime.UtcNow, so any comparison against it must also use
                // UTC.
                command = new Command
                {
                    Guid = Guid.NewGuid(),
                    DeviceID = device,
                    Index = index,
                    ItemType = itemType,
                    NID = nid,
                    PID = pid,
                    PreConditions = preConditions,
                    PostConditions = postConditions,
                    OriginValue = null,
                    Response = null,
                    SendTime = DateTime.Now.ToUniversalTime(),
                    SetType = setType,
                    SID = sid,
                    State = Command.COMMAND_STATE.READY_TO_SEND,
                    TimeOut = 60,
                    Type = commandType,
                    Value = value,
                    MeaningValue = meaningValue
                };
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown. That is what leaves command null for
                // the return below.
                Debug.GetInstance().LogErrorFormat(LogLevel.WARN, "{0}", ex);
            }

            return command;
        }

        /// <summary>
        /// Reverse direction of GetDevicePropertyItemID: turns a parameter number back into a
        /// DeviceProperty. Where two properties share one number, only one can come back. For
        /// example, 11534 always gives MSMStepTime and never MSMStepTimeSet. The newer module
        /// properties from 11690 upward and the burette, Dosino and eluent module properties have
        /// no case here, so nothing maps to them and their numbers, where they have any, come back
        /// Unknown.
        /// </summary>
        internal static DeviceProperty GetDevicePropertyID(int paramID)
        {
            DeviceProperty device = DeviceProperty.Unknown;

            try
            {
                // A switch on an int matches by value, so case order has no effect. Two identical
                // case labels would not compile, which is why each number can stand for only one
                // property here.
                switch (paramID)
                {
                    // 11250 and 11254 both map to ConductivityDetectorState, but the forward
                    // lookup turns that property only into 11254. So 11250 can be read here but is
                    // never produced by GetDevicePropertyItemID.
                    case 11250: device = DeviceProperty.ConductivityDetectorState; break;
                    case 11270: device = DeviceProperty.LeakSensor; break;
                    case 11271: device = DeviceProperty.LeakSensorActive; break;
                    case 11272: device = DeviceProperty.LeakAlarm; break;
                    case 11364: device = DeviceProperty.PowerSupplyState; break;
                    case 11029: device = DeviceProperty.PumpType; break;
                    case 11033: device = DeviceProperty.PumpOrderNumber; break;
                    case 11048: device = DeviceProperty.PumpMaterial; break;
                    case 11028: device = DeviceProperty.PumpSerialNumber; break;
                    case 11043: device = DeviceProperty.PumpFlowRangeMin; break;
                    case 11044: device = DeviceProperty.PumpFlowRangeMax; break;
                    case 11031: device = DeviceProperty.PumpCorrectionFactor; break;
                    case 11066: device = DeviceProperty.PumpFlowSet; break;
                    case 11128: device = DeviceProperty.PumpStartIncFlow; break;
                    case 11071: device = DeviceProperty.PumpPressLowDelay; break;
                    case 11103: device = DeviceProperty.PumpFlowActual; break;
                    case 11107: device = DeviceProperty.PumpPressureActual; break;
                    // PumpPressureTime has no entry in GetDevicePropertyItemID, so this mapping
                    // works in one direction only. A property with no item there comes back as -1.
                    case 11109: device = DeviceProperty.PumpPressureTime; break;
                    case 11070: device = DeviceProperty.PumpPressureMin; break;
                    case 11073: device = DeviceProperty.PumpPressureMax; break;
                    case 11106: device = DeviceProperty.PumpState; break;
                    case 11112: device = DeviceProperty.PumpOverPressure; break;
                    case 11113: device = DeviceProperty.PumpUnderPressure; break;
                    case 11067: device = DeviceProperty.PumpPressureLimits; break;
                    case 11012: device = DeviceProperty.PumpIdentState; break;
                    case 11027: device = DeviceProperty.PumpHeadState; break;
                    case 11198: device = DeviceProperty.InjectorState; break;
                    case 11199: device = DeviceProperty.InjectorStartPosition; break;
                    case 11193: device = DeviceProperty.InjectorStartPositionSet; break;
                    case 11179: device = DeviceProperty.InjectorIdentState; break;

                    case 11425: device = DeviceProperty.DegasserState; break;
                    case 11427: device = DeviceProperty.DegasserRate; break;
                    case 11405: device = DeviceProperty.DegasserOperationTime; break;
                    case 11401: device = DeviceProperty.DegasserIdentState; break;

                    case 11229: device = DeviceProperty.PeristalticMSMState; break;
                    case 11230: device = DeviceProperty.PeristalticMSMDirection; break;
                    case 11226: device = DeviceProperty.PeristalticMSMDirectionSet; break;
                    case 11231: device = DeviceProperty.PeristalticMSMRate; break;
                    case 11227: device = DeviceProperty.PeristalticMSMRateSet; break;
                    case 11205: device = DeviceProperty.PeristalticMSMIdentState; break;

                    case 11172: device = DeviceProperty.MSMState; break;
                    case 11535: device = DeviceProperty.MSMLastStepping; break;
                    // The writable MSMStepTimeSet shares this number, but this lookup can never
                    // return it. A caller that needs to tell read and write apart must keep the
                    // property it asked for.
                    case 11534: device = DeviceProperty.MSMStepTime; break;
                    case 11533: device = DeviceProperty.MSMAutoStepState; break;
                    case 11155: device = DeviceProperty.MSMIdentState; break;

                    case 11394: device = DeviceProperty.MCSState; break;
                    case 11396: device = DeviceProperty.MCSRate; break;
                    case 11374: device = DeviceProperty.MCSOperationTime; break;
                    case 11370: device = DeviceProperty.MCSIdentState; break;

                    case 11351: device = DeviceProperty.ColumnHeaterState; break;
                    case 11348: device = DeviceProperty.ColumnHeaterTemperatureSet; break;
                    case 11355: device = DeviceProperty.ColumnHeaterTemperatureActual; break;
                    case 11356: device = DeviceProperty.ColumnHeaterFuse; break;
                    case 11357: device = DeviceProperty.ColumnHeaterTolerance; break;

                    case 11280: device = DeviceProperty.ColumnIDName; break;
                    case 11287: device = DeviceProperty.ColumnIDComment; break;
                    case 11281: device = DeviceProperty.ColumnIDType; break;
                    case 11297: device = DeviceProperty.ColumnIDInnerDiameter; break;
                    case 11298: device = DeviceProperty.ColumnIDLength; break;
                    case 11299: device = DeviceProperty.ColumnIDParticleSize; break;
                    case 11283: device = DeviceProperty.ColumnIDSerial; break;
                    case 11282: device = DeviceProperty.ColumnIDCatNo; break;
                    case 11290: device = DeviceProperty.ColumnIDMaximumPressure; break;
                    case 11303: device = DeviceProperty.ColumnIDMonitoringInject; break;
                    case 11304: device = DeviceProperty.ColumnIDMonitoringInjectCount; break;
                    case 11305: device = DeviceProperty.ColumnIDMonitoringMaxInjectCount; break;
                    case 11306: device = DeviceProperty.ColumnIDMonitoringTime; break;
                    case 11307: device = DeviceProperty.ColumnIDMonitoringOperationTime; break;
                    case 11308: device = DeviceProperty.ColumnIDMonitoringMaxOperationTime; break;
                    case 11320: device = DeviceProperty.ColumnIDInfoMaxFlow; break;
                    case 11321: device = DeviceProperty.ColumnIDInfoMaxPressure; break;

                    case 11253: device = DeviceProperty.ConductivityDetectorState1; break;
                    case 11254: device = DeviceProperty.ConductivityDetectorState; break;
                    case 11256: device = DeviceProperty.ConductivityDetectorCellTemperature; break;
                    case 11236: device = DeviceProperty.ConductivityDetectorType; break;
                    case 11237: device = DeviceProperty.ConductivityDetectorSerialNumber; break;
                    case 11246: device = DeviceProperty.ConductivityDetectorCellConstant; break;
                    case 11245: device = DeviceProperty.ConductivityDetectorThermostat; break;
                    case 11255: device = DeviceProperty.ConductivityDetectorConductivity; break;
                    case 11244: device = DeviceProperty.ConductivityDetectorTemperatureCoefficient; break;
                    case 11007: device = DeviceProperty.ConductivityDetectorWarningLimit; break;
                    case 11003: device = DeviceProperty.ConductivityDetectorMeasureConductivity; break;
                    case 11005: device = DeviceProperty.ConductivityDetectorMeasureDrift; break;
                    case 11004: device = DeviceProperty.ConductivityDetectorMeasureNoise; break;

                    case 8003: device = DeviceProperty.RemoteBoxOutputs; break;
                    case 8004: device = DeviceProperty.RemoteBoxInputs; break;

                    case 11083: device = DeviceProperty.PumpGradientHighK; break;
                    case 11148: device = DeviceProperty.PumpGradientInfoFlow; break;
                    case 11079: device = DeviceProperty.PumpGradientHighVT; break;
                    case 11147: device = DeviceProperty.PumpGradientInfoState; break;

                    case 11542: device = DeviceProperty.VaDetectorIdentType; break;
                    case 11543: device = DeviceProperty.IcVaDetectorIdentSerial; break;

                    case 11560: device = DeviceProperty.VaDetectorInfoTemp; break;
                    case 11553: device = DeviceProperty.VaDetectorErrorValue; break;
                    case 11555: device = DeviceProperty.VaDetectorInfoRaw; break;

                    case 11573: device = DeviceProperty.VaDetectorHeaterInfoTolerance; break;

                    case 11614: device = DeviceProperty.VaDetectorCellidInfoState; break;
                    case 11626: device = DeviceProperty.VaDetectorAdjustDataOpuPotOffs; break;
                    case 11628: device = DeviceProperty.VaDetectorAdjustDataPotGrobSlope; break;
                    case 11629: device = DeviceProperty.VaDetectorInfoPotential; break;
                    case 11630: device = DeviceProperty.VaDetectorCellIdIdentType; break;

                    case 11667: device = DeviceProperty.VaDetectorInfoCurrent; break;
                    case 11668: device = DeviceProperty.VaDetectorInfoCharge; break;

                    // The numbers from 100099 upward lie above the 11xxx block. Each of them maps
                    // one to one, with the same number in GetDevicePropertyItemID.
                    case 100099: device = DeviceProperty.VaDetectorRegsRawRv; break;
                    case 100101: device = DeviceProperty.VaDetectorRegsRawMux1; break;
                    case 100102: device = DeviceProperty.VaDetectorRegsRawMux2; break;

                    case 100351: device = DeviceProperty.VaDetectorDiagActStatus; break;
                    case 100352: device = DeviceProperty.VaDetectorDiagActStatusData; break;

                    // Only this case catches 3145728, so CommonStatus is never the result of a
                    // reverse lookup.
                    case 3145728: device = DeviceProperty.VaDetectorInfoStatus; break;
                    // IcVaDetectorIdentSerial at 11543 and VaDetectorIdentSerial at 100326 are two
                    // separate properties with separate numbers in both directions.
                    case 100326: device = DeviceProperty.VaDetectorIdentSerial; break;
                }
            }
            catch (Exception ex)
            {
                // Logged and swallowed. The method then returns whatever device held, which is
                // Unknown unless a case had already run.
                Debug.GetInstance().LogErrorFormat(LogLevel.WARN, "{0}", ex);
            }
            finally
            {

            }
            // Any number not listed gives DeviceProperty.Unknown, which GetDevicePropertyItemID
            // maps back to -1.
            return device;
        }

        /// <summary>
        /// Translates a property into a device item number and, by reference, the set and get type
        /// codes, a device override and a read-only flag. The return value is -1 for Unknown, for
        /// any property not listed, and when an exception occurs.
        /// </summary>
        internal static int GetDevicePropertyItemID(DeviceProperty deviceProperty, ref int device, ref int setType, ref int getType, ref bool readOnly)
        {
            // Stays -1 unless a case sets it. A property with no case and a lookup that threw both
            // come back as -1, so the caller cannot tell them apart and must treat -1 as "do not
            // send".
            int itemID = -1;

            try
            {
                // This default set type is reset on every call, while getType, device and readOnly
                // are only ever written, never reset. The caller must pass them in with its own
                // defaults, and a property that sets none of them leaves the caller's values
                // untouched.
                setType = 2816;
                // Properties with no case here, such as the burette, Dosino and eluent module
                // properties and PumpPressureTime, fall through with itemID -1. By then setType
                // has already been reset to 2816.
                switch (deviceProperty)
                {
                    #region Unknown
                    // Unknown returns before the switch ends, but setType has already been
                    // overwritten with 2816 by then.
                    case DeviceProperty.Unknown: itemID = -1; return itemID;
                    #endregion

                    #region Common

                    // CommonStatus shares item 3145728 with VaDetectorInfoStatus further down. The
                    // value-type table lists them as Enum and Integer, but GetItemValue parses
                    // both with int.TryParse, so an answer of "7" becomes the int 7 either way.
                    case DeviceProperty.CommonStatus: itemID = 3145728; break;

                    #endregion

                    #region Common Device required values

                    case DeviceProperty.LeakSensor: itemID = 11270; break;
                    // readOnly is only ever assigned true in this switch. If a caller reuses one
                    // flag, looking up LeakSensorActive and then LeakSensor leaves it true for
                    // LeakSensor as well.
                    case DeviceProperty.LeakSensorActive: itemID = 11271; readOnly = true; break;
                    case DeviceProperty.LeakAlarm: itemID = 11272; readOnly = true; break;

                    case DeviceProperty.PowerSupplyState: itemID = 11364; break;

                    #endregion

                    #region Pump required

                    // A case like this, which sets only itemID, returns item 11029 with setType
                    // 2816. getType and device stay exactly as the caller passed them in.
                    case DeviceProperty.PumpType: itemID = 11029; break;
                    case DeviceProperty.PumpOrderNumber: itemID = 11033; break;
                    case DeviceProperty.PumpMaterial: itemID = 11048; break;
                    case DeviceProperty.PumpSerialNumber: itemID = 11028; break;
                    case DeviceProperty.PumpFlowRangeMin: itemID = 11043; break;
                    case DeviceProperty.PumpFlowRangeMax: itemID = 11044; break;
                    case DeviceProperty.PumpCorrectionFactor: itemID = 11031; break;
                    case DeviceProperty.PumpFlowSet: itemID = 11066; break;
                    case DeviceProperty.PumpStartIncFlow: itemID = 11128; break;
                    case DeviceProperty.PumpPressLowDelay: itemID = 11071; break;
                    case DeviceProperty.PumpFlowActual: itemID = 11103; readOnly = true; break;
                    case DeviceProperty.PumpPressureActual: itemID = 11107; readOnly = true; break;
                    case DeviceProperty.PumpPressureMin: itemID = 11070; break;
                    case DeviceProperty.PumpPressureMax: itemID = 11073; break;
                    case DeviceProperty.PumpState: itemID = 11106; readOnly = true; break;
                    case DeviceProperty.PumpOverPressure: itemID = 11112; readOnly = true; break;
                    case DeviceProperty.PumpUnderPressure: itemID = 11113; readOnly = true; break;
                    case DeviceProperty.PumpPressureLimits: itemID = 11067; break;
                    case DeviceProperty.PumpIdentState: itemID = 11012; readOnly = true; break;
                    case DeviceProperty.PumpHeadState: itemID = 11027; readOnly = true; break;

                    #endregion

                    #region Injector required

                    // The injector state and start position are read-only. The writable start
                    // position is a separate property, InjectorStartPositionSet, with its own item
                    // 11193.
                    case DeviceProperty.InjectorState: itemID = 11198; readOnly = true; break;
                    case DeviceProperty.InjectorStartPosition: itemID = 11199; readOnly = true; break;
                    case DeviceProperty.InjectorStartPositionSet: itemID = 11193; break;
                    case DeviceProperty.InjectorIdentState: itemID = 11179; break;

                    #endregion

                    #region Degasser required

                    case DeviceProperty.DegasserState: itemID = 11425; readOnly = true; break;
                    case DeviceProperty.DegasserRate: itemID = 11427; readOnly = true; break;
                    // DegasserOperationTime is the one degasser entry not marked read-only.
                    case DeviceProperty.DegasserOperationTime: itemID = 11405; break;
                    case DeviceProperty.DegasserIdentState: itemID = 11401; readOnly = true; break;

                    #endregion

                    #region PeristalticMSM

                    case DeviceProperty.PeristalticMSMState: itemID = 11229; readOnly = true; break;
                    case DeviceProperty.PeristalticMSMDirection: itemID = 11230; readOnly = true; break;
                    // Direction and rate each come as a read-only item and a separate writable
                    // item: 11230 and 11226 for direction, 11231 and 11227 for rate.
                    case DeviceProperty.PeristalticMSMDirectionSet: itemID = 11226; break;
                    case DeviceProperty.PeristalticMSMRate: itemID = 11231; readOnly = true; break;
                    case DeviceProperty.PeristalticMSMRateSet: itemID = 11227; break;
                    case DeviceProperty.PeristalticMSMIdentState: itemID = 11205; readOnly = true; break;

                    #endregion

                    #region MSM rquired

                    case DeviceProperty.MSMState: itemID = 11172; readOnly = true; break;
                    case DeviceProperty.MSMLastStepping: itemID = 11535; readOnly = true; break;
                    case DeviceProperty.MSMStepTime: itemID = 11534; readOnly = true; break;
                    // MSMStepTime and MSMStepTimeSet share item 11534. Only the readOnly flag
                    // separates the read property from the writable one.
                    case DeviceProperty.MSMStepTimeSet: itemID = 11534; break;
                    // MSMAutoStepState is left writable, unlike MSMState, MSMLastStepping and
                    // MSMIdentState around it.
                    case DeviceProperty.MSMAutoStepState: itemID = 11533; break;
                    case DeviceProperty.MSMIdentState: itemID = 11155; readOnly = true; break;

                    #endregion

                    #region MCS required

                    case DeviceProperty.MCSState: itemID = 11394; readOnly = true; break;
                    case DeviceProperty.MCSRate: itemID = 11396; readOnly = true; break;
                    // MCSOperationTime is the one MCS entry not marked read-only.
                    case DeviceProperty.MCSOperationTime: itemID = 11374; break;
                    case DeviceProperty.MCSIdentState: itemID = 11370; readOnly = true; break;

                    #endregion

                    #region ColumnHeater required

                    case DeviceProperty.ColumnHeaterState: itemID = 11351; readOnly = true; break;
                    // Together with ConductivityDetectorTemperatureCoefficient, this is one of
                    // only two cases using getType 8196 and setType 5636. Traced through
                    // GetItemValueType, 8196 hits its exact test and gives Float. 5636 & 0xFF00 =
                    // 5632 matches no family and gives String.
                    case DeviceProperty.ColumnHeaterTemperatureSet: itemID = 11348; getType = 8196; setType = 5636; break;
                    case DeviceProperty.ColumnHeaterTemperatureActual: itemID = 11355; readOnly = true; break;
                    case DeviceProperty.ColumnHeaterFuse: itemID = 11356; readOnly = true; break;
                    case DeviceProperty.ColumnHeaterTolerance: itemID = 11357; readOnly = true; break;

                    #endregion

                    #region Column required

                    // The column identity entries set getType to 0 and setType to 5888, and 0x0000
                    // here is the same value as the plain 0 used below. Through GetItemValueType,
                    // 0 gives Integer, and 5888 & 0xFF00 = 5888 matches no family, so it gives
                    // String.
                    case DeviceProperty.ColumnIDName: getType = 0x0000; setType = 5888; itemID = 11280; break;
                    case DeviceProperty.ColumnIDComment: getType = 0x0000; setType = 5888; itemID = 11287; break;
                    case DeviceProperty.ColumnIDType: getType = 0x0000; setType = 5888; itemID = 11281; break;
                    // InnerDiameter, Length and ParticleSize set no type codes. They keep the
                    // default setType 2816 and the caller's getType, unlike the text entries
                    // around them.
                    case DeviceProperty.ColumnIDInnerDiameter: itemID = 11297; break;
                    case DeviceProperty.ColumnIDLength: itemID = 11298; break;
                    case DeviceProperty.ColumnIDParticleSize: itemID = 11299; break;
                    // Same codes as ColumnIDName, only assigned in a different order. The order of
                    // assignments inside one case has no effect on the result.
                    case DeviceProperty.ColumnIDSerial: setType = 5888; getType = 0; itemID = 11283; break;
                    case DeviceProperty.ColumnIDCatNo: setType = 5888; getType = 0; itemID = 11282; break;
                    case DeviceProperty.ColumnIDMaximumPressure: setType = 5888; getType = 0; itemID = 11290; break;

                    #endregion

                    #region Conductivity Detector required

                    case DeviceProperty.ConductivityDetectorState1: itemID = 11253; readOnly = true; break;
                    case DeviceProperty.ConductivityDetectorState: itemID = 11254; readOnly = true; break;
                    case DeviceProperty.ConductivityDetectorType: itemID = 11236; readOnly = true; break;
                    // This entry sets setType 5888 and still marks the item read-only, as the
                    // RemoteBox entries also do.
                    case DeviceProperty.ConductivityDetectorSerialNumber: setType = 5888; getType = 0; itemID = 11237; readOnly = true; break;
                    case DeviceProperty.ConductivityDetectorCellConstant: itemID = 11246; break;
                    case DeviceProperty.ConductivityDetectorThermostat: itemID = 11245; break;
                    case DeviceProperty.ConductivityDetectorConductivity: itemID = 11255; break;
                    // Uses the same code pair as ColumnHeaterTemperatureSet, so GetItemValueType
                    // gives Float for its get code 8196 and String for its set code 5636.
                    case DeviceProperty.ConductivityDetectorTemperatureCoefficient: itemID = 11244; getType = 8196; setType = 5636; break;
                    case DeviceProperty.ConductivityDetectorCellTemperature: itemID = 11256; break;
                    // Setting device to -1 lets the caller address this item without a
                    // module-specific device number. The same holds for the other three measure
                    // items and for the RemoteBox items.
                    case DeviceProperty.ConductivityDetectorWarningLimit: device = -1; itemID = 11007; break;
                    case DeviceProperty.ConductivityDetectorMeasureConductivity: device = -1; itemID = 11003; break;
                    case DeviceProperty.ConductivityDetectorMeasureDrift: device = -1; itemID = 11005; break;
                    case DeviceProperty.ConductivityDetectorMeasureNoise: device = -1; itemID = 11004; break;

                    #endregion

                    #region RemoteBox required

                    // RemoteBox items carry their own get and set types and are still marked
                    // read-only, so the set type given here is never meant to produce a write from
                    // this mapping.
                    case DeviceProperty.RemoteBoxOutputs: getType = 8448; setType = 5888; itemID = 8003; device = -1; readOnly = true; break;
                    case DeviceProperty.RemoteBoxInputs: getType = 8448; setType = 5888; itemID = 8004; device = -1; readOnly = true; break;

                    #endregion

                    #region Gradient Pump required

                    // The gradient pump items set no type codes and no read-only flag. They return
                    // the 2816 default set type and leave the caller's getType, device and
                    // readOnly untouched.
                    case DeviceProperty.PumpGradientHighK: itemID = 11083; break;
                    case DeviceProperty.PumpGradientInfoFlow: itemID = 11148; break;
                    case DeviceProperty.PumpGradientHighVT: itemID = 11079; break;
                    case DeviceProperty.PumpGradientInfoState: itemID = 11147; break;

                    #endregion

                    #region Column Monitoring

                    // All eight monitoring and column info entries use getType 0 and setType 5888,
                    // the same as the column identity entries, and none of them is marked
                    // read-only.
                    case DeviceProperty.ColumnIDMonitoringInject: setType = 5888; getType = 0; itemID = 11303; break;
                    case DeviceProperty.ColumnIDMonitoringInjectCount: setType = 5888; getType = 0; itemID = 11304; break;
                    case DeviceProperty.ColumnIDMonitoringMaxInjectCount: setType = 5888; getType = 0; itemID = 11305; break;
                    case DeviceProperty.ColumnIDMonitoringTime: setType = 5888; getType = 0; itemID = 11306; break;
                    case DeviceProperty.ColumnIDMonitoringOperationTime: setType = 5888; getType = 0; itemID = 11307; break;
                    case DeviceProperty.ColumnIDMonitoringMaxOperationTime: setType = 5888; getType = 0; itemID = 11308; break;
                    case DeviceProperty.ColumnIDInfoMaxFlow: setType = 5888; getType = 0; itemID = 11320; break;
                    case DeviceProperty.ColumnIDInfoMaxPressure: setType = 5888; getType = 0; itemID = 11321; break;

                    #endregion

                    #region VA Detejcto

                    // No VA detector entry sets readOnly, so the flag comes back for all of them
                    // exactly as the caller passed it in.
                    case DeviceProperty.VaDetectorIdentType: itemID = 11542; break;
                    case DeviceProperty.IcVaDetectorIdentSerial: itemID = 11543; break;

                    // Info

                    case DeviceProperty.VaDetectorErrorValue: itemID = 11553; break;
                    case DeviceProperty.VaDetectorInfoRaw: itemID = 11555; break;

                    case DeviceProperty.VaDetectorHeaterInfoTolerance: itemID = 11573; break;

                    case DeviceProperty.VaDetectorCellidInfoState: itemID = 11614; break;

                    case DeviceProperty.VaDetectorInfoTemp: itemID = 11560; break;

                    case DeviceProperty.VaDetectorAdjustDataOpuPotOffs: itemID = 11626; break;
                    case DeviceProperty.VaDetectorAdjustDataPotGrobSlope: itemID = 11628; break;

                    case DeviceProperty.VaDetectorInfoPotential: itemID = 11629; break;

                    // Besides the two diagnosis entries below, this is the only VA detector entry
                    // with its own type codes. The others keep setType 2816 and the caller's
                    // getType.
                    case DeviceProperty.VaDetectorCellIdIdentType: itemID = 11630; setType = 5888; getType = 0; break;

                    case DeviceProperty.VaDetectorInfoCurrent: itemID = 11667; break;
                    case DeviceProperty.VaDetectorInfoCharge: itemID = 11668; break;

                    // Copy from documentation-regs

                    case DeviceProperty.VaDetectorRegsRawRv: itemID = 100099; break;
                    case DeviceProperty.VaDetectorRegsRawMux1: itemID = 100101; break;
                    case DeviceProperty.VaDetectorRegsRawMux2: itemID = 100102; break;

                    // Set type 1 appears only here. It goes with the Action value type that
                    // GetDevicePropertyItemValueType gives this property.
                    case DeviceProperty.VaDetectorDiagActStatus: itemID = 100351; setType = 1; break;
                    // Get type 9216 falls in the 0x2400 family, which GetItemValueType turns into
                    // String, so this Memory item is passed on as raw text.
                    case DeviceProperty.VaDetectorDiagActStatusData: itemID = 100352; getType = 9216; setType = 6400; break;

                    // Uses the same item 3145728 as CommonStatus. The reverse lookup in
                    // GetDevicePropertyID gives 3145728 back only as VaDetectorInfoStatus.
                    case DeviceProperty.VaDetectorInfoStatus: itemID = 3145728; break;
                    // GetDevicePropertyItemValueType lists this serial as Integer and
                    // IcVaDetectorIdentSerial as String. GetItemValue therefore runs int.TryParse
                    // here: a serial containing letters, or one above int.MaxValue, comes back as
                    // the raw string rather than an int.
                    case DeviceProperty.VaDetectorIdentSerial: itemID = 100326; break;
                    #endregion

                    #region Newer module properties

                    // The drivers' status pass reads these; their item numbers are assumed (11690 on).
                    case DeviceProperty.PumpDosingModePressure: itemID = 11690; break;
                    // None of these newer properties, from PumpDosingModePressure down, has a case
                    // in GetDevicePropertyItemValueType or in GetDevicePropertyID. Their answers
                    // are treated as String, their numbers map back to Unknown, and they keep the
                    // default type codes.
                    case DeviceProperty.PumpFillingPressure: itemID = 11691; break;
                    case DeviceProperty.PumpFlounder: itemID = 11692; break;
                    case DeviceProperty.PumpSamplingMode: itemID = 11693; break;
                    case DeviceProperty.PumpStrikesCount: itemID = 11694; break;
                    case DeviceProperty.InjectorInjectionType: itemID = 11695; break;
                    case DeviceProperty.Speed: itemID = 11696; break;
                    case DeviceProperty.SuppressorRunType: itemID = 11697; break;
                    case DeviceProperty.SuppressorRunMode: itemID = 11698; break;
                    case DeviceProperty.MicroBalanceVariance: itemID = 11699; break;
                    case DeviceProperty.MsmMsbMsmplusCockModuleIndex: itemID = 11700; break;
                    case DeviceProperty.MsmMsbMsmplusCockInletValve: itemID = 11701; break;
                    case DeviceProperty.CO2SuppressorActualVolumn: itemID = 11702; break;
                    case DeviceProperty.ColumnHeaterControlMode: itemID = 11703; break;
                    case DeviceProperty.ColumnHeaterSetValvePosition: itemID = 11704; break;
                    case DeviceProperty.ColumnplusQRcodeIDColumnIndex: itemID = 11705; break;
                    case DeviceProperty.ColumnIDColumnInitializationDone: itemID = 11706; break;
                    case DeviceProperty.ColumnIDPR_Guard: itemID = 11707; break;
                    case DeviceProperty.ColumnIDVendor: itemID = 11708; break;
                    case DeviceProperty.ColumnStatus: itemID = 11709; break;
                    case DeviceProperty.ColumnIDColumn_within_time_table: itemID = 11710; break;
                    case DeviceProperty.ColumnIDceck_if_the_loaded_column_has_been_fully_initialized: itemID = 11711; break;
                    case DeviceProperty.ColumnIDColumnDataComplete: itemID = 11712; break;
                    #endregion
                }
            }
            catch (Exception ex)
            {
                // If something in the try throws, itemID and the ref values keep whatever was
                // assigned before the throw, and the method still returns normally.
                Debug.GetInstance().LogErrorFormat(LogLevel.WARN, "{0}", ex);
            }
            finally
            {

            }

            return itemID;
        }

        /// <summary>
        /// Gives the value type used to parse a property's answer. Any property not listed,
        /// including Unknown, is treated as String. Some properties listed here, such as the
        /// burette, Dosino and eluent module entries, have no item number in
        /// GetDevicePropertyItemID.
        /// </summary>
        internal static ItemValueType GetDevicePropertyItemValueType(DeviceProperty deviceProperty)
        {
            // Starting value and default branch are both String. Unknown, the newer module
            // properties and any enum member added without a case therefore have their answers
            // returned unchanged by GetItemValue.
            ItemValueType itemValue = ItemValueType.String;

            try
            {
                switch (deviceProperty)
                {
                    #region Unknown
                    case DeviceProperty.Unknown: itemValue = ItemValueType.String; break;
                    #endregion

                    #region Common

                    // Enum and Integer both go through int.TryParse in GetItemValue, so the two
                    // give the same result there. For example, "2" becomes the int 2 for either
                    // type.
                    case DeviceProperty.CommonStatus: itemValue = ItemValueType.Enum; break;

                    #endregion

                    #region Common Device required values

                    case DeviceProperty.LeakSensor: itemValue = ItemValueType.Enum; break;
                    case DeviceProperty.LeakSensorActive: itemValue = ItemValueType.Enum; break;
                    case DeviceProperty.LeakAlarm: itemValue = ItemValueType.Enum; break;

                    case DeviceProperty.PowerSupplyState: itemValue = ItemValueType.Enum; break;

                    #endregion

                    #region Pump required

                    case DeviceProperty.PumpType: itemValue = ItemValueType.String; break;
                    case DeviceProperty.PumpOrderNumber: itemValue = ItemValueType.String; break;
                    case DeviceProperty.PumpMaterial: itemValue = ItemValueType.String; break;
                    case DeviceProperty.PumpSerialNumber: itemValue = ItemValueType.String; break;
                    // Float entries are parsed as double in GetItemValue after the decimal point
                    // is normalised. An answer such as "1.25" for PumpFlowRangeMin becomes the
                    // double 1.25 when that parse succeeds.
                    case DeviceProperty.PumpFlowRangeMin: itemValue = ItemValueType.Float; break;
                    case DeviceProperty.PumpFlowRangeMax: itemValue = ItemValueType.Float; break;
                    case DeviceProperty.PumpCorrectionFactor: itemValue = ItemValueType.Float; break;
                    case DeviceProperty.PumpFlowSet: itemValue = ItemValueType.Float; break;
                    case DeviceProperty.PumpFlowActual: itemValue = ItemValueType.Float; break;
                    case DeviceProperty.PumpPressureActual: itemValue = ItemValueType.Float; break;
                    case DeviceProperty.PumpPressureTime: itemValue = ItemValueType.Integer; break;
                    case DeviceProperty.PumpPressureMin: itemValue = ItemValueType.Float; break;
                    case DeviceProperty.PumpPressureMax: itemValue = ItemValueType.Float; break;
                    case DeviceProperty.PumpState: itemValue = ItemValueType.Enum; break;
                    case DeviceProperty.PumpOverPressure: itemValue = ItemValueType.Enum; break;
                    case DeviceProperty.PumpUnderPressure: itemValue = ItemValueType.Enum; break;
                    case DeviceProperty.PumpPressureLimits: itemValue = ItemValueType.Enum; break;
                    case DeviceProperty.PumpIdentState: itemValue = ItemValueType.Enum; break;
                    case DeviceProperty.PumpHeadState: itemValue = ItemValueType.Enum; break;

                    #endregion

                    #region Injector required

                    case DeviceProperty.InjectorState: itemValue = ItemValueType.Enum; break;
                    case DeviceProperty.InjectorStartPosition: itemValue = ItemValueType.Enum; break;
                    case DeviceProperty.InjectorStartPositionSet: itemValue = ItemValueType.Integer; break;
                    case DeviceProperty.InjectorIdentState: itemValue = ItemValueType.Enum; break;

                    #endregion

                    #region Column Monitoring

                    // Column monitoring counts and times are listed as String. GetItemValue hands
                    // back the answer text unparsed even when it is numeric, such as "120".
                    case DeviceProperty.ColumnIDMonitoringInject: itemValue = ItemValueType.String; break;
                    case DeviceProperty.ColumnIDMonitoringInjectCount: itemValue = ItemValueType.String; break;
                    case DeviceProperty.ColumnIDMonitoringMaxInjectCount: itemValue = ItemValueType.String; break;
                    case DeviceProperty.ColumnIDMonitoringTime: itemValue = ItemValueType.String; break;
                    case DeviceProperty.ColumnIDMonitoringOperationTime: itemValue = ItemValueType.String; break;
                    case DeviceProperty.ColumnIDMonitoringMaxOperationTime: itemValue = ItemValueType.String; break;
                    case DeviceProperty.ColumnIDInfoMaxFlow: itemValue = ItemValueType.String; break;
                    case DeviceProperty.ColumnIDInfoMaxPressure: itemValue = ItemValueType.String; break;

                    #endregion

                    #region Degasser required

                    case DeviceProperty.DegasserState: itemValue = ItemValueType.Enum; break;
                    // DegasserRate is Integer: "35" becomes 35, while "35.5" fails int.TryParse
                    // and comes back as the string "35.5".
                    case DeviceProperty.DegasserRate: itemValue = ItemValueType.Integer; break;
                    case DeviceProperty.DegasserOperationTime: itemValue = ItemValueType.Integer; break;
                    case DeviceProperty.DegasserIdentState: itemValue = ItemValueType.Enum; break;

                    #endregion

                    #region PeristalticMSM

                    case DeviceProperty.PeristalticMSMState: itemValue = ItemValueType.Enum; break;
                    case DeviceProperty.PeristalticMSMDirection: itemValue = ItemValueType.Enum; break;
                    case DeviceProperty.PeristalticMSMDirectionSet: itemValue = ItemValueType.Integer; break;
                    case DeviceProperty.PeristalticMSMRate: itemValue = ItemValueType.Integer; break;
                    case DeviceProperty.PeristalticMSMRateSet: itemValue = ItemValueType.Integer; break;
                    case DeviceProperty.PeristalticMSMIdentState: itemValue = ItemValueType.Enum; break;

                    #endregion

                    #region MSM required

                    case DeviceProperty.MSMState: itemValue = ItemValueType.Enum; break;
                    case DeviceProperty.MSMLastStepping: itemValue = ItemValueType.Integer; break;
                    case DeviceProperty.MSMStepTime: itemValue = ItemValueType.Integer; break;
                    case DeviceProperty.MSMStepTimeSet: itemValue = ItemValueType.Integer; break;
                    case DeviceProperty.MSMAutoStepState: itemValue = ItemValueType.Enum; break;
                    case DeviceProperty.MSMIdentState: itemValue = ItemValueType.Enum; break;

                    #endregion

                    #region MCS required

                    case DeviceProperty.MCSState: itemValue = ItemValueType.Enum; break;
                    case DeviceProperty.MCSRate: itemValue = ItemValueType.Integer; break;
                    case DeviceProperty.MCSOperationTime: itemValue = ItemValueType.Integer; break;
                    case DeviceProperty.MCSIdentState: itemValue = ItemValueType.Enum; break;

                    #endregion

                    #region ColumnHeater required

                    case DeviceProperty.ColumnHeaterState: itemValue = ItemValueType.Enum; break;
                    case DeviceProperty.ColumnHeaterTemperatureSet: itemValue = ItemValueType.Float; break;
                    // These two pump entries sit in the column heater region. A switch matches by
                    // value, so where a case is placed has no effect on the result.
                    case DeviceProperty.PumpStartIncFlow: itemValue = ItemValueType.Float; break;
                    case DeviceProperty.PumpPressLowDelay: itemValue = ItemValueType.Integer; break;
                    case DeviceProperty.ColumnHeaterTemperatureActual: itemValue = ItemValueType.Float; break;
                    case DeviceProperty.ColumnHeaterFuse: itemValue = ItemValueType.Enum; break;
                    case DeviceProperty.ColumnHeaterTolerance: itemValue = ItemValueType.Enum; break;

                    #endregion

                    #region Column required

                    case DeviceProperty.ColumnIDName: itemValue = ItemValueType.String; break;
                    case DeviceProperty.ColumnIDComment: itemValue = ItemValueType.String; break;
                    case DeviceProperty.ColumnIDType: itemValue = ItemValueType.String; break;
                    case DeviceProperty.ColumnIDInnerDiameter: itemValue = ItemValueType.Float; break;
                    // ColumnIDLength is Integer while the diameter and particle size beside it are
                    // Float. A length answer with a decimal part therefore stays a string after
                    // GetItemValue.
                    case DeviceProperty.ColumnIDLength: itemValue = ItemValueType.Integer; break;
                    case DeviceProperty.ColumnIDParticleSize: itemValue = ItemValueType.Float; break;
                    case DeviceProperty.ColumnIDSerial: itemValue = ItemValueType.String; break;
                    case DeviceProperty.ColumnIDCatNo: itemValue = ItemValueType.String; break;
                    case DeviceProperty.ColumnIDMaximumPressure: itemValue = ItemValueType.String; break;

                    #endregion

                    #region Conductivity Detector required

                    case DeviceProperty.ConductivityDetectorState1: itemValue = ItemValueType.Enum; break;
                    case DeviceProperty.ConductivityDetectorState: itemValue = ItemValueType.Enum; break;
                    case DeviceProperty.ConductivityDetectorType: itemValue = ItemValueType.String; break;
                    case DeviceProperty.ConductivityDetectorSerialNumber: itemValue = ItemValueType.String; break;
                    // The cell constant, thermostat, conductivity and temperature coefficient are
                    // Integer. GetItemValue returns an int only for whole-number answers, so
                    // "12.5" stays "12.5".
                    case DeviceProperty.ConductivityDetectorCellConstant: itemValue = ItemValueType.Integer; break;
                    case DeviceProperty.ConductivityDetectorThermostat: itemValue = ItemValueType.Integer; break;
                    case DeviceProperty.ConductivityDetectorConductivity: itemValue = ItemValueType.Integer; break;
                    case DeviceProperty.ConductivityDetectorTemperatureCoefficient: itemValue = ItemValueType.Integer; break;
                    // The four measure entries, which GetDevicePropertyItemID gives device -1, are
                    // all String and are passed on as text.
                    case DeviceProperty.ConductivityDetectorWarningLimit: itemValue = ItemValueType.String; break;
                    case DeviceProperty.ConductivityDetectorMeasureConductivity: itemValue = ItemValueType.String; break;
                    case DeviceProperty.ConductivityDetectorMeasureDrift: itemValue = ItemValueType.String; break;
                    case DeviceProperty.ConductivityDetectorMeasureNoise: itemValue = ItemValueType.String; break;
                    case DeviceProperty.ConductivityDetectorCellTemperature: itemValue = ItemValueType.Float; break;

                    #endregion

                    #region DosinoBurette

                    // These burette properties have no number in GetDevicePropertyID either, so
                    // only their value type is defined.
                    case DeviceProperty.BuretPistonPos: itemValue = ItemValueType.String; break;
                    case DeviceProperty.BuretActualVolume: itemValue = ItemValueType.String; break;
                    case DeviceProperty.BuretCockPos: itemValue = ItemValueType.String; break;

                    #endregion

                    #region RemoteBox required

                    // RemoteBox outputs and inputs are Integer here, so "5" becomes the int 5.
                    // Their get code 8448 from GetDevicePropertyItemID would come out as String in
                    // GetItemValueType, so the result depends on which of the two lookups a caller
                    // uses.
                    case DeviceProperty.RemoteBoxOutputs: itemValue = ItemValueType.Integer; break;
                    case DeviceProperty.RemoteBoxInputs: itemValue = ItemValueType.Integer; break;

                    #endregion

                    #region Gradient Pump required

                    case DeviceProperty.PumpGradientHighK: itemValue = ItemValueType.Float; break;
                    case DeviceProperty.PumpGradientInfoFlow: itemValue = ItemValueType.Float; break;
                    case DeviceProperty.PumpGradientHighVT: itemValue = ItemValueType.Float; break;
                    case DeviceProperty.PumpGradientInfoState: itemValue = ItemValueType.Enum; break;

                    #endregion

                    #region VA Detector

                    case DeviceProperty.IcVaDetectorIdentSerial: itemValue = ItemValueType.String; break;
                    case DeviceProperty.VaDetectorIdentType: itemValue = ItemValueType.String; break;
                    case DeviceProperty.VaDetectorCellidInfoState: itemValue = ItemValueType.Enum; break;

                    // Actual Data

                    case DeviceProperty.VaDetectorInfoRaw: itemValue = ItemValueType.Integer; break;
                    case DeviceProperty.VaDetectorInfoTemp: itemValue = ItemValueType.Float; break;
                    case DeviceProperty.VaDetectorAdjustDataOpuPotOffs: itemValue = ItemValueType.Float; break;
                    case DeviceProperty.VaDetectorAdjustDataPotGrobSlope: itemValue = ItemValueType.Float; break;
                    case DeviceProperty.VaDetectorInfoPotential: itemValue = ItemValueType.Float; break;
                    case DeviceProperty.VaDetectorCellIdIdentType: itemValue = ItemValueType.String; break;

                    case DeviceProperty.VaDetectorInfoCurrent: itemValue = ItemValueType.Float; break;
                    case DeviceProperty.VaDetectorInfoCharge: itemValue = ItemValueType.Float; break;
                    case DeviceProperty.VaDetectorHeaterInfoTolerance: itemValue = ItemValueType.Enum; break;
                    case DeviceProperty.VaDetectorErrorValue: itemValue = ItemValueType.Integer; break;

                    // Internal Value

                    case DeviceProperty.VaDetectorRegsRawRv: itemValue = ItemValueType.Integer; break;
                    case DeviceProperty.VaDetectorRegsRawMux1: itemValue = ItemValueType.Integer; break;
                    case DeviceProperty.VaDetectorRegsRawMux2: itemValue = ItemValueType.Integer; break;

                    // Info Status

                    case DeviceProperty.VaDetectorInfoStatus: itemValue = ItemValueType.Integer; break;
                    case DeviceProperty.VaDetectorIdentSerial: itemValue = ItemValueType.Integer; break;

                    // Diagnose

                    case DeviceProperty.VaDetectorDiagActStatus: itemValue = ItemValueType.Action; break;
                    // Memory, like String and Action, is returned unchanged by GetItemValue.
                    case DeviceProperty.VaDetectorDiagActStatusData: itemValue = ItemValueType.Memory; break;
                    #endregion

                    #region Eluent Production Module

                    case DeviceProperty.EluentProductionModuleDosingDevice: itemValue = ItemValueType.String; break;
                    case DeviceProperty.EluentProductionModuleEluentVolume: itemValue = ItemValueType.Float; break;
                    case DeviceProperty.EluentProductionModuleEjectedVolume: itemValue = ItemValueType.Float; break;
                    case DeviceProperty.EluentProductionModuleMonitoringActionCancelDetermination: itemValue = ItemValueType.Enum; break;
                    case DeviceProperty.EluentProductionModuleMonitoringActionDisplayMessage: itemValue = ItemValueType.Enum; break;
                    case DeviceProperty.EluentProductionModuleMonitoringActionFinishDetermination: itemValue = ItemValueType.Enum; break;
                    case DeviceProperty.EluentProductionModuleMonitoringActionRecordMessage: itemValue = ItemValueType.Enum; break;
                    case DeviceProperty.EluentProductionModulePort: itemValue = ItemValueType.Integer; break;
                    case DeviceProperty.EluentProductionModuleSensorStatus: itemValue = ItemValueType.Integer; break;
                    case DeviceProperty.EluentProductionModuleStateError: itemValue = ItemValueType.Enum; break;
                    case DeviceProperty.EluentProductionModuleStateExecutingEmptyMode: itemValue = ItemValueType.Enum; break;
                    case DeviceProperty.EluentProductionModuleStateExecutingFullMode: itemValue = ItemValueType.Enum; break;
                    case DeviceProperty.EluentProductionModuleStateExecutingWatchMode: itemValue = ItemValueType.Enum; break;
                    case DeviceProperty.EluentProductionModuleStateExecutingWaitingTime: itemValue = ItemValueType.Enum; break;
                    case DeviceProperty.EluentProductionModuleStateIdle: itemValue = ItemValueType.Enum; break;
                    case DeviceProperty.EluentProductionModuleStateEjecting: itemValue = ItemValueType.Enum; break;
                    case DeviceProperty.EluentProductionModuleStateAspirateEluent: itemValue = ItemValueType.Enum; break;
                    case DeviceProperty.EluentProductionModuleStateWait2Sec: itemValue = ItemValueType.Enum; break;
                    case DeviceProperty.EluentProductionModuleStateAspiratingFirstwater: itemValue = ItemValueType.Enum; break;
                    case DeviceProperty.EluentProductionModuleStateWait5Sec: itemValue = ItemValueType.Enum; break;
                    case DeviceProperty.EluentProductionModuleStateAspirateConcentrate: itemValue = ItemValueType.Enum; break;
                    case DeviceProperty.EluentProductionModuleStateWait5SecMixingConcentrate: itemValue = ItemValueType.Enum; break;
                    case DeviceProperty.EluentProductionModuleStateAspiratingMainWater: itemValue = ItemValueType.Enum; break;
                    case DeviceProperty.EluentProductionModuleStateWait5SecMixingEluent: itemValue = ItemValueType.Enum; break;
                    case DeviceProperty.EluentProductionModuleStateDoseEluent: itemValue = ItemValueType.Enum; break;
                    case DeviceProperty.EluentProductionModuleStateEndProductionStep: itemValue = ItemValueType.Enum; break;
                    case DeviceProperty.EluentProductionModuleStateWaitTimeStarted: itemValue = ItemValueType.Enum; break;
                    case DeviceProperty.EluentProductionModuleStateWaiting: itemValue = ItemValueType.Enum; break;
                    // ProductionIdle is the one eluent module state entry listed as Integer rather
                    // than Enum. Both go through int.TryParse in GetItemValue, so the parsed value
                    // is the same.
                    case DeviceProperty.EluentProductionModuleStateProductionIdle: itemValue = ItemValueType.Integer; break;

                    #endregion

                    #region Dosino

                    // The gradient time, flow, ratio and volume are Float, and the port is
                    // Integer, as the eluent module port is.
                    case DeviceProperty.DosinoGradientTime: itemValue = ItemValueType.Float; break;
                    case DeviceProperty.DosinoGradientFlow: itemValue = ItemValueType.Float; break;
                    case DeviceProperty.DosinoGradientPort: itemValue = ItemValueType.Integer; break;
                    case DeviceProperty.DosinoGradientRatio: itemValue = ItemValueType.Float; break;
                    case DeviceProperty.DosinoGradientStateError: itemValue = ItemValueType.String; break;
                    case DeviceProperty.DosinoGradientVolume: itemValue = ItemValueType.Float; break;

                    case DeviceProperty.DosinoRegenerationVolume: itemValue = ItemValueType.Float; break;
                    // All regeneration entries except DosinoRegenerationVolume are String, so
                    // their answers stay text.
                    case DeviceProperty.DosinoRegenerationIdle: itemValue = ItemValueType.String; break;
                    case DeviceProperty.DosinoRegenerationMoveToEndVol: itemValue = ItemValueType.String; break;
                    case DeviceProperty.DosinoRegenerationMoveToSolutionPos: itemValue = ItemValueType.String; break;
                    case DeviceProperty.DosinoRegenerationAspirateSolution: itemValue = ItemValueType.String; break;
                    case DeviceProperty.DosinoRegenerationMoveToDosePos: itemValue = ItemValueType.String; break;
                    case DeviceProperty.DosinoRegenerationDoseSolution: itemValue = ItemValueType.String; break;
                    case DeviceProperty.DosinoRegenerationStopDosing: itemValue = ItemValueType.String; break;
                    case DeviceProperty.DosinoRegenerationStopGoPos: itemValue = ItemValueType.String; break;
                    case DeviceProperty.DosinoRegenerationStopMakeStep: itemValue = ItemValueType.String; break;
                    case DeviceProperty.DosinoRegenerationError: itemValue = ItemValueType.String; break;

                    #endregion

                    // Gives the same String as the starting value. Removing a case turns that
                    // property's answers into raw text rather than causing any error.
                    default: itemValue = ItemValueType.String; break;
                }
            }
            catch (Exception ex)
            {
                // A throw here leaves itemValue at String.
                Debug.GetInstance().LogErrorFormat(LogLevel.WARN, "{0}", ex);
            }
            finally
            {
            }
            return itemValue;
        }

        /// <summary>
        /// Turns answer text into an int, a double or a string based on the value type. Action and
        /// any type not listed come back unchanged as the input string.
        /// </summary>
        internal static object GetItemValue(ItemValueType type, string value)
        {
            // Starts as the input. Every path that parses nothing, or whose parse fails, returns
            // value itself, and that is null when value is null.
            object returnValue = value;

            try
            {
                // Declared once and shared by the Enum and Integer cases, since both parse in the
                // same way.
                int intVal;
                switch (type)
                {
                    // When parsing fails, the raw string is kept rather than a default number.
                    // Callers may therefore get either an int or a string back for the same type.
                    case ItemValueType.Enum: if (int.TryParse(value, out intVal)) { returnValue = intVal; } break;
                    // The decimal point is normalised before parsing, so device answers work
                    // whatever the culture's separator is. If parsing still fails, the
                    // unnormalised input string is returned.
                    case ItemValueType.Float: double dblValue; if (double.TryParse(Misc.ReplaceDecimalPoint(value), out dblValue)) { returnValue = dblValue; } break;
                    // Parses exactly like Enum: "42" becomes the boxed int 42, while "4.2", "" and
                    // "3000000000", which is above int.MaxValue, all fail and come back as
                    // strings.
                    case ItemValueType.Integer: if (int.TryParse(value, out intVal)) { returnValue = intVal; } break;
                    // String and Memory keep the answer as it is, with no trimming or conversion.
                    case ItemValueType.String: returnValue = value; break;
                    case ItemValueType.Memory: returnValue = value; break;

                    default: returnValue = value; break;
                }
            }
            catch (Exception ex)
            {
                // On an exception the method returns whatever returnValue held. That is the input
                // string unless a parse had already succeeded.
                Debug.GetInstance().LogErrorFormat(LogLevel.WARN, "{0}", ex);
            }
            finally
            {
            }

            return returnValue;
        }

        /// <summary>
        /// Maps a device get/set type code to a value type. Code 0 is the one used by the Column
        /// and ColumnID entries in GetDevicePropertyItemID, and it maps to Integer.
        /// </summary>
        internal static ItemValueType GetItemValueType(int type)
        {
            // String is the result for every code that no branch picks, including negatives. For
            // example, -1 & 0xFF00 = 65280, which is in no listed family.
            ItemValueType dataType = ItemValueType.String;

            try
            {
                // The exact tests run before the masked ones, so 8196 gives Float even though 8196
                // & 0xFF00 = 8192 belongs to no listed family. Any code matching no branch stays
                // String.
                if (type == 0)
                {
                    // 0 is tested exactly and first. Masked, 0 & 0xFF00 is 0, which no family
                    // uses, so without this test it would come out String.
                    dataType = ItemValueType.Integer;
                }
                else if (type == 8196)
                {
                    // Only 8196 itself gives Float. A neighbouring code such as 8197 masks to
                    // 8192, passes every branch and stays String.
                    dataType = ItemValueType.Float;
                }
                else if (type == 7940)
                {
                    // 7940 needs its own test because 7940 & 0xFF00 = 7936 lies just outside the
                    // 7680 family tested next.
                    dataType = ItemValueType.Integer;
                }
                else if ((type & 0xFF00) == 7680)
                {
                    // The mask keeps bits 8 to 15 and drops everything else, so this family covers
                    // 7680 through 7935 and also larger codes that reduce to it. For example, 7684
                    // and 73216 both give Integer.
                    dataType = ItemValueType.Integer;
                }
                else if ((type & 0xFF00) == 8448)
                {
                    // Covers 8448 through 8703, which includes the RemoteBox get code 8448. These
                    // three String families give the same value as the starting default. Changing
                    // one of them to another type affects only the codes in its own range.
                    dataType = ItemValueType.String;
                }
                else if ((type & 0xFF00) == 8704)
                {
                    // Covers 8704 through 8959.
                    dataType = ItemValueType.String;
                }
                else if ((type & 0xFF00) == 9216)
                {
                    // Covers 9216 through 9471.
                    dataType = ItemValueType.String;
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(LogLevel.WARN, "{0}", ex);
            }
            finally
            {
            }

            return dataType;
        }
    }
}
