/*
 * Subclasses must supply the data module services adapter this base declares.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
    public abstract class InstanceCtrlIF
    {
        public abstract ELCDetectorStmtDataModulServicesAdapterIF getDataModulServicesAdapter();
    }
}
