
/*
 * Three public, writable int fields preset to 10, 20 and 30.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
    public class ELCDPADStepConst
    {
        public int MD_STEP_DURATION = 10;
        public int MD_STEP_CUMULATED_MEASDURATION = 20;
        public int MD_STEP_POT = 30;
    }
}
