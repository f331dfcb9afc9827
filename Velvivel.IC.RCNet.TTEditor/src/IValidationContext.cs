/*
 * Lets validation mark business objects for exclusion and later ask whether one is marked.
 */
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
namespace Velvivel.IC.RCNet.TTEditor
{
    public interface IValidationContext
    {
        void MarkForExclusion(IBusinessObject obj);
        bool IsMarkedForExclusion(IBusinessObject obj);
    }
}
