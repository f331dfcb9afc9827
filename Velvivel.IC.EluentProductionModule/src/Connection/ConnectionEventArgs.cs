/*
 * Event data pairing a connection flag with an integer error code.
 */
namespace Velvivel.IC.EluentProductionModule.Connection
{
    using System;

    public class ConnectionEventArgs : EventArgs
    {
        public int ErrorCode { get; set; }

        public bool IsConnected { get; set; }
    }
}
