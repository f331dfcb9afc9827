/*
 * An IBOService that creates an IGenericStatusBO from an IGenericConfigBO.
 */
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
namespace Velvivel.IC.RCNet.TTEditor
{
    public interface IStatusBOService : IBOService
    {
        IGenericStatusBO Create(IGenericConfigBO configBO);
    }
}
