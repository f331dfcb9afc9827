/*
 * Declares a business object that exposes a separate full default counterpart, typed only as
 * IBusinessObject.
 */
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public interface IBusinessObjectWithFullDefault : IBusinessObject
    {
        IBusinessObject FullDefault { get; }
    }
}
