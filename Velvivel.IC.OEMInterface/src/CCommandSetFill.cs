using System.Globalization;

namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// Set fill - Command is a sub class of CCommand
    /// </summary>
    internal class CCommandSetFill : CCommand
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
        /// Command start (for special set fill command)
        /// </summary>
        /// <param name="_service">The service to use</param>
        /// <returns>The result of operation</returns>
        public override bool startCommand(CService _service)
        {
            string strAction = "Sys.Setup.WetParts.";
            int iDeviceNr = getIntParameter(-1);
            strAction += iDeviceNr.ToString(CultureInfo.InvariantCulture);
            strAction += ".Flask.Cock=";
            int iStep = getIntParameter(0);
            // The same value from parameter 0 is used both as the flask cock port and as the end
            // cock port.
            strAction += iStep.ToString(CultureInfo.InvariantCulture);

            if (false == _service.setAction(strAction))
                return (false);

            strAction = "Sys.Setup.WetParts.";
            strAction += iDeviceNr.ToString(CultureInfo.InvariantCulture);
            strAction += ".Cock.End=";
            strAction += iStep.ToString(CultureInfo.InvariantCulture);

            return (_service.setAction(strAction));
        }
    } // class CCommandSetFill
} // namespace Velvivel.IC.OEMInterface.SourceFiles
