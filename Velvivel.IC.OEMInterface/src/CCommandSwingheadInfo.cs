namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// SwingheadInfo-Command is a sub class of CCommand
    /// </summary>
    internal class CCommandSwingheadInfo : CCommand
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
        /// Command start (for special SwingheadInfo command)
        /// </summary>
        /// <param name="_service">The service to use</param>
        /// <param name="fAngle">The angle of changer</param>
        /// <returns>The result of operation</returns>
        public override bool startCommand(CService _service, ref float fAngle)
        {
            string strMeas = "Changer.Info.Tower.";
            int iTower = getIntParameter(0);
            strMeas += iTower.ToString(System.Globalization.CultureInfo.InvariantCulture);
            strMeas += ".Swinghead.Angle";

            // This reads the swinghead angle of tower N, where N is parameter 0.
            return (_service.getValue(strMeas, ref fAngle));
        }
    } // class CCommandSwingheadInfo
} // namespace Velvivel.IC.OEMInterface.SourceFiles
