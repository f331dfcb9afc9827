/*
 * Runs one swing movement of a changer tower's swing head through the changer service. It writes
 * the swing increment for the tower, then the move rate, type and target, and finally sends GO to
 * Changer.Assembly.Move. A failed write returns false before the GO is sent.
 */
using System;
using System.Globalization;

namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// Sampler swing - Command is a sub class of CCommand
    /// </summary>
    internal class CCommandSamplerSwing : CCommand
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
        /// Command start (for special sampler swing command)
        /// </summary>
        /// <param name="_service">The service to use</param>
        /// <returns>The result of operation</returns>
        public override bool startCommand(CService _service)
        {
            int iPosition = getIntParameter(0);

            float fStartAngle = getFloatParameter(1);
            int iSwingRate = getIntParameter(2);
            // Float slot 4 holds the end angle; slot 3 is not read here.
            float fEndAngle = getFloatParameter(4);
            // Only the magnitude of the increment is sent, and the sign picks the type. Example:
            // start 10 and end 25 give SwingIncr=15 with swing-, while start 25 and end 10 give 15
            // with swing+.
            float fSwingIncrement = fEndAngle - fStartAngle;
            string strType = "swing+";

            // Equal angles keep swing+ with a zero increment.
            if (fStartAngle < fEndAngle)
            {
                strType = "swing-";
            }

            string strAction = string.Format(CultureInfo.CurrentCulture, "Changer.Setup.Tower.{0}.SwingHead.SwingIncr=", iPosition);
            strAction += Math.Abs(fSwingIncrement).ToString(CultureInfo.InvariantCulture);

            if (false == _service.setAction(strAction))
                return (false);

            strAction = "Changer.Assembly.Move.SwingRate=";
            strAction += iSwingRate.ToString(CultureInfo.InvariantCulture);

            if (false == _service.setAction(strAction))
                return (false);

            strAction = "Changer.Assembly.Move.Type=";
            strAction += strType.ToString(CultureInfo.InvariantCulture);

            if (false == _service.setAction(strAction))
                return (false);

            // The move target is fixed at 0 for every swing.
            strAction = "Changer.Assembly.Move.Target=0";

            if (false == _service.setAction(strAction))
                return (false);

            strAction = "Changer.Assembly.Move";
            return (_service.setAction(strAction, ACTION.GO));
        }
    } // class CCommandSamplerSwing
} // namespace Velvivel.IC.OEMInterface.SourceFiles
