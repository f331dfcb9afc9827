/*
 * Peristaltic pump contract for this group. Unlike the other peristaltic pump contract, it carries
 * an integer index besides rate and on/off.
 */
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.PeristalticPump
{
    public interface IPeristalticMsmType : IMethodPart, IConfigDependentBusinessObject, IBusinessObjectWithUnits, IBusinessObjectWithLimits, IBusinessObjectWithFullDefault
    {
        int Index { get; set; }
        int Rate { get; set; }
        bool OnOff { get; set; }
    }
}
