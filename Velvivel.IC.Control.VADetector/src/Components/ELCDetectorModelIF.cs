
/*
 * Abstract detector model that returns a newly constructed ELCDModeParams on every call.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
    public abstract class ELCDetectorModelIF
    {
        public ELCDModeParams getCreateSelectedELCDModeParams()
        {
            return new ELCDModeParams();
        }
    };
}
