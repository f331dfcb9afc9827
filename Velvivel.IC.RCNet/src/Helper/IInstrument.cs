/*
 * Integer identifiers for driver permission requests, plus resource and instrument kinds.
 */
namespace Velvivel.IC.RCNet.Helper
{
    public enum DriverRequestIdentifier
    {
        InstrumentOnline = 1,
        InstrumentInRun,
        InstrumentSetupAllowed,
        MethodCalibrationAllowed,
        DirectControlAllowedOutsideRun,
        DirectControlAllowedAnyTime,
        IsSysAdmin,
        IsInstrumentAdmin,
        /// <summary>
        /// The explicit 11 leaves 9 and 10 unassigned: IsInstrumentAdmin is 8 and AutoTuningAllowed
        /// is 12.
        /// </summary>
        ManualTuningAllowed = 11,
        AutoTuningAllowed
    }

    internal enum ResourceType
    {
        Dosino,
        SampleProcessor,
        Remotebox,
        Alias
    }

    public enum InstrumentType
    {
        IC,
        Detector,
        SampleProcessor,
        SampleCenter
    }
}
