
/*
 * Abstract method model whose hardware model getter always returns null.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
    public abstract class MethodModelIF
    {
        public HardwareModelIF getHardwareModel()
        {
            return null;
        }
    };
}
