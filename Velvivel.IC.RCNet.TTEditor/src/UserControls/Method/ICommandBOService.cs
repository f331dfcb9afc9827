/*
 * BO service that builds a generic command BO for a given configuration.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public interface ICommandBOService : IBOService
    {
        IGenericCommandBO Create(IConfiguration config);
    }
}
