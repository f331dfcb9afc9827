/*
 * P/Invoke declarations for a native library that talks to USB devices, each selected by an
 * integer index. Each read or write call moves a single byte. Most calls report a USB770_ERR
 * status, but isConnected and isInUse return a plain int.
 */
using System.Runtime.InteropServices;

namespace Velvivel.IC.OEMInterface.SourceFiles
{
  internal static class NativeMethods
  {
    [DllImport("metr_770.dll", EntryPoint = "disconnect")]
    internal static extern void disconnect(int device);

    [DllImport("metr_770.dll", EntryPoint = "flush")]
    internal static extern USB770_ERR flush(int device);

    [DllImport("metr_770.dll", EntryPoint = "getDeviceCount")]
    internal static extern int getDeviceCount();

    [DllImport("metr_770.dll", EntryPoint = "getProductId")]
    internal static extern USB770_ERR getProductId(int device, ref ushort productId);

    [DllImport("metr_770.dll", EntryPoint = "isConnected")]
    internal static extern int isConnected(int device);

    [DllImport("metr_770.dll", EntryPoint = "isInUse")]
    internal static extern int isInUse(int device);

    [DllImport("metr_770.dll", EntryPoint = "read")]
    internal static extern USB770_ERR read(int device, ref byte @byte);

    [DllImport("metr_770.dll", EntryPoint = "write")]
    internal static extern USB770_ERR write(int device, byte @byte);

    /// <summary>
    /// The values are explicit because this enum is the declared return type of the native calls.
    /// Zero, USB770_OK, is the only success code.
    /// </summary>
    internal enum USB770_ERR : int
    {
      USB770_OK = 0,
      USB770_NOSUCHDEVICE = 1,
      USB770_TIMEOUT = 2,
      USB770_TRANSMISSIONERR = 3,
    }
  }
}
