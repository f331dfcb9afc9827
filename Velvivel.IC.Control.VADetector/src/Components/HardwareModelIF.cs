
/*
 * Abstract hardware model whose module lookup returns null for every description.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
    public abstract class HardwareModelIF
    {
        public ELCDetectorModelIF getModuleByDescr(ModuleDescr moduleDescr)
        {
            return null;
        }
    };
}
