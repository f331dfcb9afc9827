/*
 * Zero-adjusts a buret through its buret service in two actions: it first sets
 * Buret.Parameters.Reverse to the command's float parameter 0, then triggers Buret.ZeroAdjust with
 * ACTION.GO, and returns false without the second action if the first fails.
 */
using System.Globalization;
namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// 
    /// </summary>
    class CCommandZeroAdjust : CCommand
    {
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public override SERVICE getServiceID()
        {
            return SERVICE.BURET_SERVICE;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="_service"></param>
        /// <returns></returns>
        public override bool startCommand(CService _service)
        {
            string strCommand = "Buret.Parameters.Reverse=";
            float fParameter = this.getFloatParameter(0);
            // Invariant culture always writes a decimal point whatever the machine locale, so 0.5
            // is sent as "0.5" and not "0,5".
            strCommand += fParameter.ToString(CultureInfo.InvariantCulture);

            if (!_service.setAction(strCommand))
            {
                return false;
            }

            strCommand = "Buret.ZeroAdjust";

            return _service.setAction(strCommand, ACTION.GO);
        }
    }
}
