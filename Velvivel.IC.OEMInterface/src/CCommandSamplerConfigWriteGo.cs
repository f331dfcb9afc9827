namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// Sampler configuration write GO - Command is a sub class of CCommand
    /// </summary>
    internal class CCommandSamplerConfigWriteGo : CCommand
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
        /// Command start (for special sampler configuration write GO command)
        /// </summary>
        /// <param name="_service">The service to use</param>
        /// <returns>The result of operation</returns>
        public override bool startCommand(CService _service)
        {
            // Only towers 0 and 1 are committed here. The swinghead distance of each tower gets
            // its GO before the GO on the tower node.
            if (false == _service.setAction("Changer.Setup.Tower.0.Swinghead.Distance", ACTION.GO))
                return (false);

            if (false == _service.setAction("Changer.Setup.Tower.1.Swinghead.Distance", ACTION.GO))
                return (false);

            return (_service.setAction("Changer.Setup.Tower", ACTION.GO));
        }
    } // class CCommandSamplerConfigWriteGo
} // namespace Velvivel.IC.OEMInterface.SourceFiles
