/*
 * Root of a configuration-dependent object tree that holds a configuration and can be handed a new
 * one.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public interface IConfigDependentBusinessObjectRoot : IConfigDependentBusinessObject, IBusinessObjectRoot
    {
        IConfiguration Configuration { get;  }
        void UpdateConfiguration(IConfiguration configuration);
    }
}
