using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod
{
    /// <summary>
    /// Methods and properties of a Method 
    /// </summary>
    public interface ILCMethod: IMethod
    {
        /// <summary>
        /// Module configuration this method was created against.
        /// </summary>
        ILCConfiguration Configuration { get;}
    }
}
