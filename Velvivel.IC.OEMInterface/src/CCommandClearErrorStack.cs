namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// Clears the error stack of the device
    /// </summary>
    sealed class CCommandClearErrorStack : CCommand
    {
        /// <summary>
        /// String parameter 0 must hold the full variable path. The service comes from
        /// setServiceID, since getServiceID is not overridden.
        /// </summary>
        public override bool startCommand(CService _service)
        {
            string strVariableName = getStringParameter(0);
            return _service.setAction(strVariableName, ACTION.GO);
        }
    }
}
