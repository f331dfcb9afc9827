using System;
using System.Globalization;

namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// Stirrer for special stirrer type - Command is a sub class of CCommand
    /// </summary>
    internal class CCommandStirrer : CCommand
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
        /// Command start (for special stirrer type command)
        /// </summary>
        /// <param name="_service">The service to use</param>
        /// <returns>The result of operation</returns>
        public override bool startCommand(CService _service)
        {
            string strMeas = "Sys.Info.Assembly.Stirrer.";
            int iDeviceNr = getIntParameter(-1);
            strMeas += iDeviceNr.ToString(CultureInfo.InvariantCulture);
            strMeas += ".Type";
            string strStatus = string.Empty;
            bool fError = !(_service.getValue(strMeas, ref strStatus));
            if (fError)
                return (false);

            // A type of "0" is taken to mean no stirrer at that index, so no speed is sent and
            // false is returned.
            if (0 == string.Compare(strStatus, "0", StringComparison.Ordinal))
                return (false);

            strMeas = "Sys.Assembly.Stirrer.";
            strMeas += iDeviceNr.ToString(CultureInfo.InvariantCulture);
            strMeas += ".Speed=";
            // Parameter -1 is the device and parameter 0 the speed.
            int iSpeed = getIntParameter(0);
            strMeas += iSpeed.ToString(CultureInfo.InvariantCulture);

            return (_service.setAction(strMeas));
        }
    } // class CCommandStirrer
} // namespace Velvivel.IC.OEMInterface.SourceFiles
