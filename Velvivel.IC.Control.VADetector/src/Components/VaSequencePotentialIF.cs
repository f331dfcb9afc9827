/*
 * Integer potential data: repeat state, potential, time base, increment and the 0 V switch.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
    public interface VaSequencePotentialIF
    {
        int getPotRepeatState();

        int getPotPotential();

        int getPotTimeBase();

        int getPotTimeInc();

        int getSwitchSet0V();
    }
}
