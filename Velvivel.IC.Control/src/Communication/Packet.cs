using System;
using System.Collections.Generic;

namespace Velvivel.IC.Control.Communication
{
    /// <summary>
    /// a group of commands sent to a device together
    /// </summary>
    internal class Packet
    {
        #region public Properties

        /// <summary>
        /// commands of the packet
        /// </summary>
        public List<Command> Commands { get; set; }

        /// <summary>
        /// Index of the device
        /// </summary>
        public int DeviceID { get; set; }

        /// <summary>
        /// unique packet identifier
        /// </summary>
        public Guid ID { get; set; }

        /// <summary>
        /// Index of the service item
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// postconditions list
        /// </summary>
        public List<Velvivel.IC.Control.Communication.CommonDecl.Condition> PostConditions { get; set; }

        /// <summary>
        /// preconditions list
        /// </summary>
        public List<Velvivel.IC.Control.Communication.CommonDecl.Condition> PreConditions { get; set; }

        /// <summary>
        /// start time of the packet
        /// </summary>
        public float StartTime { get; set; }

        /// <summary>
        /// state of the packet
        /// </summary>
        public PACKET_STATE State { get; set; }

        /// <summary>
        /// type of the packet
        /// </summary>
        public PACKET_TYPE Type { get; set; }

        #endregion

        #region public Enumerations

        /// <summary>
        /// Progress of a whole packet, coarser than the per-command COMMAND_STATE.
        /// </summary>
        internal enum PACKET_STATE
        {
            UNKNOWN = 0,
            BUSY = 1,
            COMPLETED = 2,
            FAILED = 3
        }

        /// <summary>
        /// The values are not in declaration order: DET_SET_CELL is 28 and the INIT and TRACE types
        /// sit at 100, 200 and 300. Add new members by explicit value and never renumber existing
        /// ones, since the numbers may be stored or exchanged.
        /// </summary>
        internal enum PACKET_TYPE
        {
            UNKNOWN = 0,
            COL_HEATER_OFF = 1,
            COL_HEATER_ON = 2,
            DET_SET_TEMP = 3,
            DET_START_ACQ = 4,
            DET_STOP_ACQ = 5,
            DET_SET_CELL = 28,
            DEGASSER_OFF = 6,
            DEGASSER_ON = 7,
            DOS_ADJUST = 8,
            DOS_DU_COCK = 9,
            DOS_DU_EXCHANGE = 10,
            DOS_DU_FILL = 11,
            DOS_DU_MAKESTEP = 12,
            DOS_DU_PREP = 13,
            DOS_DU_TOEND = 14,
            DOS_GOPOS = 15,
            DOS_EMPTY = 16,
            DOS_ZEROADJUST = 17,
            INJ_FILL = 18,
            INJ_INJECT = 19,
            MCS_OFF = 20,
            MCS_ON = 21,
            MSM_OFF = 22,
            MSM_ON = 23,
            PER_MSM_OFF = 24,
            PER_MSM_ON = 25,
            PUMP_OFF = 26,
            PUMP_ON = 27,
            REMOTEBOX_SCANLINES = 29,
            REMOTEBOX_SETLINES = 30,
            PUMP_GRADIENT_OFF = 31,
            PUMP_GRADIENT_ON = 32,
            /// <summary>
            /// Kept apart from the 1..32 range of single-step operations. Any check of "below 100"
            /// would therefore exclude the init and trace packets.
            /// </summary>
            DOS_DU_INIT = 100,
            DOS_DU_GRADIENT_INIT = 200,
            TRACE_ON_OFF = 300
        }

        #endregion
    }
}
