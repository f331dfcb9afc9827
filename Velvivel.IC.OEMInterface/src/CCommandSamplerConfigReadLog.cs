namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// Sampler config read log - Command is a sub class of CCommand
    /// </summary>
    internal class CCommandSamplerConfigReadLog : CCommand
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
        /// Command start (for special sampler configuration read log command)
        /// </summary>
        /// <param name="_service">The service to use</param>
        /// <param name="_str">The response of service</param>
        /// <returns>The result of operation</returns>
        public override bool startCommand(CService _service, ref string _str)
        {
            // This returns the full response for the whole Changer.Setup tree and takes no
            // parameters.
            return (_service.getFullResponseValue("Changer.Setup", ref _str));
        }
    } // class CCommandSamplerConfigReadLog
} // namespace Velvivel.IC.OEMInterface.SourceFiles
