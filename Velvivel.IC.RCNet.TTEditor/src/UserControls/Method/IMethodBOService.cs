/*
 * BO service that creates a generic method BO for a configuration and a ConfigurationObject,
 * creates schema resolution engines, and exposes a ResourceManager.
 */
using System.Resources;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public interface IMethodBOService : IBOService
    {
        ResourceManager ResourceManager { get; }
        IGenericMethodBO Create(IConfiguration config, ConfigurationObject configurationObject);
        ISchemaResolutionEngine CreateSchemaResolutionEngine();
    }
}
