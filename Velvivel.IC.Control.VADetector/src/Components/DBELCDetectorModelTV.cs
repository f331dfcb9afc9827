/*
 * A mode parameter set that takes a mode string through save and always reports the DC mode.
 */
using Velvivel.IC.Method;
using Velvivel.IC.Control;

namespace Velvivel.IC.Control.VADetector.Components
{
    public class DBELCDetectorModelTV : DBELCDModeParamsIF
    {
        public void save(VString mode)
        {
        }

        public ELCDMode getElcdMode()
        {
            return ELCDMode.DC;
        }
    }
}
