/*
 * Scan-lines step contract, declared internal so it is visible only inside this assembly. It holds
 * an index, an input signal string, a double timeout and a separate UseTimeOut flag.
 */
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.RemoteBox
{
    internal interface IScanLinesType : IMethodPart, IConfigDependentBusinessObject, IBusinessObjectWithUnits, IBusinessObjectWithLimits, IBusinessObjectWithFullDefault
    {
        int Index { get; set; }
        string InputSignal { get; set; }
        double TimeOut { get; set; }
        bool UseTimeOut { get; set; }
    }
}
