namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// RackCode-Command is a sub class of CCommand
    /// </summary>
    internal class CCommandRackCode : CCommand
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
        /// Command start (for special RackCode command)
        /// </summary>
        /// <param name="_service">The service to use</param>
        /// <param name="iPosition">The rack code of changer</param>
        /// <returns>The result of operation</returns>
        public override bool startCommand(CService _service, ref int iPosition)
        {
            // The path is fixed, so this command reads no parameters. iPosition receives the rack
            // code and is only valid when true is returned.
            return (_service.getValue("changer.Info.Rack.Code", ref iPosition));
        }
    } // class CCommandRackCode
} // namespace Velvivel.IC.OEMInterface.SourceFiles
