using System;
using System.Runtime.InteropServices;

namespace Agilent.RapidControl.ConfigInterfaces
{
    /// <summary>
    /// Interface for a control module to return a description of the device that it is associated with - version 2.  This
    /// interface was added to expose the driver version, which was not originally exposed.
    /// </summary>
    [ComVisible(true), Guid("1317A3ED-CD7A-4c30-A7C8-F9EA0ED123B4"), 
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCConfigModuleDescriptionDriverVersion : IRCConfigModuleDescription
    {
        /// <summary>
        /// Returns the driver version, a string containing the major, minor, and revision numbers
        /// </summary>
        string DriverVersion
        {
            // Read-only, like every member of the base interface, so callers holding only the base
            // interface never see the driver version and must query for this one.
            get;
        }
    }
}
