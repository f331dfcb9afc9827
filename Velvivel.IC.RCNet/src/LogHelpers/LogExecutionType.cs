/*
 * Names the kinds of execution step a log entry can belong to, such as configuration or method
 * runs.
 */
namespace Velvivel.IC.RCNet.LogHelpers
{
    #region usings


    #endregion usings

    public enum LogExecutionType
    {
        Configuration,
        DirectControl,
        InstrumentInitialization,
        LoadMethod,
        Method,
        MethodStartParameters,
        RunningEngine,
        TimeProgram,
        UpdateState
    }
}
