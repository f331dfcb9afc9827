/*
 * BO service that exposes a ResourceManager through XmlResourceManager.
 */
using System.Resources;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public interface IGetXmlResourceManagerService : IBOService
    {
        ResourceManager XmlResourceManager { get; }
    }
}
