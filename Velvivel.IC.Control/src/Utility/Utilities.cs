/*
 * Maps each packet type to how long, in milliseconds, a reply to it may be awaited.
 * GetPacketReplyTimeout is the only method: it switches on the type and returns one of the private
 * constants below, with no state of its own. Most switch-on commands wait 10 seconds and their
 * switch-off partners 20, while the fill, prep and empty steps of the dosing unit get 30 to 60
 * seconds.
 */
using Velvivel.IC.Control.Communication;

namespace Velvivel.IC.Control.Utility
{
    internal static class Utilities
    {
        /// <summary>
        /// Timeouts are in milliseconds; 10000 is ten seconds.
        /// </summary>
        private const int PRT_COL_HEATER_OFF = 20000;
        /// <summary>
        /// Column heater, degasser, MCS, MSM and PER_MSM all share this on/off split: 10 seconds to
        /// switch on, 20 to switch off.
        /// </summary>
        private const int PRT_COL_HEATER_ON = 10000;
        private const int PRT_DEGASSER_OFF = 20000;
        private const int PRT_DEGASSER_ON = 10000;
        /// <summary>
        /// All four detector commands share the same 10-second timeout, so changing one alone makes
        /// it differ from the other three.
        /// </summary>
        private const int PRT_DET_SET_CELL = 10000;
        private const int PRT_DET_SET_TEMP = 10000;
        private const int PRT_DET_START_ACQ = 10000;
        private const int PRT_DET_STOP_ACQ = 10000;
        /// <summary>
        /// Most dosing-unit steps allow 20 seconds; DU_COCK is the only shorter one at 10, DU_FILL
        /// gets 30, and DU_PREP and EMPTY get a full minute.
        /// </summary>
        private const int PRT_DOS_ADJUST = 20000;
        private const int PRT_DOS_DU_COCK = 10000;
        private const int PRT_DOS_DU_EXCHANGE = 20000;
        private const int PRT_DOS_DU_FILL = 30000;
        private const int PRT_DOS_DU_GRADIENT_INIT = 20000;
        private const int PRT_DOS_DU_INIT = 20000;
        private const int PRT_DOS_DU_MAKESTEP = 20000;
        private const int PRT_DOS_DU_PREP = 60000;
        private const int PRT_DOS_DU_TOEND = 20000;
        private const int PRT_DOS_EMPTY = 60000;
        private const int PRT_DOS_GOPOS = 20000;
        private const int PRT_DOS_ZEROADJUST = 20000;
        /// <summary>
        /// Both injector commands wait 10 seconds.
        /// </summary>
        private const int PRT_INJ_FILL = 10000;
        private const int PRT_INJ_INJECT = 10000;
        private const int PRT_MCS_OFF = 20000;
        private const int PRT_MCS_ON = 10000;
        private const int PRT_MSM_OFF = 20000;
        private const int PRT_MSM_ON = 10000;
        private const int PRT_PER_MSM_OFF = 20000;
        private const int PRT_PER_MSM_ON = 10000;
        /// <summary>
        /// Unlike the other on/off pairs, pump and gradient pump allow 20 seconds in both
        /// directions.
        /// </summary>
        private const int PRT_PUMP_GRADIENT_OFF = 20000;
        private const int PRT_PUMP_GRADIENT_ON = 20000;
        private const int PRT_PUMP_OFF = 20000;
        private const int PRT_PUMP_ON = 20000;
        /// <summary>
        /// Line scanning may wait up to one hour (3,600,000 ms), far longer than any other command.
        /// </summary>
        private const int PRT_REMOTEBOX_SCANLINES = 3600000;
        /// <summary>
        /// Setting the remote lines waits one minute, the same as an unknown packet.
        /// </summary>
        private const int PRT_REMOTEBOX_SETLINES = 60000;
        /// <summary>
        /// This value serves both the UNKNOWN case and the default branch, so changing it also
        /// changes the wait for every packet type without a case.
        /// </summary>
        private const int PRT_UNKNOWN = 60000;
        /// <summary>
        /// Trace on and off share a single packet type, so both directions get the same 10 seconds.
        /// </summary>
        private const int PRT_TRACE_ON_OFF = 10000;

