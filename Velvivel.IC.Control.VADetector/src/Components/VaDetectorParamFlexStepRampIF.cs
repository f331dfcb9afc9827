/*
 * Ramp step settings: time, start and end voltage, and the 0 V switch flag. The measurement step
 * adds only a StepMeasMode to these.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
    public interface VaDetectorParamFlexStepRampIF : VaDetectorParamFlexStepIF
    {
        void setStepTime(double stepTime);
        void setStepStartVoltage(double stepStartVoltage);
        void setStepEndVoltage(double stepEndVoltage);
        void setSwitch0V(bool is0VSet);
    }

}
