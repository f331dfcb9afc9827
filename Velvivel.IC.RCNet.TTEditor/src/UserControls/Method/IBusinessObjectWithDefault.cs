/*
 * Declares a business object that exposes a default counterpart through Default, typed only as
 * IBusinessObject.
 */
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public interface IBusinessObjectWithDefault : IBusinessObject
    {
        IBusinessObject Default { get; }
    }
}
