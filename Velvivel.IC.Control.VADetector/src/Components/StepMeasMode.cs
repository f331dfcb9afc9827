/*
 * Four step modes with explicit values 0 to 3: two measure, two prepare.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
    public enum StepMeasMode
    {
        MEAS_ADD = 0,
        MEAS_SUB = 1,
        PREPARE_SHIFT = 2,
        PREPARE_NO_SHIFT = 3,
        
    }
}
