/*
 * Internal hook that produces a temporary clone of a method BO.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    internal interface IMethodContainerCloneSupport
    {
        IMethod GetTemporaryMethodBoClone(IMethod objectToClone);
    }
}
