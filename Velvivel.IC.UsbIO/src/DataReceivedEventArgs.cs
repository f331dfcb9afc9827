using System;


namespace Velvivel.IC.UsbIO
{
  /// <summary>
  /// Payload of a read-complete event; only the first Count bytes of Buffer hold received data.
  /// </summary>
  public class DataReceivedEventArgs : System.EventArgs
  {
    /// <summary>Get or set the data buffer.</summary>
    public byte[] Buffer { get; set; }
    /// <summary>Gets or sets the bytes count.</summary>
    public int Count { get; set; }
  }
}
