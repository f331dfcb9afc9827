using System;
using System.Runtime.InteropServices;

namespace Agilent.RapidControl.ControlInterfaces
{
    /// <summary>
    /// A method by which the hardware can be queried for specific data or the hardware can be directed to set a specific datum (Obsolete)
    /// </summary>
    /// <remarks>
    /// This interface has been depreciated. Driver developers should use the Resource interfaces (IRCResources) instead.
    /// </remarks>
    [System.Obsolete("IRCControlHardwareItem has been depreciated. Use resource interfaces (IRCResources) instead.")]
    [ComVisible(true), Guid("0FA33A1F-8E39-4280-8CEC-BE2F951B3F59"), 
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCControlHardwareItem : IRCControlIFBase
    {
        /// <summary>
        /// Requests the driver for the named hardware current item for the physical device instrument.
        /// </summary>
        /// <param name="Identifier">Names the variable to obtain the present or current item, a global variable name available to the module</param>
        /// <param name="HardwareItem">Returns the value of the requested datum as known in the hardware (string variant)</param>
        void GetHardwareItem(string Identifier, out string HardwareItem);

        /// <summary>
        /// Requests the hardware current setting for the named item for the physical device instrument.
        /// </summary>
        /// <param name="Identifier">Names the variable to obtain the present or current setting, a global variable name available to the module.</param>
        /// <param name="HardwareItem">Returns the value of the requested datum as known in the hardware (integer variant)</param>
        void GetHardwareItemInt(string Identifier, out int HardwareItem);

        /// <summary>
        /// Requests the hardware current setting  for the named item for the physical device instrument.
        /// </summary>
        /// <param name="Identifier">Names the variable to obtain the present or current setting, a global variable name available to the module.</param>
        /// <param name="HardwareItem">Returns the value of the requested datum as known in the hardware (double variant)</param>
        void GetHardwareItemDouble(string Identifier, out double HardwareItem);

        /// <summary>
        /// Directs the driver to set the specified named hardware item.  This method is intended to control (command) the physical device instrument.
        /// </summary>
        /// <param name="Identifier">Names the variable to be set, a global variable name available to the module.</param>
        /// <param name="HardwareItem">The requested setting value to instruct the instrument. (string variant)</param>
        void SetHardwareItem(string Identifier, string HardwareItem);

        /// <summary>
        /// Directs the driver to set the specified named hardware item. This method is intended to control (command) the physical device instrument.
        /// </summary>
        /// <param name="Identifier">Names the variable to be set, a global variable name available to the module.</param>
        /// <param name="HardwareItem">The requested setting value to instruct the instrument. (integer variant)</param>
        void SetHardwareItemInt(string Identifier, int HardwareItem);

        /// <summary>
        /// Directs the driver to set the specified named hardware item. This method is intended to control (command) the physical device instrument.
        /// </summary>
        /// <param name="Identifier">Names the variable to be set, a global variable name available to the module.</param>
        /// <param name="HardwareItem">The requested setting value to command the instrument. (double variant)</param>
        void SetHardwareItemDouble(string Identifier, double HardwareItem);
    }
}
