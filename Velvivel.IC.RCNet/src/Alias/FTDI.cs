/*
 * Loads the FTDI D2XX driver library at run time and looks up three of its exports: FT_OpenEx,
 * FT_GetDeviceInfo and FT_Close. It tries the library name on the standard search path first, then
 * the same file in the assembly's folder. GetSerialNumber opens the device whose description
 * matches a fixed string and reads its serial number; the handle it opens is kept in ftHandle and
 * stays open until Close is called. A missing library, or a missing FT_OpenEx or FT_Close, makes
 * that call return FT_OTHER_ERROR without touching the device.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Velvivel.IC.RCNet.Alias
{
    public class FTDI
    {
        /// <summary>
        /// D2XX flag telling FT_OpenEx to match its string argument against the device description
        /// rather than a serial number or location.
        /// </summary>
        const uint FT_OPEN_BY_DESCRIPTION = 2;
        /// <summary>
        /// Module handle of the loaded library; zero means neither load worked, and both public
        /// methods then return FT_OTHER_ERROR.
        /// </summary>
        readonly IntPtr hFtd2Xxdll = IntPtr.Zero;

        public FTDI()
        {
            if (hFtd2Xxdll == IntPtr.Zero)
            {
                //Standard dll installed ?
                hFtd2Xxdll = LoadLibrary("FTD2XX.DLL");
                if (hFtd2Xxdll == IntPtr.Zero)
                {
                    //if not, use local dll
                    hFtd2Xxdll = LoadLibrary(Path.GetDirectoryName(GetType().Assembly.Location) + "\\\\FTD2XX.DLL");
                }
            }
            // Exports are looked up only when a library was loaded; otherwise all three pointers
            // stay zero.
            if (hFtd2Xxdll != IntPtr.Zero)
            {
                FindFunctionPointers();
            }
        }

        public FT_STATUS Close()
        {
            var result = FT_STATUS.FT_OTHER_ERROR;
            if (hFtd2Xxdll != IntPtr.Zero)
            {
                if (pFtClose != IntPtr.Zero)
                {
                    // Calls FT_Close on whatever handle GetSerialNumber left in ftHandle.
                    var ftClose = (tFT_Close)Marshal.GetDelegateForFunctionPointer(pFtClose, typeof(tFT_Close));
                    result = ftClose(ftHandle);
                    if (result == FT_STATUS.FT_OK)
                    {
                        // The handle is cleared only on success, so a failed close leaves it set.
                        ftHandle = IntPtr.Zero;
                    }
                }
            }

            return result;
        }

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress")]
        private static extern IntPtr GetProcAddress(IntPtr hModule, string procedureName);

        public FT_STATUS GetSerialNumber(out string serialNumber)
        {
            var result = FT_STATUS.FT_OTHER_ERROR;
            // Only a device whose description equals this text is opened.
            var deviceName = "IC SAMPLE CENTER";
            serialNumber = string.Empty;
            if (hFtd2Xxdll != IntPtr.Zero)
            {
                if (pFtOpenEx != IntPtr.Zero)
                {
                    var ftOpenEx = (tFT_OpenEx)Marshal.GetDelegateForFunctionPointer(pFtOpenEx, typeof(tFT_OpenEx));
                    // FT_OpenEx writes the new handle into the ftHandle field by reference.
                    result = ftOpenEx(deviceName, FT_OPEN_BY_DESCRIPTION, ref ftHandle);
                    if (result != FT_STATUS.FT_OK)
                    {
                        ftHandle = IntPtr.Zero;
                    }

                    if ((ftHandle != IntPtr.Zero) && (pFtGetDeviceInfo != IntPtr.Zero))
                    {
                        var ftGetDeviceInfo = (tFT_GetDeviceInfo)Marshal.GetDelegateForFunctionPointer(pFtGetDeviceInfo, typeof(tFT_GetDeviceInfo));
                        var deviceInfo = new uint();
                        var deviceType = FT_DEVICE.FT_DEVICE_UNKNOWN;
                        // Buffers FT_GetDeviceInfo writes into: 16 bytes for the serial number and
                        // 64 for the description, which is read but not returned.
                        var SerialNumber = new byte[16]; // For FT_GetDeviceInfo()
                        var Description = new byte[64]; // For FT_GetDeviceInfo()

                        if (ftHandle != IntPtr.Zero)
                        {
                            // From here result reports FT_GetDeviceInfo rather than FT_OpenEx, and
                            // the serial is decoded after this call whatever it returned.
                            result = ftGetDeviceInfo(ftHandle, ref deviceType, ref deviceInfo, SerialNumber, Description, IntPtr.Zero);
                            serialNumber = Encoding.ASCII.GetString(SerialNumber);
                            // The ASCII text spans the whole 16-byte buffer, so cutting at the
                            // first NUL keeps only the serial characters, e.g. "AB12\0\0..."
                            // becomes "AB12".
                            serialNumber = serialNumber.Substring(0, serialNumber.IndexOf("\0"));
                        }
                    }
                }
            }
            // On success the device handle is still open, so a caller follows up with Close.
            return result;
        }

        private void FindFunctionPointers()
        {
            // GetProcAddress returns zero for a missing export, which the zero checks in Close and
            // GetSerialNumber rely on.
            pFtClose = GetProcAddress(hFtd2Xxdll, "FT_Close");
            pFtGetDeviceInfo = GetProcAddress(hFtd2Xxdll, "FT_GetDeviceInfo");
            pFtOpenEx = GetProcAddress(hFtd2Xxdll, "FT_OpenEx");
        }

        [DllImport("kernel32.dll", EntryPoint = "LoadLibrary")]
        private static extern IntPtr LoadLibrary(String dllToLoad);

        /// <summary>
        /// The delegate signatures use StdCall to match the driver's exported functions.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate FT_STATUS tFT_Close(IntPtr ftHandle);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate FT_STATUS tFT_GetDeviceInfo(
            IntPtr ftHandle,
            ref FT_DEVICE pftType,
            ref uint lpdwID,
            byte[] pcSerialNumber,
            byte[] pcDescription,
            IntPtr pvDummy);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate FT_STATUS tFT_OpenEx(string deviceString, uint dwFlags, ref IntPtr ftHandle);

        private IntPtr pFtOpenEx = IntPtr.Zero;
        /// <summary>
        /// Device handle shared by GetSerialNumber, which sets it, and Close, which clears it on
        /// success.
        /// </summary>
        private IntPtr ftHandle = IntPtr.Zero;
        private IntPtr pFtClose = IntPtr.Zero;
        private IntPtr pFtGetDeviceInfo = IntPtr.Zero;
    }

    /// <summary>
    /// FTDI device types as FT_GetDeviceInfo writes them (a 32-bit value); only the one the code
    /// names is listed.
    /// </summary>
    public enum FT_DEVICE : uint
    {
        FT_DEVICE_UNKNOWN = 3
    }
}
