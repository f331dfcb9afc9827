using System;
using System.Globalization;

namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// Scan stirrer - Command is a sub class of CCommand
    /// </summary>
    internal class CCommandScanStirrer : CCommand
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
        /// Command start (for special scan stirrer command)
        /// </summary>
        /// <param name="_service">The service to use</param>
        /// <param name="strStatus">The status of service</param>
        /// <returns>The result of operation</returns>
        public override bool startCommand(CService _service, ref string strStatus)
        {
            string strMeas = "SYS.Info.Assembly.Stirrer.";
            int iPosition = getIntParameter(0);
            strMeas += iPosition.ToString(CultureInfo.InvariantCulture);
            strMeas += ".Type";

            // This reads the stirrer type, with the index from parameter 0. CCommandStirrer takes
            // it from parameter -1.
            return (_service.getValue(strMeas, ref strStatus));
        }
    } // class CCommandScanStirrer
} // namespace Velvivel.IC.OEMInterface.SourceFiles
