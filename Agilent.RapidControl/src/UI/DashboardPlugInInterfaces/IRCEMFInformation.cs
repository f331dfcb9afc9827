namespace Agilent.RapidControl.UI.DashboardPlugInInterfaces
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// EMF information of a device.
    /// </summary>
    [ComVisible(false)]
    public interface IRCEMFInformation
    {
        /// <summary>
        /// EMF state.
        /// </summary>
        EMFStateEnum EMFState {get;}

        /// <summary>
        /// Description.
        /// </summary>
        string Description {get;}
    }
}
