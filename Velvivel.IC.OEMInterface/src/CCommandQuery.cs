namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// Query-Command is a sub class of CCommand
    /// </summary>
    internal class CCommandQuery : CCommand
    {
        /// <summary>
        /// The Service ID
        /// </summary>
        /// <returns></returns>
        public override SERVICE getServiceID()
        {
            return (SERVICE.SYSTEM);
        }

        /// <summary>
        /// Command start (for special query command)
        /// </summary>
        /// <param name="_service">The service to use</param>
        /// <param name="strResponse">The response of service</param>
        /// <returns>The result of operation</returns>
        public override bool startCommand(CService _service, ref string strResponse)
        {
            // Parameter 0 is passed unchanged as the property path, and the service's full query
            // response is written to strResponse.
            return (_service.getFullQueryValue(getStringParameter(0), ref strResponse));
        }
    }
} // namespace Velvivel.IC.OEMInterface.SourceFiles
