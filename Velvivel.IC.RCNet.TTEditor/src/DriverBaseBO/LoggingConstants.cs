using System.Windows.Forms;

namespace Velvivel.IC.RCNet.TTEditor.DriverBaseBO
{
    /// <summary>
    /// Constants that represent specific logging categories
    /// </summary>
    public enum LoggingCategoryEnum : int
    {
        /// <summary>
        /// Errors
        /// </summary>
        Error,
        /// <summary>
        /// Information
        /// </summary>
        Info,
        /// <summary>
        /// Debugging
        /// </summary>
        Debug,
    }

    /// <summary>
    /// Constants that represent specific logging priorities
    /// </summary>
    public enum LoggingPriorities : int
    {
        /// <summary>
        /// Highest priority
        /// </summary>
        Highest = 0,
        /// <summary>
        /// Normal Priority
        /// </summary>
        Normal = 1,
    }
}