        /// <summary>
        /// Any type without a case, including types added later, falls back to the 60-second
        /// PRT_UNKNOWN.
        /// </summary>
        internal static int GetPacketReplyTimeout(Packet.PACKET_TYPE packetType)
        {
            // Every case returns at once, so the order of the cases does not affect the result; a
            // new type needs its own case and constant, or it falls through to 60 seconds.
            switch (packetType)
            {
                case Packet.PACKET_TYPE.TRACE_ON_OFF:
                    return PRT_TRACE_ON_OFF;
                // This gives the same value as the default branch, but it keeps UNKNOWN on
                // PRT_UNKNOWN even if the default is pointed at another constant.
                case Packet.PACKET_TYPE.UNKNOWN:
                    return PRT_UNKNOWN;
                case Packet.PACKET_TYPE.COL_HEATER_OFF:
                    return PRT_COL_HEATER_OFF;
                case Packet.PACKET_TYPE.COL_HEATER_ON:
                    return PRT_COL_HEATER_ON;
                case Packet.PACKET_TYPE.DET_SET_TEMP:
                    return PRT_DET_SET_TEMP;
                case Packet.PACKET_TYPE.DET_START_ACQ:
                    return PRT_DET_START_ACQ;
                case Packet.PACKET_TYPE.DET_STOP_ACQ:
                    return PRT_DET_STOP_ACQ;
                case Packet.PACKET_TYPE.DET_SET_CELL:
                    return PRT_DET_SET_CELL;
                case Packet.PACKET_TYPE.DEGASSER_OFF:
                    return PRT_DEGASSER_OFF;
                case Packet.PACKET_TYPE.DEGASSER_ON:
                    return PRT_DEGASSER_ON;
                case Packet.PACKET_TYPE.DOS_ADJUST:
                    return PRT_DOS_ADJUST;
                case Packet.PACKET_TYPE.DOS_DU_COCK:
                    return PRT_DOS_DU_COCK;
                case Packet.PACKET_TYPE.DOS_DU_EXCHANGE:
                    return PRT_DOS_DU_EXCHANGE;
                case Packet.PACKET_TYPE.DOS_DU_FILL:
                    return PRT_DOS_DU_FILL;
                case Packet.PACKET_TYPE.DOS_DU_MAKESTEP:
                    return PRT_DOS_DU_MAKESTEP;
                case Packet.PACKET_TYPE.DOS_DU_PREP:
                    return PRT_DOS_DU_PREP;
                case Packet.PACKET_TYPE.DOS_DU_TOEND:
                    return PRT_DOS_DU_TOEND;
                case Packet.PACKET_TYPE.DOS_GOPOS:
                    return PRT_DOS_GOPOS;
                case Packet.PACKET_TYPE.DOS_EMPTY:
                    return PRT_DOS_EMPTY;
                case Packet.PACKET_TYPE.DOS_ZEROADJUST:
                    return PRT_DOS_ZEROADJUST;
                case Packet.PACKET_TYPE.INJ_FILL:
                    return PRT_INJ_FILL;
                case Packet.PACKET_TYPE.INJ_INJECT:
                    return PRT_INJ_INJECT;
                case Packet.PACKET_TYPE.MCS_OFF:
                    return PRT_MCS_OFF;
                case Packet.PACKET_TYPE.MCS_ON:
                    return PRT_MCS_ON;
                case Packet.PACKET_TYPE.MSM_OFF:
                    return PRT_MSM_OFF;
                case Packet.PACKET_TYPE.MSM_ON:
                    return PRT_MSM_ON;
                case Packet.PACKET_TYPE.PER_MSM_OFF:
                    return PRT_PER_MSM_OFF;
                case Packet.PACKET_TYPE.PER_MSM_ON:
                    return PRT_PER_MSM_ON;
                case Packet.PACKET_TYPE.PUMP_OFF:
                    return PRT_PUMP_OFF;
                case Packet.PACKET_TYPE.PUMP_ON:
                    return PRT_PUMP_ON;
                // This returns 3,600,000, sixty times the 60,000 that REMOTEBOX_SETLINES gets just
                // below.
                case Packet.PACKET_TYPE.REMOTEBOX_SCANLINES:
                    return PRT_REMOTEBOX_SCANLINES;
                case Packet.PACKET_TYPE.REMOTEBOX_SETLINES:
                    return PRT_REMOTEBOX_SETLINES;
                case Packet.PACKET_TYPE.PUMP_GRADIENT_OFF:
                    return PRT_PUMP_GRADIENT_OFF;
                case Packet.PACKET_TYPE.PUMP_GRADIENT_ON:
                    return PRT_PUMP_GRADIENT_ON;
                // The two dosing-unit init types sit at the end of the switch but still map to
                // their own 20-second constants, in line with the other dosing steps.
                case Packet.PACKET_TYPE.DOS_DU_INIT:
                    return PRT_DOS_DU_INIT;
                case Packet.PACKET_TYPE.DOS_DU_GRADIENT_INIT:
                    return PRT_DOS_DU_GRADIENT_INIT;
                default:
                    return PRT_UNKNOWN;
            }
        }
    }
}
