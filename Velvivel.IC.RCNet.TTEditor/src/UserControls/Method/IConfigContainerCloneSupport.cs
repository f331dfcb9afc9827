/*
 * Internal hook that produces a temporary clone of a configuration BO.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    internal interface IConfigContainerCloneSupport
    {
        IConfiguration GetTemporaryConfigBoClone(IConfiguration objectToClone);
    }
}
