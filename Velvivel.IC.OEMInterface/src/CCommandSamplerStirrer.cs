using System.Globalization;

namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// Sampler stirrer - Command is a sub class of CCommand
    /// </summary>
    internal class CCommandSamplerStirrer : CCommand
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
        /// Command start (for special sampler stirrer command)
        /// </summary>
        /// <param name="_service">The service to use</param>
        /// <returns>The result of operation</returns>
        public override bool startCommand(CService _service)
        {
            // Parameter 0 is the stirrer number and parameter 1 the speed. No type check is made,
            // unlike CCommandStirrer.
            string strMeas = "sys.assembly.stirrer.";
            int iStirrerNUm = getIntParameter(0);
            strMeas += iStirrerNUm.ToString(CultureInfo.InvariantCulture);
            strMeas += ".speed=";
            int iSpeed = getIntParameter(1);
            strMeas += iSpeed.ToString(CultureInfo.InvariantCulture);

            return (_service.setAction(strMeas));
        }
    } // class CCommandSamplerStirrer
} // namespace Velvivel.IC.OEMInterface.SourceFiles
