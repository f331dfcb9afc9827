using System.Globalization;

namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// Stirrer device serial number - Command is a sub class <see cref="Velvivel.IC.OEMInterface.SourceFiles.CCommand"/>
    /// </summary>
    internal class CCommandStirrerDeviceSerialNumber : CCommand
    {
        /// <inheritdoc cref="Velvivel.IC.OEMInterface.SourceFiles.CCommand.getServiceID"/>
        public override SERVICE getServiceID()
        {
            return (SERVICE.SYSTEM);
        }

        /// <inheritdoc cref="Velvivel.IC.OEMInterface.SourceFiles.CCommand.startCommand(CService, ref string)"/>
        public override bool startCommand(CService _service, ref string _strSerialNumber)
        {
            string strMeas = "SYS.Info.Assembly.Stirrer.";
            int iDeviceNr = getIntParameter(-1);
            strMeas += iDeviceNr.ToString(CultureInfo.InvariantCulture);
            strMeas += ".Serial";

            // This reads Stirrer.N.Serial into _strSerialNumber, where N is parameter -1.
            return (_service.getValue(strMeas, ref _strSerialNumber));
        }
    } // class CCommandStirrerDeviceSerialNumber
} // namespace Velvivel.IC.OEMInterface.SourceFiles
