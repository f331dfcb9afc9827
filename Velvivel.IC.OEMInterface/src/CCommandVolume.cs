namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// Volume-Command is a sub class of CCommand
    /// </summary>
    internal class CCommandVolume : CCommand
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
        /// Command start (for special get volume command)
        /// </summary>
        /// <param name="_service">The service to use</param>
        /// <param name="fVolume">The measured volume</param>
        /// <returns>The result of operation</returns>
        public override bool startCommand(CService _service, ref float fVolume)
        {
            string strVolume = "Buret.Info.MeasVal.Volume";
            // fVolume holds the measured volume only when true is returned.
            if (!_service.getValue(strVolume, ref fVolume))
                return (false);

            return (true);
        }
    } // class CCommandVolume
} // namespace Velvivel.IC.OEMInterface.SourceFiles
