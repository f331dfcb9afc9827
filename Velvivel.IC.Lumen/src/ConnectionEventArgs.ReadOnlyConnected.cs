using System;

namespace Velvivel.IC.Lumen
{
    /// <summary>
    /// Event argument implementation for handling event.
    /// </summary>
    public class ConnectionEventArgs : EventArgs
    {
        /// <summary>
        /// Connection state.
        /// </summary>
        public Boolean Connected { get; private set; }

        /// <summary>
        /// Create event args for handling state of Connection.
        /// </summary>
        public ConnectionEventArgs(Boolean connected)
        {
            // Set once here; the private setter makes the event arguments read-only for handlers.
            Connected = connected;
        }
    }
}
