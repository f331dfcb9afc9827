using System;
using System.Runtime.InteropServices;

namespace Agilent.RapidControl.DataInterfaces
{
    /// <summary>
    /// vial status
    /// </summary>
    [ComVisible(true), Guid("153F9140-CFB9-4644-B088-83F234C2025E")]
    public enum ERCVialStatus
    {
        /// <summary>
        /// ASVialStatus_Normal = 0
        /// </summary>
        ASVialStatusNormal = 0,
        /// <summary>
        /// ASVialStatus_Success = 1
        /// </summary>
        ASVialStatusSuccess,
        /// <summary>
        /// ASVialStatus_Fail = 2
        /// </summary>
        ASVialStatusFail
    }

}
