using System;
using System.Globalization;

namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// Sampler Meas Input - Command is a sub class of CCommand
    /// </summary>
    internal class CCommandScanMeasInput : CCommand
    {
        /// <summary>
        /// The Service ID
        /// </summary>
        /// <returns></returns>
        public override SERVICE getServiceID()
        {
            return (SERVICE.SYSTEM);
        }

        /// <summary>
        /// Command start (for special scan meas input command)
        /// </summary>
        /// <param name="_service">The service to use</param>
        /// <param name="strStatus">The type of the meas input</param>
        /// <returns>The result of operation</returns>
        public override bool startCommand(CService _service, ref string strStatus)
        {
            string strMeas = "SYS.Info.Assembly.Meas.";
            int iPosition = getIntParameter(0);
            strMeas += iPosition.ToString(CultureInfo.InvariantCulture);
            strMeas += ".Type";

            // This reads the type of measuring input N, where N is parameter 0.
            return (_service.getValue(strMeas, ref strStatus));
        }
    } // class CCommandScanMeasInput
} // namespace Velvivel.IC.OEMInterface.SourceFiles
