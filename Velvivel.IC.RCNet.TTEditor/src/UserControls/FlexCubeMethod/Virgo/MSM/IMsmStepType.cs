/*
 * MSM step contract: an index, a double regeneration time and an execution-condition flag. These
 * are the same members as the plain step interface, here combined with the method-part base
 * interfaces.
 */
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.MSM
{
    public interface IMsmStepType : IMethodPart, IConfigDependentBusinessObject, IBusinessObjectWithUnits, IBusinessObjectWithLimits, IBusinessObjectWithFullDefault
    {
        int Index { get; set; }
        double RegenerationTime { get; set; }
        bool ExecutionCondition { get; set; }
    }
}
