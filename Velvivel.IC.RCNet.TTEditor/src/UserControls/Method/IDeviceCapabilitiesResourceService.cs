/*
 * BO service that exposes a ResourceManager.
 */
using System.Resources;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public interface IDeviceCapabilitiesResourceService : IBOService
    {
        ResourceManager ResourceManager { get; }
    }
}
