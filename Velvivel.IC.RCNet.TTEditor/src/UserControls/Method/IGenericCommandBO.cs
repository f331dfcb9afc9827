/*
 * Converts a command to an XML string and reads an XML string back into an ICommand.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public interface IGenericCommandBO
    {
        string Serialize(ICommand cmd);
        ICommand Deserialize(string xml);
    }
}
