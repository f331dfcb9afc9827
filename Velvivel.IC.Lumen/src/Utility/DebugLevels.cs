namespace Velvivel.IC.Lumen.Utility
{
    internal partial class Debug
    {
        /// <summary>
        /// Names for the debugLevel argument of the log methods, on the scale the numbered calls use
        /// (1, 3, 5): a message is written when the registry DebugLevel is at least its level.
        /// </summary>
        internal static class LogLevel
        {
            internal const int Info = 1;
            internal const int Debug = 3;
            internal const int Trace = 5;
        }

        /// <summary>
        /// The same levels under the names UvVisDetector uses.
        /// </summary>
        internal static class SeverityLevel
        {
            internal const int INFO = LogLevel.Info;
            internal const int DEBUG = LogLevel.Debug;
        }
    }
}
