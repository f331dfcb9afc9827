using System;
using System.Globalization;

namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// Scan remote box - Command is a sub class of CCommand
    /// </summary>
    internal class CCommandScanRemoteBox : CCommand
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
        /// Command start (for special scan remote box command)
        /// </summary>
        /// <param name="_service">The service to use</param>
        /// <param name="strStatus">The type of the remote box</param>
        /// <returns>The result of operation</returns>
        public override bool startCommand(CService _service, ref string strStatus)
        {
            string strMeas = "SYS.Info.Assembly.RemBox.";
            int iPosition = getIntParameter(0);
            strMeas += iPosition.ToString(CultureInfo.InvariantCulture);
            strMeas += ".Type";

            // This reads the type of remote box N, where N is parameter 0. Other commands take the
            // box number from parameter -1.
            return (_service.getValue(strMeas, ref strStatus));
        }
    } // class CCommandScanRemoteBox
} // namespace Velvivel.IC.OEMInterface.SourceFiles
