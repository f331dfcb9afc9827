using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod
{
    /// <summary>
    /// Methods and properties of a Method of LCModule
    /// </summary>
    public interface IFlexCubeMethod: ILCMethod
    {
        /// <summary>
        /// Pump settings of this method, including flow and pressure limits.
        /// </summary>
        IFlexCubePumpType Pump { get; }
    }
}
