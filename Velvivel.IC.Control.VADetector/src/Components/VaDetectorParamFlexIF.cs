/*
 * A parameter set built from steps: create a step from a given interface type, add it, then set
 * cycles.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
    public interface VaDetectorParamFlexIF : VaDetectorParamIF
    {
        VaDetectorParamFlexStepIF createNewStep<T> (T interfaceClass);
        void addNewStep(VaDetectorParamFlexStepIF flexStep);
        void setCycles(int cycles);
    }
}
