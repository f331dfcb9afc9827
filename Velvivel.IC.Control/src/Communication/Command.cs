using System;
using System.Collections.Generic;
using Velvivel.IC.Control.Common;
using Velvivel.IC.Control.Utility;

namespace Velvivel.IC.Control.Communication
{
    /// <summary>
    /// Holds the addressing and value of one device command and builds its service item string. The
    /// only owned resource is the service item builder, which Dispose drops.
    /// </summary>
    internal class Command : IDisposable
    {
        #region private member

        /// <summary>
        /// Set in the constructor and cleared by Dispose. GetServiceItem checks it for null, so a
        /// disposed command yields an empty string instead of throwing.
        /// </summary>
        private ServiceItem mServiceItem;

        #endregion

        /// <summary>
        /// living area for hex value in raw byte form, to be send to device
        /// </summary>
        public Byte[] BinaryValue { get; set; }

        #region public Properties

        /// <summary>
        /// Index for multiple device on the same layer
        /// </summary>
        /// <value>
        /// index of the device, planed for simplified multi-device-access
        /// not used at the moment
        /// </value>
        public int DeviceID { get; set; }

        /// <summary>
        /// process unique command identifier
        /// has to be identical to status value for device-relationship (unused)
        /// </summary>
        /// <value>GUID string</value>
        public Guid Guid { get; set; }

        /// <summary>
        /// Index of the service item for multiple service items
        /// </summary>
        /// <value>
        /// index in the range 0..n (n=8)
        /// default value = -1 (single service item)
        /// </value>
        public int Index { get; set; }

        /// <summary>
        /// identification for control-item, status-item...
        /// </summary>
        public ITEM_TYPE ItemType { get; set; }

        /// <summary>
        /// value-string from status-item
        /// </summary>
        public string MeaningValue { get; set; }

        /// <summary>
        /// Node-ID defines to which device the command should be send
        /// </summary>
        public int NID { get; set; }

        /// <summary>
        /// original value response from status item
        /// </summary>
        public object OriginValue { get; set; }

        /// <summary>
        /// Process-ID identifies on which device the command should be executed in normal use
        /// </summary>
        public int PID { get; set; }

        /// <summary>
        /// postconditions list
        /// </summary>
        public List<Velvivel.IC.Control.Communication.CommonDecl.Condition> PostConditions { get; set; }

        /// <summary>
        /// preconditions list
        /// </summary>
        public List<Velvivel.IC.Control.Communication.CommonDecl.Condition> PreConditions { get; set; }

        /// <summary>
        /// response data from the device if any was received
        /// </summary>
        public Object Response { get; set; }

        /// <summary>
        /// timestamp of the last sending process of the command
        /// </summary>
        public DateTime SendTime { get; set; }

        /// <summary>
        /// SET_TYPE carries information about the command type in numeric form
        /// </summary>
        public int SetType { get; set; }

        /// <summary>
        /// Service-ID identifies which service should be executed in normal use
        /// </summary>
        public int SID { get; set; }

        /// <summary>
        /// State of the command indicates the commands pre-/post-condition.
        /// </summary>
        public COMMAND_STATE State { get; set; }

        /// <summary>
        /// TimeOut value for send Ack (Command was accepted by Firmware)
        /// </summary>
        public int TimeOut { get; set; }

        /// <summary>
        /// Indicates the operation 'get' or 'set' of the command
        /// </summary>
        public COMMAND_TYPE Type { get; set; }

        /// <summary>
        /// carries the value string for the device
        /// </summary>
        public string Value { get; set; }

        #endregion

        /// <summary>
        /// constructor
        /// </summary>
        internal Command()
        {
            mServiceItem = new ServiceItem();   // module to build the serviceItem string
        }

        #region public Methods

        /// <summary>
        /// sets the service item to NULL
        /// </summary>
        public void Dispose()
        {
            // After this call GetServiceItem returns string.Empty for every SetType, because its
            // whole body is guarded by the null check.
            mServiceItem = null;
        }

