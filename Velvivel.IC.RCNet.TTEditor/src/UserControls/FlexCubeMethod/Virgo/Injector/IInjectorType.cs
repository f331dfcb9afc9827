/*
 * Injector step contract: a configuration-dependent method part with units, limits and full
 * defaults. It holds an integer index and the injector start position.
 */
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Injector
{
    public interface IInjectorType : IMethodPart, IConfigDependentBusinessObject, IBusinessObjectWithUnits, IBusinessObjectWithLimits, IBusinessObjectWithFullDefault
    {
        int Index { get; set; }
        Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Virgo.Injector.TTInjectorStartPosition StartPosition { get; set; }
    }
}
