/*
 * Peristaltic pump step contract: a configuration-dependent method part with units, limits and
 * full defaults, adding an integer rate and an on/off flag.
 */
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Flamingo.PeristalticPump
{
    public interface IPeristalticPumpType : IMethodPart, IConfigDependentBusinessObject, IBusinessObjectWithUnits, IBusinessObjectWithLimits, IBusinessObjectWithFullDefault
    {
        int Rate { get; set; }
        bool OnOff { get; set; }
    }
}
