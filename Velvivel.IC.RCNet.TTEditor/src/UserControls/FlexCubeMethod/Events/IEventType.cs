/*
 * Event step contract: a configuration-dependent method part with units, limits and full defaults,
 * plus a settable name.
 */
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Events
{
    public interface IEventType : IMethodPart, IConfigDependentBusinessObject, IBusinessObjectWithUnits, IBusinessObjectWithLimits, IBusinessObjectWithFullDefault
    {
        string Name { get; set; }
    }
}
