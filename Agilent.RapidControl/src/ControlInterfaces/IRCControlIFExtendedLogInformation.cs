using System;
using System.Runtime.InteropServices;
using Agilent.RapidControl.Types;

namespace Agilent.RapidControl.ControlInterfaces
{
    /// <summary>
    /// Defines an extended LogError function for the control module.
    /// </summary>
    [ComVisible(true), Guid("80A559C8-41F3-40AA-A0AA-52BE002529AB"),
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCControlIFExtendedLogInformation
    {
        /// <summary>
        /// Allows the driver to log information.  This allows an arbitrary amount of string logging information
        /// to be sent to the logging system.
        /// </summary>
        event ControlLogError2EventHandler LogError2;
    }
}
