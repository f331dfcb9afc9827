/*
 * Enumerations used by the Flamingo runtime code: connection errors and states, internal device
 * states, sample processor property identifiers and instrument status codes. They hold no logic;
 * their integer values are the only contract, and some of those values are set explicitly.
 */
using System.Windows;
using Velvivel.IC.RCNet.EluentPM;
using Velvivel.IC.RCNet.Flamingo;


namespace Velvivel.IC.RCNet.Flamingo.RunTimeEventsArgs
{
    public enum ConnectionError
    {
        /// <summary>
        /// NoError is 0, so a default ConnectionError reads as no error.
        /// </summary>
        NoError,
        NoDevicesFound,
        SpecificDeviceNotFound,
        Unknown
    }

    public enum ConnectionState
    {
        Disconnected,
        Connecting,
        Connected
    }

    internal enum OEMDeviceState
    {
        /// <summary>
        /// Values follow declaration order from 0, so adding or moving a member renumbers
        /// everything after it: ChgStatIdle is 23 and MeasStatIdle is 29.
        /// </summary>
        DosStatIdle,
        DosStatFill,
        DosStatExchange,
        DosStatPosition,
        DosStatZeroadjust,
        DosStatAdjust,
        DosStatCock,
        DosStatToenddos,
        DosStatDos,
        DosStatPrepar,
        DosStatEmpty,
        DosStatBusy,
        DosStatHoldFill,
        DosStatHoldExchange,
        DosStatHoldPosition,
        DosStatHoldZeroadjust,
        DosStatHoldAdjust,
        DosStatHoldToenddos,
        DosStatHoldDos,
        DosStatHoldPrepar,
        DosStatHoldEmpty,
        DosStatTimeout,
        DosStatUndefined,
        ChgStatIdle,
        ChgStatInit,
        ChgStatHold,
        ChgStatTimeout,
        ChgStatBusy,
        StatUndefined,
        MeasStatIdle,
        MeasStatInit,
        MeasStatHold,
        MeasStatTimeout,
        MeasStatBusy
    }

    public enum SPProperty
    {
        Unknown,
        PeristalticPumpRate,
        RackPosition,
        LiftPosition,
        ArmPosition,
        RackName,
        Status,
        TowerStirrerRate,
        /// <summary>
        /// Numbering jumps here: TowerStirrerRate is 7, CylinderVolume 5000 and PistonPosition
        /// 5006.
        /// </summary>
        CylinderVolume = 5000,
        DosedVolume,
        DosingRate,
        DosinoStatus,
        CockPosition,
        DosinoSerialNumber,
        PistonPosition,
        /// <summary>
        /// RemoteBoxOutputs is 8003 and RemoteBoxInputs 8004.
        /// </summary>
        RemoteBoxOutputs = 8003,
        RemoteBoxInputs,
        RackInitialize = 10000
    }

    public enum _InstrStatus
    {
        InstrStatus_NOTFOUND,
        InstrStatus_INITIALIZING,
        InstrStatus_IDLE,
        InstrStatus_READYTOTRIGGER,
        InstrStatus_BUSY,
        InstrStatus_RUNNING,
        InstrStatus_FAILED,
        InstrStatus_INDIAG,
        InstrStatus_TERMINATED,
        InstrStatus_UNKNOWN
    }
}
