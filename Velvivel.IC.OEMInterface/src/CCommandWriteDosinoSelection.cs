using System.Globalization;

namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// Prepares device to use the given burette - Command is a sub class <see cref="Velvivel.IC.OEMInterface.SourceFiles.CCommand"/>
    /// </summary>
    internal sealed class CCommandWriteDosinoSelection : CCommand
    {
        /// <inheritdoc cref="Velvivel.IC.OEMInterface.SourceFiles.CCommand.getServiceID"/>
        public override SERVICE getServiceID()
        {
            return (SERVICE.BURET_SERVICE);
        }

        /// <inheritdoc cref="Velvivel.IC.OEMInterface.SourceFiles.CCommand.startCommand(CService)"/>
        public override bool startCommand(CService _service)
        {
            string strValue = "Buret.DosUnit=";
            int iPosition = getIntParameter(0);
            // Parameter 0 is sent as the dosing unit number without a range check.
            strValue += iPosition.ToString(CultureInfo.InvariantCulture);

            return (_service.setAction(strValue));
        }
    } // class CCommandWriteDosinoSelection
} // namespace Velvivel.IC.OEMInterface.SourceFiles
