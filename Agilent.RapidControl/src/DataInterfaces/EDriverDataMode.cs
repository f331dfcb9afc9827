using System;
using System.Runtime.InteropServices;

namespace Agilent.RapidControl.DataInterfaces
{
    /// <summary>
    /// EDriverDataMode defines the two modes that a data/variable which driver is allowed to access, read or read/write.
    /// </summary>
    [ComVisible(true), Guid("A9FD3FC2-56E4-48fb-A37D-D24FB7386900")]
    public enum EDriverDataMode
    {
        /// <summary>
        /// READ
        /// </summary>
        Read,
        /// <summary>
        /// READ_WRITE
        /// </summary>
        ReadWrite
    }
}
