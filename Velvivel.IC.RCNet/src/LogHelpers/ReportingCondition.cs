/*
 * Lists when to report an outcome: never, on success, on failure, or both.
 */
namespace Velvivel.IC.RCNet.LogHelpers
{
    #region usings


    #endregion usings

    public enum ReportingCondition
    {
        Never,
        Success,
        Failure,
        Both
    }
}
