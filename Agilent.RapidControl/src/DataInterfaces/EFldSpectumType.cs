using System;
using System.Runtime.InteropServices;

namespace Agilent.RapidControl.DataInterfaces
{
    /// <summary>
    /// Spectret type
    /// </summary>
    [ComVisible(true), Guid("51409442-F76E-4ff5-8044-D7BCBBF29477")]
    public enum EFldSpectumType
    {
        /// <summary>
        /// led FldSpectrumTypeEmission = 0
        /// </summary>
        Emission,
        /// <summary>
        /// eFldSpectrumTypeExcitation = 1
        /// </summary>
        Excitation
    }
}
