namespace Velvivel.IC.RCNet.Helper
{
    // The names the Virgo classes log with, on the scale of Helper/DebugLevels.cs.

    internal static partial class Debug
    {
        internal const int ControlLevel = Details;
    }

    internal static class eLogType
    {
        internal const int METHOD_UI_LOG = Debug.Information;
    }

    internal static class StatusInformationLevel
    {
        internal const int System = Debug.Information;
    }

    internal static class LogGroup
    {
        internal const int DEBUGASSIST = Debug.Details;
    }
}