        /// <summary>
        /// fills the service item to the command
        /// </summary>
        internal string GetServiceItem(ref COMMAND_WRITE_TYPE commandWriteType)
        {
            // Stays empty when the value fails to parse or SetType matches no case, so callers
            // must treat an empty result as "nothing to send".
            string serviceItem = string.Empty;
            if (null != mServiceItem)
            {
                // Numeric is the default write type. Only the string cases below switch it to
                // QUERY, so the ref argument is always overwritten while the builder exists.
                commandWriteType = COMMAND_WRITE_TYPE.NUMERIC;
                // SET_TYPE and QUERY_TYPE values share this switch. They must stay distinct
                // numbers, or a case label collides at compile time.
                switch (SetType)
                {
                    // action item type
                    case (int)COMMONid.SET_TYPE.SET_ACTION:
                        Int32 setActionValue;
                        // A non-integer Value is silently skipped and leaves the result empty. The
                        // action value is passed as the set type field, with no separate value
                        // field.
                        if (Int32.TryParse(Value, out setActionValue))
                        {
                            serviceItem = mServiceItem.CreateServiceItem(PID, SID, NID, Index, setActionValue);
                        }
                        break;
                    // meaning item type
                    case (int)COMMONid.SET_TYPE.SET_MEANING:
                        Int32 setMeaningValue;
                        // MeaningValue takes priority over Value. When it parses, the meaning
                        // number goes out as an 8-digit value after the SET_MEANING type field.
                        if (Int32.TryParse(MeaningValue, out setMeaningValue))
                        {
                            serviceItem = mServiceItem.CreateServiceItem(PID, SID, NID, Index, SetType, setMeaningValue);
                        }
                        else if (Int32.TryParse(Value, out setMeaningValue))
                        {
                            // The fallback folds the meaning into the type field. For example,
                            // Value "3" gives 0x1400 + 3 = 0x1403, which is written as a 4-digit
                            // type with no value field.
                            setMeaningValue += (int)COMMONid.SET_TYPE.SET_MEANING;
                            serviceItem = mServiceItem.CreateServiceItem(PID, SID, NID, Index, setMeaningValue);
                        }
                        break;
                    // select item type
                    case (int)COMMONid.SET_TYPE.SET_SELECT:
                        Int32 setSelectValue;
                        if (Int32.TryParse(Value, out setSelectValue))
                        {
                            serviceItem = mServiceItem.CreateServiceItem(PID, SID, NID, Index, SetType, setSelectValue);
                        }
                        break;
                    // float item type
                    case (int)COMMONid.SET_TYPE.SET_FLOAT:
                        // Sometimes the value is in a different numeric format than it is in the firmware,
                        // so the decimal point is replaced before the value is parsed.
                        float setFloatValue;
                        // The decimal separator is normalised first so that float.TryParse, which
                        // uses the current culture, accepts the firmware's numeric format.
                        if (float.TryParse(Utility.Misc.ReplaceDecimalPoint(Value), out setFloatValue))
                        {
                            serviceItem = mServiceItem.CreateServiceItem(PID, SID, NID, Index, SetType, setFloatValue);
                        }
                        break;
                    // string item type
                    case (int)COMMONid.SET_TYPE.SET_STRING:
                        // String items use the dotted text form "pid.sid.nid.index=value" instead
                        // of hex, so the write type switches to QUERY.
                        commandWriteType = COMMAND_WRITE_TYPE.QUERY;
                        // Value is appended unchecked, so a null Value produces a trailing "="
                        // with nothing after it.
                        serviceItem = mServiceItem.CreateServiceItemTypeSetString(PID, SID, NID, Index, Value);
                        break;
                    // string item type
                    case (int)COMMONid.SET_TYPE.SET_USTRING:
                        commandWriteType = COMMAND_WRITE_TYPE.QUERY;
                        serviceItem = mServiceItem.CreateServiceItemTypeSetString(PID, SID, NID, Index, Value);
                        break;
                    // binary item type
                    // Only for REMOTEBOX, to be able to transfer method to box REMOTEBOX_SETLINES
                    case (int)COMMONid.SET_TYPE.SET_MEMORY:
                        commandWriteType = COMMAND_WRITE_TYPE.NUMERIC;
                        // BinaryValue must be non-null here, because the builder reads its Length
                        // before anything else.
                        serviceItem = mServiceItem.CreateSetMemoryServiceItem(NID, Index, BinaryValue);
                        break;
                    // QUERY_STRING equals 0, the same number as SET_TYPE.UNKNOWN, so a command
                    // whose SetType was never set is built as a string query "…=$Q".
                    case (int)COMMONid.QUERY_TYPE.QUERY_STRING:
                        commandWriteType = COMMAND_WRITE_TYPE.QUERY;
                        serviceItem = mServiceItem.CreateServiceItemTypeGetString(PID, SID, NID, Index);
                        break;
                    case (int)COMMONid.QUERY_TYPE.QUERY:
                        // All the plain query cases send only the address and the query type as
                        // the type field, with no value.
                        serviceItem = mServiceItem.CreateServiceItem(PID, SID, NID, Index, SetType);
                        break;
                    case (int)COMMONid.QUERY_TYPE.QUERY_MEANING:
                        serviceItem = mServiceItem.CreateServiceItem(PID, SID, NID, Index, SetType);
                        break;
                    case (int)COMMONid.QUERY_TYPE.QUERY_SELECT_ANSWER:
                        serviceItem = mServiceItem.CreateServiceItem(PID, SID, NID, Index, SetType);
                        break;
                    case (int)COMMONid.QUERY_TYPE.QUERY_FLOAT_ANSWER:

                        serviceItem = mServiceItem.CreateServiceItem(PID, SID, NID, Index, SetType);
                        break;
                    case (int)COMMONid.QUERY_TYPE.QUERY_STRING_ANSWER:

                        serviceItem = mServiceItem.CreateServiceItem(PID, SID, NID, Index, SetType);
                        break;
                    case (int)COMMONid.QUERY_TYPE.QUERY_USTRING_ANSWER:

                        serviceItem = mServiceItem.CreateServiceItem(PID, SID, NID, Index, SetType);
                        break;
                    case (int)COMMONid.QUERY_TYPE.QUERY_BIN_ANSWER:

                        // A binary answer query uses the memory protocol, which carries only NID.
                        // PID, SID and Index are ignored.
                        serviceItem = mServiceItem.CreateGetMemoryServiceItem(NID);
                        break;
                }
            }
            return serviceItem;
        }

