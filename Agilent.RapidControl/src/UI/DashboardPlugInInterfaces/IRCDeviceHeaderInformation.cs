namespace Agilent.RapidControl.UI.DashboardPlugInInterfaces
{
    using System.Runtime.InteropServices;
    using Agilent.RapidControl.ConfigInterfaces;

    /// <summary>
    /// Header information of a device in the status dashboard.
    /// </summary>
    [ComVisible(false)]
    public interface IRCDeviceHeaderInformation
    {
        /// <summary>
        /// Icon of the device.
        /// </summary>
        object DeviceIcon {get;}

        /// <summary>
        /// Description of the module.
        /// </summary>
        IRCConfigModuleDescriptionDriverVersion ModuleDescription {get;}

        /// <summary>
        /// Descriptions of the sub modules.
        /// </summary>
        IRCConfigModuleDescriptionDriverVersion[] SubModuleDescriptions {get;}

        /// <summary>
        /// Visible panes of the plug-in area.
        /// </summary>
        PluginAreaVisibilityEnum PluginAreaVisibility {get; set;}
    }
}
