using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using static Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.DataBindingHelper;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod
{
    /// <summary>
    /// Methods and properties of a PumpType of LCModule
    /// </summary>
    public interface IFlexCubePumpType :
        IMethodPart,
        IConfigDependentBusinessObject,
        IBusinessObjectWithUnits,
        DriverBaseBO.IBusinessObject,
        IBusinessObjectWithDefault,
        IBusinessObjectWithFullDefault,
        IBusinessObjectWithLimits
    {
        /// <summary>
        /// The flow in ul/min, maximum resolution 0.0001.
        /// </summary>
        double Flow { get; set; }
        /// <summary>
        /// The high pressure limit in 'bar'. Supported units: bar = 1, MPa = 10^-1, hPa = 10^2, mbar = 10^-3, Pa = 10^5, kPa = 10^-2, torr = 7500.61683 10^-3, at = 1 (doesn't have a corresponding bar prefix), psi = 148.929157 (doesn't have a corresponding bar prefix)
        /// </summary>
        double HighPressureLimit { get; set; }
        /// <summary>
        /// The low pressure limit in 'bar'. Supported units: bar = 1, MPa = 10^-1, hPa = 10^2, mbar = 10^-3, Pa = 10^5, kPa = 10^-2, torr = 7500.61683 10^-3, at = 1 (doesn't have a corresponding bar prefix), psi = 148.929157 (doesn't have a corresponding bar prefix)
        /// </summary>
        double LowPressureLimit { get; set; }

        /// <summary>
        /// Unit text, display format and input mask for Flow, so entry and display stay consistent
        /// with its resolution of 0.0001.
        /// </summary>
        string Flow_Unit { get; }
        string Flow_FormatString { get; }
        string Flow_InputMask { get; }
    }
}
