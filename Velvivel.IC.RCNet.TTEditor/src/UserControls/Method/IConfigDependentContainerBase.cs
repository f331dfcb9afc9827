/*
 * Container whose contents can be switched over to a new configuration.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public interface IConfigDependentContainerBase : IContainerBase
    {
        void UpdateConfiguration(IConfiguration configuration);
    }
}
