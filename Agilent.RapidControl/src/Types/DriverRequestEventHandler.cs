namespace Agilent.RapidControl.Types
{
    using System.Runtime.InteropServices;
    using Agilent.RapidControl.DataInterfaces;
    /// <summary>
    /// Requests optional driver information.
    /// </summary>
    /// <param name="identifiers">requested identifiers</param>
    /// <param name="driverRequestList">returned driver requests</param>
    [ComVisible(false)]
    public delegate void DriverRequestEventHandler(string[] identifiers, ref IRCDriverRequest[] driverRequestList);
}
