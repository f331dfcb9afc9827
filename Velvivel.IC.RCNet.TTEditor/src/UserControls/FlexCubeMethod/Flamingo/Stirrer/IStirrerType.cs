/*
 * Stirrer step contract. Its base interfaces and members, an integer rate and an on/off flag, are
 * the same as in the peristaltic pump contract.
 */
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Flamingo.Stirrer
{
    public interface IStirrerType : IMethodPart, IConfigDependentBusinessObject, IBusinessObjectWithUnits, IBusinessObjectWithLimits, IBusinessObjectWithFullDefault
    {
        int Rate { get; set; }
        bool OnOff { get; set; }
    }
}
