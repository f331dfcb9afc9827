using System;

namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// Retrieves the serial number of the dosino device. Parameters: 1.) Index of the dosino to be queried
    /// (0-3 de pending on your configuration)
    /// </summary>
    sealed class CCommandDosinoDeviceSerialNumber : CCommand
    {
         public override SERVICE getServiceID()
        {
            return SERVICE.SYSTEM;
        }

        public override bool startCommand(CService _service, ref string _strSerialNumber)
        {
            string strVariableName = "SYS.Info.Assembly.DosUnits.";
            // Reads int parameter index -1, so the caller must store the dosino index under -1.
            // E.g. index 2 gives "SYS.Info.Assembly.DosUnits.2.Serial".
            int iIndex = this.getIntParameter(-1); //dosino index
            strVariableName += iIndex.ToString();
            strVariableName += ".Serial";
            return _service.getValue(strVariableName, ref _strSerialNumber);
        }
   }
}
