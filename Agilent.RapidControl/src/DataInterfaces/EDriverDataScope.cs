using System;
using System.Runtime.InteropServices;

namespace Agilent.RapidControl.DataInterfaces
{
    /// <summary>
    /// EDriverDataScope
    /// </summary>
    [ComVisible(true), Guid("6C328AD0-B7F0-452c-90F2-72220AEF2975")]
    public enum EDriverDataScope
    {
        /// <summary>
        /// GLOBAL in the scope of session
        /// </summary>
        Global,
        /// <summary>
        /// INSTRUMENT in the scope of instrument
        /// </summary>
        InstrumentLocal,
        /// <summary>
        /// LOCAL in the scope of the data owner.
        /// </summary>
        UserLocal
    }
}
