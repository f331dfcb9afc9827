namespace Velvivel.IC.UsbIO
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Provides safe native methods for external libraries.
    /// </summary>
    internal static class SafeNativeMethods
    {
        /// <summary>
        /// Asks COM to unload DLLs that have no objects in use.
        /// </summary>
        [DllImport("ole32.dll")]
        internal static extern void CoFreeUnusedLibraries();
    }
}
