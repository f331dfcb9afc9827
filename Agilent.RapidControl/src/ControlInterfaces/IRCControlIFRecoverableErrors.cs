using System;
using System.Runtime.InteropServices;

using Agilent.RapidControl.ControlInterfaces;
using Agilent.RapidControl.Types;

namespace Agilent.RapidControl.ControlInterfaces
{
    /// <summary>
    /// Defines the inert interface for a control device module to configure its recoverable error behaviors.
    /// </summary>
    [ComVisible(true), Guid("5C880330-AAAF-4188-8929-ECE2434F1BD1"), 
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCControlIFRecoverableErrors
    {
        /// <summary>
        /// Allows the system to inform the control module of the configured recoverable error behaviors.  This happens at the
        /// beginning of each run and may change from one run to the next.
        /// </summary>
        void SetRecoverableErrorsBehavior(IRCRecoverableErrorBehavior[] behavior);
    }
}
