using System;
using System.Runtime.InteropServices;

namespace Agilent.RapidControl.ControlInterfaces
{
    /// <summary>
    /// Optional interface to support the start of the device post-run sequence.
    /// </summary>
    [ComVisible(true), Guid("2DA7BF51-F26F-4abb-B2AB-466784908B93"), 
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCControlPostRunSupport : IRCControlIFBase
    {
        /// <summary>
        /// Signals the driver to start any post run acquisition.
        /// </summary>
        void StartPostRunACQ();
    }
}
