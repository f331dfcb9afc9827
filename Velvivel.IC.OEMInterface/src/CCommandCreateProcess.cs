/*
 * Creates a process on the device in three ordered writes: the process number set to auto, the
 * service type from integer parameter 0, then a GO that returns the assigned process number
 * through iProcessNr.
 */
namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// Creates an instance of an operating process type stored on the device. Parameters: 1.) Operating process' typ.
    /// </summary>
    sealed class CCommandCreateProcess : CCommand
    {
        public override SERVICE getServiceID()
        {
            return SERVICE.SYSTEM;
        }

        public override bool startCommand(CService _service, ref int iProcessNr)
        {
            if (_service.setAction("Sys.Mode.Create.ProcessNo=auto") == false)
            {
                return false;
            }
            string strVariableName = "Sys.Mode.Create.Service=";
            int iValue = this.getIntParameter(0); //Prozessnummer
            // The invariant culture keeps the number's text independent of the thread culture; for
            // example, parameter 3 gives "Sys.Mode.Create.Service=3".
            strVariableName += iValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
            
            if (_service.setAction(strVariableName) == false)
            {
                return false;
            }

            return _service.setAction("Sys.Mode.Create",  ACTION.GO, ref iProcessNr);
        }
    }
}
