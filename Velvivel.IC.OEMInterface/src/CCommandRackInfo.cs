namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// RackInfo-Command is a sub class of CCommand
    /// </summary>
    internal class CCommandRackInfo : CCommand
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
        /// Command start (for special RackInfo command)
        /// </summary>
        /// <param name="_service">The service to use</param>
        /// <param name="iPosition">The lift position of the changer tower</param>
        /// <returns>The result of operation</returns>
        public override bool startCommand(CService _service, ref int iPosition)
        {
            string strMeas = "Changer.Info.Tower.";
            int iTower = getIntParameter(0);
            // This uses the current culture, unlike most other commands here. An int normally
            // formats the same either way, but the tower number must stay a plain number inside
            // the path.
            strMeas += iTower.ToString(System.Globalization.CultureInfo.CurrentCulture);
            strMeas += ".Lift.ActPos";

            // This reads Changer.Info.Tower.N.Lift.ActPos into iPosition, where N is parameter 0.
            return (_service.getValue(strMeas, ref iPosition));
        }
    } // class CCommandRackInfo
} // namespace Velvivel.IC.OEMInterface.SourceFiles
