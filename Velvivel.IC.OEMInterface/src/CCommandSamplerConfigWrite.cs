namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// Sampler configuration write - Command is a sub class of CCommand
    /// </summary>
    internal class CCommandSamplerConfigWrite : CCommand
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
        /// Command start (for special sampler configuration write command)
        /// </summary>
        /// <param name="_service">The service to use</param>
        /// <returns>The result of operation</returns>
        public override bool startCommand(CService _service)
        {
            string strMeas = "Changer.Setup.";
            string strTag = getStringParameter(0);
            // Parameter 0 is the subpath and parameter 1 the raw value text. For example,
            // "Tower.0.X" and "5" give "Changer.Setup.Tower.0.X=5".
            strMeas += strTag;
            strMeas += "=";
            strMeas += getStringParameter(1);

            return (_service.setAction(strMeas));
        }
    } // class CCommandSamplerConfigWrite
} // namespace Velvivel.IC.OEMInterface.SourceFiles
