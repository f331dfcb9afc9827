using System;

namespace Velvivel.IC.Lumen
{
    /// <summary>
    /// Event arguments for the ShutdownStateChanged event.
    /// </summary>
    public class ShutdownStateChangedEventArgs : EventArgs
    {
        /// <summary>
        /// True if the system is shutting down.
        /// </summary>
        public bool IsShuttingDown { get; set; }
    }
}
