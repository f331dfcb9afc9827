/*
 * Absorbance measurement step contract. On top of the shared method-part base interfaces, it holds
 * only an integer channel.
 */
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Lumen.AbsorbanceDetector
{
    public interface IMeasureAbsorbanceType : IMethodPart, IConfigDependentBusinessObject, IBusinessObjectWithUnits, IBusinessObjectWithLimits, IBusinessObjectWithFullDefault
    {
        int Channel { get; set; }
    }
}
