namespace Velvivel.IC.Control.Communication
{
    /// <summary>
    /// Log levels and format strings shared by the module classes' Debug calls.
    /// </summary>
    internal static class Constants
    {
        /// <summary>Log level of method start/end and progress messages.</summary>
        internal const int ZONE_METHOD = Utility.Debug.MEDIUM;
        /// <summary>Log level of caught exceptions.</summary>
        internal const int ZONE_EXCEPTION_ERROR = Utility.Debug.LEVEL1;
        /// <summary>Format of a caught exception: the exception text.</summary>
        internal const string EXCEPTION = "{0}";
        /// <summary>Format of an error that has only a message.</summary>
        internal const string EXCEPTION_GENERIC = "{0}";
    }
}
