/*
 * Declares a business object that exposes lower and upper limit counterparts, each typed only as
 * IBusinessObject.
 */
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public interface IBusinessObjectWithLimits : IBusinessObject
    {
        IBusinessObject LowerLimit { get; }
        IBusinessObject UpperLimit { get; }
    }
}
