namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// Starts the beep-command of the device.
    /// </summary>
    sealed class CCommandBeep : CCommand
    {
        public override SERVICE getServiceID()
        {
            return SERVICE.SYSTEM;
        }

        public override bool startCommand(CService _service)
        {
            // Needs no parameters. It only triggers the beep action.
            return _service.setAction("SYS.Assembly.Beep", ACTION.GO);
        }
    }
}
