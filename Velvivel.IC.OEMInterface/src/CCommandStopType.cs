namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// stoptype-Command is a sub class of CCommand
    /// </summary>
    internal class CCommandStopType : CCommand
    {
        /// <summary>
        /// The Service ID
        /// </summary>
        /// <returns></returns>
        public override SERVICE getServiceID()
        {
            return (SERVICE.BURET_SERVICE);
        }

        /// <summary>
        /// Command start (for special stop type command)
        /// </summary>
        /// <param name="_service">The service to use</param>
        /// <param name="_iStopType">the param</param>
        /// <returns>The result of operation</returns>
        public override bool startCommand(CService _service, ref int _iStopType)
        {
            // This reads Buret.Info.Var.StopType into _iStopType and takes no parameters.
            return (_service.getValue("Buret.Info.Var.StopType", ref _iStopType));
        }
    } // class CCommandStopType
} // namespace Velvivel.IC.OEMInterface.SourceFiles
