/*
 * Four monitoring actions; RecordMessage is first, so it is the default value, zero.
 */
namespace Velvivel.IC.EluentProductionModule.Data
{
    public enum MonitoringAction
    {
        RecordMessage,
        DisplayMessage,
        FinishDeterminationAndStopDevice,
        CancelDeterminationAndStopDevice
    }
}
