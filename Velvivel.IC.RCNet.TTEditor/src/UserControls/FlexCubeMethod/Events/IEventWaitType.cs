/*
 * Event-wait step contract. It has the same five base interfaces and the same single Name member
 * as the event step contract.
 */
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Events
{
    public interface IEventWaitType : IMethodPart, IConfigDependentBusinessObject, IBusinessObjectWithUnits, IBusinessObjectWithLimits, IBusinessObjectWithFullDefault
    {
        string Name { get; set; }
    }
}
