/*
 * Binds ole32's CoFreeUnusedLibraries, which unloads COM DLLs no longer used.
 */
using System.Runtime.InteropServices;

namespace Velvivel.IC.Lumen
{
    internal static class SafeNativeMethods
    {
        [DllImport("ole32.dll")]
        internal static extern void CoFreeUnusedLibraries();
    }
}
