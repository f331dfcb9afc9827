namespace Agilent.RapidControl.UI.DashboardPlugInInterfaces
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// EMF state.
    /// </summary>
    [ComVisible(false)]
    public enum EMFStateEnum
    {
        /// <summary>
        /// OK.
        /// </summary>
        OK = 0,

        /// <summary>
        /// Warning.
        /// </summary>
        Warning = 1,

        /// <summary>
        /// Unspecified.
        /// </summary>
        Unspecified = 2
    }
}
