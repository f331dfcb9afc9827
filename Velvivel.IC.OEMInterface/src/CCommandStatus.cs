namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// Status - Command is a sub class of CCommand
    /// </summary>
    internal class CCommandStatus : CCommand
    {
        /// <summary>
        /// The Service ID
        /// </summary>
        /// <returns></returns>
        public override SERVICE getServiceID()
        {
            return ( SERVICE.SYSTEM );
        }

        /// <summary>
        /// Command start (for special status command)
        /// </summary>
        /// <param name="_service">The service to use</param>
        /// <param name="strStatus">The system status</param>
        /// <returns>The result of operation</returns>
        public override bool startCommand(CService _service, ref string strStatus)
        {
            // This is the only command here that checks for a null service.
            if (_service == null)
                return (false);

            return (_service.getValue("Sys.Info.Status", ref strStatus));
        }
    } // class CCommandStatus
} // namespace Velvivel.IC.OEMInterface.SourceFiles
