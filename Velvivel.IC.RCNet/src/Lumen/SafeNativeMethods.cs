namespace Velvivel.IC.RCNet.Lumen
{
    #region usings

    using System.Runtime.InteropServices;
    using System.Drawing.Imaging;
    using System.Drawing.Text;
    using System.Runtime.InteropServices.ComTypes;
    using System.Security.Permissions;

    #endregion usings

    /// <summary>
    /// The P/Invoke returns void, so any failure inside the OLE call is never reported to the
    /// caller.
    /// </summary>
    internal static class SafeNativeMethods
    {
        /// <summary>
        /// Release the libraries associated with the calling thread to reduce memory usage.
        /// See the MSDN docs for details.
        /// http://msdn.microsoft.com/library/default.asp?url=/library/en-us/com/html/3614f160-13a1-4b8b-be80-b8b30d54c7d2.asp
        /// </summary>
        [DllImport("ole32.dll")]
        internal static extern void CoFreeUnusedLibraries();
    }
}
