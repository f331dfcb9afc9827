namespace Velvivel.IC.RCNet.Lumen
{
    /// <summary>
    /// The level names LumenDevice logs with, on the one scale of Helper.Debug: a message is
    /// written when the registry DebugLevel is at least its level.
    /// </summary>
    internal static class Severity
    {
        internal const int Info = Helper.Debug.Information;
        internal const int Debug = Helper.Debug.Details;
        internal const int Trace = Helper.Debug.Traces;
    }
}
