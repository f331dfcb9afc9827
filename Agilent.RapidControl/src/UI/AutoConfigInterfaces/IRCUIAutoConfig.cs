using System;
using System.Runtime.InteropServices;
using Agilent.RapidControl.DataInterfaces;

namespace Agilent.RapidControl.UI.AutoConfigInterfaces
{
    /// <summary>
    /// This interface is used by auto configuration.  It gets and validates the auto configuration information.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The return string is xmlAutoConfigInfo and not DeviceConfig, because it is not in the same schema as DeviceConfig.
    /// </para>
    /// <para>
    /// All methods that take a string as a parameter are typically XML assuming that there is a
    /// schema defined by the respective method interfaces.
    /// </para>
    /// </remarks>
    [Guid("286495F4-92D1-44ce-B007-EEB65B0C9A5C"), 
    InterfaceType(ComInterfaceType.InterfaceIsDual), ComVisible(true)]
    public interface IRCUIAutoConfig : IRCIFBase
    {

        /// <summary>
        /// This gets the auto configuration information.
        /// </summary>
        /// <param name="xmlAutoConfigInfo">The Auto Config Info XML</param>
        void GetAutoConfigInfo([Out]out string xmlAutoConfigInfo);

        /// <summary>
        /// This validates the auto configuration information.
        /// </summary>
        /// <returns>
        /// Success returns true, failure returns false.
        /// </returns>
        bool ValidateAutoConfigInfo();

        /// <summary>
        /// Gets the Action Required Paramters for the Auto Configuration state
        /// </summary>
        /// <param name="connectionInfo">Connection Information parameters</param>
        void GetConnectionInfo([Out]out IRCConnectionInfo connectionInfo);
                
        /// <summary>
        /// This causes the usage model for a particular device to be presented to the user.
        /// </summary>
        void ShowHelp();
    }
}
