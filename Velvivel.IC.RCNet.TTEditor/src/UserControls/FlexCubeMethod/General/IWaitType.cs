/*
 * Wait step contract: a configuration-dependent method part with units, limits and full defaults.
 * Its only member is a double wait time.
 */
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.General
{
    public interface IWaitType : IMethodPart, IConfigDependentBusinessObject, IBusinessObjectWithUnits, IBusinessObjectWithLimits, IBusinessObjectWithFullDefault
    {
        double WaitTime { get; set; }
    }
}
