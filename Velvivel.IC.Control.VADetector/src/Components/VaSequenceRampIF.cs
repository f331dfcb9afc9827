/*
 * Integer ramp data: start voltage, slope, step count, and time and voltage increments.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
    public interface VaSequenceRampIF
    {
        int getRampStartVoltage();

        int getRampSlope();

        int getRampSteps();

        int getRampTimeInc();

        int getRampVoltageInc();
    }
}
