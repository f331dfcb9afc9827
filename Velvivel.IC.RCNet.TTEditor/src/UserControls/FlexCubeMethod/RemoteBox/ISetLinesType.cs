/*
 * Set-lines step contract, also internal to this assembly. It holds an index, an output signal
 * string and an integer pulse length.
 */
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.RemoteBox
{
    internal interface ISetLinesType : IMethodPart, IConfigDependentBusinessObject, IBusinessObjectWithUnits, IBusinessObjectWithLimits, IBusinessObjectWithFullDefault
    {
        int Index { get; set; }
        string OutputSignal { get; set; }
        int PulseLength { get; set; }
    }
}
