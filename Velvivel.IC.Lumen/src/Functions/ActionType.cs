using System.ComponentModel;
using Velvivel.IC.Lumen.Utility;
using USBIOCOMLib;

namespace Velvivel.IC.Lumen.Functions
{
    /// <summary>
    /// This enum is used to tell the controller what we want.
    /// </summary>
    internal enum ActionType
    {
        /// <summary>
        /// Each Description holds the command string sent to the controller; None has an empty
        /// command.
        /// </summary>
        [Description("")] None = 0, // Nothing
        [Description("$Q")] Query = 1, // ReadSpectrum
        [Description("$D")] Status = 2, // ReadStatus
        [Description("$S")] Stop = 3, // StopMeasurement
        [Description("$G")] Start = 4 // Start Measurement
    }
}
