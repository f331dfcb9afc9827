using System.Globalization;

namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// Scan dosing unit - Command is a sub class of CCommand
    /// </summary>
    internal class CCommandScanDosino : CCommand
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
        /// Command start (for special scan dosing unit command)
        /// </summary>
        /// <param name="_service">The service to use</param>
        /// <param name="strStatus">The status of service</param>
        /// <returns>The result of operation</returns>
        public override bool startCommand(CService _service, ref string strStatus)
        {
            string strMeas = "SYS.Info.Assembly.DosUnits.";
            int iPosition = getIntParameter(0);
            strMeas += iPosition.ToString(CultureInfo.InvariantCulture);
            strMeas += ".type";

            // Parameter 0 is the dosing unit index. Its type text goes to strStatus.
            return (_service.getValue(strMeas, ref strStatus));
        }
    } // class CCommandScanDosino
} // namespace Velvivel.IC.OEMInterface.SourceFiles
