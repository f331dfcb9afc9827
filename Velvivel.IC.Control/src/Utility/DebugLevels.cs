namespace Velvivel.IC.Control.Utility
{
    internal partial class Debug
    {
        // Names for the debugLevel argument of the log methods, on the scale the numbered calls use
        // (1, 3, 5): a message is written when the registry DebugLevel is at least its level.
        internal const int LEVEL1 = 1;
        internal const int MEDIUM = 3;
        internal const int TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO = 3;
        internal const int L_DEBUG = 5;

        /// <summary>
        /// Level of the reference device classes' messages.
        /// </summary>
        internal enum CtrLogCategory
        {
            Reference = MEDIUM
        }
    }

    // The same scale under the names other classes log with.

    internal static class LogLevel
    {
        internal const int WARN = Debug.LEVEL1;
    }

    internal static class LogGroup
    {
        internal const int CommandHandling = Debug.LEVEL1;
    }

    internal static class Poc
    {
        internal const int Pump = Debug.MEDIUM;
    }

    internal static class TdmCommonId
    {
        internal enum LogLevels
        {
            LogLevelError = Debug.LEVEL1
        }
    }
}
