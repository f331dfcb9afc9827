/*
 * Integer sweep data: start voltage, inc/dec, slope, sequence repeat count and three sweep ramp
 * values.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
    public interface VaSweepControllerIF
    {
        int getStartVoltage();
        int getIncDec();
        int getSlope();
        int getNumSeqRepeat();
        int getSweepRamp1();
        int getSweepRamp2();
        int getSweepRamp3();
    }
}
