using Agilent.RapidControl.DataInterfaces;

namespace Velvivel.IC.RCNet.Alias.RunTimeEventsArgs
{
    /// <summary>
    /// The Alias' connection status.
    /// </summary>
    public enum ConnectionState
    {
        /// <summary>
        /// Disconnected is 0, so an unset ConnectionState reads as disconnected.
        /// </summary>
        Disconnected,          // Disconnected from Connector
        Connecting,            // Trying to connect --> needed for connection timeout
        Connected              // Connected to Connector
    }
}
