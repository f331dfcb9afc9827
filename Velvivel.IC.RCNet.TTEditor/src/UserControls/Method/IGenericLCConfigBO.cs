/*
 * Configuration BO whose Config is retyped to ILCConfiguration. This hides the base Config, so a
 * class implementing it must provide both properties.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public interface IGenericLCConfigBO : IGenericConfigBO
    {
        ILCConfiguration Config { get; }
    }
}
