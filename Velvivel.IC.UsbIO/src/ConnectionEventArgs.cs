using System;


namespace Velvivel.IC.UsbIO
{
  /// <summary>
  /// Carries the driver status of a failed pipe 1 read.
  /// </summary>
  public class ConnectionEventArgs : System.EventArgs
  {
    #region Public properties

    /// <summary>
    /// Gets or sets an error code.
    /// </summary>
    public int ErrorCode { get; set; }

    #endregion Public properties
  }
}
