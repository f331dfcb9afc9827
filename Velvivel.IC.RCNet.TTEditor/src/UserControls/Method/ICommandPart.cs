/*
 * Part of a command tree whose Root leads back to the owning ICommand.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public interface ICommandPart : IBusinessObjectWithUnits
    {
        ICommand Root { get; }
    }
}
