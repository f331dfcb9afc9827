/*
 * Adds three integer settings to GenericMode: maximum steps, maximum cycle time and measurement
 * delay.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
    public interface PADMode : GenericMode
    {
        int getMaxSteps();
        int getMaxCycleTime();
        int getMeasDelayTime();
    }
    
}
