/*
 * Its constructor accepts alias name, module kind and index but stores none of them.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
    public class ModuleDescr : ELCDetectorModelIF
    {
        public ModuleDescr(string getDevAliasName, ModuleEnum elcDetector, int moduleIndex)
        {
        }
    }
}
