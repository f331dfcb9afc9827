namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// Deletes the instance of the given running process. Parameters: 1.) Operating process number.
    /// </summary>
    sealed class CCommandDeleteProcess : CCommand
    {
        public override SERVICE getServiceID()
        {
            return SERVICE.SYSTEM;
        }

        public override bool startCommand(CService _service)
        {
            string strVariableName = "Sys.Mode.Delete.ProcessNo=";
            int iValue = this.getIntParameter(0); //Prozessnummer
            strVariableName += iValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
            
            // The && short-circuits, so Delete only starts once the process number has been
            // accepted.
            return _service.setAction(strVariableName) &&
                _service.setAction("Sys.Mode.Delete", ACTION.GO);
        }
    }
}
