namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// Rack reset-Command is a sub class of CCommand
    /// </summary>
    internal sealed class CCommandRackReset : CCommand
    {
        /// <summary>
        /// The Service ID
        /// </summary>
        /// <returns></returns>
        public override SERVICE getServiceID()
        {
            return (SERVICE.CHANGER_SERVICE);
        }

        /// <summary>
        /// Command start (for special rack reset command)
        /// </summary>
        /// <param name="_service">The service to use</param>
        /// <returns>The result of operation</returns>
        public override bool startCommand(CService _service)
        {
            string strGo = "changer.Assembly.Reset";
            // Only a GO action is sent on the reset node. No parameters are read.
            return (_service.setAction(strGo, ACTION.GO));
        }
    } // class CCommandRackReset
} // namespace Velvivel.IC.OEMInterface.SourceFiles
