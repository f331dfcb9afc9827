using System.Globalization;

namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// Set cock - Command is a sub class of CCommand
    /// </summary>
    internal sealed class CCommandSetCock : CCommand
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
        /// Command start (for special set cock command)
        /// </summary>
        /// <param name="_service">The service to use</param>
        /// <returns>The result of operation</returns>
        public override bool startCommand(CService _service)
        {
            string strMeas;

            // Any integer outside the three named moves maps to "Auto".
            CockMove ctFirstCot = (CockMove)getIntParameter(0);
            switch (ctFirstCot)
            {
                case CockMove.Ascending:
                    strMeas = "Asc";
                    break;
                case CockMove.Descending:
                    strMeas = "Desc";
                    break;
                case CockMove.NotOverSpecifiedPort:
                    strMeas = "NotOver";
                    break;
                default:
                    strMeas = "Auto";
                    break;
            }

            string strAction = "Sys.Setup.WetParts.";
            // Parameter -1 selects the device. The move mode is written first, then the NotOver
            // port from parameter 1.
            int iDeviceNr = getIntParameter(-1);
            strAction += iDeviceNr.ToString(CultureInfo.InvariantCulture);
            strAction += ".Cock.Move=";
            strAction += strMeas;

            if (false == _service.setAction(strAction))
                return (false);

            strAction = "Sys.Setup.WetParts.";
            strAction += iDeviceNr.ToString(CultureInfo.InvariantCulture);
            strAction += ".Cock.NotOver=";
            int iSpecifiedPort = getIntParameter(1);
            strAction += iSpecifiedPort.ToString(CultureInfo.InvariantCulture);

            // The NotOver port is always written, even when the mode is not NotOverSpecifiedPort.
            return (_service.setAction(strAction));
        }
    } // class CCommandSetCock
} // namespace Velvivel.IC.OEMInterface.SourceFiles