        #endregion

        #region public Enumerations

        /// <summary>
        /// Report actual state of the command, if the command was executed completely
        /// and accepted by the firmware. It indicates also if preConditions or postConditions
        /// where accepted, because some Commands where sent after those condition failed
        /// </summary>
        internal enum COMMAND_STATE
        {
            /// <summary>Unknown satus</summary>
            UNKNOWN = 0,
            /// <summary>Command executed</summary>
            ACK_RECEIVED,
            /// <summary>Command fails</summary>
            FAILED,
            /// <summary>Command failed for postConion</summary>
            POST_CONDITIONS_FAILED,
            /// <summary>Command failed for preCondition</summary>
            PRE_CONDITIONS_FAILED,
            /// <summary>Command ready to send</summary>
            READY_TO_SEND,
            /// <summary>Command response</summary>
            RESPONSE_RECEIVED,
            /// <summary>Command time out</summary>
            TIME_OUT,
            /// <summary>Command waiting for Ack</summary>
            WAITING_FOR_ACK,
            /// <summary>Command waiting for response</summary>
            WAITING_FOR_RESPONSE
        }

        /// <summary>
        /// Defines a packet-type
        /// </summary>
        internal enum COMMAND_TYPE
        {
            /// <summary>unknown type</summary>
            UNKNOWN = 0,
            /// <summary>GET type</summary>
            GET,
            /// <summary>SET type</summary>
            SET
        }

        /// <summary>
        /// Tells the writer whether the service item is the dotted text form (QUERY) or the hex
        /// form (NUMERIC).
        /// </summary>
        internal enum COMMAND_WRITE_TYPE
        {
            /// <summary>write query</summary>
            QUERY = 0,
            /// <summary>write numeric</summary>
            NUMERIC
        }

        /// <summary>
        /// Item type definition
        /// </summary>
        internal enum ITEM_TYPE
        {
            /// <summary>unknown</summary>
            UNKNOWN_ITEM = 0,
            /// <summary>controle item</summary>
            CONTROL_ITEM,
            /// <summary>status</summary>
            STATUS_ITEM,
            /// <summary>
            /// Trace items are toggled through Packet.PACKET_TYPE.TRACE_ON_OFF and the TRIGGER_TYPE
            /// values.
            /// </summary>
            TRACE_ITEM
        }

        #endregion
    }
}
