/*
 * Hook that applies a new configuration to a given configuration-dependent root object.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public interface IConfigDependentContainerUpdateConfigSupport
    {
        void UpdateConfiguration(IConfigDependentBusinessObjectRoot configDependentBusinessObject,IConfiguration configuration);
    }
}
