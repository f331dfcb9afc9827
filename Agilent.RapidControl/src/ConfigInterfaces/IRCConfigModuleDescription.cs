using System;
using System.Runtime.InteropServices;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.KeyValueInterfaces;

namespace Agilent.RapidControl.ConfigInterfaces
{
    /// <summary>
    /// This interface allows a control module to return a description of the physical device associated with the control module.
    /// </summary>
    [ComVisible(true), Guid("34983B94-82C0-4116-A8FD-91E12B557665"), 
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCConfigModuleDescription
    {

        /// <summary>
        /// Returns a string identifying the vendor of the device connected to the control module.
        /// </summary>
        string Vendor{get;}
        /// <summary>
        /// Returns a string identifying the serial number of the device connected to the control module.
        /// </summary>
        string SerialNumber{get;}
        /// <summary>
        /// Returns a string identifying the firmware revision of the device connected to the control module.
        /// </summary>
        string FirmwareRevision{get;}
        /// <summary>
        /// Returns a string identifying the model of the device connected to the control module.
        /// </summary>
        string ModuleID{get;}
        /// <summary>
        /// Returns a string containing the module's display name and model name.
        /// </summary>
        string ModuleDisplayName { get; }
        /// <summary>
        /// Returns the connection information of the device connected to the control module.
        /// </summary>
        IRCConnectionInfo ConnectionInfo { get; }
        /// <summary>
        /// Returns an array of additional device properties that may be associated with the device connected to the control module.
        /// </summary>
        IRCKeyValueString[] AdditionalDescriptions { get; }
    }

}
