namespace Agilent.RapidControl.UI.PlugInProviderInterfaces
{
    using System.Runtime.InteropServices;
    using Agilent.RapidControl.DataInterfaces;

    /// <summary>
    /// Basic states of a plug-in provider.
    /// </summary>
    [ComVisible(false)]
    public interface IRCStatusDashboardPlugInProviderBasicStates
    {
        /// <summary>
        /// Basic states.
        /// </summary>
        IRCBasicStates BasicStates {get;}

        /// <summary>
        /// Basic state infos.
        /// </summary>
        IRCBasicStateInfos BasicStateInfos {get;}
    }
}
