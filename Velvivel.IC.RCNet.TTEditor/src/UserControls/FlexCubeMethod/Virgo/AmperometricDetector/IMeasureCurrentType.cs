/*
 * Current measurement step contract: the shared method-part base interfaces and one integer index,
 * like the charge contract.
 */
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.AmperometricDetector
{
    public interface IMeasureCurrentType : IMethodPart, IConfigDependentBusinessObject, IBusinessObjectWithUnits, IBusinessObjectWithLimits, IBusinessObjectWithFullDefault
    {
        int Index { get; set; }
    }
}
