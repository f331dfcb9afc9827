/*
 * Event argument types: a connection state with an error code, and received bytes with their
 * count.
 */
using System;

namespace Velvivel.IC.RCNet.Lumen
{
   public class ConnectionEventArgs : EventArgs
   {
      public bool IsConnected { get; set; }
      public int  ErrorCode   { get; set; }
   }

   public class DataReceivedEventArgs : EventArgs
   {
      public byte[] Buffer { get; set; }
      public int Count { get; set; }
   }
}
