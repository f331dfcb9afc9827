using System.Globalization;

namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// Set exchange - Command is a sub class of CCommand
    /// </summary>
    internal class CCommandSetExchange : CCommand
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
        /// Command start (for special set exchange command)
        /// </summary>
        /// <param name="_service">The service to use</param>
        /// <returns>The result of operation</returns>
        public override bool startCommand(CService _service)
        {
            string strAction = "Sys.Setup.WetParts.";
            int iDeviceNr = getIntParameter(-1);
            strAction += iDeviceNr.ToString(CultureInfo.InvariantCulture);
            strAction += ".Flask.Cock=";
            // Parameter -1 is the device and parameter 0 the port sent as Flask.Cock. This is the
            // same single write as CCommandSetMakeStep.
            int iStep = getIntParameter(0);
            strAction += iStep.ToString(CultureInfo.InvariantCulture);

            return (_service.setAction(strAction));
        }
    } // class CCommandSetExchange
} // namespace Velvivel.IC.OEMInterface.SourceFiles
