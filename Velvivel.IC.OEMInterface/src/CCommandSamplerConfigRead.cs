namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// Sampler configuration read - Command is a sub class of CCommand
    /// </summary>
    internal class CCommandSamplerConfigRead : CCommand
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
        /// Command start (for special sampler configuration read command)
        /// </summary>
        /// <param name="_service">The service to use</param>
        /// <param name="_str">The response of service</param>
        /// <returns>The result of operation</returns>
        public override bool startCommand(CService _service, ref string _str)
        {
            string strMeas = "Changer.Setup.";
            string strTag = getStringParameter(0);
            // Parameter 0 is appended unchanged, so it must be a valid subpath under Changer.Setup
            // with no leading dot.
            strMeas += strTag;

            return (_service.getValue(strMeas, ref _str));
        }
    } // class CCommandSamplerConfigRead
} // namespace Velvivel.IC.OEMInterface.SourceFiles
