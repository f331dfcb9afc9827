namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// Sampler configuration 2 write GO - Command is a sub class <see cref="Velvivel.IC.OEMInterface.SourceFiles.CCommand"/>
    /// </summary>
    internal class CCommandRackWriteGo : CCommand
    {
        /// <inheritdoc cref="Velvivel.IC.OEMInterface.SourceFiles.CCommand.getServiceID"/>
        public override SERVICE getServiceID()
        {
            return (SERVICE.CHANGER_SERVICE);
        }

        /// <inheritdoc cref="Velvivel.IC.OEMInterface.SourceFiles.CCommand.startCommand(CService)"/>
        public override bool startCommand(CService _service)
        {
            // This commits the rack setup values written by CCommandRackWrite with a GO on the
            // rack node.
            return (_service.setAction("Changer.Setup.Rack", ACTION.GO));
        }
    } // class CCommandRackWriteGo
} // namespace Velvivel.IC.OEMInterface.SourceFiles
