using System.Globalization;

namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// To-End-Command is a sub class of CCommand
    /// </summary>
    internal class CCommandToEnd : CCommand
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
        /// Command start (for special to end command)
        /// </summary>
        /// <param name="_service">The service to use</param>
        /// <returns>The result of operation</returns>
        public override bool startCommand(CService _service)
        {
            string strForward = "Buret.Parameters.Forward=";
            float fToEnd = getFloatParameter(0);
            // The forward value from float parameter 0 must be set before the ToEnd GO uses it.
            // The invariant culture keeps a dot as the decimal separator.
            strForward += fToEnd.ToString(CultureInfo.InvariantCulture);

            if (false == _service.setAction(strForward))
                return (false);

            strForward = "Buret.ToEnd";

            return (_service.setAction(strForward, ACTION.GO));
        }
    } // class CCommandToEnd
} // namespace Velvivel.IC.OEMInterface.SourceFiles
