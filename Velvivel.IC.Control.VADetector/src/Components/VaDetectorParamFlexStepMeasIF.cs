/*
 * Measurement step settings: time, start and end voltage, and the 0 V switch flag. These are the
 * ramp step's setters plus a StepMeasMode.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
    public interface VaDetectorParamFlexStepMeasIF : VaDetectorParamFlexStepIF
    {
        void setStepTime(double stepTime);
        void setStepStartVoltage(double stepStartVoltage);
        void setStepEndVoltage(double stepEndVoltage);
        void setStepMeasMode(StepMeasMode measMode);
        void setSwitch0V(bool is0VSet);
    }
}
