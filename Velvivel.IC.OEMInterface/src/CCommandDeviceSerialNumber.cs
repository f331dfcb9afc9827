/*
 * Reads the instrument id text from the system setup into the caller's ref string and returns
 * whether the read succeeded. The value gets no further processing.
 */
namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// retrieves the device serial number
    /// </summary>
    sealed class CCommandDeviceSerialNumber : CCommand
    {
        public override SERVICE getServiceID()
        {
            return SERVICE.SYSTEM;
        }

        public override bool startCommand(CService _service, ref string _strSerialNumber)
        {
            string strVariableName = "SYS.Setup.Aux.InstrId";
            return _service.getValue(strVariableName, ref _strSerialNumber);
        }
    }
}
