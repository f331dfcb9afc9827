/*
 * Hands out an instance controller. getInstanceCtrlIF returns null, so callers must check the
 * result.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
    public class SubRoutineCtrlIF
    {
        public InstanceCtrlIF getInstanceCtrlIF()
        {
            return null;
        }
    }
}
