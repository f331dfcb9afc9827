namespace Agilent.RapidControl.UI.DashboardPlugInInterfaces
{
    using System.Runtime.InteropServices;
    using Agilent.RapidControl.DataInterfaces;

    /// <summary>
    /// Status bar information of a device in the status dashboard.
    /// </summary>
    [ComVisible(false)]
    public interface IRCDeviceStatusBarInformation
    {
        /// <summary>
        /// EMF information.
        /// </summary>
        IRCEMFInformation EMFInformation {get;}

        /// <summary>
        /// Additional text.
        /// </summary>
        string AdditionalText {get;}

        /// <summary>
        /// Tool tip of the additional text.
        /// </summary>
        string AdditionalTextToolTip {get;}

        /// <summary>
        /// Device states.
        /// </summary>
        IRCBasicStates DeviceStates {get;}

        /// <summary>
        /// Device state infos.
        /// </summary>
        IRCBasicStateInfos DeviceStateInfos {get;}
    }
}
