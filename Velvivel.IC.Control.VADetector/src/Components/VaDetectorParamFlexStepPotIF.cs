/*
 * Potential step settings: time, a single start voltage and the 0 V switch flag, with no end
 * voltage.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
    public interface VaDetectorParamFlexStepPotIF : VaDetectorParamFlexStepIF
    {
      void setStepTime(double stepTime);
      void setStepStartVoltage(double stepStartVoltage);
      void setSwitch0V(bool is0VSet);
      
    }
    
}
